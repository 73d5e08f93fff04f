/*
 * Edits an AccionReproducirEmisor. Setting Accion fills the emitter label and device list from it,
 * or resets them when the action is null or another type, and then always raises AccionEdited. One
 * button picks the emitter through a device selector filtered to DeviceType.Emitter. The other
 * replaces the target devices through the destination-device editor. On OK each updates the
 * action, refreshes its control and raises AccionEdited. Both buttons do nothing while no
 * AccionReproducirEmisor is loaded.
 */
#region

using AoComponents.Model;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using Evbeto.AIP;
using System;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace AoComponents.Views.Pages
{
    public partial class EditorReproducirEmisorPage : EditorAccionPage
    {
        /// <summary>
        /// Typed view of Accion, null when Accion is null or of another type, and checked by both
        /// click handlers.
        /// </summary>
        private AccionReproducirEmisor _accionReproducirEmisor;
        private IAipServerDialogProvider _dialogNavigator;

        public EditorReproducirEmisorPage(IAipServerDialogProvider dialogNavigator)
        {
            InitializeComponent();

            _dialogNavigator = dialogNavigator;
            // The list holds Dispositivo objects and displays each by its Name property.
            _listaDispositivos.DisplayMember = "Name";

            _btCambiarDispositivos.Text = GetString("editoraccionpage.cambiardispositivos");
            _btCambiarEmisor.Text = GetString("common.seleccionar");
            _lbNombreEmisor.Text = GetString("editorreproduciremisorpage.nombreemisor.text_vacio");
            _lbCaptionReproducirEmisor.Text = GetString("editorreproduciremisorpage.caption.text");
        }

        protected override void OnAccionChanged()
        {
            _accionReproducirEmisor = Accion as AccionReproducirEmisor;

            if (_accionReproducirEmisor == null)
            {
                ResetControles();
            }
            else
            {
                // Refreshes the emitter label first, then the device list.
                ActualizarNombreCanal();
                ActualizarListaDispositivos();
            }

            // Raised on every replacement, even a null one, so listeners see loads as well as user
            // edits.
            OnAccionEdited();
        }

        private void ActualizarNombreCanal()
        {
            // A null Emisor shows the localized placeholder rather than dereferencing Name.
            if (_accionReproducirEmisor.Emisor == null)
            {
                _lbNombreEmisor.Text = GetString("editorreproduciremisorpage.nombreemisor.text_vacio");
            }
            else
            {
                _lbNombreEmisor.Text = _accionReproducirEmisor.Emisor.Name;
            }
        }

        private void ActualizarListaDispositivos()
        {
            // Repainting is suspended while the list is cleared and refilled from the action's
            // devices.
            _listaDispositivos.BeginUpdate();

            _listaDispositivos.Items.Clear();

            foreach (Dispositivo dispositivo in _accionReproducirEmisor.Dispositivos)
            {
                _listaDispositivos.Items.Add(dispositivo);
            }

            _listaDispositivos.EndUpdate();
        }

        private void ResetControles()
        {
            _lbNombreEmisor.Text = GetString("editorreproduciremisorpage.nombreemisor.text_vacio");
            _listaDispositivos.Items.Clear();
        }

        private void _btCambiarDispositivos_Click(object sender, EventArgs e)
        {
            if (_accionReproducirEmisor == null)
            {
                return;
            }

            // This is a lazy query, and ToArray below copies the MACs before the device list is
            // cleared.
            var macsSeleccionadas = _accionReproducirEmisor.Dispositivos.Select(dispositivo => dispositivo.MAC);

            // The dialog is disposed on leaving the block, whatever its result.
            using (var editorDeDispositivos = _dialogNavigator.EditorDispositivosDestino())
            {
                editorDeDispositivos.SoloReproductores = true;
                editorDeDispositivos.MacsSeleccionadas = macsSeleccionadas.ToArray();

                if (DialogResult.OK == editorDeDispositivos.ShowDialog())
                {
                    // The dialog's selection replaces the device list wholesale: devices A,B with
                    // selection B,C leave B,C.
                    _accionReproducirEmisor.Dispositivos.Clear();

                    foreach (Dispositivo dispositivo in editorDeDispositivos.Seleccionados)
                    {
                        _accionReproducirEmisor.Dispositivos.Add(dispositivo);
                    }

                    ActualizarListaDispositivos();
                    OnAccionEdited();
                }
            }
        }

        /// <summary>
        /// Handler wired to _btCambiarEmisor. Any result other than OK leaves Emisor unchanged.
        /// </summary>
        private void _btCambiareEmisor_Click(object sender, EventArgs e)
        {
            if (_accionReproducirEmisor == null)
            {
                return;
            }

            using (var selectorDispositivos = _dialogNavigator.SelectorDispositivos())
            {
                // Only devices of type Emitter are offered in the selector.
                selectorDispositivos.FiltroTipo = new[] { DeviceType.Emitter };
                if (selectorDispositivos.ShowDialog() == DialogResult.OK)
                {
                    // If the selector returns null, ActualizarNombreCanal shows the placeholder
                    // text instead.
                    _accionReproducirEmisor.Emisor = selectorDispositivos.DispositivoSeleccionado;
                    ActualizarNombreCanal();
                    OnAccionEdited();
                }
            }
        }
    }
}
