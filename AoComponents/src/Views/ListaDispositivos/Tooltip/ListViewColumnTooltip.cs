/*
 * Shows an item's ToolTipText in a titled tooltip while the pointer is over the first cell of a
 * row in the attached ListView. Assigning List moves the MouseMove handler from the old list to
 * the new one, and Dispose detaches it before disposing the tooltip. Each move is filtered twice,
 * by position and by the subitem hit, so the tooltip is shown or cleared only when the pointer
 * enters a different cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AoComponents.Views.ListaDispositivos.Tooltip
{
    public class ListViewColumnTooltip : IComponent, IDisposable
    {
        private Point _lastMouseHit = Point.Empty;

        private ListViewItem.ListViewSubItem _lastSubItemHit;

        private ListView _list;

        private ToolTip _tooltip = new ToolTip();

        /// <summary>
        /// Milliseconds passed to ToolTip.Show; 20000 keeps the balloon up for 20 seconds.
        /// </summary>
        public int ToolTipDuration { get; set; } = 20000;

        public ListView List
        {
            get { return _list; }
            set {
                if (_list == value) {
                    return;
                }
                OnListChanging();
                _list = value;
                OnListChanged();
            }
        }

        public ISite Site { get; set; }

        public event EventHandler Disposed;

        /// <summary>
        /// Leaves _list set; only its handler is removed.
        /// </summary>
        public void Dispose() {
            OnListChanging();
            _tooltip.Dispose();
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        private void _list_MouseMove(object sender, MouseEventArgs e) {
            TryRefreshTooltip(e.Location);
        }

        /// <summary>
        /// Clears unless the hit is the row's first subitem and the item has non-blank ToolTipText,
        /// so empty space and other columns clear it.
        /// </summary>
        private bool MustClearTooltip(ListViewHitTestInfo hitInfo) {
            if (hitInfo.Item != null && hitInfo.SubItem != null) {
                var firstSubitem = hitInfo.Item?.SubItems[0];
                if (ReferenceEquals(firstSubitem, hitInfo.SubItem)) {
                    return string.IsNullOrWhiteSpace(hitInfo.Item.ToolTipText);
                }
            }
            return true;
        }

        private bool MustUpdateTooltip(ListViewHitTestInfo hitInfo) {
            return !ReferenceEquals(hitInfo.SubItem, _lastSubItemHit);
        }

        private void OnListChanged() {
            if (_list == null) return;
            _list.MouseMove += _list_MouseMove;
        }

        private void OnListChanging() {
            if (_list == null) return;
            _list.MouseMove -= _list_MouseMove;
        }

        private void TryRefreshTooltip(Point mousePosition) {
            // Repeated events at the same point return here, before any hit test.
            if (!CheckAndUpdate(mousePosition, ref _lastMouseHit)) {
                return;
            }
            ListViewHitTestInfo hitInfo = List.HitTest(mousePosition);
            // _lastSubItemHit is updated even when the tooltip is then cleared, so further moves
            // inside the same cell do nothing.
            if (!CheckAndUpdate(hitInfo.SubItem, ref _lastSubItemHit)) {
                return;
            }
            if (MustClearTooltip(hitInfo)) {
                ClearTooltip();
                return;
            }
            // The title is the first cell's text, which is also the cell under the pointer.
            string title = hitInfo.Item.SubItems[0].Text;
            string text = hitInfo.Item.ToolTipText;
            SetTooltip(title, text, mousePosition);
        }

        private void ClearTooltip() {
            // Clears the assigned text and hides any balloon opened by Show.
            _tooltip.SetToolTip(List, string.Empty);
            _tooltip.Hide(List);
        }

        private void SetTooltip(string title, string text, Point location) {
            _tooltip.ToolTipTitle = title;
            _tooltip.Show(text, List, location, ToolTipDuration);
        }

        /// <summary>
        /// Returns true and stores value when it differs from backvalue under the default comparer;
        /// Point values compare by coordinates.
        /// </summary>
        private static bool CheckAndUpdate<T>(T value, ref T backvalue) {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(value, backvalue)) {
                return false;
            }
            backvalue = value;
            return true;
        }
    }
}
