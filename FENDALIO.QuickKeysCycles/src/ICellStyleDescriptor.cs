/*
 * Names and identifies a style, with flags for deleting and editing and a CopyOf string.
 */
namespace FENDALIO.QuickKeysCycles
{
    public interface ICellStyleDescriptor : INamedItem
    {
        string CopyOf { get; }
        ICellStyle Style { get; }
        string Id { get; }
        bool CanBeDeleted { get; }
        bool CanBeEdited { get; }
    }
}
