/*
 * A user control that shows a list of items in a ListView and lets the user choose, from a combo
 * box of group types, how those items are grouped. Items and group types are kept in two
 * collections; the combo box is bound to the group types, and every change to items, captions or
 * the selected type rebuilds the ListView through RefrescarLista. The first group type is a
 * built-in "general" type that lists each item once with no groups. A subclass can veto items
 * during a rebuild through the AddingItem event. BeginUpdate and EndUpdate pause and resume
 * rebuilds around batch changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DorteVik
{
    public partial class GroupListView : UserControl
    {
        public GroupListView()
        {
            InitializeComponent();

            // Tipo de grupo para mostrar todos los items agrupados en un unico grupo
            this._grupoGeneral = "_TODOS_";

            // Lista de items a mostrar
            this._items = new List<GroupListViewItem>();

            // Grupo todos, todos los items en un solo grupo
            this._tipos = new BindingList<GroupListViewGroupType>();

            this._suspenderCambioItems = false;

            // The general type gets a random GUID as its key so that no key passed to AddGroupType
            // can collide with it; it must stay at index 0 because RefrescarLista recognises it by
            // reference to _tipos[0].
            this._tipos.Add(new GroupListViewGroupType(Guid.NewGuid().ToString(), this._grupoGeneral));

            // Binding sets ValueMember to Nombre, so the combo's SelectedValue is a group type key
            // string, which RefrescarLista uses to find the type.
            this.InitBindinds();           

            _listaItems.ItemSelectionChanged += _listaItems_ItemSelectionChanged;
        }   

        #region Propiedades

        /// <summary>
        /// Returns the Valor stored in the Tag of the first selected row, or null when nothing is
        /// selected.
        /// </summary>
        public object SelectedValue
        {
            get
            {
                if (this._listaItems.SelectedItems.Count > 0)
                {
                    return this._listaItems.SelectedItems[0].Tag;
                }
                return null;
            }
        }

        public object[] SelectedValues
        {
            get
            {
                List<object> lstValores = new List<object>();
                foreach (ListViewItem lst in this._listaItems.SelectedItems)
                {
                    lstValores.Add(lst.Tag);
                }
                return lstValores.ToArray();
            }
        }

        /// <summary>
        /// Read-only wrapper, so callers must add or remove through AddItem, AddRange and
        /// RemoveByValue, which also rebuild the list.
        /// </summary>
        public IList<GroupListViewItem> Items
        {
            get
            {
                return this._items.AsReadOnly();
            }
        }

        public bool Multiselect
        {
            get
            {
                return this._listaItems.MultiSelect;
            }
            set
            {
                if (this._listaItems.MultiSelect != value)
                {
                    this._listaItems.MultiSelect = value;
                }
            }
        }
        #endregion

        #region Variables privadas

        private string _grupoGeneral;

        private List<GroupListViewItem> _items;
        private BindingList<GroupListViewGroupType> _tipos;

        private bool _suspenderCambioItems;
        #endregion

        #region Eventos

        protected string GrupoGenerico
        {
            get
            {
                return this._grupoGeneral;
            }
            set
            {
                if (this._grupoGeneral != value)
                {
                    this._grupoGeneral = value;
                    // Only a real change reaches this call, which replaces the caption of the
                    // general type in the combo box.
                    this.OnTipoGeneralCambio();
                }
            }
        }

        public event EventHandler ItemSelectionChanged;

        /// <summary>
        /// Handlers may set Cancel on the arguments to keep an item out of the current rebuild; the
        /// item stays in _items and is asked again on the next rebuild.
        /// </summary>
        protected event GroupListViewItemCancelEventHandler AddingItem;
        #endregion

        #region Metodos Publicos

        public void AddItem(GroupListViewItem it)
        {
            // A null or blank name throws before anything is stored, and so does any group with a
            // blank name.
            if (string.IsNullOrWhiteSpace(it.Nombre))
            {
                throw new ArgumentException("No se ha definido un nombre para el item");
            }

            foreach (GroupListViewGroup g in it.Grupos)
            {
                if (string.IsNullOrWhiteSpace(g.Nombre))
                {
                    throw new ArgumentException("Uno de los grupos del item no esta bien definido");
                }
            }

            this._items.Add(it);
            // Each added item triggers a full rebuild unless BeginUpdate is in effect.
            this.OnItemNuevo();
        }

        public void AddRange(GroupListViewItem[] items)
        {
            foreach (GroupListViewItem v in items)
            {
                // Items are added one by one, so if a later item fails validation the earlier ones
                // stay added.
                AddItem(v);
            }
        }

        public bool RemoveByValue(Object valorItem)
        {
            for (int i = 0; i < this._items.Count; i++)
            {
                // Object == compares references here, so only the same instance as Valor matches,
                // and only the first matching item is removed.
                if (this._items[i].Valor == valorItem)
                {
                    this._items.RemoveAt(i);
                    this.RefrescarLista();
                    return true;
                }
            }

            return false;
        }

        public void AddGroupType(string key, string caption)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("No se ha dado un nombre al tipo de grupos");
            }

            if (string.IsNullOrWhiteSpace(caption))
            {
                throw new ArgumentException("No se ha dado un texto al tipo de grupos");
            }

            // Keys must be unique across all types, including the general type's GUID key; a
            // duplicate throws and nothing is added.
            foreach (GroupListViewGroupType e in this._tipos)
            {
                if (key == e.Nombre)
                {
                    throw new ArgumentException("El tipo ya existe");
                }
            }

            GroupListViewGroupType a = new GroupListViewGroupType(key, caption);
            this._tipos.Add(a);
        }

        protected bool ChangeGroupTypeCaption(string key, string newCaption)
        {
            for (int i = 0; i < this._tipos.Count; i++)
            {
                if (this._tipos[i].Nombre == key)
                {
                    this._tipos[i].Caption = newCaption;
                    this.RefrescarLista();

                    return true;
                }
            }
            return false;
        }

        public void BeginUpdate()
        {
            // A single flag, not a counter: one EndUpdate ends any number of BeginUpdate calls.
            this._suspenderCambioItems = true;
        }

        public void EndUpdate()
        {
            this._suspenderCambioItems = false;
            this.RefrescarLista();
        }
        #endregion

        #region Metodos Privados

        private void InitBindinds()
        {
            this._cboxTiposAgrupacion.DataSource = this._tipos;
            this._cboxTiposAgrupacion.DisplayMember = "Caption";
            this._cboxTiposAgrupacion.ValueMember = "Nombre";
        }

        public void RefrescarLista()
        {
            string selectedTypeName = (this._cboxTiposAgrupacion.SelectedValue as string);
            // If no type matches the selected key, for example when the combo has no selection and
            // SelectedValue is null, the ListView is left unchanged.
            for (int i = 0; i < this._tipos.Count; i++)
            {
                if (this._tipos[i].Nombre == selectedTypeName)
                {
                    this.RefrescarLista(this._tipos[i]);
                    break;
                }
            }
        }

        private void RefrescarLista(GroupListViewGroupType tipoAgrupacion)
        {
            //Si esta suspendido el cambio no hacemos nada
            if (this._suspenderCambioItems)
            {
                return;
            }

            this._listaItems.BeginUpdate();
            //Borramos todo el contenido de los items y grupos ya creados
            this._listaItems.Groups.Clear();
            this._listaItems.Items.Clear();

            //disccionario temporal para guardar los grupos
            Dictionary<string, ListViewGroup> temp = new Dictionary<string, ListViewGroup>();

            //si el tipo de grupo es diferente del general agregamos los grupos de todos los items
            if (tipoAgrupacion != this._tipos[0])
            {
                // One ListViewGroup per distinct group of this type, headed by the group's Nombre;
                // two distinct groups with the same Nombre would make Dictionary.Add throw.
                foreach (GroupListViewGroup gr in this.GruposPorTipo(tipoAgrupacion))
                {
                    ListViewGroup grp = new ListViewGroup(gr.Nombre);
                    this._listaItems.Groups.Add(grp);
                    temp.Add(gr.Nombre, grp);
                }
            }

            // Recorremos todos los items agregando solo los que puedan estar agregados sin cancelarlo
            foreach (GroupListViewItem it in this._items)
            {
                //llamamos al evento para preguntar si se debe agregar o no el item
                GroupListViewItemCancelEventArgs args = new GroupListViewItemCancelEventArgs(it);
                this.OnAddingItem(args);

                //si no se cancela el evento agregamos el item
                if (!args.Cancel)
                {
                    //si no son los globales
                    if (tipoAgrupacion != this._tipos[0])
                    {
                        //Por cada uno de los grupos de tipo de agrupacion que tenga el item 
                        // lo agregamos al grupo como un subitem
                        foreach (GroupListViewGroup g in it.Grupos)
                        {
                            // Matching is by group name only, and items with no group of the
                            // selected type get no row at all.
                            if (temp.ContainsKey(g.Nombre))
                            {
                                ListViewItem ig = new ListViewItem(it.Nombre);
                                ig.Tag = it.Valor;
                                ig.Group = temp[g.Nombre];
                                this._listaItems.Items.Add(ig);
                            }
                        }
                    }
                    else
                    {
                        //si es general lo agregamos directamente a la lista
                        ListViewItem ig = new ListViewItem(it.Nombre);
                        ig.Tag = it.Valor;
                        this._listaItems.Items.Add(ig);
                    }
                }
            }
            this._listaItems.EndUpdate();
        }

        private GroupListViewItem[] ItemsPorGrupo(GroupListViewGroup grupo)
        {
            // Selects items whose Grupos contains the given group, as judged by the group's
            // Equals.
            IEnumerable<GroupListViewItem> valores = from it in this._items
                                                     where it.Grupos.Contains(grupo)
                                                     select it;

            List<GroupListViewItem> items = new List<GroupListViewItem>();
            items.AddRange(valores);
            return items.ToArray();
        }

        private GroupListViewGroup[] GruposPorTipo(GroupListViewGroupType tipo)
        {
            List<GroupListViewGroup> temp = new List<GroupListViewGroup>();
            foreach (GroupListViewItem it in this._items)
            {
                // Skips groups already collected, as judged by Contains, so each group appears
                // once even when many items share it; order follows first appearance across the
                // items.
                IEnumerable<GroupListViewGroup> valores = from g in it.Grupos
                                                          where !temp.Contains(g) && g.Tipo == tipo.Nombre
                                                          select g;
                temp.AddRange(valores);
            }
            return temp.ToArray();
        }
        #endregion

        #region Metodos Protegidos
        protected void BorrarItems()
        {
            this._items.Clear();
            this.RefrescarLista();
        }
        #endregion

        #region Manejadores de Eventos

        private void _cboxTiposAgrupacion_SelectedValueChanged(object sender, EventArgs e)
        {
            this.RefrescarLista();
        }

        private void _listaItems_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (this.ItemSelectionChanged != null)
            {
                // The selection arguments are forwarded as the plain EventArgs of this event, with
                // the control as sender.
                this.ItemSelectionChanged(this, e);
            }
        }
        #endregion

        #region Lanzadores de Eventos

        private void OnAddingItem(GroupListViewItemCancelEventArgs args)
        {
            if (this.AddingItem != null)
            {
                this.AddingItem(this, args);
            }
        }

        protected void OnTipoGeneralCambio()
        {
            GroupListViewGroupType currentTypeItem = this._tipos[0];
            // Replacing the element, rather than changing its Caption, makes the BindingList
            // report the change so the combo box shows the new caption; the key is kept, so the
            // general type is still found by key and compared against this new instance.
            this._tipos[0] = new GroupListViewGroupType(currentTypeItem.Nombre, this._grupoGeneral);
        }

        protected void OnItemNuevo()
        {
            this.RefrescarLista();
        }
        #endregion
    }
}
