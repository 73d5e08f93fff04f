/*
 * Shows the device firmware version, offers a newer version as a link when one is set, and passes
 * update and reset requests to a controller. Every button, the link and the file dialog call
 * through _controller, so SetController must run before the user interacts with the page. Setting
 * NextVersionAvailable is what shows or hides the link.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AoComponents.Controllers.ConfiguracionDispositivo;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public partial class OperacionesPage : UserControlBase, IOperacionesView
    {
        private IOperacionesController _controller = null;
        private Version _versionFirmware;
        private Version _nextVersionAvailable;

        public OperacionesPage()
        {
            InitializeComponent();
        }

        public Version VersionFirmware
        {
            get => _versionFirmware;
            set
            {
                _versionFirmware = value;
                // ToString(2) keeps only major and minor, so a firmware version of 3.1.7 is shown
                // as "3.1".
                _lbVersion.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbVersion.text", _versionFirmware.ToString(2));
            }
        }

        public Version NextVersionAvailable
        {
            get => _nextVersionAvailable;
            set
            {
                _nextVersionAvailable = value;
                // The link is refreshed on every assignment, even when the value is unchanged.
                OnNextVersionAvailableChanged();
            }
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IOperacionesController.
            _controller = (IOperacionesController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _btActualizar.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._btactualizar.text");
            _btReiniciar.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._btReset.text");
        }

        private void _btActualizar_Click(object sender, EventArgs e)
        {
            var strFile = SeleccionarArchivoActualizacion();
            // A cancelled dialog returns an empty string, so no update is requested.
            if (string.IsNullOrEmpty(strFile)) return;

            _controller.Actualizar(strFile);
        }

        private void _btReiniciar_Click(object sender, EventArgs e)
        {
            // Closing the box also returns Cancel, so only an explicit OK leads to the reset.
            if (MessageBox.Show(ResourceManager.GetString("configuraciondispositivofrm.messagebox.preguntareset.text"), _btReiniciar.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
            {
                return;
            }
            _controller.Reiniciar();
        }

        private string SeleccionarArchivoActualizacion()
        {
            var openFileDialog = new OpenFileDialog();
            // If the controller's firmware folder does not exist, the dialog opens in its default
            // location.
            if (Directory.Exists(_controller.DirectorioFirmware))
            {
                openFileDialog.InitialDirectory = _controller.DirectorioFirmware;
            }
            // The filter uses the "description|pattern" form, so only .udp files are listed.
            openFileDialog.Filter = $"{ResourceManager.GetString("ConfiguracionDispositivoFrm.OpenFileDialog.Filter.text")}|*.udp";
            return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : "";
        }

        private void _linkNextVersion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _controller.ActualizarSiguienteVersion();
        }

        private void OnNextVersionAvailableChanged()
        {
            // A null version hides the link and leaves its old text untouched.
            if (NextVersionAvailable == null)
            {
                _linkNextVersion.Visible = false;
                return;
            }

            // For a next version of 2.4.0 the link text is built from "2.4".
            _linkNextVersion.Text = GetString("configuraciondispositivofrm.nextversion_x.text", NextVersionAvailable.ToString(2));
            _linkNextVersion.Visible = true;
        }
    }
}
