/*
 * Adds a writable Style but does not extend ICellStyleDescriptor.
 */
namespace FENDALIO.QuickKeysCycles
{
    public interface ICellStyleDescriptorWithEditableStyle
    {
        ICellStyle Style { get; set; }
    }
}
