/*
 * Shows the sensor-triggered events in a checkable list and turns user actions into calls on the
 * IListaEventosController taken from InnerController. The controller pushes state in through the
 * set-only properties: Eventos rebuilds the rows, EventosConErrorArchivo recolours them, Ocupado
 * locks the list and buttons, and the two service flags drive the switch. Each row keeps its
 * Evento in Tag, which is how selection, editing, deletion and the check boxes map back to the
 * model. The _cargando flag separates check changes made while rows are filled from those made by
 * the user, so only user changes reach ActualizarActivado.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model.Events;
using AoComponents.UI;
using DorteVik;

namespace AoComponents.Views
{
    /// <summary>
    /// The sensor-triggered events: the service switch, one row per event (its check box turns it
    /// on or off) and the buttons to create, edit and delete. Events whose audio file is missing are
    /// shown in red.
    /// </summary>
    public class ListaEventosDialog : DialogBase, IListaEventosView
    {
        private readonly CheckBox _chkHabilitado = new CheckBox { AutoSize = true, Dock = DockStyle.Top };
        private readonly ListView _listaEventos = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, CheckBoxes = true
        };
        private readonly ColumnHeader _colNombre = new ColumnHeader { Width = 200 };
        private readonly ColumnHeader _colDispositivo = new ColumnHeader { Width = 160 };
        private readonly ColumnHeader _colSensor = new ColumnHeader { Width = 120 };
        private readonly FlowLayoutPanel _flowpanelAcciones = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly Button _btNuevo = new Button();
        private readonly Button _btBorrar = new Button();
        private readonly Button _btEditar = new Button();
        /// <summary>
        /// Kept as empty arrays rather than null so the loops and Contains calls below need no null
        /// checks; the setters keep that rule by replacing null with an empty array.
        /// </summary>
        private Evento[] _eventos = new Evento[0];
        private string[] _eventosConErrorArchivo = new string[0];
        /// <summary>
        /// True only while CargarEventos fills the list; the ItemChecked handler ignores events
        /// raised in that window.
        /// </summary>
        private bool _cargando;

        public ListaEventosDialog()
        {
            _listaEventos.Columns.AddRange(new[] { _colNombre, _colDispositivo, _colSensor });
            _listaEventos.ListViewItemSorter = new ListViewColumnSorter(_listaEventos);
            _flowpanelAcciones.Controls.AddRange(new Control[] { _btNuevo, _btBorrar, _btEditar });
            // The Fill list is added before the top and bottom docked controls so that it takes
            // only the space they leave.
            Controls.Add(_listaEventos);
            Controls.Add(_chkHabilitado);
            Controls.Add(_flowpanelAcciones);

            Padding = new Padding(8);
            ClientSize = new Size(540, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;

            // This also fires when ServicioEventosHabilitado assigns a different value, so a
            // programmatic change is forwarded to SetServicioHabilitado too.
            _chkHabilitado.CheckedChanged += (s, e) => Controller.SetServicioHabilitado(_chkHabilitado.Checked);
            _btNuevo.Click += (s, e) => Controller.NuevoEvento();
            _btEditar.Click += (s, e) => EditarSeleccionado();
            _btBorrar.Click += (s, e) => Controller.BorrarEventos(Seleccionados);
            _listaEventos.DoubleClick += (s, e) => EditarSeleccionado();
            _listaEventos.SelectedIndexChanged += (s, e) => RefrescarBotones();
            _listaEventos.ItemChecked += _listaEventos_ItemChecked;
            RefrescarBotones();
        }

        public IListaEventosController Controller => InnerController as IListaEventosController;

        public Evento[] Eventos
        {
            set
            {
                _eventos = value ?? new Evento[0];
                CargarEventos();
            }
        }

        public string[] EventosConErrorArchivo
        {
            set
            {
                _eventosConErrorArchivo = value ?? new string[0];
                MarcarEventosConError();
            }
        }

        public bool Ocupado
        {
            set
            {
                _listaEventos.Enabled = !value;
                _flowpanelAcciones.Enabled = !value;
                UseWaitCursor = value;
            }
        }

        public bool ServicioEventosHabilitado
        {
            set { _chkHabilitado.Checked = value; }
        }

        public bool SoportaDeshabilitarServicio
        {
            set { _chkHabilitado.Visible = value; }
        }

        /// <summary>
        /// Maps the selected rows back to their Evento through Tag; the array is empty when nothing
        /// is selected.
        /// </summary>
        private Evento[] Seleccionados => _listaEventos.SelectedItems.Cast<ListViewItem>().Select(item => (Evento)item.Tag).ToArray();

        private void CargarEventos()
        {
            _cargando = true;
            _listaEventos.BeginUpdate();
            _listaEventos.Items.Clear();
            foreach (var evento in _eventos)
            {
                // The check box starts from Activo, and the device column falls back to the raw
                // MAC when there is no controller or it returns null for that MAC.
                var item = new ListViewItem(evento.Nombre) { Tag = evento, Checked = evento.Activo };
                item.SubItems.Add(Controller?.GetNombreDispositivoByMac(evento.Disparo.MacDispositivo) ?? evento.Disparo.MacDispositivo);
                item.SubItems.Add(evento.Disparo.Sensor);
                _listaEventos.Items.Add(item);
            }
            _listaEventos.EndUpdate();
            _cargando = false;
            // Error colours and button states are reapplied after every reload, since clearing the
            // items discards both the old colours and the selection.
            MarcarEventosConError();
            RefrescarBotones();
        }

        private void MarcarEventosConError()
        {
            foreach (ListViewItem item in _listaEventos.Items)
            {
                // A row is in error when its event ID is in the list; with {"A"}, only the event
                // whose ID is "A" gets the light red background and white text, and every other
                // row goes back to the list's own colours.
                var conError = _eventosConErrorArchivo.Contains(((Evento)item.Tag).ID);
                item.BackColor = conError ? DalvaRel.RojoClaro : _listaEventos.BackColor;
                item.ForeColor = conError ? Color.White : _listaEventos.ForeColor;
            }
        }

        private void _listaEventos_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_cargando)
                return;
            var evento = (Evento)e.Item.Tag;
            // Skips the call when the model already matches the box, so a repeated check event
            // does not send the same state twice.
            if (evento.Activo == e.Item.Checked)
                return;
            evento.Activo = e.Item.Checked;
            Controller.ActualizarActivado(evento);
        }

        private void EditarSeleccionado()
        {
            // Editing needs exactly one selected row; with none or several, double-click and the
            // edit button do nothing.
            if (_listaEventos.SelectedItems.Count == 1)
                Controller.ModificarEvento((Evento)_listaEventos.SelectedItems[0].Tag);
        }

        private void RefrescarBotones()
        {
            // With three rows selected, Editar is disabled and Borrar enabled; with none selected,
            // both are disabled.
            _btEditar.Enabled = _listaEventos.SelectedItems.Count == 1;
            _btBorrar.Enabled = _listaEventos.SelectedItems.Count > 0;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            var info = Controller?.DeviceInfo;
            // The window title gets " - " and the device name appended when the controller exposes
            // DeviceInfo.
            Text = info != null ? GetString("listaeventosdlg.text") + " - " + info.Name : GetString("listaeventosdlg.text");
            _chkHabilitado.Text = GetString("listaeventosdlg._chkhabilitado.text");
            _colNombre.Text = GetString("common.nombre");
            _colDispositivo.Text = GetString("common.dispositivos");
            _colSensor.Text = GetString("common.sensor");
            _btNuevo.Text = GetString("common.nuevo");
            _btBorrar.Text = GetString("common.borrar");
            _btEditar.Text = GetString("common.editar");
        }
    }
}
