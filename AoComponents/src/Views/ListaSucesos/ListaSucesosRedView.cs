/*
 * Lists the occurrences tracked by an IListaSucesosRedController and keeps the rows in step with
 * the controller's SucesosControllers list by rebuilding them on every ListChanged. The
 * subscription follows the controller: it moves when InnerController changes and is dropped in
 * DisposeController. Each row holds its ISucesoRedController in Tag, so the cancel button and its
 * enabled state work on the live objects. The filter combo writes the chosen FiltroEstadoSucesos
 * back to the controller, and the clear button asks it to drop completed occurrences.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers.ListaSucesos;
using AoComponents.Model.Sucesos;
using AoComponents.UI.Legacy;

namespace AoComponents.Views.ListaSucesos
{
    /// <summary>
    /// The occurrences on the network (an MDI child): the messages, instant messages and events
    /// its controller follows, filtered by state; the selected active ones can be cancelled and
    /// the finished ones cleared.
    /// </summary>
    public class ListaSucesosRedView : DialogBase, IListaSucesosRedView, ICulturizable
    {
        private readonly ListView _lista = new ListView();
        private readonly ComboBox _cboxFiltro = new ComboBox();
        private readonly Button _btCancelar = new Button();
        private readonly Button _btLimpiar = new Button();
        private readonly ColumnHeader _colNombre = new ColumnHeader { Width = 160 };
        private readonly ColumnHeader _colTipo = new ColumnHeader { Width = 100 };
        private readonly ColumnHeader _colFuente = new ColumnHeader { Width = 110 };
        private readonly ColumnHeader _colInicio = new ColumnHeader { Width = 120 };
        private readonly ColumnHeader _colFin = new ColumnHeader { Width = 120 };
        private readonly ColumnHeader _colEstado = new ColumnHeader { Width = 90 };
        /// <summary>
        /// Cached typed controller; it is also the object whose list event this view is subscribed
        /// to, so it must be unsubscribed before being replaced or cleared.
        /// </summary>
        private IListaSucesosRedController _controller;

        public ListaSucesosRedView()
        {
            Size = new Size(640, 260);
            ShowInTaskbar = false;
            var barra = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            _cboxFiltro.DropDownStyle = ComboBoxStyle.DropDownList;
            _btCancelar.AutoSize = true;
            _btLimpiar.AutoSize = true;
            barra.Controls.AddRange(new Control[] { _cboxFiltro, _btCancelar, _btLimpiar });
            _lista.Dock = DockStyle.Fill;
            _lista.View = View.Details;
            _lista.FullRowSelect = true;
            _lista.HideSelection = false;
            _lista.Columns.AddRange(new[] { _colNombre, _colTipo, _colFuente, _colInicio, _colFin, _colEstado });
            Controls.Add(_lista);
            Controls.Add(barra);

            // SelectionChangeCommitted is raised only by a user selection, so the SelectedValue
            // set during language loading does not write back to the controller.
            _cboxFiltro.SelectionChangeCommitted += _cboxFiltro_SelectionChangeCommitted;
            _btCancelar.Click += (s, e) => CancelarSeleccionados();
            _btLimpiar.Click += (s, e) => _controller?.LimpiarSucesosCompletados();
            _lista.SelectedIndexChanged += (s, e) => HabilitarCancelar();
        }

        protected override void OnInnerControllerChanged()
        {
            // Unsubscribing from the previous controller first keeps a replaced controller from
            // still redrawing this view.
            if (_controller != null)
            {
                _controller.SucesosControllers.ListChanged -= SucesosControllers_ListChanged;
            }
            _controller = InnerController as IListaSucesosRedController;
            if (_controller != null)
            {
                _controller.SucesosControllers.ListChanged += SucesosControllers_ListChanged;
            }
            // Rebuilds at once, which leaves an empty list when the new controller is not an
            // IListaSucesosRedController.
            CargarSucesos();
        }

        public override void DisposeController()
        {
            if (_controller != null)
            {
                _controller.SucesosControllers.ListChanged -= SucesosControllers_ListChanged;
                _controller = null;
            }
            base.DisposeController();
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            Text = GetString("mainfrm._menuopcionsucesos.text");
            _colNombre.Text = GetString("common.nombre");
            _colTipo.Text = GetString("common.tipo");
            _colFuente.Text = GetString("listasucesosredview.fuente");
            _colInicio.Text = GetString("common.inicio");
            _colFin.Text = GetString("common.fin");
            _colEstado.Text = GetString("common.estado");
            _btCancelar.Text = GetString("common.cancelar");
            _btLimpiar.Text = GetString("listasucesosredview.limpiar");
            _cboxFiltro.DisplayMember = "Text";
            _cboxFiltro.ValueMember = "Value";
            _cboxFiltro.DataSource = GetBindableFromEnum<FiltroEstadoSucesos>().Get();
            _cboxFiltro.SelectedValue = _controller?.Filtro ?? FiltroEstadoSucesos.Todos;
            CargarSucesos();
        }

        void ICulturizable.CargarIdiomaActual()
        {
            LoadCultureResources();
        }

        private void _cboxFiltro_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (_controller != null)
            {
                _controller.Filtro = (FiltroEstadoSucesos)_cboxFiltro.SelectedValue;
            }
        }

        private void SucesosControllers_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ListChanged may arrive off the UI thread; BeginInvoke queues the rebuild on the UI
            // thread without blocking the sender.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(CargarSucesos));
            }
            else
            {
                CargarSucesos();
            }
        }

        private void CargarSucesos()
        {
            // The selection is saved by SucesoId before clearing and restored per row, so a
            // rebuild keeps the same occurrences selected even when their positions change.
            var seleccionados = _lista.SelectedItems.Cast<ListViewItem>().Select(i => ((ISucesoRedController)i.Tag).SucesoId).ToList();
            _lista.BeginUpdate();
            _lista.Items.Clear();
            // ToList takes a snapshot to iterate; with no controller the list is left empty.
            foreach (var suceso in _controller?.SucesosControllers.ToList() ?? new System.Collections.Generic.List<ISucesoRedController>())
            {
                bool activo = suceso.Estado == EstadoSuceso.Activo;
                var item = new ListViewItem(suceso.Nombre) { Tag = suceso };
                item.SubItems.Add(ResourceManager.GetStringEnum(suceso.Tipo));
                item.SubItems.Add(suceso.Fuente);
                item.SubItems.Add(suceso.Inicio.ToString("G"));
                // Active occurrences have no end yet, so their Fin cell stays blank; occurrences
                // in Error are drawn in dark red.
                item.SubItems.Add(activo ? "" : suceso.Fin.ToString("G"));
                item.SubItems.Add(ResourceManager.GetStringEnum(suceso.Estado));
                item.ForeColor = suceso.Estado == EstadoSuceso.Error ? Color.DarkRed : SystemColors.WindowText;
                item.Selected = seleccionados.Contains(suceso.SucesoId);
                _lista.Items.Add(item);
            }
            _lista.EndUpdate();
            // Recomputed because a selected occurrence may have changed state since the last
            // rebuild.
            HabilitarCancelar();
        }

        private void HabilitarCancelar()
        {
            // Enabled when at least one selected row is Activo; with two rows selected, one Activo
            // and one finished, it is enabled and CancelarSeleccionados cancels only the active
            // one.
            _btCancelar.Enabled = _lista.SelectedItems.Cast<ListViewItem>().Any(i => ((ISucesoRedController)i.Tag).Estado == EstadoSuceso.Activo);
        }

        private void CancelarSeleccionados()
        {
            // The selection is copied first, so the loop keeps its own set even if the rows are
            // rebuilt while cancelling.
            foreach (var suceso in _lista.SelectedItems.Cast<ListViewItem>().Select(i => (ISucesoRedController)i.Tag).ToList())
            {
                if (suceso.Estado == EstadoSuceso.Activo)
                {
                    suceso.Cancelar();
                }
            }
        }
    }
}
