/*
 * Event data for a node being selected, adding a public Cancel flag to the base node data.
 */
using System.Windows.Forms;

namespace DorteVik
{
    public class AoSeleccionandoNodoEventArgs : AoNodoEventArgs
    {
        public bool Cancel;
        public AoSeleccionandoNodoEventArgs(AoAreaNodo nodo, bool cancelar) : base(nodo)
        {
            this.Cancel = cancelar;
        }

        /// <summary>
        /// Chains with cancelar set to false, so Cancel starts unset.
        /// </summary>
        public AoSeleccionandoNodoEventArgs(AoAreaNodo nodo) : this(nodo, false) { }
    }
}
