// Stand-in for the framework's Win32 window-management wrapper (Torderel.Framework.Interop.WinApi.WindowsMgt.Windowing):
// the members the suite calls, passed straight to user32. Under Mono there is no user32, so each call throws DllNotFoundException.
using System;
using System.Runtime.InteropServices;

namespace Torderel.Framework.Interop.WinApi.WindowsMgt
{
    public static class Windowing
    {
        public enum GetWindowLongFlag
        {
            GWL_HWNDPARENT = -8,
            GWL_ID = -12,
            GWL_STYLE = -16,
            GWL_EXSTYLE = -20,
        }

        public static IntPtr GetWindowLong(IntPtr hWnd, GetWindowLongFlag flag)
        {
            return NativeGetWindowLong(hWnd, (int)flag);
        }

        [Obsolete("Use SetWindowLongPtr on 64-bit windows.")]
        public static int SetWindowLong(IntPtr hWnd, GetWindowLongFlag flag, int newValue)
        {
            return NativeSetWindowLong(hWnd, (int)flag, newValue);
        }

        public static bool EnableWindow(IntPtr hWnd, int enable)
        {
            return NativeEnableWindow(hWnd, enable != 0);
        }

        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return NativeSendMessage(hWnd, msg, wParam, lParam);
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        private static extern IntPtr NativeGetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int NativeSetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        private static extern bool NativeEnableWindow(IntPtr hWnd, bool bEnable);
    }
}
