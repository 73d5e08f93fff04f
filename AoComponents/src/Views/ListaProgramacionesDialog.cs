/*
 * Code-behind for a dialog that lists the ProgramacionAcciones held by a
 * ListaProgramacionesController and lets the user create, edit and delete them and switch them on
 * or off as a whole. SetController hands the controller's Programaciones to the grid, copies
 * Habilitado into the checkbox and sets the title. The Ocupado flag is bound to the controls'
 * Enabled, so it greys them out while the create and edit calls are awaited. The button and
 * checkbox handlers use _controller, so a controller must be set before the user acts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model;
using TelveRel.Bindings;

namespace AoComponents.Views
{
    using Properties;

    /// <summary>
    /// Cuadro de diálogo que muestra las programaciones dadas de alta.
    /// </summary>
    public partial class ListaProgramacionesDialog : DialogBase, IListaProgramacionesView
    {
        ListaProgramacionesController _controller;
        bool _ocupado;

        public ListaProgramacionesDialog()
        {
            InitializeComponent();

            // Only the three designer columns appear, matched to items through their
            // DataPropertyName values Activado, Inicio and Descripcion.
            _dgvProgramaciones.AutoGenerateColumns = false;
            // Together with FullRowSelect this keeps SelectedRows to at most one row, which
            // ProgramacionSeleccionada reads.
            _dgvProgramaciones.MultiSelect = false;
            // Edit and Delete are enabled again on every selection change.
            _dgvProgramaciones.SelectionChanged += (s, e) => ActualizarBotones();

            // Deshabilitar los controles cuando estamos ocupados (por ejemplo durante una petición al servidor).
            _flowpanelActions.AddBinding(nameof(Enabled), this, nameof(Ocupado)).FormatAsIsFalse();
            _dgvProgramaciones.AddBinding(nameof(Enabled), this, nameof(Ocupado)).FormatAsIsFalse();
            _chkProgramacionesHabilitadas.AddBinding(nameof(Enabled), this, nameof(Ocupado)).FormatAsIsFalse();

            // The checkbox shows or hides through this binding, while OnMostrarHabilitarChanged
            // shows or hides the Activado column, so one flag controls both.
            _chkProgramacionesHabilitadas.AddBinding(nameof(Visible), this, nameof(MostrarHabilitar));
        }

        /// <summary>
        /// Null when no row is selected or the bound item is not a ProgramacionAcciones.
        /// </summary>
        ProgramacionAcciones ProgramacionSeleccionada =>
            _dgvProgramaciones.SelectedRows.Count > 0 ? _dgvProgramaciones.SelectedRows[0].DataBoundItem as ProgramacionAcciones : null;

        /// <summary>
        /// Obtiene u establece el valor que indica si el diálogo está ocupado o no.
        /// </summary>
        /// <remarks>
        /// Durante este estado, los botones del diálogo (aceptar, cancelar, etc.) están deshabilitados.
        /// </remarks>
        public bool Ocupado
        {
            get { return _ocupado; }
            set { this.SetProperty(ref _ocupado, value); }
        }

        bool _mostrarHabilitar = true;
        public bool MostrarHabilitar
        {
            get { return _mostrarHabilitar; }
            set { this.SetProperty(ref _mostrarHabilitar, value, OnMostrarHabilitarChanged); }
        }

        void OnMostrarHabilitarChanged()
        {
            _colActivado.Visible = MostrarHabilitar;
        }

        /// <summary>
        /// Replaces the designer's placeholder texts such as _NUEVO_ with localized strings looked
        /// up by key.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            _btBorrar.Text = GetString("common.borrar");
            _btEditar.Text = GetString("common.editar");
            _btNuevo.Text = GetString("common.nuevo");

            _colInicio.HeaderText = GetString("common.inicio");
            _colDescripcion.HeaderText = GetString("common.descripcion");

            _btCerrar.Text = GetString("common.cerrar");
            _chkProgramacionesHabilitadas.Text = GetString("listaprogramaciones.chkprogramacioneshabilitadas");
        }

        public override void SetController(object controller)
        {
            // Setting the same controller again does nothing, so bindings are not rebuilt.
            if (_controller == controller)
                return;

            // Bindings to the previous controller are removed before it is replaced.
            ClearBindingsForSource(_controller);
            _controller = (ListaProgramacionesController)controller;

            // With a null controller the dialog keeps no data source changes and skips the base
            // call and the title.
            if (_controller == null)
                return;

            _dgvProgramaciones.DataSource = _controller.Programaciones;
            // _controller is already assigned here because a change to Checked raises
            // CheckedChanged, which writes back to _controller.Habilitado; going from unchecked to
            // true just writes true again without a prompt.
            _chkProgramacionesHabilitadas.Checked = _controller.Habilitado;

            base.SetController(controller);

            // Needs the controller set, since the title comes from its DeviceInfo.
            RefrescarTitulo();
        }

        void ActualizarListaProgramaciones()
        {
            // Repaints the grid so changes the controller made to the list during the await become
            // visible.
            _dgvProgramaciones.Refresh();
        }

        public override void DisposeController()
        {
            ClearBindingsForSource(_controller);
            base.DisposeController();
        }

        async void _btNuevo_Click(object sender, EventArgs e)
        {
            // While true, the action panel, grid and checkbox are disabled through the constructor
            // bindings.
            Ocupado = true;
            await _controller.CrearNuevaProgramacion();
            ActualizarListaProgramaciones();
            Ocupado = false;
        }

        void _btEditar_Click(object sender, EventArgs e)
        {
            EditarProgramacionSeleccionada();
        }

        async void _btBorrar_Click(object sender, EventArgs e)
        {
            // With no selection no confirmation is shown.
            if (ProgramacionSeleccionada == null)
                return;

            var confirmacion = MessageBox.Show(GetString("listaprogramaciones.message.borrarprogramacion.text"),
                GetString("listaprogramaciones.message.borrarprogramacion.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            // Only a Yes answer deletes; No leaves the list untouched.
            if (confirmacion == DialogResult.Yes)
            {
                await _controller.BorrarAsync(ProgramacionSeleccionada);
                ActualizarListaProgramaciones();
            }
        }

        void ActualizarBotones()
        {
            var hayProgramacionSeleccionada = ProgramacionSeleccionada != null;
            _btEditar.Enabled = hayProgramacionSeleccionada;
            _btBorrar.Enabled = hayProgramacionSeleccionada;
        }

        void _listaProgramaciones_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditarProgramacionSeleccionada();
        }

        void EditarProgramacionSeleccionada()
        {
            if (ProgramacionSeleccionada != null)
                EditarProgramacion(ProgramacionSeleccionada);
        }

        async void EditarProgramacion(ProgramacionAcciones programacion)
        {
            Ocupado = true;
            await _controller.EditarProgramacionAcciones(programacion);
            ActualizarListaProgramaciones();
            Ocupado = false;
        }

        void _dgvProgramaciones_DoubleClick(object sender, EventArgs e)
        {
            EditarProgramacionSeleccionada();
        }

        void _chkProgramacionesHabilitadas_CheckedChanged(object sender, EventArgs e)
        {
            var valor = _chkProgramacionesHabilitadas.Checked;

            // Unchecking while at least one programación exists asks for confirmation; for
            // example, with three programaciones and Cancel, valor goes back to true. Checking, or
            // unchecking an empty list, applies at once.
            if (!valor && _controller.Programaciones.Count > 0)
            {
                var confirmacion = MessageBox.Show(GetString("listaprogramaciones.message.deshabilitarprogramaciones.text"),
                    GetString("listaprogramaciones.message.deshabilitarprogramaciones.title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (confirmacion == DialogResult.Cancel)
                    valor = true;
            }

            _controller.Habilitado = valor;
            // In the Cancel case this re-checks the box, which raises CheckedChanged again with
            // valor true, so the prompt is skipped and true is written once more.
            _chkProgramacionesHabilitadas.Checked = valor;
        }

        void RefrescarTitulo()
        {
            // Without device information the title is generic and no icon is shown.
            if (_controller.DeviceInfo == null)
            {
                ShowIcon = false;
                Text = GetString("listaprogramaciones.text");
            }
            else
            {
                Text = GetString("listaprogramaciones.gate.text", _controller.DeviceInfo.Name);

                // Para un Gate mostramos un icono del color asignado.
                var bmp = GraphicsHelpers.CreateSolidImageWithFrame(16, 16, _controller.DeviceInfo.ColorDescriptor.AsWinformsColor(), 2, Color.Black);
                // The icon is a 16×16 image filled with the device's colour and framed in black.
                Icon = Icon = bmp.ToIcon();
                ShowIcon = true;
            }
        }
    }
}
