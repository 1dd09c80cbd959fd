namespace FENDALIO.PlatformInvoke.Constants
{
    /// <summary>
    /// Indexes for GetDeviceCaps (wingdi.h).
    /// </summary>
    public enum DeviceCap
    {
        HORZSIZE = 4,
        VERTSIZE = 6,
        DESKTOPVERTRES = 117,
        DESKTOPHORZRES = 118
    }
}
