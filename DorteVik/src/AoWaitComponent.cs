/*
 * Keeps one marquee progress bar per busy control in a dictionary. SetWaiting with true creates
 * the bar inside the control and centres it, once per control; SetWaiting with false removes the
 * bar from the dictionary and disposes it. Disposing the component disposes any bars still shown,
 * and each call sets the control's wait cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Shows that a control is busy: a moving progress bar in its middle and the wait cursor over
    /// it, until SetWaiting is called again with false.
    /// </summary>
    public class AoWaitComponent : Component
    {
        private readonly Dictionary<Control, ProgressBar> _barras = new Dictionary<Control, ProgressBar>();

        public AoWaitComponent()
        {
        }

        public AoWaitComponent(IContainer container) : this()
        {
            container.Add(this);
        }

        public void SetWaiting(Control control, bool esperando)
        {
            control.UseWaitCursor = esperando;
            ProgressBar barra;
            // A second true call for the same control finds the key and adds no second bar, though
            // the cursor is still set.
            if (esperando && !_barras.ContainsKey(control))
            {
                barra = new ProgressBar { Style = ProgressBarStyle.Marquee, Size = new Size(Math.Min(160, control.Width), 16) };
                // For a 400x300 control the bar is 160 wide and sits at ((400-160)/2, (300-16)/2),
                // that is (120, 142).
                barra.Location = new Point((control.Width - barra.Width) / 2, (control.Height - barra.Height) / 2);
                // With no anchor the bar keeps its relative place, so it stays centred when the
                // control resizes.
                barra.Anchor = AnchorStyles.None;
                control.Controls.Add(barra);
                barra.BringToFront();
                _barras.Add(control, barra);
            }
            else if (!esperando && _barras.TryGetValue(control, out barra))
            {
                _barras.Remove(control);
                // Disposing the bar also takes it out of the control's Controls.
                barra.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var barra in _barras.Values)
                    barra.Dispose();
                _barras.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
