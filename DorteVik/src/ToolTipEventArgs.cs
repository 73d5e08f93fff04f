/*
 * Handler signature for tooltip events, with event data that carries no fields.
 */
using System;

namespace DorteVik
{
    public delegate void ToolTipEventHandler(object sender, ToolTipEventArgs e);

    public class ToolTipEventArgs : EventArgs
    {
    }
}
