/*
 * Five selection kinds; ChartObject shares Chart's value, so both compare equal.
 */
namespace FENDALIO.Linking
{
    public enum ExcelSelectionType
    {
        None,
        Range,
        Chart,
        Object,
        Ranges,
        ChartObject = Chart
    }
}
