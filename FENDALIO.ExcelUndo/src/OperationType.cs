/*
 * Names the two structural operations: inserting and deleting.
 */
namespace FENDALIO.ExcelUndo
{
    public enum OperationType
    {
        Insert,
        Delete
    }
}
