/*
 * Shows groups of devices in a list on the left and the devices of the selected group in a grid on
 * the right. It lets the user create, rename, delete and re-populate groups, and send audio
 * actions to all devices of a group. Create, rename and delete go through the groups repository,
 * and the list is kept in step by that repository's added, changed and deleted events. List items
 * are keyed by group name, and GrupoSeleccionado repeats the repository lookup by the selected
 * item's text on every access. Init wires all handlers after InitializeComponent has built the
 * controls, then loads the groups and builds the channel submenu. FormClosing removes the
 * subscriptions on the shared services and repositories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.UI.Dialogs;
using DorteVik;
using ZenteTo;
using TelveRel;

using Evbeto.AIP;
using Evbeto.AIP.Helpers;

using log4net;
using ContextMenu=System.Windows.Forms.ContextMenu;
using MenuItem=System.Windows.Forms.MenuItem;
using AoComponents.UI.Legacy;

namespace AoComponents.Views
{
    public class VistaGruposView : DialogBase, ICulturizable
    {
        /// <summary>
        /// Used only to find the live device by MAC, so the channel column can show the name of the
        /// stream it is playing.
        /// </summary>
        private readonly IDeviceControl _deviceControl;
        /// <summary>
        /// Supplies the stream list and the join and release calls. Its StreamsChanged event
        /// rebuilds the channel submenu.
        /// </summary>
        private readonly IAudioStreamControl _audioStreamControl;

        /// <summary>
        /// Filled by LoadCultureResources and read by CellFormatting for the state column of every
        /// row.
        /// </summary>
        private string _textoConectado;
        private string _textoDesconectado;

         // Variables del diseñador
        private ToolStripMenuItem _menuOpcionGruposCambiarDispositivos;
        private ContextMenuStrip _popupEditar;
        private ToolStripMenuItem _menuOpcionRenombrarGrupo;
        private Button _btBorrarGrupo;
        private Button _btEditarGrupo;
        private Button _btCrearGrupo;
        private ListView _listaGrupos;
        private DataGridViewTextBoxColumn _colCanal;
        private DataGridViewTextBoxColumn _colEstado;
        private DataGridViewTextBoxColumn _colNombre;
        private DataGridViewTextBoxColumn _colMAC;
        private DataGridViewTextBoxColumn _colID;
        private DataGridView _listaDispositivos;
        private ContextMenuStrip _ctxMenuDummy;
        private Label  _lbDispositivos;
        private Button _btOpcionesGrupos;
        private Label  _lbGrupos;
        private ToolStripMenuItem _menuOpcionGruposVoip;
        private ToolStripMenuItem _menuOpcionGruposInstantaneo;
        private ToolStripMenuItem _menuOpcionGruposCrearCanal;
        private ToolStripMenuItem _menuOpcionGruposSilenciar;
        private ToolStripMenuItem _menuOpcionGruposListaCanales;
        private ContextMenuStrip _menuOpcionesGrupos;

        /// <summary>
        /// Field initialisers run before the constructor body, so both repositories exist by the
        /// time Init subscribes to their events.
        /// </summary>
        private IRepositorioGrupos _gruposRepo =  ServiceLocator.Instancia().Resolve<IRepositorioGrupos>();

        private IRepositorioDispositivos _dispositivosRepo = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
        /// <summary>
        /// Returns null when nothing is selected. The lookup uses the item Text, so it only works
        /// while DescripcionItemGrupo returns the group name unchanged.
        /// </summary>
        private Grupo GrupoSeleccionado
        {
            get {
                if (_listaGrupos.SelectedItems.Count == 0) return null;

                return _gruposRepo.GrupoPorNombre(_listaGrupos.SelectedItems[0].Text); }
        }

        private IEnumerable<Dispositivo> DispositivosSeleccionados
        {
            // The as cast gives a null entry for any row whose bound item is not a Dispositivo.
            get { return _listaDispositivos.SelectedRows.Cast<DataGridViewRow>().Select(fila => fila.DataBoundItem as Dispositivo); }
        }

        public VistaGruposView(IDeviceControl deviceControl, IAudioStreamControl audioStreamControl)
        {
            _audioStreamControl = audioStreamControl;
            _deviceControl = deviceControl;
            // InitializeComponent must come first, because Init wires events on the controls it
            // creates and then fills them.
            InitializeComponent();
            Init();
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // Replaces the designer placeholder texts with resource strings. The header texts for
            // the MAC and ID columns are not replaced here, because those columns are hidden.
            Text = ResourceManager.GetString("VistaGruposFrm.text");
            _lbGrupos.Text = ResourceManager.GetString("VistaGruposFrm._lbGrupos.Text");
            _lbDispositivos.Text = ResourceManager.GetString("VistaGruposFrm._lbDispositivos.Text");
            _btOpcionesGrupos.Text = ResourceManager.GetString("VistaGruposFrm._btOpcionesGrupos.Text");
            _menuOpcionRenombrarGrupo.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionRenombrarGrupo.text");
            _menuOpcionGruposListaCanales.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionGruposListaCanales.Text");
            _menuOpcionGruposSilenciar.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionGruposSilenciar.Text");
            _menuOpcionGruposCrearCanal.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionGruposCrearCanal.Text");
            _menuOpcionGruposInstantaneo.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionGruposInstantaneo.Text");
            _menuOpcionGruposVoip.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionGruposVoIP.Text");
            _menuOpcionGruposCambiarDispositivos.Text = ResourceManager.GetString("VistaGruposFrm._menuOpcionGruposCambiarDispositivos.text");
            _colCanal.HeaderText = ResourceManager.GetString("common.canal");
            _colNombre.HeaderText = ResourceManager.GetString("common.nombre");
            _colEstado.HeaderText = ResourceManager.GetString("common.estado");
            _textoConectado = ResourceManager.GetString("common.conectado");
            _textoDesconectado = ResourceManager.GetString("common.desconectado");
            _btCrearGrupo.Text = ResourceManager.GetString("common.nuevo");
            _btBorrarGrupo.Text = ResourceManager.GetString("common.borrar");
            _btEditarGrupo.Text = ResourceManager.GetString("common.editar");
        }

        // This event is raised when the streams list is changed.
        private void _dorteVik_StreamsCambiados(object sender, EventArgs e)
        {
            // Rebuilds the submenu entries so they match the current stream list.
            RefrescarOpcionesMenuCanales();
        }

        private void _btBorrarGrupo_Click(object sender, EventArgs e)
        {
            BorrarGrupoDialogo();
        }

        private void _btCrearGrupo_Click(object sender, EventArgs e)
        {
            CrearGrupoDialogo();
        }

        private void _btEditarGrupo_Click(object sender, EventArgs e)
        {
            // With no group selected, the button does nothing.
            if (_listaGrupos.SelectedItems.Count == 0) return;

            // The offset (0, Height) puts the popup's top-left corner at the button's bottom-left
            // corner.
            _popupEditar.Show(_btEditarGrupo, 0, _btEditarGrupo.Height);
        }

        private void _btOpcionesGrupos_Click(object sender, EventArgs e)
        {
            // With no selected group, ?. yields null, and null == true is false, so all four items
            // below end up disabled. For example, take a group of two devices where one can play
            // audio and neither is listening: new channel, instant and VoIP are enabled, and mute
            // is disabled. The channel list item keeps the state that OnGrupoSeleccionadoCambio
            // gave it.
            bool hayAlgunoPuedeTransmitir = (GrupoSeleccionado?.Dispositivos.Any(d => d.CanPlayAudio()) == true);
            bool hayAlgunoSilenciable = (GrupoSeleccionado?.Dispositivos.Any(d => d.EscuchandoStream) == true);

            _menuOpcionGruposCrearCanal.Enabled = hayAlgunoPuedeTransmitir;
            _menuOpcionGruposInstantaneo.Enabled = hayAlgunoPuedeTransmitir;
            _menuOpcionGruposSilenciar.Enabled = hayAlgunoPuedeTransmitir && hayAlgunoSilenciable;
            _menuOpcionGruposVoip.Enabled = hayAlgunoPuedeTransmitir;
            _menuOpcionesGrupos.Show(_btOpcionesGrupos, 0, _btOpcionesGrupos.Height);
        }

        private void _gruposRepo_GrupoChanged(object sender, GrupoEventArgs e)
        {
            // The item is found by NombreOriginal because it is still keyed by the old name. For
            // example, after renaming "A" to "B", the item keyed "A" gets Text and Name "B".
            // GrupoSeleccionado then reads "B" from the item, so the check below matches and the
            // grid is reloaded.
            ActualizarListItemGrupo(e.NombreOriginal, e.Grupo);

            if (GrupoSeleccionado?.Nombre == e.Grupo.Nombre)
            {
                CargarDispositivosPorGrupo(e.Grupo.Nombre);
            }
        }

        private void _gruposRepo_GrupoAdded(object sender, GrupoEventArgs e)
        {
            // The new group's item is appended at the end of the list. Existing items are not
            // re-sorted.
            InsertarItemGrupo(e.Grupo);
        }

        private void _gruposRepo_GrupoDeleted(object sender, GrupoEventArgs e)
        {
            BorrarNodoGrupo(e.Grupo.Nombre);
        }

        private void _listaDispositivos_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the state and channel columns are handled here. They have no DataPropertyName,
            // so this handler is their only source of values.
            if (e.ColumnIndex != _colEstado.Index && e.ColumnIndex != _colCanal.Index)
                return;

            var colEstado = e.ColumnIndex == _colEstado.Index;
            var dispositivo = _listaDispositivos.Rows[e.RowIndex].DataBoundItem as Dispositivo;
            // A disconnected device shows the disconnected text, and its channel cell is blank.
            if (!dispositivo.IsConnected)
            {
                if (colEstado)
                    e.Value = _textoDesconectado;
                else
                    e.Value = "";
                return;
            }

            if (colEstado)
            {
                e.Value = _textoConectado;
            }
            else if (dispositivo.EscuchandoStream)
            {
                // If the device control knows no device with this MAC, ?. gives null and the cell
                // stays empty.
                e.Value = _deviceControl.DeviceByMac(dispositivo.MAC)?.CurrentStream.Name;
            }

        }

        private void _listaGrupos_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // nodo.Name still holds the old name at this point. The GrupoChanged handler rewrites
            // it once the repository has renamed the group.
            var nodo = _listaGrupos.Items[e.Item];
            Grupo grupo = _gruposRepo.GrupoPorNombre(nodo.Name);

            string nuevoNombre = e.Label;

            // In WinForms, e.Label is null when the user leaves the edit without a change. An
            // unchanged, null or empty name cancels the edit, which puts the old text back.
            if (grupo.Nombre != nuevoNombre && !string.IsNullOrEmpty(nuevoNombre))
            {
                // A name already used by another group shows an error, and the item keeps its old
                // text. For example, renaming "Hall" to an existing "Lobby" is refused.
                if (_gruposRepo.GrupoPorNombre(nuevoNombre) != null)
                {
                    MessageBox.Show(ResourceManager.GetString("ediciongrupodlg.error.nombreusado.text"), ResourceManager.GetString("common.grupos"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.CancelEdit = true;
                    return;
                }
                _gruposRepo.CambiarNombreGrupo(grupo.Nombre, nuevoNombre);
            }
            else
            {
                e.CancelEdit = true;
            }
        }

        private void _listaGrupos_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // This event fires for each item whose selection state changes, so a deselection
            // without a new selection clears the grid.
            if (GrupoSeleccionado == null)
            {
                LimpiarDispositivos();
            }
            else
            {
                CargarDispositivosPorGrupo(GrupoSeleccionado.Nombre);
            }

            // This refreshes the menu and button states as well. It also reloads the grid again
            // when a group is selected.
            OnGrupoSeleccionadoCambio();
        }

        private void _listaGrupos_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && _listaGrupos.SelectedItems.Count > 0)
            {
                // BeginEdit requires LabelEdit to be true on the ListView, and the designer sets
                // it.
                _listaGrupos.SelectedItems[0].BeginEdit();
            }
        }

        private void _listaGrupos_MouseClick(object sender, MouseEventArgs e)
        {
            // A right-click on empty space shows nothing. The menu items keep the enabled state
            // from OnGrupoSeleccionadoCambio, without the per-capability check that the options
            // button applies.
            if (e.Button == MouseButtons.Right && _listaGrupos.GetItemAt(e.X, e.Y) != null)
            {
                _menuOpcionesGrupos.Show(_listaGrupos, e.X, e.Y);
            }
        }

        private void _menuOpcionGruposCambiarDispositivos_Click(object sender, EventArgs e)
        {
            if (GrupoSeleccionado == null) return;

            EditarDispositivosGrupo(GrupoSeleccionado);
        }

        private void _menuOpcionGruposCrearCanal_Click(object sender, EventArgs e)
        {
            // Requires a selected group. OnGrupoSeleccionadoCambio and the options button disable
            // this item when there is none.
            CrearCanal(GrupoSeleccionado.Dispositivos.Select(d => d.MAC));
        }

        private void _menuOpcionGruposInstantaneo_Click(object sender, EventArgs e)
        {
            CrearInstantaneo(GrupoSeleccionado.Dispositivos.Select(d => d.MAC));
        }

        private void _menuOpcionGruposListaCanales_Item_Click(object sender, EventArgs e)
        {
            if (GrupoSeleccionado == null) return;

            // Tag holds the stream ID Guid stored by RefrescarOpcionesMenuCanales. If the stream
            // has gone since the menu was built, GetStream returns null and nothing happens.
            var stream = _audioStreamControl.GetStream((Guid)(sender as ToolStripMenuItem).Tag);
            if (stream == null) return;
            
            // Every device of the group is joined to the chosen stream, one call per MAC.
            foreach (var dev in GrupoSeleccionado.Dispositivos.Select(d => d.MAC))
            {
                _audioStreamControl.JoinToAudioStream(dev, stream.ID);
            }
        }

        private void _menuOpcionGruposSilenciar_Click(object sender, EventArgs e)
        {
            // Requires a selected group, just as the other group actions do.
            SilenciarDispositivos(GrupoSeleccionado.Dispositivos.Select(d => d.MAC));
        }

        private void _menuOpcionGruposVoip_Click(object sender, EventArgs e)
        {
            CrearVoip(GrupoSeleccionado.Dispositivos.Select(d => d.MAC));
        }

        private void _menuOpcionRenombrarGrupo_Click(object sender, EventArgs e)
        {
            if (_listaGrupos.SelectedItems.Count == 0) return;

            _listaGrupos.SelectedItems[0].BeginEdit();
        }

        private void Acceso_SuperChanged(object sender, EventArgs e)
        {
            HabilitarBotones();
        }

        #region Vista

        private void ActualizarListItemGrupo(string nombreOriginal, Grupo grupo)
        {
            // The item is looked up by its old key. Name is then reset so that later key lookups,
            // such as RemoveByKey and Items[name], find the new name.
            var item = _listaGrupos.Items[nombreOriginal];

            // BeginUpdate and EndUpdate stop the list from redrawing between the two property
            // changes.
            _listaGrupos.BeginUpdate();
            item.Text = DescripcionItemGrupo(grupo);
            item.Name = grupo.Nombre;
            _listaGrupos.EndUpdate();
        }

        private void BorrarGrupoDialogo()
        {
            if (_listaGrupos.SelectedItems.Count == 0) return;

            ListViewItem item = _listaGrupos.SelectedItems[0];
            var nombreGrupo = item.Name;

            // The group name is passed into the confirmation text. After a Yes, the item is
            // removed by the GrupoDeleted handler, not here.
            if (MessageBox.Show(ResourceManager.GetString("ListaGruposFrm.MessageBox.BorrarGrupo.text", item.Name), Text,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _gruposRepo.BorrarGrupo(nombreGrupo);
            }
        }

        private void BorrarNodoGrupo(string nombreGrupo)
        {
            _listaGrupos.BeginUpdate();
            // The item is removed by its key, which is the group name set in InsertarItemGrupo.
            _listaGrupos.Items.RemoveByKey(nombreGrupo);
            _listaGrupos.EndUpdate();
        }

        private void CargarDispositivosPorGrupo(string nombreGrupo)
        {
            // The grid is bound to a fresh array snapshot, so membership changes only show after
            // this method runs again. The group must exist in the repository.
            _listaDispositivos.DataSource = _gruposRepo.GrupoPorNombre(nombreGrupo).Dispositivos.ToArray();
        }

        private void CargarListaGrupos()
        {
            foreach (var grupo in _gruposRepo.Grupos)
            {
                InsertarItemGrupo(grupo);
            }

            // With nothing selected yet, this disables the group options and leaves the grid
            // empty.
            OnGrupoSeleccionadoCambio();
        }

        private void CrearCanal(IEnumerable<string> macs)
        {
            // The continuation runs when the new-channel dialog's task completes. A cancelled
            // dialog joins nothing.
            DialogNavigator.CrearNuevoCanal().ContinueWith(t =>
            {
                if (t.IsCanceled) return;
                
                // macs is a deferred Select over the group's devices. It is evaluated here, so it
                // sees the members the group has when the dialog closes.
                foreach (var dev in macs)
                {
                    _audioStreamControl.JoinToAudioStream(dev, t.Result.ID);
                }
            });
        }

        private void CrearGrupoDialogo()
        {
            using (var dialogo = ServiceLocator.Instancia().Resolve<ICommonDialogs>().GetTextInput())
            {
                dialogo.Title = ResourceManager.GetString("EdicionGrupoLannetor.text_nuevo");
                dialogo.Caption = ResourceManager.GetString("common.nombre");
                dialogo.Data = "";
                dialogo.Show();
                // DialogResult is compared with true, so a false or null result both count as
                // cancel.
                if (dialogo.DialogResult != true) return;

                // A name already in use shows a message and no group is created.
                if (_gruposRepo.GrupoPorNombre(dialogo.Data) != null)
                {
                    ServiceLocator.Instancia().Resolve<IUserDialogService>().ShowAsteriskMessage(
                        ResourceManager.GetString("vistagruposfrm._menuopcionrenombrargrupo.text"),
                        ResourceManager.GetString("ediciongrupodlg.error.nombreusado.text"));
                    return;
                }
                
                var grupo = _gruposRepo.CrearNuevoGrupo(dialogo.Data);
                // The device editor opens right away, so the new group gets its members before it
                // is selected.
                EditarDispositivosGrupo(grupo);
                // Items[grupo.Nombre] needs the GrupoAdded handler to have inserted the item by
                // the time CrearNuevoGrupo returns. Selecting it then raises the selection
                // handlers.
                _listaGrupos.Items[grupo.Nombre].Selected = true;
            }
        }

        private void CrearInstantaneo(IEnumerable<string> macs)
        {
            DialogNavigator.EnviarInstantaneo(macs);
        }

        private void CrearVoip(IEnumerable<string> macs)
        {
            DialogNavigator.EnviarVoip(macs);
        }

        private void EditarDispositivosGrupo(Grupo grupo)
        {
            using (var dialogo = ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino())
            {
                // The group's current MACs are pre-selected in the editor.
                string[] macs = grupo.Dispositivos.Select(d => d.MAC).ToArray();
                dialogo.MacsSeleccionadas = macs;
                dialogo.Titulo = ResourceManager.GetString("vistagruposfrm.editordispositivosdestino.text", grupo.Nombre);
                if (dialogo.ShowDialog() == DialogResult.OK)
                {
                    dialogo.SoloConectados = true;
                    IEnumerable<string> nuevasMacs = dialogo.MacsSeleccionadas;
                    // Except is used in both directions to detect a change in membership. For
                    // example, {A,B} changed to {B,C} sets both flags, while the same set in a
                    // different order sets neither.
                    var quitados = macs.Except(nuevasMacs).Any();
                    var anadidos = nuevasMacs.Except(macs).Any();
                    // The repository is updated on every OK, whether or not anything changed. Each
                    // MAC is mapped to its device through the devices repository.
                    _gruposRepo.ActualizarDispositivos(grupo.Nombre, nuevasMacs.Select(_dispositivosRepo.DispositivoByMac));
                    if (anadidos || quitados)
                    {
                        OnGrupoSeleccionadoCambio();
                    }
                }
            }
        }

        private IEnumerable<string> GetMACsSeleccionadas()
        {
            // This reads the hidden MAC column of each selected row. Convert.ToString turns a null
            // cell into an empty string.
            return this._listaDispositivos.SelectedRows.Cast<DataGridViewRow>().Select(fila => Convert.ToString(fila.Cells[_colMAC.Index].Value));
        }

        private void HabilitarBotones()
        {
            var auth = ServiceLocator.Instancia().Resolve<IAuthService>();
            var algunoSeleccionado = _listaGrupos.SelectedIndices.Count > 0;

            // Creating, editing and deleting need super access;
            // _listaGrupos_SelectedIndexChanged applies the same check to edit and delete.
            _btCrearGrupo.Enabled = auth.Super; 
            // The options button is not handled here. Only _listaGrupos_SelectedIndexChanged
            // changes its state.
            _btEditarGrupo.Enabled = algunoSeleccionado && auth.Super;
            _btBorrarGrupo.Enabled = algunoSeleccionado && auth.Super;
        }

        private void Init()
        {
            HabilitarBotones();
            ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged += Acceso_SuperChanged;

            // With auto-generation off, the grid shows only the designer columns. ID, MAC and Name
            // are bound by property name, and state and channel are filled in CellFormatting.
            _listaDispositivos.AutoGenerateColumns = false;
            _colID.DataPropertyName = "ID";
            _colMAC.DataPropertyName = "MAC";
            _colNombre.DataPropertyName = "Name";

            _listaGrupos.KeyUp += _listaGrupos_KeyUp;
            _listaGrupos.AfterLabelEdit += _listaGrupos_AfterLabelEdit;
            _listaGrupos.ItemSelectionChanged += _listaGrupos_ItemSelectionChanged;
            _listaGrupos.MouseClick += _listaGrupos_MouseClick;
            _listaDispositivos.CellFormatting += _listaDispositivos_CellFormatting;
            _listaGrupos.SelectedIndexChanged += _listaGrupos_SelectedIndexChanged;
            _menuOpcionGruposSilenciar.Click += _menuOpcionGruposSilenciar_Click;
            _menuOpcionGruposInstantaneo.Click += _menuOpcionGruposInstantaneo_Click;
            _menuOpcionGruposVoip.Click += _menuOpcionGruposVoip_Click;
            _btCrearGrupo.Click += _btCrearGrupo_Click;
            _btBorrarGrupo.Click += _btBorrarGrupo_Click;
            _btEditarGrupo.Click += _btEditarGrupo_Click;
            _menuOpcionRenombrarGrupo.Click += _menuOpcionRenombrarGrupo_Click;
            _menuOpcionGruposCrearCanal.Click += _menuOpcionGruposCrearCanal_Click;
            _menuOpcionGruposCambiarDispositivos.Click += _menuOpcionGruposCambiarDispositivos_Click;
            _gruposRepo.GrupoAdded += _gruposRepo_GrupoAdded;
            _gruposRepo.GrupoChanged += _gruposRepo_GrupoChanged;
            _gruposRepo.GrupoDeleted += _gruposRepo_GrupoDeleted;
            _dispositivosRepo.CollectionChanged += _dispositivos_CollectionChanged;
            _btOpcionesGrupos.Click += _btOpcionesGrupos_Click;
            _audioStreamControl.StreamsChanged += _dorteVik_StreamsCambiados;
            this.FormClosing += this_FormClosing;

            // Loading comes after the subscriptions, so every handler is in place before the first
            // items and selection exist.
            CargarListaGrupos();
            RefrescarOpcionesMenuCanales();
            
        }

        private void _listaGrupos_SelectedIndexChanged(object sender, EventArgs e)
        {
            var esta = _listaGrupos.SelectedItems.Count > 0;
            var super = ServiceLocator.Instancia().Resolve<IAuthService>().Super;
            _btBorrarGrupo.Enabled = esta && super;
            _btEditarGrupo.Enabled = esta && super;
            // The options button follows the selection alone. Its actions are gated by device
            // capabilities, not by super access.
            _btOpcionesGrupos.Enabled = esta;
        }

        private void _dispositivos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Replace actions reload the grid. Add, Remove and other changes to the device
            // collection are ignored here.
            if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Replace) return;
            
            if(GrupoSeleccionado != null)
                CargarDispositivosPorGrupo(GrupoSeleccionado.Nombre);
        }

        private void InsertarItemGrupo(Grupo grupo)
        {
            // Name is the key that every later lookup, rename and removal uses. Text is what
            // GrupoSeleccionado reads.
            var item = new ListViewItem() { Text = DescripcionItemGrupo(grupo), Name = grupo.Nombre};

            _listaGrupos.BeginUpdate();
            _listaGrupos.Items.Add(item);
            _listaGrupos.EndUpdate();
        }

        private static string DescripcionItemGrupo(Grupo grupo)
        {
            return grupo.Nombre;
        }

        private void LimpiarDispositivos()
        {
            // Binding an empty array leaves the grid with no rows. The designer columns stay
            // because AutoGenerateColumns is off.
            _listaDispositivos.DataSource = new Dispositivo[] { };
        }

        /// <summary>
        /// Este método ha de lanzarse cuando un grupo es seleccionado o cuando un grupo seleccionado cambia. Actualiza la vista y hace que los controles reflejen el estado
        /// actual del grupo que hay en memoria.
        /// </summary>
        private void OnGrupoSeleccionadoCambio()
        {
            // The menu state here depends only on whether the group has any devices. For example,
            // a group with one unconnected device still enables all five items until the options
            // button rechecks them when opened.
            HabilitarBotones();
            var grupo = GrupoSeleccionado;
            if (grupo != null)
            {
                bool hayAlgun = grupo.Dispositivos.Any();
                _menuOpcionGruposListaCanales.Enabled = hayAlgun;
                _menuOpcionGruposSilenciar.Enabled = hayAlgun;
                _menuOpcionGruposCrearCanal.Enabled = hayAlgun;
                _menuOpcionGruposInstantaneo.Enabled = hayAlgun;
                _menuOpcionGruposVoip.Enabled = hayAlgun;
                CargarDispositivosPorGrupo(grupo.Nombre);
            }
            else
            {
                _menuOpcionGruposListaCanales.Enabled = false;
                _menuOpcionGruposSilenciar.Enabled = false;
                _menuOpcionGruposCrearCanal.Enabled = false;
                _menuOpcionGruposInstantaneo.Enabled = false;
                _menuOpcionGruposVoip.Enabled = false;
                LimpiarDispositivos();
            }
        }

        private void RefrescarOpcionesMenuCanales()
        {
            // The submenu is cleared and rebuilt in full, so entries for streams that no longer
            // exist disappear.
            _menuOpcionGruposListaCanales.DropDownItems.Clear();
            var esteServidor = ResourceManager.GetString("listadispositivosfrm.esteservidor").ToLowerInvariant();
            foreach (var c in _audioStreamControl.Streams)
            {
                // A local stream shows the lowercased "this server" text. Any other stream shows
                // the name of its source device, which must exist in the devices repository.
                var deviceName = c.IsLocalStream ? esteServidor : _dispositivosRepo.DispositivoByMac(c.SourceMAC).Name;
                var it = new ToolStripMenuItem(ResourceManager.GetString("vistagruposfrm._menuopcionescrearcanal.canaldesde.text", c.Name, deviceName));
                it.Click += _menuOpcionGruposListaCanales_Item_Click;
                // The ID stored in Tag is what _menuOpcionGruposListaCanales_Item_Click reads
                // back.
                it.Tag = c.ID;
                _menuOpcionGruposListaCanales.DropDownItems.Add(it);            
            }
        }

        private void SilenciarDispositivos(IEnumerable<string> macs)
        {
            foreach (var mac in macs)
            {
                // Each device is released from its stream, one call per MAC.
                _audioStreamControl.ReleaseFromAudioStream(mac);
            }
        }

        private void this_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Must mirror the subscriptions in Init.
            ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged -= Acceso_SuperChanged;
            // Only subscriptions on services and repositories are removed here. Handlers on the
            // form's own controls are left in place.
            _audioStreamControl.StreamsChanged -= _dorteVik_StreamsCambiados;
            this._gruposRepo.GrupoAdded -= _gruposRepo_GrupoAdded;
            this._gruposRepo.GrupoChanged -= _gruposRepo_GrupoChanged;
            this._gruposRepo.GrupoDeleted -= _gruposRepo_GrupoDeleted;
            this._dispositivosRepo.CollectionChanged -= _dispositivos_CollectionChanged;
        }

        void ICulturizable.CargarIdiomaActual()
        {
            // The grid is rebound after the texts reload, so the state cells are formatted again
            // with the new connected and disconnected strings.
            LoadCultureResources();
            if (GrupoSeleccionado != null)
                CargarDispositivosPorGrupo(GrupoSeleccionado.Nombre);
        }

        #endregion

        #region Codigo generado por el Diseñador de Windows Forms

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the context menus created with it in InitializeComponent, so
                // disposing it disposes them as well.
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._menuOpcionGruposCambiarDispositivos = new System.Windows.Forms.ToolStripMenuItem();
            this._popupEditar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._menuOpcionRenombrarGrupo = new System.Windows.Forms.ToolStripMenuItem();
            this._btBorrarGrupo = new System.Windows.Forms.Button();
            this._btEditarGrupo = new System.Windows.Forms.Button();
            this._btCrearGrupo = new System.Windows.Forms.Button();
            this._listaGrupos = new System.Windows.Forms.ListView();
            this._colCanal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colEstado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colMAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._listaDispositivos = new System.Windows.Forms.DataGridView();
            this._ctxMenuDummy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._lbDispositivos = new System.Windows.Forms.Label();
            this._btOpcionesGrupos = new System.Windows.Forms.Button();
            this._lbGrupos = new System.Windows.Forms.Label();
            this._menuOpcionGruposVoip = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionGruposInstantaneo = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionGruposCrearCanal = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionGruposSilenciar = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionGruposListaCanales = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionesGrupos = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._popupEditar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listaDispositivos)).BeginInit();
            this._menuOpcionesGrupos.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuOpcionGruposCambiarDispositivos
            // 
            this._menuOpcionGruposCambiarDispositivos.Name = "_menuOpcionGruposCambiarDispositivos";
            this._menuOpcionGruposCambiarDispositivos.Size = new System.Drawing.Size(205, 22);
            this._menuOpcionGruposCambiarDispositivos.Text = "_AÑADIR_QUTAR_DISPS_";
            // 
            // _popupEditar
            // 
            this._popupEditar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionRenombrarGrupo,
            this._menuOpcionGruposCambiarDispositivos});
            this._popupEditar.Name = "_popupEditar";
            this._popupEditar.Size = new System.Drawing.Size(206, 48);
            // 
            // _menuOpcionRenombrarGrupo
            // 
            this._menuOpcionRenombrarGrupo.Name = "_menuOpcionRenombrarGrupo";
            this._menuOpcionRenombrarGrupo.Size = new System.Drawing.Size(205, 22);
            this._menuOpcionRenombrarGrupo.Text = "_RENOMBRAR_GRUPO_";
            // 
            // _btBorrarGrupo
            // 
            this._btBorrarGrupo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btBorrarGrupo.Location = new System.Drawing.Point(93, 248);
            this._btBorrarGrupo.Name = "_btBorrarGrupo";
            this._btBorrarGrupo.Size = new System.Drawing.Size(75, 23);
            this._btBorrarGrupo.TabIndex = 19;
            this._btBorrarGrupo.Text = "_BORRAR_";
            this._btBorrarGrupo.UseVisualStyleBackColor = true;
            // 
            // _btEditarGrupo
            // 
            this._btEditarGrupo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btEditarGrupo.Location = new System.Drawing.Point(174, 248);
            this._btEditarGrupo.Name = "_btEditarGrupo";
            this._btEditarGrupo.Size = new System.Drawing.Size(76, 23);
            this._btEditarGrupo.TabIndex = 18;
            this._btEditarGrupo.Text = "_EDITAR_";
            this._btEditarGrupo.UseVisualStyleBackColor = true;
            // 
            // _btCrearGrupo
            // 
            this._btCrearGrupo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btCrearGrupo.Location = new System.Drawing.Point(12, 248);
            this._btCrearGrupo.Name = "_btCrearGrupo";
            this._btCrearGrupo.Size = new System.Drawing.Size(75, 23);
            this._btCrearGrupo.TabIndex = 17;
            this._btCrearGrupo.Text = "_NUEVO_";
            this._btCrearGrupo.UseVisualStyleBackColor = true;
            // 
            // _listaGrupos
            // 
            this._listaGrupos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this._listaGrupos.HideSelection = false;
            this._listaGrupos.LabelEdit = true;
            this._listaGrupos.Location = new System.Drawing.Point(15, 25);
            this._listaGrupos.MultiSelect = false;
            this._listaGrupos.Name = "_listaGrupos";
            this._listaGrupos.Size = new System.Drawing.Size(148, 217);
            this._listaGrupos.TabIndex = 16;
            this._listaGrupos.UseCompatibleStateImageBehavior = false;
            this._listaGrupos.View = System.Windows.Forms.View.SmallIcon;
            // 
            // _colCanal
            // 
            this._colCanal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colCanal.HeaderText = "_CANAL_";
            this._colCanal.Name = "_colCanal";
            this._colCanal.ReadOnly = true;
            this._colCanal.Width = 79;
            // 
            // _colEstado
            // 
            this._colEstado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colEstado.HeaderText = "_ESTADO_";
            this._colEstado.Name = "_colEstado";
            this._colEstado.ReadOnly = true;
            this._colEstado.Width = 88;
            // 
            // _colNombre
            // 
            this._colNombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombre.HeaderText = "_NOMBRE_";
            this._colNombre.Name = "_colNombre";
            this._colNombre.ReadOnly = true;
            // 
            // _colMAC
            // 
            this._colMAC.HeaderText = "MAC";
            this._colMAC.Name = "_colMAC";
            this._colMAC.ReadOnly = true;
            this._colMAC.Visible = false;
            // 
            // _colID
            // 
            this._colID.HeaderText = "ID";
            this._colID.Name = "_colID";
            this._colID.ReadOnly = true;
            this._colID.Visible = false;
            // 
            // _listaDispositivos
            // 
            this._listaDispositivos.AllowUserToAddRows = false;
            this._listaDispositivos.AllowUserToDeleteRows = false;
            this._listaDispositivos.AllowUserToResizeRows = false;
            this._listaDispositivos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._listaDispositivos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._listaDispositivos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._listaDispositivos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colID,
            this._colMAC,
            this._colNombre,
            this._colEstado,
            this._colCanal});
            this._listaDispositivos.GridColor = System.Drawing.SystemColors.Control;
            this._listaDispositivos.Location = new System.Drawing.Point(185, 25);
            this._listaDispositivos.Name = "_listaDispositivos";
            this._listaDispositivos.ReadOnly = true;
            this._listaDispositivos.RowHeadersVisible = false;
            this._listaDispositivos.RowTemplate.Height = 20;
            this._listaDispositivos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._listaDispositivos.Size = new System.Drawing.Size(354, 217);
            this._listaDispositivos.TabIndex = 15;
            // 
            // _ctxMenuDummy
            // 
            this._ctxMenuDummy.Name = "_ctxMenuDummy";
            this._ctxMenuDummy.Size = new System.Drawing.Size(61, 4);
            // 
            // _lbDispositivos
            // 
            this._lbDispositivos.AutoSize = true;
            this._lbDispositivos.Location = new System.Drawing.Point(182, 9);
            this._lbDispositivos.Name = "_lbDispositivos";
            this._lbDispositivos.Size = new System.Drawing.Size(94, 13);
            this._lbDispositivos.TabIndex = 14;
            this._lbDispositivos.Text = "_DISPOSITIVOS_";
            // 
            // _btOpcionesGrupos
            // 
            this._btOpcionesGrupos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btOpcionesGrupos.Location = new System.Drawing.Point(388, 248);
            this._btOpcionesGrupos.Name = "_btOpcionesGrupos";
            this._btOpcionesGrupos.Size = new System.Drawing.Size(151, 23);
            this._btOpcionesGrupos.TabIndex = 13;
            this._btOpcionesGrupos.Text = "_OPCIONES_GRUPOS_";
            this._btOpcionesGrupos.UseVisualStyleBackColor = true;
            // 
            // _lbGrupos
            // 
            this._lbGrupos.AutoSize = true;
            this._lbGrupos.Location = new System.Drawing.Point(12, 9);
            this._lbGrupos.Name = "_lbGrupos";
            this._lbGrupos.Size = new System.Drawing.Size(65, 13);
            this._lbGrupos.TabIndex = 12;
            this._lbGrupos.Text = "_GRUPOS_";
            // 
            // _menuOpcionGruposVoip
            // 
            this._menuOpcionGruposVoip.Name = "_menuOpcionGruposVoip";
            this._menuOpcionGruposVoip.Size = new System.Drawing.Size(208, 22);
            this._menuOpcionGruposVoip.Text = "_VOIP_";
            // 
            // _menuOpcionGruposInstantaneo
            // 
            this._menuOpcionGruposInstantaneo.Name = "_menuOpcionGruposInstantaneo";
            this._menuOpcionGruposInstantaneo.Size = new System.Drawing.Size(208, 22);
            this._menuOpcionGruposInstantaneo.Text = "_INSTANTANEO_";
            // 
            // _menuOpcionGruposCrearCanal
            // 
            this._menuOpcionGruposCrearCanal.Name = "_menuOpcionGruposCrearCanal";
            this._menuOpcionGruposCrearCanal.Size = new System.Drawing.Size(208, 22);
            this._menuOpcionGruposCrearCanal.Text = "_CREAR_CANAL_GRUPO_";
            // 
            // _menuOpcionGruposSilenciar
            // 
            this._menuOpcionGruposSilenciar.Name = "_menuOpcionGruposSilenciar";
            this._menuOpcionGruposSilenciar.Size = new System.Drawing.Size(208, 22);
            this._menuOpcionGruposSilenciar.Text = "_SILENCIAR_";
            // 
            // _menuOpcionGruposListaCanales
            // 
            this._menuOpcionGruposListaCanales.Name = "_menuOpcionGruposListaCanales";
            this._menuOpcionGruposListaCanales.Size = new System.Drawing.Size(208, 22);
            this._menuOpcionGruposListaCanales.Text = "_ESCUCHAR_CANAL_";
            // 
            // _menuOpcionesGrupos
            // 
            this._menuOpcionesGrupos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionGruposListaCanales,
            this._menuOpcionGruposSilenciar,
            this._menuOpcionGruposCrearCanal,
            this._menuOpcionGruposInstantaneo,
            this._menuOpcionGruposVoip});
            this._menuOpcionesGrupos.Name = "contextMenuStrip1";
            this._menuOpcionesGrupos.Size = new System.Drawing.Size(209, 114);
            // 
            // VistaGruposView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 283);
            this.Controls.Add(this._btBorrarGrupo);
            this.Controls.Add(this._btEditarGrupo);
            this.Controls.Add(this._btCrearGrupo);
            this.Controls.Add(this._listaGrupos);
            this.Controls.Add(this._listaDispositivos);
            this.Controls.Add(this._lbDispositivos);
            this.Controls.Add(this._btOpcionesGrupos);
            this.Controls.Add(this._lbGrupos);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(900, 500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 296);
            this.Name = "VistaGruposView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "VistaGruposView";
            this._popupEditar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._listaDispositivos)).EndInit();
            this._menuOpcionesGrupos.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
