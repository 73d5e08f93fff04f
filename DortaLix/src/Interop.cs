/*
 * Static helpers that wrap Win32 calls: they load a shell32 icon by index, read a path's shell
 * display name, turn a bitmap into a cursor with a chosen hot spot, and read a window's client
 * rectangle. The icon and rectangle helpers fall back to managed equivalents when not running on
 * Windows NT.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace DortaLix
{
    /// <summary>
    /// The class is abstract and has only static members, so callers use it without creating
    /// instances.
    /// </summary>
    public abstract class Interop
    {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemoveViewer, IntPtr hWndNextViewer);

        [DllImport("User32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("Gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static Icon GetShell32Icon(int index)
        {
            // Elsewhere than Windows there is no shell32: the generic application icon.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return SystemIcons.Application;

            // ExtractIcon is given the calling process handle and the full path of shell32.dll in
            // the system directory, and index picks the icon inside that file.
            IntPtr hProcess = Process.GetCurrentProcess().Handle;
            string sysDir = Path.Combine(Environment.SystemDirectory, "shell32.dll");

            IntPtr hIcon = NativeMethods.ExtractIcon(hProcess, sysDir, index);

            return Icon.FromHandle(hIcon);
        }

        public static string GetDisplayName(string path)
        {
            SHFILEINFO shfi = new SHFILEINFO();
            string res = null;
            IntPtr ip;

            // The path is copied to unmanaged ANSI memory for the call and freed afterwards, and a
            // zero result from SHGetFileInfo leaves res null.
            ip = Marshal.StringToHGlobalAnsi(path);

            if (0 != NativeMethods.SHGetFileInfo(ip, (uint)FileAttributes.Normal, shfi, (uint)Marshal.SizeOf(shfi), (uint)SHFILEINFOA.SHGFI_DISPLAYNAME))
                res = shfi.szDisplayName;

            Marshal.FreeHGlobal(ip);

            return res;
        }

        public static Cursor CreateCursor(Bitmap bmp, int xHotSpot, int yHotSpot)
        {
            IconInfo tmp = new IconInfo();

            IntPtr hIcon = bmp.GetHicon();
            // GetIconInfo fills tmp with the icon's mask and color bitmaps, and clearing fIcon and
            // setting the hot spot makes CreateIconIndirect build a cursor from them.
            NativeMethods.GetIconInfo(hIcon, tmp);

            tmp.xHotspot = xHotSpot;
            tmp.yHotspot = yHotSpot;
            tmp.fIcon = false;

            IntPtr ptr = NativeMethods.CreateIconIndirect(tmp);

            // The intermediate icon and both bitmaps from GetIconInfo are released once the cursor
            // handle has been created.
            DestroyIcon(hIcon);
            DeleteObject(tmp.hbmMask);
            DeleteObject(tmp.hbmColor);
            
            return new Cursor(ptr);
        }

        public static Rectangle GetRectanguloCliente(IWin32Window f)
        {
            // Elsewhere than Windows the form's own client rectangle.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return ((Control)f).ClientRectangle;

            RECT r = new RECT();

            // If GetClientRect fails, the caller gets Rectangle.Empty instead.
            if (NativeMethods.GetClientRect(f.Handle, r))
                return Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom);

            return Rectangle.Empty;
        }
    }
}
