/*
 * Fills the background of checked toolstrip buttons that toggle on click with the
 * GradientActiveCaption system colour, so their active state stands out; other buttons keep the
 * professional renderer's default background.
 */
using System.Windows.Forms;
using System.Drawing;

namespace AoComponents.UI
{
    /// <summary>
    /// Determines whether the Tool Strip item is correctly marked as active.
    /// </summary>
    public class ToolStripCheckedStateRenderer : ToolStripProfessionalRenderer
    {
        /// <inheritdoc/>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item is ToolStripButton button && button.CheckOnClick && button.Checked)
            {
                // Covers the whole item, starting at its top-left corner.
                var bounds = new Rectangle(Point.Empty, e.Item.Size);
                e.Graphics.FillRectangle(SystemBrushes.GradientActiveCaption, bounds);
            } else
            {
                // Buttons without CheckOnClick get the default look even when Checked is set.
                base.OnRenderButtonBackground(e);
            }
        }
    }
}
