/*
 * Composes a whole cell style from five parts: number format, alignment, font, borders and size.
 */
namespace FENDALIO.QuickKeysCycles
{
    public interface ICellStyle
    {
        INumberFormatStyle NumberFormatStyle { get; }
        ICellAlignmentStyle AlignmentStyle { get; }
        ICellFontStyle Font { get; }
        IBorderStyle CellBorder { get; }
        ICellSizeStyle SizeStyle { get; }
    }
}
