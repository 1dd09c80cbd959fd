/*
 * Seven values without aliases, numbered zero to six in the order declared.
 */
namespace FENDALIO.Linking.Interfaces
{
    public enum LinkedItemsToGet
    {
        All,
        UpdatesAvailable,
        NewVersions,
        Locked,
        ButNotThoseWithScale,
        ButNotThoseWithZOrder,
        ButNotTheseWithShape
    }
}
