/*
 * Names the two grouping operations: creating a group and removing one.
 */
namespace FENDALIO.ExcelUndo
{
    public enum GroupingOperationType
    {
        Group,
        Ungroup,
    }
}
