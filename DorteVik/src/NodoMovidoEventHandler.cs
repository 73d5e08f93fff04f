/*
 * Handler signature and event data for a moved node; the data adds nothing to AoNodoEventArgs.
 */
namespace DorteVik
{
    public delegate void AoNodoMovidoEventHandler(object sender, AoNodoMovidoEventArgs e);

    public class AoNodoMovidoEventArgs : AoNodoEventArgs
    {
        public AoNodoMovidoEventArgs(AoAreaNodo nodo) : base(nodo)
        {
        }
    }
}
