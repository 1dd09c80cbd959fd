namespace FENDALIO.PlatformInvoke.Constants
{
    /// <summary>
    /// Hook types for SetWindowsHookEx (winuser.h).
    /// </summary>
    public enum WindowsHook
    {
        WH_KEYBOARD = 2,
        WH_MOUSE = 7
    }
}
