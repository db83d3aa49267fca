/*
 * Wraps user32 window-style calls to add the extended transparent style to a window, so that mouse
 * input passes through it to windows beneath.
 */
using System;
using System.Runtime.InteropServices;

namespace WPFOSD
{
    public static class WindowsServices
    {
        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        const int WS_EX_TRANSPARENT = 0x00000020;
        const int GWL_EXSTYLE = (-20);

        public static void SetWindowExTransparent(IntPtr hwnd)
        {
            var extendedStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
            // ORing the new flag in keeps every existing extended style bit.
            SetWindowLong(hwnd, GWL_EXSTYLE, extendedStyle | WS_EX_TRANSPARENT);
        }
    }
}
