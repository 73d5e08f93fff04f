/*
 * Edits one schedule through an EdicionProgramacionController that is assigned as the dialog's
 * inner controller. When that controller is set, the dialog builds a page factory from a service
 * resolved by the controller's ServerMac. It then binds the inputs to the controller's properties,
 * fills the controls and opens the first action. Selecting, adding or removing grid rows swaps the
 * editor page in the side panel, and each page edit asks the controller to validate that action.
 * Validation problems come back through the SetError methods, and Accept closes the dialog only
 * after the controller's accept step succeeds.
 */
using AoComponents.Controllers;
using AoComponents.Model;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using AoComponents.Views.Pages;
using TelveRel;
using Extended;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public partial class EdicionProgramacionDialog : DialogBase, IEdicionProgramacionView
    {
        /// <summary>
        /// Maps an action's runtime type to its localized name. LoadCultureResources fills it and
        /// the grid's cell formatting reads it. While it is empty the bound text is kept; once it
        /// is filled, every displayed action's type must be one of the four keys, because the
        /// indexer throws on a missing key.
        /// </summary>
        private Dictionary<Type, string> _nombresTiposAcciones = new Dictionary<Type, string>();
        /// <summary>
        /// Backing field for Ocupado, changed only through SetProperty with the property name.
        /// </summary>
        private bool _ocupado;
        private AccionesPagesFactory _pageFactory;

        public EdicionProgramacionDialog()
        {
            InitializeComponent();
            // Keeps the grid to the designer's single column, which reads Descripcion through its
            // DataPropertyName, instead of adding a column for every public property of the bound
            // items.
            _listaAcciones.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Null when no inner controller is set or it is of another type; OnInnerControllerChanged
        /// returns early in that case.
        /// </summary>
        public EdicionProgramacionController Controller => InnerController as EdicionProgramacionController;


        public bool Ocupado
        {
            get { return _ocupado; }
            set { SetProperty(ref _ocupado, value, nameof(Ocupado)); }
        }

        public void LimpiarErrores()
        {
            _errorProvider.Clear();
        }

        public void SetErrorNombreExiste()
        {
            _errorProvider.SetError(_txDescripcion, GetString("edicionprogramacion.error.nombreexiste"));
        }

        public void SetErrorNombreVacio()
        {
            _errorProvider.SetError(_txDescripcion, GetString("edicionprogramacion.error.nombrevacio"));
        }

        public void SetErrorNombreNoValido()
        {
            _errorProvider.SetError(_txDescripcion, GetString("edicionprogramacion.error.caracteresnovalidos"));
        }

        /// <summary>
        /// Places the date-order error on the start-date caption label, not on either picker.
        /// </summary>
        public void SetErrorOrdenFechas()
        {
            _errorProvider.SetError(_lbFechaInicioCaption, GetString("edicionprogramacion.error.ordenfechas"));
        }

        public void SetErrorSinDiasSemana()
        {
            _errorProvider.SetError(_diasSemanaPicker, GetString("edicionprogramacion.error.nohaydiassemana"));
        }

        /// <summary>
        /// Releases the page factory created in OnInnerControllerChanged, then runs the base
        /// disposal.
        /// </summary>
        protected void Dispose()
        {
            _pageFactory.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Reads Controller.EsNuevaProgramacion, so a controller must be set before this runs.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            Text = Controller.EsNuevaProgramacion ? GetString("edicionprogramacion.text_nueva")
                : GetString("edicionprogramacion.text_edicion");
            _lbDescripcion.Text = GetString("common.descripcion");
            _lbHoraInicio.Text = GetString("common.inicio");
            _checkGroupBoxFechaLimites.Text = GetString("edicionprogramacion.limitefechas");
            _lbFechaInicioCaption.Text = GetString("common.inicio");
            _lbFechaFinalCaption.Text = GetString("common.fin");
            _btBorrarAccion.Text = GetString("common.borrar");
            _btNuevaAccion.Text = GetString("common.nueva");
            cambiarCanalToolStripMenuItem.Text = GetString("edicionprogramacion.tipoaccion.cambiarcanal");
            cambiarVolumenToolStripMenuItem.Text = GetString("edicionprogramacion.tipoaccion.cambiarvolumen");
            reproducirEmisorToolStripMenuItem.Text = GetString("edicionprogramacion.tipoaccion.reproduciremisor");
            silenciarCanalToolStripMenuItem.Text = GetString("edicionprogramacion.tipoaccion.silenciarcanal");
            // Uses the same resource keys as the menu items, so a row's label matches the menu
            // entry that created its action.
            _nombresTiposAcciones[typeof(AccionCambioCanal)] = GetString("edicionprogramacion.tipoaccion.cambiarcanal");
            _nombresTiposAcciones[typeof(AccionCambioVolumen)] = GetString("edicionprogramacion.tipoaccion.cambiarvolumen");
            _nombresTiposAcciones[typeof(AccionReproducirEmisor)] = GetString("edicionprogramacion.tipoaccion.reproduciremisor");
            _nombresTiposAcciones[typeof(AccionSilenciarCanal)] = GetString("edicionprogramacion.tipoaccion.silenciarcanal");
            // Repaints the grid so CellFormatting runs again and picks up the new type names.
            _listaAcciones.Refresh();

            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");

            _lbNoHaySeleccion.Text = GetString("edicionprogramacion.nohayseleccion");
            // Replaces the designer's invariant culture, so day names follow the current UI
            // culture.
            _diasSemanaPicker.Cultura = System.Globalization.CultureInfo.CurrentUICulture;
        }

        protected override void OnInnerControllerChanged()
        {
            base.OnInnerControllerChanged();
            if (Controller == null) return;

            // The factory uses this server-specific dialog provider to build the editor pages for
            // actions.
            var aipService = ServiceLocator.Instance.Resolve<IAipServerDialogProvider>(Controller.ServerMac);
            _pageFactory = new AccionesPagesFactory(aipService);

            ConfigurarBindings();

            ActualizarControles();
            // Shows the first action's editor; with no rows the panel stays as it was.
            SeleccionarPrimeraFila();
        }

        /// <summary>
        /// Ocupado stays true while the controller's accept step is awaited. On any exception it is
        /// reset, the message is shown in a box titled with the dialog caption, and the dialog
        /// stays open. Only on success does it close with Close(true).
        /// </summary>
        private async void _btAceptar_Click(object sender, EventArgs e)
        {
            Ocupado = true;
            try
            {
                await Controller.AceptarCambiosAsync();
            }
            catch (Exception ex)
            {
                Ocupado = false;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Ocupado = false;
            Close(true);
        }

        private void _btBorrarAccion_Click(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected; MultiSelect is off, so this fails only
            // when nothing is selected.
            if (_listaAcciones.SelectedRows.Count != 1)
                return;

            var descItem = _listaAcciones.SelectedRows[0].DataBoundItem as DescripcionAccionItem;
            // A row whose item carries no action is left alone.
            if (descItem.Accion == null) return;
            Controller.BorrarAccion(descItem.Accion);
        }

        private void _btCancelar_Click(object sender, EventArgs e)
        {
            // Under Mono the cancel button has already closed the dialog, and let its controller go.
            Controller?.CancelarCambios();
        }

        private void _btNuevaAccion_Click(object sender, EventArgs e)
        {
            // The point is in the button's own coordinates, so (Width, 0) is its top-right corner:
            // with the designer width of 75 the menu opens 75 pixels right of the button's left
            // edge, level with its top.
            _contextMenuNuevasAcciones.Show(_btNuevaAccion, new Point(_btNuevaAccion.Width, 0));
        }

        private void _controller_ProgramacionChanged(object sender, EventArgs e)
        {
            ActualizarControles();
        }

        /// <summary>
        /// Affects only the description column. Unvalidated actions are drawn in red, and the shown
        /// text becomes the action type's localized name. FormattingApplied stops the grid from
        /// formatting the value further.
        /// </summary>
        private void _listaAcciones_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (_listaAcciones.Columns[e.ColumnIndex] != _colDescripcion)
                return;

            var descItem = _listaAcciones.Rows[e.RowIndex].DataBoundItem as DescripcionAccionItem;
            if (!descItem.Validado)
                e.CellStyle.ForeColor = Color.Red;
            if (_nombresTiposAcciones.Count > 0)
                e.Value = _nombresTiposAcciones[descItem.Accion.GetType()];
            e.FormattingApplied = true;
        }

        private void _listaAcciones_MouseClick(object sender, MouseEventArgs e)
        {
            // Reacts to mouse clicks only, so changing the selection with the keyboard does not
            // swap the page.
            if (_listaAcciones.SelectedRows.Count != 1) return;
            CambiarPaginaParaAccion(_listaAcciones.SelectedRows[0]);
        }

        private void _listaAcciones_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // e.RowIndex is the first added row, so when several rows are added at once only the
            // first is selected and opened.
            CambiarPaginaParaAccion(_listaAcciones.Rows[e.RowIndex]);
        }

        private void _listaAcciones_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // An empty grid clears the panel and shows the no-selection label.
            if (_listaAcciones.Rows.Count == 0)
                LimpiarPaginaAcciones();
            else
            {
                // Opens the row above the removed one: removing row 3 opens row 2, while removing
                // row 0 gives Math.Max(-1, 0) = 0, the row that moved up.
                int prevRowIndex = Math.Max(e.RowIndex - 1, 0);
                CambiarPaginaParaAccion(_listaAcciones.Rows[prevRowIndex]);
            }
        }

        private void AccionPage_AccionEdited(object sender, EventArgs e)
        {
            // Sender must be an EditorAccionPage, the only type this handler is attached to in
            // CambiarPaginaParaAccion.
            AccionProgramacion accion = (sender as EditorAccionPage).Accion;
            Controller.ValidarAccion(accion);
        }

        private void ActualizarControles()
        {
            // HoraInicio is a TimeSpan laid onto the earliest DateTime, so 08:30 becomes 08:30 on
            // 0001-01-01 and only the time of day matters.
            _timepickerInicio.SetDateTime(DateTime.MinValue.Add(Controller.HoraInicio));
            _txDescripcion.Text = Controller.Nombre;

            ActualizarListaAcciones();

        }

        private void ActualizarListaAcciones()
        {
            _listaAcciones.DataSource = Controller.Acciones;
        }

        /// <summary>
        /// Each of the four menu items asks the controller to create one action type.
        /// </summary>
        private void cambiarCanalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Controller.CrearAccionCambioCanal();
        }

        private void CambiarPaginaParaAccion(AccionProgramacion accion)
        {
            // Detaches the old page's edit handler before clearing, so the removed page no longer
            // triggers validation.
            if (_panelControlAccion.Controls.Count > 0)
            {
                (_panelControlAccion.Controls[0] as EditorAccionPage).AccionEdited -= AccionPage_AccionEdited;
            }
            _panelControlAccion.Controls.Clear();
            if (accion != null)
            {
                EditorAccionPage accionPage = _pageFactory.GetAccionPage(accion);
                accionPage.AccionEdited += AccionPage_AccionEdited;
                // Validates at once, so the row reflects the action's state as soon as its page
                // opens.
                Controller.ValidarAccion(accion);
                _panelControlAccion.Controls.Add(accionPage);
                accionPage.Dock = DockStyle.Fill;
            }
            // The placeholder label is visible only while no action page is shown.
            _lbNoHaySeleccion.Visible = accion == null;
        }

        private void CambiarPaginaParaAccion(DataGridViewRow row)
        {
            AccionProgramacion accion = null;
            // A null row opens no page; otherwise the row is selected so it matches the page that
            // is shown.
            if (row != null)
            {
                accion = (row.DataBoundItem as DescripcionAccionItem).Accion;
                row.Selected = true;
            }

            CambiarPaginaParaAccion(accion);
        }

        private void cambiarVolumenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Controller.CrearAccionCambioVolumen();
        }

        private void ConfigurarBindings()
        {
            // The input bindings write back on every property change rather than on validation, so
            // the controller sees each keystroke or pick at once.
            _txDescripcion.DataBindings.Add("Text", Controller, nameof(Controller.Nombre),
                formattingEnabled: false,
                updateMode: DataSourceUpdateMode.OnPropertyChanged);
            _timepickerInicio.DataBindings.Add("Value", Controller, nameof(Controller.HoraInicio),
                formattingEnabled: false,
                updateMode: DataSourceUpdateMode.OnPropertyChanged);
            _diasSemanaPicker.DataBindings.Add(nameof(_diasSemanaPicker.Dias), Controller, nameof(Controller.DiasSemana),
                formattingEnabled: false,
                updateMode: DataSourceUpdateMode.OnPropertyChanged);
            _checkGroupBoxFechaLimites.DataBindings.Add(nameof(_checkGroupBoxFechaLimites.Checked), Controller, nameof(Controller.HayFechaLimite),
                formattingEnabled: false,
                updateMode: DataSourceUpdateMode.OnPropertyChanged);
            _dtPickerInicio.DataBindings.Add("Value", Controller, nameof(Controller.FechaInicio),
                formattingEnabled: false,
                updateMode: DataSourceUpdateMode.OnPropertyChanged);
            _dtPickerFinal.DataBindings.Add("Value", Controller, nameof(Controller.FechaFin),
                formattingEnabled: false,
                updateMode: DataSourceUpdateMode.OnPropertyChanged);
            _listaAcciones.DataBindings.Add("DataSource", Controller, nameof(Controller.Acciones),
                formattingEnabled: false);
            // The Accept button's Enabled state follows the controller's PuedeAceptar.
            _btAceptar.DataBindings.Add("Enabled", Controller, nameof(Controller.PuedeAceptar));
        }

        private void LimpiarPaginaAcciones()
        {
            // The cast picks the AccionProgramacion overload; a bare null would match both
            // overloads.
            CambiarPaginaParaAccion((AccionProgramacion)null);
        }

        private void reproducirEmisorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Controller.CrearAccionReproducirEmisor();
        }

        private void SeleccionarPrimeraFila()
        {
            if (_listaAcciones.Rows.Count == 0) return;
            CambiarPaginaParaAccion(_listaAcciones.Rows[0]);
        }

        private void silenciarCanalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Controller.CrearAccionSilenciarCanal();
        }
    }
}
