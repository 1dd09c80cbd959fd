/*
 * Groups cell alignment settings, each wrapped in ISettable so a style can leave any property
 * unset instead of carrying a value for it. Wrap text, shrink to fit and merge cells use
 * ExcelYesNoGuess rather than bool.
 */
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    public interface ICellAlignmentStyle
    {
        ISettable<ExcelHAlign> HorizontalAlignment { get; }
        ISettable<ExcelVAlign> VerticalAlignment { get; }
        ISettable<int> Orientation { get; }
        ISettable<int> Indent { get; }
        ISettable<ExcelYesNoGuess> WrapText { get; }
        ISettable<ExcelYesNoGuess> ShrinkToFit { get; }
        ISettable<ExcelYesNoGuess> MergeCells { get; }
        ISettable<TextDirection> TextDirection { get; }
    }
}
