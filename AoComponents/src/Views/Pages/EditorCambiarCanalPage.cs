/*
 * Edits an AccionCambioCanal. Setting Accion caches it as _accionCambioCanal and fills the channel
 * label and device list from it, or resets both when Accion is null or another action type. The
 * two buttons open dialogs from the injected provider. On OK each writes the chosen channel or
 * device set back into the action, refreshes its control and raises AccionEdited. Both handlers do
 * nothing while no AccionCambioCanal is loaded.
 */
#region

using AoComponents.Model;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using System;
using System.Linq;
using System.Windows.Forms;
using IDialogProvider = AoComponents.Services.IAipServerDialogProvider;

#endregion

namespace AoComponents.Views.Pages
{
    public partial class EditorCambiarCanalPage : EditorAccionPage
    {
        /// <summary>
        /// Typed view of Accion, null whenever Accion is null or not an AccionCambioCanal.
        /// </summary>
        private AccionCambioCanal _accionCambioCanal;
        private IDialogProvider _dialogProvider;

        public EditorCambiarCanalPage(IDialogProvider dialogProvider)
        {
            InitializeComponent();

            _dialogProvider = dialogProvider;
            // The list holds Dispositivo objects and shows each by its Name property.
            _listaDispositivos.DisplayMember = "Name";

            _lbCaptionCanal.Text = GetString("editorcambiarcanalpage.caption.text");

            _lbNombreCanal.Text = GetString("editorcambiarcanalpage.nombrecanal.text_vacio");
            _btCambiarDispositivos.Text = GetString("editoraccionpage.cambiardispositivos");
            _btCambiarCanal.Text = GetString("common.seleccionar");
        }

        protected override void OnAccionChanged()
        {
            _accionCambioCanal = Accion as AccionCambioCanal;

            if (_accionCambioCanal == null)
            {
                ResetControles();
            }
            else
            {
                ActualizarNombreCanal();
                ActualizarListaDispositivos();
            }

            // Raised after every replacement, including a null or foreign action, so listeners
            // learn of loads as well as edits.
            OnAccionEdited();
        }

        private void ActualizarNombreCanal()
        {
            // A null Canal shows the localized placeholder instead of dereferencing Nombre.
            if (_accionCambioCanal.Canal == null)
            {
                _lbNombreCanal.Text = GetString("editorcambiarcanalpage.nombrecanal.text_vacio");
            }
            else
            {
                _lbNombreCanal.Text = _accionCambioCanal.Canal.Nombre;
            }
        }

        private void ActualizarListaDispositivos()
        {
            // BeginUpdate and EndUpdate suspend repainting while the list is cleared and refilled.
            _listaDispositivos.BeginUpdate();

            _listaDispositivos.Items.Clear();

            foreach (Dispositivo dispositivo in _accionCambioCanal.Dispositivos)
            {
                _listaDispositivos.Items.Add(dispositivo);
            }

            _listaDispositivos.EndUpdate();
        }

        private void ResetControles()
        {
            _lbNombreCanal.Text = GetString("editorcambiarcanalpage.nombrecanal.text_vacio");
            _listaDispositivos.Items.Clear();
        }

        private void _btCambiarDispositivos_Click(object sender, EventArgs e)
        {
            if (_accionCambioCanal == null)
            {
                return;
            }

            // This query is lazy. ToArray below snapshots the MACs before Dispositivos is cleared,
            // so the preselection is never emptied by that Clear.
            var macsSeleccionadas = _accionCambioCanal.Dispositivos.Select(dispositivo => dispositivo.MAC);

            // The dialog is disposed when the using block ends, whether or not OK is pressed.
            using (var editorDeDispositivos = _dialogProvider.EditorDispositivosDestino())
            {
                editorDeDispositivos.SoloReproductores = true;
                editorDeDispositivos.MacsSeleccionadas = macsSeleccionadas.ToArray();

                if (DialogResult.OK == editorDeDispositivos.ShowDialog())
                {
                    // The selection replaces the device list rather than merging with it: devices
                    // A,B with selection B,C leave B,C.
                    _accionCambioCanal.Dispositivos.Clear();

                    foreach (Dispositivo dispositivo in editorDeDispositivos.Seleccionados)
                    {
                        _accionCambioCanal.Dispositivos.Add(dispositivo);
                    }

                    ActualizarListaDispositivos();
                    OnAccionEdited();
                }
            }
        }

        private void _btCambiarCanal_Click(object sender, EventArgs e)
        {
            if (_accionCambioCanal == null)
            {
                return;
            }

            using (ISelectorCanalesView selectorDeCanales = _dialogProvider.SelectorCanales())
            {
                // MostrarSoloPermanentes restricts the channels offered, and any result other than
                // OK leaves Canal unchanged.
                selectorDeCanales.MostrarSoloPermanentes = true;

                if (selectorDeCanales.ShowDialog() == DialogResult.OK)
                {
                    // If Seleccionado is null, ActualizarNombreCanal falls back to the placeholder
                    // text.
                    _accionCambioCanal.Canal = selectorDeCanales.Seleccionado;
                    ActualizarNombreCanal();
                    OnAccionEdited();
                }
            }
        }
    }
}
