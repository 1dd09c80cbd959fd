namespace FENDALIO.PlatformInvoke.Constants
{
    /// <summary>
    /// TOKEN_INFORMATION_CLASS for GetTokenInformation (winnt.h).
    /// </summary>
    public enum TokenInformationClass
    {
        TokenUser = 1,
        TokenElevationType = 18
    }

    /// <summary>
    /// TOKEN_ELEVATION_TYPE (winnt.h).
    /// </summary>
    public enum TOKEN_ELEVATION_TYPE
    {
        TokenElevationTypeDefault = 1,
        TokenElevationTypeFull = 2,
        TokenElevationTypeLimited = 3
    }
}
