using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace DorteVik
{
    /// <summary>
    /// Icons of the system shell. Where there is no shell32 (Mono on Linux), every index gets the
    /// generic application icon.
    /// </summary>
    internal static class Interop
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);

        public static Icon GetShell32Icon(int index)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return SystemIcons.Application;

            string shell32 = Path.Combine(Environment.SystemDirectory, "shell32.dll");
            return Icon.FromHandle(ExtractIcon(Process.GetCurrentProcess().Handle, shell32, index));
        }
    }
}
