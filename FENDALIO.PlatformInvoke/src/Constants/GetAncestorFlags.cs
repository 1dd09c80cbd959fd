namespace FENDALIO.PlatformInvoke.Constants
{
    /// <summary>
    /// GA_* flags for GetAncestor (winuser.h).
    /// </summary>
    public enum GetAncestorFlags : uint
    {
        GetAncestorParent = 1,
        GetAncestorRoot = 2,
        ROOT_WINDOW = 2,
        GetAncestorRootOwner = 3
    }
}
