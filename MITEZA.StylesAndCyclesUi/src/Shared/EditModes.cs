/*
 * Explicit values pin Create, Duplicate and Edit to 0, 1 and 2.
 */
namespace MITEZA.StylesAndCyclesUi.Shared
{
    public enum EditModes
    {
        Create = 0,
        Duplicate = 1,
        Edit = 2
    }
}
