/*
 * Gathers Win32 constants (window-long indices, window and extended window styles, window
 * messages) and user32 imports. The imports read the foreground window, window-long values, a
 * window's parent and its text, and find a window by class or title. Of these, only WM_DESTROY is
 * read in the code shown, by the native mask window's WndProc.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Torderel.PeldeRel.Shared.Presentation {

    internal static class WinApi {

        /// <summary>
        /// The GWL_ indices are negative offsets passed as nIndex to GetWindowLong, so they are
        /// Int32, while the style masks are UInt32.
        /// </summary>
        internal const Int32 GWL_HWNDPARENT = (-8);

        internal const Int32 GWL_ID = (-12);

        internal const Int32 GWL_STYLE = (-16);

        internal const Int32 GWL_EXSTYLE = (-20);

        /// <summary>
        /// WS_OVERLAPPED is 0, so it marks the absence of WS_POPUP and WS_CHILD rather than a bit
        /// of its own.
        /// </summary>
        internal const UInt32 WS_OVERLAPPED = (0);

        /// <summary>
        /// WS_POPUP is 0x80000000, one above Int32.MaxValue, which is why the style constants are
        /// UInt32.
        /// </summary>
        internal const UInt32 WS_POPUP = (2147483648);

        internal const UInt32 WS_CHILD = (1073741824);

        internal const UInt32 WS_MINIMIZE = (536870912);

        internal const UInt32 WS_VISIBLE = (268435456);

        internal const UInt32 WS_DISABLED = (134217728);

        internal const UInt32 WS_CLIPSIBLINGS = (67108864);

        internal const UInt32 WS_CLIPCHILDREN = (33554432);

        internal const UInt32 WS_MAXIMIZE = (16777216);

        /// <summary>
        /// WS_CAPTION is a combined mask: 12582912 = 8388608 + 4194304, that is WS_BORDER |
        /// WS_DLGFRAME, so testing it with &amp; must check that both bits are set.
        /// </summary>
        internal const UInt32 WS_CAPTION = (12582912);

        internal const UInt32 WS_BORDER = (8388608);

        internal const UInt32 WS_DLGFRAME = (4194304);

        internal const UInt32 WS_VSCROLL = (2097152);

        internal const UInt32 WS_HSCROLL = (1048576);

        internal const UInt32 WS_SYSMENU = (524288);

        internal const UInt32 WS_THICKFRAME = (262144);

        internal const UInt32 WS_GROUP = (131072);

        internal const UInt32 WS_TABSTOP = (65536);

        /// <summary>
        /// WS_MINIMIZEBOX shares its bit with WS_GROUP, and WS_MAXIMIZEBOX shares its bit with
        /// WS_TABSTOP. Which meaning applies depends on whether the window has a title bar or is a
        /// dialog control.
        /// </summary>
        internal const UInt32 WS_MINIMIZEBOX = (131072);

        internal const UInt32 WS_MAXIMIZEBOX = (65536);

        /// <summary>
        /// WS_TILED, WS_ICONIC and WS_SIZEBOX are aliases with the same values as WS_OVERLAPPED,
        /// WS_MINIMIZE and WS_THICKFRAME.
        /// </summary>
        internal const UInt32 WS_TILED = (0);

        internal const UInt32 WS_ICONIC = (536870912);

        internal const UInt32 WS_SIZEBOX = (262144);

        internal const UInt32 WS_EX_DLGMODALFRAME = (1);

        internal const UInt32 WS_EX_NOPARENTNOTIFY = (4);

        internal const UInt32 WS_EX_TOPMOST = (8);

        internal const UInt32 WS_EX_ACCEPTFILES = (16);

        internal const UInt32 WS_EX_TRANSPARENT = (32);

        internal const UInt32 WS_EX_MDICHILD = (64);

        internal const UInt32 WS_EX_TOOLWINDOW = (128);

        internal const UInt32 WS_EX_WINDOWEDGE = (256);

        internal const UInt32 WS_EX_CLIENTEDGE = (512);

        internal const UInt32 WS_EX_CONTEXTHELP = (1024);

        internal const UInt32 WS_EX_RIGHT = (4096);

        /// <summary>
        /// WS_EX_LEFT, WS_EX_LTRREADING and WS_EX_RIGHTSCROLLBAR are zero defaults, so style &amp;
        /// flag is always 0 for them and they can't be tested that way.
        /// </summary>
        internal const UInt32 WS_EX_LEFT = (0);

        internal const UInt32 WS_EX_RTLREADING = (8192);

        internal const UInt32 WS_EX_LTRREADING = (0);

        internal const UInt32 WS_EX_LEFTSCROLLBAR = (16384);

        internal const UInt32 WS_EX_RIGHTSCROLLBAR = (0);

        internal const UInt32 WS_EX_CONTROLPARENT = (65536);

        internal const UInt32 WS_EX_STATICEDGE = (131072);

        internal const UInt32 WS_EX_APPWINDOW = (262144);

        /// <summary>
        /// 768 = 512 + 256, that is WS_EX_CLIENTEDGE | WS_EX_WINDOWEDGE.
        /// </summary>
        internal const UInt32 WS_EX_OVERLAPPEDWINDOW = (768);

        /// <summary>
        /// 392 = 256 + 128 + 8, that is WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST.
        /// </summary>
        internal const UInt32 WS_EX_PALETTEWINDOW = (392);

        internal const UInt32 WS_EX_LAYERED = (524288);

        internal const UInt32 WS_EX_NOINHERITLAYOUT = (1048576);

        internal const UInt32 WS_EX_LAYOUTRTL = (4194304);

        internal const UInt32 WS_EX_COMPOSITED = (33554432);

        internal const UInt32 WS_EX_NOACTIVATE = (134217728);

        /// <summary>
        /// HWND_DESKTOP is 0, the null window handle.
        /// </summary>
        internal const UInt32 HWND_DESKTOP = (0);

        internal const Int32 WM_NULL = (0);

        internal const Int32 WM_CREATE = (1);

        /// <summary>
        /// Sent while a window is being destroyed; DmsNativeMaskWindow starts its cleanup on it.
        /// </summary>
        internal const Int32 WM_DESTROY = (2);

        internal const Int32 WM_MOVE = (3);

        internal const Int32 WM_SIZE = (5);

        internal const Int32 WM_ACTIVATE = (6);

        internal const Int32 WM_SETFOCUS = (7);

        internal const Int32 WM_KILLFOCUS = (8);

        internal const Int32 WM_ENABLE = (10);

        internal const Int32 WM_SETREDRAW = (11);

        internal const Int32 WM_SETTEXT = (12);

        internal const Int32 WM_GETTEXT = (13);

        internal const Int32 WM_GETTEXTLENGTH = (14);

        internal const Int32 WM_PAINT = (15);

        internal const Int32 WM_CLOSE = (16);

        /// <summary>
        /// WM_QUIT is posted to end a message loop rather than sent to a window.
        /// </summary>
        internal const Int32 WM_QUIT = (18);

        internal const Int32 WM_ERASEBKGND = (20);

        internal const Int32 WM_SYSCOLORCHANGE = (21);

        internal const Int32 WM_SHOWWINDOW = (24);

        /// <summary>
        /// Get handle of foreground window.
        /// </summary>
        /// <returns>IntPtr</returns>
        [DllImport (@"user32.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetForegroundWindow ();

        /// <summary>
        /// Get value which is associated with given window
        /// </summary>
        /// <param name="hWnd">Window-handle from which the values are to be read.</param>
        /// <param name="nIndex">Zero-based offset to the value to be retrieved.</param>
        /// <returns>Windows-Handle</returns>
        [DllImport (@"user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        internal static extern UInt32 GetWindowLong (IntPtr hWnd, Int32 nIndex);

        /// <summary>
        /// Get handle of parent window.
        /// </summary>
        /// <returns>IntPtr</returns>
        [DllImport (@"user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
        internal static extern IntPtr GetParent (IntPtr hWnd);

        /// <summary>
        /// Gets window-text of window-handle.
        /// </summary>
        /// <param name="hWnd">Window-handle from which the values are to be read.</param>
        /// <param name="lpString">string-builder to store text.</param>
        /// <param name="nMaxCount">Max length of window-text</param>
        /// <returns>Windows-Handle</returns>
        [DllImport (@"user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern Int32 GetWindowText (IntPtr hWnd, StringBuilder lpString, Int32 nMaxCount);

        /// <summary>
        /// Find a window-instance on desktop by given classname.
        /// </summary>
        /// <param name="lpClassName">Window-class to look for,</param>
        /// <param name="lpWindowName">Window-name to look for.</param>
        /// <returns>IntPtr</returns>
        [DllImport (@"user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindWindow (String lpClassName, String lpWindowName);

    } // class

}
