/*
 * Exposes the Win32 SetForegroundWindow call, which asks Windows to bring the window behind a
 * handle to the front.
 */
using System;
using System.Runtime.InteropServices;

namespace ELVELIA
{
    internal static class Natives
    {
        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
