/*
 * Shows the file chosen for one action button, lets the user pick it from a list or clear it, and
 * toggles a forced volume with its value. User actions go out to the attached controller, which
 * calls back into ListarArchivosDisponibles, MostrarArchivoSeleccionado, TituloDeAccion and
 * ConfigurarVolumenEspecial. The UI handlers call the controller without a null check, so
 * SetController is expected before the user interacts.
 */
using AoComponents.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static System.FormattableString;

namespace AoComponents.Views.Pages
{
    public partial class BotonAccionAip1020Page : UserControlBase, IBotonAccionDortalix1020View, TelveRel.IView
    {
        private string _archivoSeleccionado;
        private IBotonAccionAip1020Controller _controller;
        private string[] _archivos;

        /// <summary>
        /// Whole-number value of the numeric box as sent to the controller, e.g. 50 gives 50; the
        /// designer keeps the control's default range of 0 to 100.
        /// </summary>
        private uint ValorVolumenForzado => Convert.ToUInt32(_nudVolumenEspecial.Value);

        /// <summary>
        /// True only while ConfigurarVolumenEspecial writes the controls, so the change handlers
        /// ignore those writes instead of echoing them back to the controller.
        /// </summary>
        private bool _eventosSuspendidos = false;

        public BotonAccionAip1020Page()
        {
            InitializeComponent();
            // Keeps the numeric box enabled exactly while the checkbox is checked, so the value
            // can only be edited when the forced volume is on.
            _nudVolumenEspecial.DataBindings.Add("Enabled", _chkVolumenEspecial, "Checked");
        }

        public void DisposeController()
        {
            if (_controller != null)
            {
                // Sends the current checkbox state and value once more before the reference is
                // dropped; with no controller it only clears the field.
                if (_chkVolumenEspecial.Checked)
                    _controller.HabilitarVolumenEspecial(ValorVolumenForzado);
                else
                    _controller.DeshabilitarVolumenEspecial();
            }
            _controller = null;
        }

        public void SetController(object controlador)
        {
            // Detaches the previous controller only when a different one replaces it; the cast
            // throws if the object is not the expected controller type.
            if (_controller != null && _controller != controlador)
                _controller.View = null;
            _controller = (IBotonAccionAip1020Controller)controlador;
        }

        public void ListarArchivosDisponibles(IEnumerable<string> archivos)
        {
            // Copies the sequence so the selection dialog offers the list as it was when the
            // controller sent it.
            _archivos = archivos.ToArray();
        }

        public void MostrarArchivoSeleccionado(string archivo)
        {
            _archivoSeleccionado = archivo;
            // A null or empty name shows the localized no-file text and disables the checkbox.
            if (string.IsNullOrEmpty(_archivoSeleccionado))
            {
                _lbNombreArchivo.Text = ResourceManager.GetString("boton_accion_no_hay_archivo");
                _chkVolumenEspecial.Enabled = false;
            }
            else
            {
                _lbNombreArchivo.Text = _archivoSeleccionado;
                _chkVolumenEspecial.Enabled = true;
            }
        }

        public void TituloDeAccion(string titulo)
        {
            _gboxTitulo.Text = titulo;
        }

        #region Eventos de UI

        private void _btSeleccionarArchivo_Click(object sender, EventArgs e)
        {
            using (var dialogo = new UI.Dialogs.ListaSeleccionDialog())
            {
                dialogo.Titulo = ResourceManager.GetString("common.archivos");
                dialogo.Items = _archivos;
                dialogo.SelectedItem = _archivoSeleccionado;
                if (dialogo.ShowDialog() == DialogResult.Cancel)
                    return;
                else
                {
                    var nuevoArchivo = dialogo.SelectedItem as string;
                    // Picking the file already shown does nothing; an empty pick acts like the
                    // delete button.
                    if (nuevoArchivo == _archivoSeleccionado)
                        return;
                    else if (string.IsNullOrEmpty(nuevoArchivo))
                        _controller.EliminarArchivo();
                    else
                        _controller.SeleccionarArchivo(nuevoArchivo);
                }
            }
        }

        private void _btBorrar_Click(object sender, EventArgs e)
        {
            _controller.EliminarArchivo();
        }

        private void _chkVolumenEspecial_CheckedChanged(object sender, EventArgs e)
        {
            if (_eventosSuspendidos)
                return;

            if (!_chkVolumenEspecial.Checked)
                _controller.DeshabilitarVolumenEspecial();
            else
                _controller.HabilitarVolumenEspecial(ValorVolumenForzado);
        }

        private void _nudVolumenEspecial_ValueChanged(object sender, EventArgs e)
        {
            if (_eventosSuspendidos)
                return;

            _controller.HabilitarVolumenEspecial(ValorVolumenForzado);
        }

        #endregion 

        #region Data Binding

        public void ConfigurarVolumenEspecial(uint volumen)
        {
            _eventosSuspendidos = true;
            // Zero means no forced volume and leaves the numeric value as it was; a non-zero
            // volume must fit the numeric box's range or the assignment throws.
            if (volumen == 0)
            {
                _chkVolumenEspecial.Checked = false;
            }
            else
            {
                _chkVolumenEspecial.Checked = true;
                _nudVolumenEspecial.Value = volumen;
            }
            _eventosSuspendidos = false;
        }

        #endregion

        /// <summary>
        /// Replaces the designer's placeholder texts with localized strings.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _btSeleccionarArchivo.Text = GetString("common.seleccionar");
            _btBorrar.Text = GetString("common.borrar");
            _chkVolumenEspecial.Text = GetString("envioinstantaneofrm._gboxvolumengeneral.text");
        }

        /// <summary>
        /// Forwards the IView events to the same-named events of this control.
        /// </summary>
        event EventHandler TelveRel.IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        event EventHandler TelveRel.IView.Activated
        {
            add { Activated += value; }
            remove { Activated -= value; }
        }

        event EventHandler TelveRel.IView.Deactivate
        {
            add { Deactivate += value; }
            remove { Deactivate -= value; }
        }
    }
}
