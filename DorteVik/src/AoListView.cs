using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// ListView that reports vertical scrolling through a Scroll event: the scroll bar messages
    /// where the platform sends them, and each mouse wheel step as a small step followed by
    /// EndScroll.
    /// </summary>
    public class AoListView : ListView
    {
        private const int WM_VSCROLL = 0x115;

        public event ScrollEventHandler Scroll;

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            Scroll?.Invoke(this, e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL)
                OnScroll(new ScrollEventArgs((ScrollEventType)(m.WParam.ToInt64() & 0xFFFF), 0, ScrollOrientation.VerticalScroll));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            var tipo = e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
            OnScroll(new ScrollEventArgs(tipo, 0, ScrollOrientation.VerticalScroll));
            OnScroll(new ScrollEventArgs(ScrollEventType.EndScroll, 0, ScrollOrientation.VerticalScroll));
        }
    }
}
