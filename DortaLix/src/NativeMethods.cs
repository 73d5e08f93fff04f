/*
 * Declares shell32 and user32 functions for P/Invoke, with the sequential-layout classes they read
 * or fill. The data types are classes, not structs, so each is passed to native code as a pointer,
 * and [In, Out] copies the filled fields back.
 */
using System;
using System.Runtime.InteropServices;

namespace DortaLix
{
	/// <summary>
	/// Win32 declarations Interop calls (shell32 and user32); they exist on Windows only.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);

		/// <summary>
		/// Ansi, matching the Ansi layout of SHFILEINFO below.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Ansi)]
		public static extern int SHGetFileInfo(IntPtr pszPath, uint dwFileAttributes, [In, Out] SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		[DllImport("user32.dll")]
		public static extern bool GetIconInfo(IntPtr hIcon, [In, Out] IconInfo piconinfo);

		[DllImport("user32.dll")]
		public static extern IntPtr CreateIconIndirect(IconInfo piconinfo);

		[DllImport("user32.dll")]
		public static extern bool GetClientRect(IntPtr hWnd, [In, Out] RECT lpRect);
	}

	[StructLayout(LayoutKind.Sequential)]
	internal class RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal class SHFILEINFO
	{
		public IntPtr hIcon;
		public int iIcon;
		public uint dwAttributes;
		/// <summary>
		/// Inline fixed-length character arrays of 260 and 80, as the native struct lays them out.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szDisplayName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
		public string szTypeName;
	}

	/// <summary>
	/// The SHGetFileInfo flags used.
	/// </summary>
	internal enum SHFILEINFOA : uint
	{
		/// <summary>
		/// Asks SHGetFileInfo to fill szDisplayName.
		/// </summary>
		SHGFI_DISPLAYNAME = 0x200
	}

	[StructLayout(LayoutKind.Sequential)]
	internal class IconInfo
	{
		/// <summary>
		/// A bool marshals by default as a 4-byte Win32 BOOL.
		/// </summary>
		public bool fIcon;
		public int xHotspot;
		public int yHotspot;
		public IntPtr hbmMask;
		public IntPtr hbmColor;
	}
}
