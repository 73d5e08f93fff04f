/*
 * Shows SIP assignments in a read-only grid bound to an observable list, and keeps that list in
 * step with each array given to Asignaciones, changing it in place so unchanged rows stay put.
 * Grid cells for the state column are turned from SipState values into localized text. A click on
 * the button column asks that row's assignment to edit itself.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Evbeto.AIP;
using TelveRel;
using TelveRel.Bindings;
using AoComponents.Helpers;
using AoComponents.Controllers;
using AoComponents.Controllers.ListaAsignacionesSip;

namespace AoComponents.Views
{
    public partial class ListaAsignacionesSipView : DialogBase, IListaAsignacionesSipView
    {
        /// <summary>
        /// The as cast yields null when the inner controller does not implement this interface.
        /// </summary>
        public IListaAsignacionesSipController Controller => InnerController as IListaAsignacionesSipController;
        private readonly ObservableBindingList<IAsignacionSip> _items = new ObservableBindingList<IAsignacionSip>();

        public ListaAsignacionesSipView()
        {
            InitializeComponent();

            // The grid shows the list's items, so adding or removing items updates the rows.
            _dgvAsignaciones.DataSource = _items;
        }

        public IAsignacionSip[] Asignaciones
        {
            get => _items.ToArray();
            set
            {
                // Taken before any change, because the rebinding below applies only when the list
                // goes from empty to filled: from 0 to 3 items it rebinds, from 2 to 3 it does
                // not. A null value is not accepted.
                var estabaVacia = _items.Count == 0;
                // Eliminar las no contenidas en la nueva lista
                _items.RemoveItemsWhere(it => value.Contains(it) == false);
                // Añadir las nuevas
                value.Where(it => _items.Contains(it) == false).ToArray().AddTo(_items);
                // Mono maps the columns on the properties of the list's first item, so the grid is
                // bound again once the first items are in.
                if (estabaVacia && _items.Count > 0)
                {
                    // Clearing the source first makes the grid map its columns again when the list
                    // is set back.
                    _dgvAsignaciones.DataSource = null;
                    _dgvAsignaciones.DataSource = _items;
                }
            }
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            Text = GetString("listsipassigment.text");
            _colName.HeaderText = GetString("common.nombre");
            _colExtension.HeaderText = GetString("common.extension");
            _colSipserver.HeaderText = GetString("common.servidorsip");
            _colState.HeaderText = GetString("common.estado");
            // The button column has no header text.
            _colSetSIPParams.HeaderText = "";
            _btCerrar.Text = GetString("common.cerrar");

            _colSetSIPParams.UseColumnTextForButtonValue = true;
            // Every button cell shows this localized text, not a bound value.
            _colSetSIPParams.Text = GetString("listsipassigment.btnconfigure.text");
        }

        private void _dgvAsignaciones_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on headers give an index of -1 and are ignored.
            if(e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // The cast gives null for every column except the button column, so only that column
            // edits.
            var cell = _dgvAsignaciones.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewButtonCell;
            if(cell == null)
            {
                return;
            }

            (cell.OwningRow.DataBoundItem as IAsignacionSip).EditarAsignacionSip();
        }

        private void _dgvAsignaciones_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if(_colState != _dgvAsignaciones.Columns[e.ColumnIndex])
            {
                return;
            }

            // Only a SipState is turned into its text; Mono also formats the cell with an empty
            // text, which is left as it is.
            if (!(e.Value is SipState estado))
                return;
            // FormattingApplied stops the grid from formatting the value again.
            e.Value = GetTextoEstadoSip(estado);
            e.FormattingApplied = true;
        }

        private string GetTextoEstadoSip(SipState estado)
        {
            switch(estado)
            {
                case SipState.Disconnected:
                    return GetString("configuraciondispositivofrm.estadosip.desconectado.text");
                case SipState.Registered:
                    return GetString("configuraciondispositivofrm.estadosip.registrado.text");
                case SipState.CallInProgress:
                    return GetString("configuraciondispositivofrm.estadosip.llamando.text");
                case SipState.Registering:
                    return GetString("configuraciondispositivofrm.estadosip.procesoregistro.text");
                // Any state not handled above is shown with the error text.
                default:
                    return GetString("configuraciondispositivofrm.estadosip.error.text");
            }
        }
    }

}
