/*
 * A size-and-flags struct and a notification header holding the sending window handle, sender id
 * and code.
 */
using System;
using System.Windows.Forms;

namespace DorteVik
{
    public struct InitCommonControlsEX
    {
        public int dwSize;
        public int dwICC;
    }
    public struct Nmhdr
    {
        public IntPtr HWndFrom;
        public UIntPtr IdFrom;
        public int Code;
    }
}
