/*
 * Enumerations for name prefix, scope, dynamicness and array layout; the first three count from 1,
 * ArrayLayout from 0.
 */
namespace FENDALIO.ExcelWrappers.Utils
{
    public enum NamePrefix
    {
        CIQUNR = 1,
        NR,
    }

    public enum Scope
    {
        Workbook = 1,
        Sheet
    }

    public enum Dynamicness
    {
        Dynamic = 1,
        Static
    }

    public enum ArrayLayout
    { Down = 0, Across, Matrix }
}
