/*
 * Shows the devices held by a repository, filtered by device type and an optional predicate, and
 * lets the user pick one. The list is rebuilt from the repository's DataView when the form is
 * shown and whenever either filter changes. After each rebuild the remembered MAC is selected
 * again, so a device set before showing or before a filter change stays selected if it still
 * passes. The OK button is enabled only while an item is selected, and double-clicking a selected
 * item accepts like OK.
 */
#region using

using System;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Services;
using Evbeto.AIP;

#endregion

namespace AoComponents.Views
{
    public partial class SelectorDispositivosDialog : DialogBase, ISelectorDispositivosView
    {
        /// <summary>
        /// The type filter starts with every DeviceType value, so only the predicate limits the
        /// list at first. Items are loaded on Shown, not here.
        /// </summary>
        public SelectorDispositivosDialog(IRepositorioDispositivos repositorio) :
            base()
        {
            InitializeComponent();
            _repositorioDispositivos = repositorio;
            _listaDispositivos.ValueMember = "Mac";
            _listaDispositivos.DisplayMember = nameof(Dispositivo.Name);
            _filtroTipo = EnumHelper.EnumAllValues<DeviceType>().ToArray();
            Shown += (s, e) => { this.RefrescarLista(); };
            _btAceptar.Enabled = false;
        }

        public DeviceType[] FiltroTipo
        {
            get { return _filtroTipo; }
            set
            {
                // SequenceEqual also compares order, so the same types in a different order still
                // trigger a refresh.
                if (_filtroTipo.SequenceEqual(value))
                {
                    return;
                }
                _filtroTipo = value;
                OnFiltroChanged();
            }
        }

        public Func<Dispositivo, bool> FiltroWhere
        {
            get { return _filtroWhere; }
            set
            {
                _filtroWhere = value;
                OnFiltroChanged();
            }
        }


        private void OnFiltroChanged()
        {
            // A null predicate falls back to FiltroWhereAll, so PasaFiltros has a delegate to call
            // after any filter change.
            if (_filtroWhere == null)
                _filtroWhere = FiltroWhereAll;
            RefrescarLista();
        }

        public Dispositivo DispositivoSeleccionado
        {
            get { return _listaDispositivos.SelectedItem as Dispositivo; }
            set
            {
                // A null value is ignored: the remembered MAC and the current selection stay as
                // they are.
                if (value == null)
                {
                    return;
                }
                // The MAC is kept so that RefrescarLista can restore the selection after it
                // rebuilds the items.
                _mac = value.MAC;
                SeleccionarMac();
            }
        }

        private static bool FiltroWhereAll(Dispositivo a)
        {
            return true;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            Text = GetString("selectordispositivosdialog.text");
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
        }

        void RefrescarLista()
        {
            _listaDispositivos.BeginUpdate();
            _listaDispositivos.Items.Clear();
            foreach (Dispositivo dispositivo in _repositorioDispositivos.DataView)
            {
                if (this.PasaFiltros(dispositivo))
                    _listaDispositivos.Items.Add(dispositivo);
            }
            _listaDispositivos.EndUpdate();
            // Reselects the remembered device, because clearing the items dropped the selection.
            SeleccionarMac();
        }

        private void SeleccionarMac()
        {
            // If no listed device has the remembered MAC, the selection is set to null and nothing
            // is selected.
            _listaDispositivos.SelectedItem = _listaDispositivos.Items.Cast<Dispositivo>()
                .FirstOrDefault(d => d.MAC == _mac);
        }

        bool PasaFiltros(Dispositivo dispositivo)
        {
            // Both filters must pass. A device whose type is in FiltroTipo is still left out when
            // the predicate returns false.
            return FiltroTipo.Contains(dispositivo.Type) &&
                   FiltroWhere(dispositivo);
        }

        #region private members

        private IRepositorioDispositivos _repositorioDispositivos;
        private string _mac;

        DeviceType[] _filtroTipo;

        Func<Dispositivo, bool> _filtroWhere = FiltroWhereAll;

        #endregion

        #region Implementation

        private void _btAceptar_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void _btCancelar_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _listaCanales_DoubleClick(object sender, System.EventArgs e)
        {
            if (DispositivoSeleccionado != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void _listaCanales_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Keeps OK enabled only while DispositivoSeleccionado is not null.
            _btAceptar.Enabled = DispositivoSeleccionado != null;
        }

        /// <summary>
        /// Callers that use only the view interface get the same modal ShowDialog as the base form.
        /// </summary>
        DialogResult ISelectorDispositivosView.ShowDialog()
        {
            return base.ShowDialog();
        }

        #endregion
    }
}
