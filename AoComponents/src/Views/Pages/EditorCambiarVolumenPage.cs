/*
 * Edits an AccionCambioVolumen. Setting Accion forces its Modo to Fijo, loads Valor into the
 * numeric box and lists its devices, or zeroes and empties them when the action is null or another
 * type. Changes in the numeric box and the device dialog are written straight into the action and
 * raise AccionEdited. Loading an action does not raise AccionEdited here. _cargandoDatos marks
 * code-driven updates of the box so ValueChanged neither writes them back nor reports an edit.
 */
#region

using AoComponents.Model;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using System;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace AoComponents.Views.Pages
{
    public partial class EditorCambiarVolumenPage : EditorAccionPage
    {
        private AccionCambioVolumen _accionCambioVolumen;
        private IAipServerDialogProvider _dialogNavigator;
        /// <summary>
        /// While true, _updown_ValueChanged returns at once, so setting the box from code never
        /// counts as a user edit.
        /// </summary>
        private bool _cargandoDatos;

        public EditorCambiarVolumenPage(IAipServerDialogProvider dialogNavigator)
        {
            InitializeComponent();
            _dialogNavigator = dialogNavigator;
            _listaDispositivos.DisplayMember = "Name";

            _lbCaptionCambioVolumen.Text = GetString("editorcambiarvolumenpage.caption.text");
            _lbVolumenFijo.Text = GetString("editorcambiarvolumenpage.volumencaption.text");
            _btCambiarDispositivos.Text = GetString("editoraccionpage.cambiardispositivos");
        }

        protected override void OnAccionChanged()
        {
            _accionCambioVolumen = Accion as AccionCambioVolumen;
            if (_accionCambioVolumen == null)
            {
                ResetControles();
            }
            else
            {
                // Every loaded action is switched to fixed mode, since the page only offers a
                // fixed value.
                _accionCambioVolumen.Modo = ModoCambioVolumen.Fijo;
                ActualizarControlesDeVolumen();
                ActualizarListaDispositivos();
            }
        }

        private void ActualizarControlesDeVolumen()
        {
            _cargandoDatos = true;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
            // designer sets neither, so the defaults 0..100 apply to Valor.
            _updownVolumenFijo.Value = _accionCambioVolumen.Valor;
            _cargandoDatos = false;
        }

        private void ActualizarListaDispositivos()
        {
            _listaDispositivos.BeginUpdate();

            _listaDispositivos.Items.Clear();

            foreach (var dispositivo in _accionCambioVolumen.Dispositivos)
            {
                _listaDispositivos.Items.Add(dispositivo);
            }

            _listaDispositivos.EndUpdate();
        }

        private void ResetControles()
        {
            _cargandoDatos = true;
            // The flag also stops the handler from writing to _accionCambioVolumen, which is null
            // here.
            _updownVolumenFijo.Value = 0;
            _cargandoDatos = false;
            _listaDispositivos.Items.Clear();
        }

        private void _btCambiarDispositivos_Click(object sender, EventArgs e)
        {
            if (_accionCambioVolumen == null)
            {
                return;
            }

            // ToArray below materializes these MACs before Dispositivos.Clear runs, so the
            // preselection survives the clear.
            var macsSeleccionadas = _accionCambioVolumen.Dispositivos.Select(dispositivo => dispositivo.MAC);

            using (var editorDeDispositivos = _dialogNavigator.EditorDispositivosDestino())
            {
                editorDeDispositivos.SoloReproductores = true;
                editorDeDispositivos.MacsSeleccionadas = macsSeleccionadas.ToArray();

                if (DialogResult.OK == editorDeDispositivos.ShowDialog())
                {
                    // On OK the dialog's selection replaces the device list entirely rather than
                    // being merged into it.
                    _accionCambioVolumen.Dispositivos.Clear();

                    foreach (var dispositivo in editorDeDispositivos.Seleccionados)
                    {
                        _accionCambioVolumen.Dispositivos.Add(dispositivo);
                    }

                    ActualizarListaDispositivos();
                    OnAccionEdited();
                }
            }
        }

        private void _updown_ValueChanged(object sender, EventArgs e)
        {
            if (_cargandoDatos)
            {
                return;
            }

            var updown = sender as NumericUpDown;
            // Value is a decimal, so it is converted to Valor's int before storing.
            _accionCambioVolumen.Valor = Convert.ToInt32(updown.Value);

            OnAccionEdited();
        }
    }
}
