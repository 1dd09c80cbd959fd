namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// Window messages posted to other applications' windows (winuser.h).
    /// </summary>
    public enum WindowMessages : uint
    {
        Close = 0x0010
    }
}
