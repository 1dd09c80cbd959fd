namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// COM result codes (winerror.h).
    /// </summary>
    public enum HResult
    {
        S_OK = 0
    }
}
