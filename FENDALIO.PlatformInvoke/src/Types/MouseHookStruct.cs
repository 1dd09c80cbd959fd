using System;
using System.Runtime.InteropServices;
using FENDALIO.PlatformInvoke.Structs;

namespace FENDALIO.PlatformInvoke.Types
{
    /// <summary>
    /// Win32 MOUSEHOOKSTRUCT, the lParam of a WH_MOUSE hook.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MouseHookStruct
    {
        public POINT pt;
        public IntPtr hwnd;
        public uint wHitTestCode;
        public IntPtr dwExtraInfo;
    }

    /// <summary>
    /// Win32 MOUSEHOOKSTRUCTEX: MOUSEHOOKSTRUCT followed by mouseData (wheel delta in the high word).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MouseHookStructEx
    {
        public POINT pt;
        public IntPtr hwnd;
        public uint wHitTestCode;
        public IntPtr dwExtraInfo;
        public int mouseData;
    }
}
