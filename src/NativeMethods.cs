/*
 * Declares user32 imports to register a named window message and post it, with HWND_BROADCAST
 * addressing every top-level window.
 */
using System;
using System.Runtime.InteropServices;

namespace TriggerBoxConfiguration
{
    class NativeMethods
    {
        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);
        public static readonly int WM_SHOWME = NativeMethods.RegisterWindowMessage("WM_SHOWME");
        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
        public const int HWND_BROADCAST = 0xffff;
    }
}
