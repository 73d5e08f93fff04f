/*
 * Shows one item view per transfer item controller inside a stack panel, and lets the user change
 * the panel's width by dragging its left edge. The controller adds and removes items through the
 * public methods. Each item view is named after its controller's Id, so it can be found again for
 * removal. The clear button passes the request on to the controller. The mouse handlers share
 * _refPoint and _resizing: moving over the edge arms a resize, a left press starts it, further
 * moves change the width, and release ends it.
 */
using AoComponents.Controllers;
using TelveRel;
using TelveRel.Winforms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views.Panels
{
    public partial class ListaTransferenciasPanel : UserControlBase, IListaTransferenciasView
    {
        #region Campos y constructores.
        private IListaTransferenciasController _controller;
        /// <summary>
        /// Last screen mouse position while the pointer is over the left edge strip or dragging;
        /// Point.Empty means no resize is armed.
        /// </summary>
        private Point _refPoint = Point.Empty;
        private bool _resizing = false;

        public ListaTransferenciasPanel()
        {
            InitializeComponent();
        }
        #endregion

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            _controller = controller as IListaTransferenciasController;
        }

        private ListaTransferenciasItem GetViewItemFromController(IListaTransferenciasItemController controller)
        {
            // The Id string becomes the control name, which is the key BorrarItem uses to look the
            // view up; with duplicate Ids the name lookup returns the first match.
            var view = new ListaTransferenciasItem(){ Name = controller.Id.ToString() };
            MvcAssembler.Assemble<IListaTransferenciasItemView, IController<IListaTransferenciasItemView>>(view, controller as IController<IListaTransferenciasItemView>);
            return view;
        }

        public void CargarTransferencias(IEnumerable<IListaTransferenciasItemController> itemsTransferencia)
        {
            // The old views are copied out before Clear, because Clear detaches them without
            // disposing, and they still have to be disposed here.
            var itemsAnteriores = _stackPanel.Controls.Cast<Control>().ToArray();
            _stackPanel.Controls.Clear();
            foreach (var itemAnterior in itemsAnteriores)
            {
                itemAnterior.Dispose();
            }
            InsertarRangoItems(itemsTransferencia);
        }

        public void BorrarItem(IListaTransferenciasItemController item)
        {
            // The name indexer returns null when no view has this Id, so an unknown item is
            // ignored.
            var itemVista = _stackPanel.Controls[item.Id.ToString()];
            if (itemVista != null)
            {
                _stackPanel.Controls.Remove(itemVista);
                itemVista.Dispose();
            }
        }

        public void InsertarItem(IListaTransferenciasItemController item)
        {
            Visible = true;
            _stackPanel.Controls.Add(GetViewItemFromController(item));
        }

        public void InsertarRangoItems(IEnumerable<IListaTransferenciasItemController> items)
        {
            Visible = true;
            // Layout is suspended so the stack panel arranges itself once for the whole range
            // rather than once per item.
            _stackPanel.SuspendLayout();
            var uiItems = items.Select(GetViewItemFromController).ToArray();
            _stackPanel.Controls.AddRange(uiItems);
            _stackPanel.ResumeLayout();
        }

        private void _btLimpiar_Click(object sender, EventArgs e)
        {
            _controller.Limpiar();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!_resizing)
            {
                // Hit strip four pixels wide and full height along the left edge, in client
                // coordinates.
                var clientRec = new Rectangle(0, 0, 4, Height);
                if (clientRec.Contains(PointToClient(Control.MousePosition)))
                {
                    _refPoint = Control.MousePosition;
                    Cursor = Cursors.VSplit;
                }
                else
                {
                    _refPoint = Point.Empty;
                    Cursor = Cursors.Arrow;
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // The panel grows as the mouse moves left: for a reference X of 500 and a mouse X
                // of 490, delta is 10 and the width grows by 10, within the designer's limits of
                // 200 to 1024.
                int delta = _refPoint.X - Control.MousePosition.X;
                _refPoint = Control.MousePosition;
                var size = Size;
                size.Width += delta;
                Size = size;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press starts a resize only if the last move left the pointer on the edge strip.
            if (e.Button == MouseButtons.Left && _refPoint != Point.Empty)
            {
                _resizing = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_resizing && e.Button == MouseButtons.Left)
            {
                _resizing = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // During a drag the state is kept, so the resize continues even after the pointer
            // leaves the control.
            if (!_resizing)
            {
                _refPoint = Point.Empty;
                Cursor = Cursors.Arrow;
            }
            base.OnMouseLeave(e);
        }
    }
}
