/*
 * Holds a cell style as a flat record of values, which CellStyle.CreateFrom turns into a CellStyle
 * and builds from a descriptor.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    /// <summary>
    /// Most attributes are Settable so that each carries an IsSet flag next to its value. Borders
    /// instead keep plain values with one bool per side, and Id, Name and CopyOf are plain strings.
    /// </summary>
    public class CellStyleData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// CopyOf is filled from a descriptor by CellStyle.CreateFrom and is not read when a
        /// CellStyle is built from this record.
        /// </summary>
        public string CopyOf { get; set; }

        public Settable<string> NumberFormat { get; set; }
        
        public Settable<ExcelHAlign> HorizontalAlignment { get; set; }
        public Settable<ExcelVAlign> VerticalAlignment { get; set; }
        public Settable<int> Orientation { get; set; }
        public Settable<int> Indent { get; set; }
        public Settable<ExcelYesNoGuess> WrapText { get; set; }
        public Settable<ExcelYesNoGuess> ShrinkToFit { get; set; }
        public Settable<ExcelYesNoGuess> MergeCells { get; set; }
        public Settable<TextDirection> TextDirection { get; set; }

        public Settable<ExcelYesNoGuess> Strikethrough { get; set; }
        public Settable<ExcelYesNoGuess> Bold { get; set; }
        public Settable<ExcelYesNoGuess> Italics { get; set; }
        /// <summary>
        /// Font is the font name. It maps to the font sub-style's FontName, and FontStyle holds the
        /// decoration.
        /// </summary>
        public Settable<string> Font { get; set; }
        public Settable<FontDecorationStyle> FontStyle { get; set; }
        public Settable<double> FontSize { get; set; }
        public Settable<ExcelUnderlineStyle> Underline { get; set; }

        public Settable<ColorEntitySettingsData> FontColor { get; set; }

        /// <summary>
        /// These flags decide whether each side counts as set. The style, weight and color fields
        /// for a side are read whatever the flag says.
        /// </summary>
        public bool IsTopBorderSet { get; set; }
        public bool IsBottomBorderSet { get; set; }
        public bool IsRightBorderSet { get; set; }
        public bool IsLeftBorderSet { get; set; }

        public ExcelLineStyle BorderStyleTop { get; set; }
        public ExcelBorderWeight BorderWeightTop { get; set; }

        /// <summary>
        /// Border colors may be null. Building a CellStyle replaces a null with black.
        /// </summary>
        public ColorEntitySettingsData BorderColorTop { get; set; }

        public ExcelLineStyle BorderStyleBottom { get; set; }
        public ExcelBorderWeight BorderWeightBottom { get; set; }

        public ColorEntitySettingsData BorderColorBottom { get; set; }
        
        public ExcelLineStyle BorderStyleLeft { get; set; }
        public ExcelBorderWeight BorderWeightLeft { get; set; }

        public ColorEntitySettingsData BorderColorLeft { get; set; }

        public ExcelLineStyle BorderStyleRight { get; set; }
        public ExcelBorderWeight BorderWeightRight { get; set; }

        public ColorEntitySettingsData BorderColorRight { get; set; }

        public Settable<ColorEntitySettingsData> FillColor { get; set; }
        
        public Settable<double> RowHeight { get; set; }
        public Settable<double> ColumnWidth { get; set; }
    }
}
