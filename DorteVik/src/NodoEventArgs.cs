using System;

namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying AoNodoEventArgs and their sender.
    /// </summary>
    public delegate void AoNodoEventHandler(object sender, AoNodoEventArgs e);

    /// <summary>
    /// The node an event is about.
    /// </summary>
    public class AoNodoEventArgs : EventArgs
    {
        public AoNodoEventArgs(AoAreaNodo nodo)
        {
            Nodo = nodo;
        }

        public AoAreaNodo Nodo { get; }
    }
}
