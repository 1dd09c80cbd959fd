/*
 * Font settings for a cell, each optional through ISettable, with the fill color kept here beside
 * the font color. Bold and Italics exist as separate flags and again combined in FontStyle, and
 * nothing in this contract says which one applies when both are set.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    public interface ICellFontStyle
    {
        ISettable<ExcelYesNoGuess> Strikethrough { get; }
        ISettable<ExcelYesNoGuess> Bold { get; }
        ISettable<ExcelYesNoGuess> Italics { get; }
        ISettable<string> FontName { get; }
        ISettable<FontDecorationStyle> FontStyle { get; }
        ISettable<double> FontSize { get; }
        ISettable<ExcelUnderlineStyle> Underline { get; }
        ISettable<ColorEntity> Color { get; }
        ISettable<ColorEntity> FillColor { get; }
    }
}
