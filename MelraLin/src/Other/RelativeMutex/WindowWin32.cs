/*
 * Declares Unicode imports of the User32 functions that find a window by class or title and bring
 * a window to the front.
 */
using System;
using System.Runtime.InteropServices;


namespace MelraLin.Other.RelativeMutex
{
    public class WindowWin32
    {
        [DllImport("User32", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindowW(string lpClassName, string lpWindowName);
        [DllImport("User32", CharSet = CharSet.Unicode)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
