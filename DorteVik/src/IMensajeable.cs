/*
 * Anything that accepts a Windows message by reference, so it may modify it.
 */
using System.Windows.Forms;

namespace DorteVik
{
    public interface IMensajeable
    {
        void EnviaMensaje(ref Message m);
    }
}
