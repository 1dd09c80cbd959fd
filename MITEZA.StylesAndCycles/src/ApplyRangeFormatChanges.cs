/*
 * Applies one format cycle step to an Excel range. The constructor takes the step's list of
 * property/value string pairs, keeping only enabled ones for custom steps. ApplyChanges walks that
 * list in order and sends each pair to a setter that parses the string and writes font, interior,
 * alignment, size, border, gradient, merge or text-case settings through the range wrapper,
 * disposing each COM wrapper it opens. Border edges whose line style is "None" or "Noborder" are
 * queued in instance fields during the loop and cleared only after it ends. Most setters wrap
 * failures in AutomationActionException with a localized message. Only FontName, FontColor and
 * NumberFormat changes produce an undo record, and the caller receives the last one produced.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Interfaces;
using static FENDALIO.QuickKeysCycles.CellStyle;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Exceptions;
using FENDALIO.Settings;
using FENDALIO.Logging;
using Newtonsoft.Json;
using MITEZA.ExcelUndoCustom;
using MITEZA.ExcelUndoCustom.UndoObjects;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Color = System.Drawing.Color;
using Excel = Microsoft.Office.Interop.Excel;
using Range = FENDALIO.ExcelWrappers.Range;
namespace MITEZA.StylesAndCycles
{
    /// <summary>
    /// Holds the change list for one step plus the queued border-removal state, so the same
    /// instance can be applied to several ranges in turn.
    /// </summary>
    public class ApplyRangeFormatChanges
    {
        /// <summary>
        /// Set true by SetBorderLineStyle when it sees "None" or "Noborder"; only the constructor
        /// sets it false, so once true it stays true for later ApplyChanges calls on this instance.
        /// </summary>
        private bool _removeBorderStyle;
        /// <summary>
        /// Ordered property/value pairs. Both ApplyChanges and SetCharacterCase(string) walk this
        /// list, so its order decides which of two changes to the same property ends up on the
        /// cells.
        /// </summary>
        private List<FormatChange> _listFormatChanges = [];
        /// <summary>
        /// Edges whose line style must become none, filled during the ApplyChanges loop and read by
        /// RemoveBorderStyle after it. Nothing in this class removes entries, and the same edge can
        /// be added more than once.
        /// </summary>
        private List<ExcelBordersIndex> _bordersToRemove = [];

        public ApplyRangeFormatChanges(FormatCycleStep style)
        {
            // Custom steps honour each change's Enabled flag; the filter copies the enabled items
            // into a new list.
            if (style.IsCustom)
            {
                _listFormatChanges = style.FormatChanges.FormatChanges
                                          .Where(c => c.Enabled)
                                          .ToList();
            }
            else
            {
                // Non-custom steps keep every change, disabled ones included, and hold the step's
                // own list object rather than a copy, so later edits to that list are seen by this
                // instance.
                _listFormatChanges = style.FormatChanges.FormatChanges;
            }

            _removeBorderStyle = false;
        }

        /// <summary>
        /// Applies the changes to the whole range in list order. An unknown property name throws,
        /// but changes made earlier in the loop stay on the range. The double.Parse and int.Parse
        /// calls in the switch run outside the setters' try blocks, so bad FontSize, Indent,
        /// RowHeight or ColumnWidth text surfaces as the framework's parse exception, not as
        /// AutomationActionException.
        /// </summary>
        public BaseUndoObject ApplyChanges(Range range)
        {
            // Only the FontName, FontColor and NumberFormat branches assign this, and each one
            // overwrites it, so the caller gets the undo record of the last such change. An empty
            // NumberFormat value sets it back to null even if an earlier change produced a record.
            BaseUndoObject undoObject = null;

            foreach (var change in _listFormatChanges)
            {
                // Every value arrives as a string; each setter parses it into the type it needs.
                var propertyValue = change.Value;
                switch (change.Property)
                {
                    case "Bold":
                        BoldFont(range, propertyValue);
                        break;
                    case "Italic":
                        ItalicFont(range, propertyValue);
                        break;
                    // Both flags receive the same value, so "true" makes the text bold and italic
                    // together and "false" clears both.
                    case "BoldItalic":

                        BoldFont(range, propertyValue);
                        ItalicFont(range, propertyValue);
                        break;
                    // The change's own value is ignored here; both flags are always cleared.
                    case "Regular":
                        BoldFont(range, "false");
                        ItalicFont(range, "false");

                        break;
                    case "Strikethrough":
                        StrikethroughFont(range, propertyValue);
                        break;
                    case "Subscript":
                        SubscriptFont(range, propertyValue);
                        break;
                    case "Superscript":
                        SuperscriptFont(range, propertyValue);
                        break;
                    case "FontName":
                        undoObject = SetFontName(range, propertyValue);
                        break;
                    case "OutlineFont":
                        SetOutLineFont(range, propertyValue);
                        break;
                    case "Shadow":
                        SetShadowFont(range, propertyValue);
                        break;
                    // double.Parse uses the current culture, so a value such as "10.5" depends on
                    // '.' being that culture's decimal separator.
                    case "FontSize":
                        SetFontSize(range, double.Parse(propertyValue));
                        break;
                    case "FontColor":
                        undoObject = SetFontColor(range, propertyValue);
                        break;
                    case "FillColor":
                        SetFillColor(range, propertyValue);
                        break;
                    case "Underline":
                        SetUnderlineStyle(range, propertyValue);
                        break;
                    case "NumberFormat":
                        undoObject = ChangeNumberFormat(range, propertyValue);
                        break;
                    // Indent is parsed here and goes to the int overload, which wraps errors;
                    // IndentLevel below goes to the string overload, which skips blank values.
                    // Both write the same IndentLevel property.
                    case "Indent":
                        SetIndentLevel(range, int.Parse(propertyValue));
                        break;
                    case "HorizontalAlignment":
                        SetHorizontalAlignment(range, propertyValue);
                        break;
                    case "VerticalAlignment":
                        SetVerticalAlignment(range, propertyValue);
                        break;
                    case "RowHeight":
                        SetRowHeight(range, double.Parse(propertyValue));
                        break;
                    case "ColumnWidth":
                        SetColumnWidth(range, double.Parse(propertyValue));
                        break;
                    // Each border case maps a position name to one ExcelBordersIndex and calls one
                    // of three shared setters; only the kind of value (color, weight or line
                    // style) differs between them.
                    case "BorderTopColor":
                        SetBorderColor(range, propertyValue, ExcelBordersIndex.TopEdgeHorizontal);
                        break;
                    case "BorderTopWeight":
                        SetBorderWeight(range, propertyValue, ExcelBordersIndex.TopEdgeHorizontal);
                        break;
                    case "BorderTopLineStyle":
                        SetBorderLineStyle(range, propertyValue, ExcelBordersIndex.TopEdgeHorizontal);
                        break;
                    case "BorderLeftColor":
                        SetBorderColor(range, propertyValue, ExcelBordersIndex.LeftEdgeVertical);
                        break;
                    case "BorderLeftWeight":
                        SetBorderWeight(range, propertyValue, ExcelBordersIndex.LeftEdgeVertical);
                        break;
                    case "BorderLeftLineStyle":
                        SetBorderLineStyle(range, propertyValue, ExcelBordersIndex.LeftEdgeVertical);
                        break;
                    case "BorderRightColor":
                        SetBorderColor(range, propertyValue, ExcelBordersIndex.RightEdgeVertical);
                        break;
                    case "BorderRightWeight":
                        SetBorderWeight(range, propertyValue, ExcelBordersIndex.RightEdgeVertical);
                        break;
                    case "BorderRightLineStyle":
                        SetBorderLineStyle(range, propertyValue, ExcelBordersIndex.RightEdgeVertical);
                        break;
                    case "BorderBottomColor":
                        SetBorderColor(range, propertyValue, ExcelBordersIndex.BottomEdgeHorizontal);
                        break;
                    case "BorderBottomWeight":
                        SetBorderWeight(range, propertyValue, ExcelBordersIndex.BottomEdgeHorizontal);
                        break;
                    case "BorderBottomLineStyle":
                        SetBorderLineStyle(range, propertyValue, ExcelBordersIndex.BottomEdgeHorizontal);
                        break;
                    case "BorderInsideVerticalColor":
                        SetBorderColor(range, propertyValue, ExcelBordersIndex.InsideVertical);
                        break;
                    case "BorderInsideVerticalWeight":
                        SetBorderWeight(range, propertyValue, ExcelBordersIndex.InsideVertical);
                        break;
                    case "BorderInsideVerticalLineStyle":
                        SetBorderLineStyle(range, propertyValue, ExcelBordersIndex.InsideVertical);
                        break;
                    case "BorderInsideHorizontalColor":
                        SetBorderColor(range, propertyValue, ExcelBordersIndex.InsideHorizontal);
                        break;
                    case "BorderInsideHorizontalWeight":
                        SetBorderWeight(range, propertyValue, ExcelBordersIndex.InsideHorizontal);
                        break;
                    case "BorderInsideHorizontalLineStyle":
                        SetBorderLineStyle(range, propertyValue, ExcelBordersIndex.InsideHorizontal);
                        break;
                    // The value here is a JSON object describing both diagonal borders at once,
                    // not a single setting.
                    case "BorderDiagonalStyles":
                        SetBoarderDigonalStyles(range, propertyValue);
                        break;
                    // The change's value is not passed on; SetCharacterCase reads the case keyword
                    // from the list itself, so every CharacterCase entry in the list triggers a
                    // full pass over the range.
                    case "CharacterCase":
                        SetCharacterCase(range);
                        break;
                    case "InteriorPattern":
                        SetInteriorPattern(range, propertyValue);
                        break;
                    case "InteriorColor":
                        SetInteriorColor(range, propertyValue);
                        break;
                    case "InteriorPatternColor":
                        SetInteriorPatternColor(range, propertyValue);
                        break;
                    case "InteriorThemeColor":
                        SetInteriorThemeColor(range, propertyValue);
                        break;
                    case "InteriorPatternThemeColor":
                        SetInteriorPatternThemeColor(range, propertyValue);
                        break;
                    case "InteriorTintAndShade":
                        SetInteriorTintAndShade(range, propertyValue);
                        break;
                    case "InteriorPatternTintAndShade":
                        SetInteriorPatternTintandShade(range, propertyValue);
                        break;
                    case "WrapText":
                        SetWrapTextStyle(range, propertyValue);
                        break;
                    case "Orientation":
                        SetOrientationStyle(range, propertyValue);
                        break;
                    case "AddIndent":
                        SetIndent(range, propertyValue);
                        break;
                    case "IndentLevel":
                        SetIndentLevel(range, propertyValue);
                        break;
                    case "ShrinkToFit":
                        SetShrinkToFitStyle(range, propertyValue);
                        break;
                    case "ReadingOrder":
                        SetReadingOrder(range, propertyValue);
                        break;
                    case "MergeCells":
                        SetMergeCellStyle(range, propertyValue);
                        break;
                    // Both gradient kinds carry a JSON document as their value rather than a plain
                    // setting.
                    case "LinearGradientStyle":
                        SetLienarGradientStyle(range, propertyValue);
                        break;
                    case "RectangularGradientStyle":
                        SetRectangularGradientStyle(range, propertyValue);
                        break;
                    default:
                        // The unknown property name is inserted into the localized message.
                        throw new AutomationActionException(
                            string.Format(ResourceStrings.QuickKeys_CheckStyleProperty, change.Property));
                }
            }

            // Runs after every other change in the step, so even if a color or weight is set later
            // in the list on a queued edge, the none line style is still written last.
            if (_removeBorderStyle)
            {
                RemoveBorderStyle(range);
            }

            return undoObject;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any letter case and throws
        /// FormatException on other text. That error, or one from Excel, is wrapped together with
        /// the offending value. The font wrapper is disposed when the using block ends.
        /// </summary>
        private void BoldFont(Range range, string bold)
        {
            try
            {
                using (var font = range.Font)
                {
                    font.Bold = Convert.ToBoolean(bold);
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidBoldValue, bold), ex);
            }
        }

        /// <summary>
        /// Same parse-and-wrap pattern as BoldFont, for the italic flag.
        /// </summary>
        private void ItalicFont(Range range, string italic)
        {
            try
            {
                using (var font = range.Font)
                {
                    font.Italic = Convert.ToBoolean(italic);
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidItalicValue, italic),
                    ex);
            }
        }

        /// <summary>
        /// Same parse-and-wrap pattern as BoldFont, for strikethrough.
        /// </summary>
        private void StrikethroughFont(Range range, string strikethrough)
        {
            try
            {
                using (var font = range.Font)
                {
                    font.Strikethrough = Convert.ToBoolean(strikethrough);
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidStrikeThrough, strikethrough),
                    ex);
            }
        }

        /// <summary>
        /// Same parse-and-wrap pattern as BoldFont; subscript and superscript are written by
        /// separate changes and this method does not touch superscript.
        /// </summary>
        private void SubscriptFont(Range range, string subscript)
        {
            try
            {
                using (var font = range.Font)
                {
                    font.Subscript = Convert.ToBoolean(subscript);
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidSubScript, subscript),
                    ex);
            }
        }

        /// <summary>
        /// Same parse-and-wrap pattern as BoldFont, for superscript.
        /// </summary>
        private void SuperscriptFont(Range range, string superscript)
        {
            try
            {
                using (var font = range.Font)
                {
                    font.Superscript = Convert.ToBoolean(superscript);
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidSuperScript, superscript),
                    ex);
            }
        }

        /// <summary>
        /// Reads the current name before writing the new one, so the CycleUndoObject tagged
        /// "FontName" holds both the old and the new value for this range.
        /// </summary>
        private BaseUndoObject SetFontName(Range range, string name)
        {
            try
            {
                using (var font = range.Font)
                {
                    var oldValue = font.Name;
                    font.Name = name;
                    return new CycleUndoObject(oldValue, name, range, "FontName");
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidFontName, name),
                    ex);
            }
        }

        /// <summary>
        /// The size is already parsed by ApplyChanges, so this catch only covers Excel rejecting
        /// the number.
        /// </summary>
        private void SetFontSize(Range range, double size)
        {
            try
            {
                using (var font = range.Font)
                {
                    font.Size = size;
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidFontSize, size),
                    ex);
            }
        }

        /// <summary>
        /// Reads the old color, converts the hex text and writes the new color, returning a
        /// CycleUndoObject tagged "FontColor" with both values.
        /// </summary>
        private BaseUndoObject SetFontColor(Range range, string color)
        {
            try
            {
                using (var font = range.Font)
                {
                    // The flag lives on the UndoEventManager singleton, so setting it false
                    // affects undo event handling outside this class as well.
                    UndoEventManager.Instance.EnableColorEventProcessing = false;
                    var oldValue = font.Color;
                    var newValue = GetColorOfHexCode(color);
                    font.Color = newValue;
                    return new CycleUndoObject(oldValue, newValue, range, "FontColor");
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidFontColor, color),
                    ex);
            }
        }

        /// <summary>
        /// Writes the fill through a ColorEntity rather than a plain color, which lets a
        /// transparent value clear the fill.
        /// </summary>
        private void SetFillColor(Range range, string color)
        {
            try
            {
                using (var interior = range.Interior)
                {
                    var colorSet = GetColorOfHexCode(color);
                    var type = ColorEntityType.ColorIndex;

                    // ColorTranslator.FromHtml("Transparent") returns the named transparent color,
                    // whose Name matches here; that case becomes an empty color with ClearAll,
                    // while every other color is written with ColorIndex type.
                    if (colorSet.Name == Color.Transparent.Name)
                    {
                        colorSet = Color.Empty;
                        type = ColorEntityType.ClearAll;
                    }

                    var colorEntity = new ColorEntity(colorSet, type);
                    interior.ColorEntity = colorEntity;
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidFillColor, color),
                    ex);
            }
        }

        /// <summary>
        /// FromHtml takes "#RRGGBB" hex text or a known color name such as "Red" and throws on text
        /// it cannot read; the callers wrap that error.
        /// </summary>
        private Color GetColorOfHexCode(string hexColorCode)
        {
            return ColorTranslator.FromHtml(hexColorCode);
        }

        /// <summary>
        /// There is no try block here: an unknown style name throws AutomationActionException
        /// directly, and names are matched case-sensitively, so "single" is rejected.
        /// </summary>
        private void SetUnderlineStyle(Range range, string underlineStyle)
        {
            using (var font = range.Font)
            {
                switch (underlineStyle)
                {
                    case "Single":
                        font.Underline = ExcelUnderlineStyle.Single;
                        break;
                    case "SingleAccounting":
                        font.Underline = ExcelUnderlineStyle.SingleAccounting;
                        break;
                    case "Double":
                        font.Underline = ExcelUnderlineStyle.Double;
                        break;
                    case "DoubleAccounting":
                        font.Underline = ExcelUnderlineStyle.DoubleAccounting;
                        break;
                    case "None":
                        font.Underline = ExcelUnderlineStyle.None;
                        break;
                    default:
                        throw new AutomationActionException(
                            string.Format(ResourceStrings.QuickKeys_InvalidUnderline, underlineStyle));
                }
            }
        }

        /// <summary>
        /// Captures the current format before writing the new one, so the undo record holds both. A
        /// null or empty format writes nothing and returns null.
        /// </summary>
        private BaseUndoObject ChangeNumberFormat(Range range, string numberFormat)
        {
            try
            {
                if (!string.IsNullOrEmpty(numberFormat))
                {
                    // range.NumberFormat is read before the assignment below, which is what gives
                    // the undo record the old format.
                    var undo = new CycleUndoObject(range.NumberFormat, numberFormat, range, "NumberFormat");
                    range.NumberFormat = numberFormat;
                    return undo;
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.Excel_QuickKeySettings_InvalidCustomNumberFormat + ": {0}", numberFormat), ex);
            }
        }

        /// <summary>
        /// Wraps any failure from Excel with the rejected indent number.
        /// </summary>
        private void SetIndentLevel(Range range, int indent)
        {
            try
            {
                range.IndentLevel = indent;
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidIndent, indent),
                    ex);
            }
        }

        /// <summary>
        /// Each key maps to an Excel horizontal alignment constant; "AlignLeft" and "AlignRight"
        /// are the keys for left and right. Keys are case-sensitive and anything else throws.
        /// </summary>
        private void SetHorizontalAlignment(Range range, string alignment)
        {
            switch (alignment)
            {
                case "CenterAcrossSelection":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignCenterAcrossSelection.ToXlConstants();
                    break;
                case "Center":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignCenter.ToXlConstants();
                    break;
                case "AlignLeft":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignLeft.ToXlConstants();
                    break;
                case "AlignRight":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignRight.ToXlConstants();
                    break;
                case "Fill":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignFill.ToXlConstants();
                    break;
                case "Justify":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignJustify.ToXlConstants();
                    break;
                case "Distributed":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignDistributed.ToXlConstants();
                    break;
                case "General":
                    range.HorizontalAlignmentAggregated = ExcelHAlign.xlHAlignGeneral.ToXlConstants();
                    break;
                default:
                    throw new AutomationActionException(
                        string.Format(ResourceStrings.QuickKeys_InvalidHorizontalAlignment, alignment));
            }
        }

        /// <summary>
        /// Only these five keys are accepted, matched case-sensitively; "Middle", for example,
        /// throws.
        /// </summary>
        private void SetVerticalAlignment(Range range, string verticalAlignment)
        {
            switch (verticalAlignment)
            {
                case "Top":
                    range.VerticalAlignmentAggregated = ExcelVAlign.xlVAlignTop.ToXlConstants();
                    break;
                case "Center":
                    range.VerticalAlignmentAggregated = ExcelVAlign.xlVAlignCenter.ToXlConstants();
                    break;
                case "Bottom":
                    range.VerticalAlignmentAggregated = ExcelVAlign.xlVAlignBottom.ToXlConstants();
                    break;
                case "Justify":
                    range.VerticalAlignmentAggregated = ExcelVAlign.xlVAlignJustify.ToXlConstants();
                    break;
                case "Distributed":
                    range.VerticalAlignmentAggregated = ExcelVAlign.xlVAlignDistributed.ToXlConstants();
                    break;
                default:
                    throw new AutomationActionException(
                        string.Format(ResourceStrings.QuickKeys_InvalidVerticalAlignment, verticalAlignment));
            }
        }

        /// <summary>
        /// The values -1 and -2 are sentinels rather than heights. Convert.ToInt32 rounds to the
        /// nearest integer with ties to even, so -1.4 becomes -1 and autofits, -1.5 becomes -2 and
        /// gets the default height, and 15.25 is no sentinel and is written unrounded as 15.25.
        /// </summary>
        private void SetRowHeight(Range range, double rowHeightInPoints)
        {
            try
            {
                const int autoFitRowHeight = -1;
                const int defaultRowHeight = -2;
                var currRowHeight = Convert.ToInt32(rowHeightInPoints);
                if (currRowHeight == autoFitRowHeight)
                {
                    // Autofits the entire rows of the range, not only the range's own cells.
                    using var entireRow = range.EntireRow;
                    entireRow.AutoFit();
                }
                else if (currRowHeight == defaultRowHeight)
                {
                    // The default height comes from DefaultCellStyle, reached through the static
                    // import of CellStyle.
                    range.RowHeight = DefaultCellStyle.RowHeight.Value;
                }
                else
                {
                    range.RowHeight = rowHeightInPoints;
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(string.Format(ResourceStrings.QuickKeys_InvalidRowHeight,
                    rowHeightInPoints), ex);
            }
        }

        /// <summary>
        /// Three sentinels: -2 autofits the range's own columns, -1 autofits entire columns and -3
        /// writes the default width. The same rounding applies, so -2.6 becomes -3 and gets the
        /// default width, while 8.43 becomes 8, matches no sentinel and is written as 8.43.
        /// </summary>
        private void SetColumnWidth(Range range, double columnWidth)
        {
            try
            {
                const int columnAutoFitted = -2;
                const int fullRowColumnAutoFitted = -1;
                const int defaultColumnWidth = -3;
                var currColumnValue = Convert.ToInt32(columnWidth);
                if (currColumnValue == columnAutoFitted)
                {
                    // Columns of the range itself, so the fit is measured on the cells inside the
                    // range.
                    using var entireColumn = range.Columns;
                    entireColumn.AutoFit();
                    return;
                }

                if (currColumnValue == fullRowColumnAutoFitted)
                {
                    using var entireColumn = range.EntireColumn;
                    entireColumn.AutoFit();
                    return;
                }

                if (currColumnValue == defaultColumnWidth)
                {
                    // The width is written on the range itself with the default from
                    // DefaultCellStyle.
                    using (range.Columns)
                    {
                        range.ColumnWidth = DefaultCellStyle.ColumnWidth.Value;
                    }

                    return;
                }

                range.ColumnWidth = columnWidth;
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(string.Format(ResourceStrings.QuickKeys_InvalidColumn,
                    columnWidth), ex);
            }
        }

        /// <summary>
        /// If TryGetBorder finds no border for this index, nothing is written and no error is
        /// raised; a color text that cannot be read is wrapped with its value.
        /// </summary>
        private void SetBorderColor(Range range, string color, ExcelBordersIndex borderIndex)
        {
            try
            {
                using var borders = range.Borders;
                if (borders.TryGetBorder(borderIndex, out var border))
                {
                    using (border)
                    {
                        border.ColorQwerty = GetColorOfHexCode(color);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AutomationActionException(
                    string.Format(ResourceStrings.QuickKeys_InvalidBorderColor, color),
                    ex);
            }
        }
        
        /// <summary>
        /// Maps a line style name onto the chosen edge. "None" and "Noborder" write nothing now and
        /// only queue the edge for RemoveBorderStyle. There is no try block, so unknown names throw
        /// directly.
        /// </summary>
        private void SetBorderLineStyle(Range range, string lineStyle, ExcelBordersIndex borderIndex)
        {
            using var borders = range.Borders;
            if (borders.TryGetBorder(borderIndex, out var border))
            {
                using (border)
                {
                    switch (lineStyle)
                    {
                        case "Automatic":
                            border.LineStyle = ExcelLineStyle.xlLineStyleAutomatic;
                            break;
                        case "Continuous":
                        // Both names give a continuous line; the weight is left as it is.
                        case "ContinuousHairline":
                            border.LineStyle = ExcelLineStyle.xlContinuous;
                            break;
                        case "Dot":
                            border.LineStyle = ExcelLineStyle.xlDot;
                            break;
                        case "Dash":
                            border.LineStyle = ExcelLineStyle.xlDash;
                            break;
                        case "DashDot":
                            border.LineStyle = ExcelLineStyle.xlDashDot;
                            break;
                        case "DashDotDot":
                            border.LineStyle = ExcelLineStyle.xlDashDotDot;
                            break;
                        case "SlantDashDot":
                            border.LineStyle = ExcelLineStyle.xlSlantDashDot;
                            break;
                        case "Double":
                            border.LineStyle = ExcelLineStyle.xlDouble;
                            break;
                        // Queued instead of written, so the none style is applied after every
                        // other change in the step.
                        case "None":
                            _removeBorderStyle = true;
                            _bordersToRemove.Add(borderIndex);
                            break;
                        case "Noborder":
                            _removeBorderStyle = true;
                            _bordersToRemove.Add(borderIndex);
                            break;
                        default:
                            throw new AutomationActionException(
                                string.Format(ResourceStrings.QuickKeys_InvalidBorderLineStyle, lineStyle));
                    }
                }
            }
        }

        /// <summary>
        /// Opens a fresh Borders wrapper for each queued edge; an edge queued twice just gets the
        /// none style written twice.
        /// </summary>
        private void RemoveBorderStyle(Range range)
        {
            foreach (var border in _bordersToRemove)
            {
                using var borders = range.Borders;
                if (borders.TryGetBorder(border, out var excelBorder))
                {
                    using (excelBorder)
                    {
                        excelBorder.LineStyle = ExcelLineStyle.xlLineStyleNone;
                    }
                }
            }
        }
        
        /// <summary>
        /// Deserializes the JSON with Newtonsoft into a LinearGradientStyle and applies pattern,
        /// angle and color stops. Blank text is skipped.
        /// </summary>
        private void SetLienarGradientStyle(Range range, string jsonSerializedStyle)
        {
            if (!string.IsNullOrWhiteSpace(jsonSerializedStyle))
            {
                var linearGradientStyle = JsonConvert.DeserializeObject<LinearGradientStyle>(jsonSerializedStyle);
                using var interior = range.Interior;
                // The pattern is written before the gradient is read from the interior.
                interior.Pattern = linearGradientStyle.Pattern;
                // If the interior's gradient is not a linear one, TryGetLinearGradient returns
                // false and the rest is skipped without error.
                if(LinearGradient.TryGetLinearGradient(interior.Gradient,out var excelgradient))
                {
                    using (excelgradient)
                    {
                        excelgradient.Degree = linearGradientStyle.Degree;
                        using var colorstops = excelgradient.ColorStops;
                        // Existing stops are removed first, so the gradient ends up with exactly
                        // the stops from the JSON, added in their listed order.
                        colorstops.Clear();
                        foreach (var stop in linearGradientStyle.ColorStops)
                        {
                            using var addedstop = colorstops.Add(stop.Position);
                            addedstop.Color = stop.Color;
                            // A failure to set the theme color is logged and skipped, so
                            // TintAndShade on this stop and the remaining stops are still applied.
                            try
                            {
                                addedstop.ThemeColor = stop.ThemeColor;
                            }
                            catch (Exception e)
                            {
                                Logger.Default.Error(e);
                            }
                            addedstop.TintAndShade = stop.TintAndShade;
                        }
                    }
                }
             
            }
        }

        /// <summary>
        /// Same flow as SetLienarGradientStyle, but writes the four rectangle edges instead of a
        /// degree.
        /// </summary>
        private void SetRectangularGradientStyle(Range range, string jsonSerializedStyle)
        {
            if (!string.IsNullOrWhiteSpace(jsonSerializedStyle))
            {
                var rectangularGradientStyle = JsonConvert.DeserializeObject<RectangularGradientStyle>(jsonSerializedStyle);
                using var interior = range.Interior;
                interior.Pattern = rectangularGradientStyle.Pattern;
                if (RectangularGradient.TryGetRectangularGradient(interior.Gradient, out var excelgradient))
                {
                    using (excelgradient)
                    {
                        using var colorstops = excelgradient.ColorStops;
                        excelgradient.RectangleBottom = rectangularGradientStyle.RectangleBottom;
                        excelgradient.RectangleLeft = rectangularGradientStyle.RectangleLeft;
                        excelgradient.RectangleRight = rectangularGradientStyle.RectangleRight;
                        excelgradient.RectangleTop = rectangularGradientStyle.RectangleTop;

                        // Existing stops are removed so only the JSON's stops remain.
                        colorstops.Clear();
                        foreach (var stop in rectangularGradientStyle.ColorStops)
                        {
                            using var addedstop = colorstops.Add(stop.Position);
                            addedstop.Color = stop.Color;
                            try
                            {
                                addedstop.ThemeColor = stop.ThemeColor;
                            }
                            catch (Exception e)
                            {
                                Logger.Default.Error(e);
                            }

                            addedstop.TintAndShade = stop.TintAndShade;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a weight name onto the chosen edge; unknown names throw directly, case-sensitively.
        /// </summary>
        private void SetBorderWeight(Range range, string weight, ExcelBordersIndex borderIndex)
        {
            using var borders = range.Borders;
            if (borders.TryGetBorder(borderIndex, out var border))
            {
                using (border)
                {
                    switch (weight)
                    {
                        case "Thin":
                            border.Weight = ExcelBorderWeight.xlThin;
                            break;
                        case "Medium":
                            border.Weight = ExcelBorderWeight.xlMedium;
                            break;
                        case "Thick":
                            border.Weight = ExcelBorderWeight.xlThick;
                            break;
                        case "Hairline":
                            border.Weight = ExcelBorderWeight.xlHairline;
                            break;
                        case "None":
                            // Writes the none line style at once, unlike the "None" line style in
                            // SetBorderLineStyle, which waits until after the loop.
                            border.LineStyle = ExcelLineStyle.xlLineStyleNone;
                            break;
                        default:
                            throw new AutomationActionException(
                                string.Format(ResourceStrings.QuickKeys_InvalidBorderWeight,
                                    weight));
                    }
                }
            }
        }

        /// <summary>
        /// Walks the range with ProperEnumerate, which calls Callback for the cells it visits; the
        /// three flags are passed as shown.
        /// </summary>
        private void SetCharacterCase(Range range)
        {
            var callback = new NativeImports.ProperEnumerateRangeCallback(Callback);
            range.ProperEnumerate(callback, true, false, true);
        }

        /// <summary>
        /// Wraps the COM cell, disposes the wrapper afterwards, and returns true for every cell.
        /// </summary>
        private bool Callback(Excel.Range cell, object state, string formula, string value, int row, int col)
        {
            using var range = Range.CreateWrapper(cell);
            DoCellCallback(range, formula, value);
            return true;
        }

        /// <summary>
        /// The case change is applied to the formula text, so with Uppercase "=sum(a1)" becomes
        /// "=SUM(A1)" and a plain entry "abc" becomes "ABC".
        /// </summary>
        private void DoCellCallback(Range cell, string formula, string value)
        {
            var newValue = SetCharacterCase(formula);
            cell.SetFormula(newValue, true);
        }

        /// <summary>
        /// Every CharacterCase change value in the step must be a case keyword. Changes to other
        /// properties are skipped here. Each case is applied to the original text, so
        /// the last keyword wins.
        /// </summary>
        public string SetCharacterCase(string originalString)
        {
            // Stays unchanged when the list holds no CharacterCase entries.
            var returnString = originalString;
            foreach (var change in _listFormatChanges)
            {
                if (change.Property != "CharacterCase")
                {
                    continue;
                }

                // Example: entries "Uppercase" then "Propercase" turn "hELLO" into "Hello",
                // because the second starts again from the original text. Keywords are
                // case-sensitive.
                switch (change.Value)
                {
                    case "Lowercase":
                        returnString = originalString.ToLower();
                        break;
                    case "Uppercase":
                        returnString = originalString.ToUpper();
                        break;
                    case "Propercase":
                        returnString = MakePropercase(originalString);
                        break;
                    case "Sentence":
                        returnString = MakeSentence(originalString);
                        break;
                    default:
                        throw new AutomationActionException(
                            string.Format(ResourceStrings.QuickKeys_InvalidCharacterCase, originalString));
                }
            }

            return returnString;
        }

        /// <summary>
        /// Lowercases first because TextInfo.ToTitleCase leaves all-uppercase words as they are;
        /// "HELLO wORLD" becomes "hello world" and then "Hello World". The result depends on the
        /// current thread's culture.
        /// </summary>
        public string MakePropercase(string text)
        {
            var textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;
            text = text.ToLower();
            return textInfo.ToTitleCase(text);
        }

        /// <summary>
        /// Lowercases every character and uppercases the first letter of each sentence. A sentence
        /// ends at '.', '?' or '!' found after a letter. Trace: "hELLO. wHY? 2nd" gives "Hello.
        /// Why? 2Nd", because the digit is not a letter and the search goes on to 'n'.
        /// </summary>
        private string MakeSentence(string text)
        {
            char[] endSentence = { '.', '?', '!' };
        
            // The output has the same length as the input, so index i addresses the same character
            // in both arrays.
            var lower = new char[text.Length];
            bool newSentence = true;
        
            for (int i = 0; i < text.Length; i++)
            {
                lower[i] = char.ToLower(text[i]);
                if (newSentence)
                {
                    if (char.IsLetter(text[i]))
                    {
                        newSentence = false;
                        lower[i] = char.ToUpper(lower[i]);
                    }
                }
                else
                {
                    // Punctuation is only checked once a letter has been seen, so text such as
                    // "... ok" still capitalizes the 'o'.
                    if(Array.IndexOf(endSentence, lower[i]) >= 0)
                    {
                        newSentence = true;
                    }
                }
            }
        
            return new string(lower);
        }

        /// <summary>
        /// Blank values are skipped rather than read as false; unlike BoldFont, a parse error is
        /// not wrapped.
        /// </summary>
        private void SetOutLineFont(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var font = range.Font;
                font.OutlineFont = Convert.ToBoolean(propertyValue);
            }
        }
        
        private void SetShadowFont(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var font = range.Font;
                font.Shadow = Convert.ToBoolean(propertyValue);
            }
        }

        /// <summary>
        /// Enum.Parse matches member names case-sensitively and also accepts numeric text; an
        /// unknown name throws ArgumentException unwrapped.
        /// </summary>
        private void SetInteriorPattern(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                interior.Pattern = (ExcelPattern)Enum.Parse(typeof(ExcelPattern), propertyValue);
            }
        }

        /// <summary>
        /// Writes a plain color, unlike SetFillColor, which goes through ColorEntity and treats
        /// transparent as clearing the fill.
        /// </summary>
        private void SetInteriorColor(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                
                interior.Color = GetColorOfHexCode(propertyValue);
            }
        }
        
        /// <summary>
        /// Sets the color of the interior pattern from hex or name text.
        /// </summary>
        private void SetInteriorPatternColor(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                interior.PatternColor = GetColorOfHexCode(propertyValue);
            }
        }
        
        /// <summary>
        /// The value must be an ExcelThemeColor member name or number.
        /// </summary>
        private void SetInteriorThemeColor(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                interior.ThemeColor = (ExcelThemeColor)Enum.Parse(typeof(ExcelThemeColor), propertyValue);
            }
        }
        
        private void SetInteriorPatternThemeColor(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                interior.PatternThemeColor = (ExcelThemeColor)Enum.Parse(typeof(ExcelThemeColor), propertyValue);
            }
        }

        private void SetInteriorTintAndShade(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                interior.TintAndShade = Convert.ToDouble(propertyValue);
            }
        }
        
        private void SetInteriorPatternTintandShade(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                using var interior = range.Interior;
                interior.PatternTintAndShade = Convert.ToDouble(propertyValue);
            }
        }
        
        /// <summary>
        /// Blank values leave text wrapping unchanged.
        /// </summary>
        private void SetWrapTextStyle(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                range.WrapText = Convert.ToBoolean(propertyValue);
            }
        }

        /// <summary>
        /// Takes whole-number text such as "45" or "-90"; fractional text throws.
        /// </summary>
        private void SetOrientationStyle(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                range.Orientation = Convert.ToInt32(propertyValue);
            }
        }

        /// <summary>
        /// Writes the AddIndent flag, not the indent level.
        /// </summary>
        private void SetIndent(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                range.AddIndent = Convert.ToBoolean(propertyValue);
            }
        }

        private void SetIndentLevel(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                range.IndentLevel = Convert.ToInt32(propertyValue);
            }
        }
        
        /// <summary>
        /// Blank values leave shrink-to-fit unchanged.
        /// </summary>
        private void SetShrinkToFitStyle(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                range.ShrinkToFit = Convert.ToBoolean(propertyValue);
            }
        }

        /// <summary>
        /// The value must name an ExcelConstants member.
        /// </summary>
        private void SetReadingOrder(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                range.ReadingOrder = (ExcelConstants)Enum.Parse(typeof(ExcelConstants), propertyValue);
            }
        }
        
        /// <summary>
        /// A COMException from setting MergeCells is logged at info level and swallowed, so
        /// ApplyChanges goes on with the remaining changes; other exception types still propagate.
        /// </summary>
        private void SetMergeCellStyle(Range range, string propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                try
                {
                    range.MergeCells = Convert.ToBoolean(propertyValue);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    Logger.Default.Info("Unhandled exception is throwed, after user clicked on cancle button of mergecells popup dialog, cells won't be merged and other styles in painbrush cycles will get applied to selected cells");                    
                }
            }
        }

        /// <summary>
        /// Reads a JSON object of strings and rebuilds both diagonal borders from it. The keys read
        /// are BorderDiagonalDownLineStyle, BorderDiagonalDownColor, BorderDiagonalDownWeight and
        /// the matching three for Up; a missing key throws KeyNotFoundException.
        /// </summary>
        private void SetBoarderDigonalStyles(Range range, string propertyValue)
        {
            var borderDiagonalDown = ExcelBordersIndex.DiagonalDown;
            var borderDiagonalUp = ExcelBordersIndex.DiagonalUp;
            if (!string.IsNullOrWhiteSpace(propertyValue))
            {
                var diagonalBordersDic = JsonConvert.DeserializeObject<Dictionary<string,string>>(propertyValue);
                // An empty object leaves both diagonals untouched.
                if (diagonalBordersDic.Count > 0)
                {
                    using var borders = range.Borders;
                    using (var border = borders[borderDiagonalDown])
                    {
                        // Cleared first, so a line style of "xlLineStyleNone" leaves no diagonal
                        // and any other style is written on a reset border.
                        border.LineStyle = ExcelLineStyle.xlLineStyleNone;
                        // Compared with the enum member's name text, which is "xlLineStyleNone".
                        if (diagonalBordersDic["BorderDiagonalDownLineStyle"] != ExcelLineStyle.xlLineStyleNone.ToString())
                        {
                            border.ColorQwerty = GetColorOfHexCode(diagonalBordersDic["BorderDiagonalDownColor"]);
                            // Weight and line style must be ExcelBorderWeight and ExcelLineStyle
                            // member names; the color is written before them.
                            border.Weight = (ExcelBorderWeight)Enum.Parse(typeof(ExcelBorderWeight),diagonalBordersDic["BorderDiagonalDownWeight"]);
                            border.LineStyle = (ExcelLineStyle)Enum.Parse(typeof(ExcelLineStyle),diagonalBordersDic["BorderDiagonalDownLineStyle"]);
                        }
                    }

                    // The up diagonal is handled the same way, with its own keys.
                    using (var border = borders[borderDiagonalUp])
                    {
                        border.LineStyle = ExcelLineStyle.xlLineStyleNone;
                        if (diagonalBordersDic["BorderDiagonalUpLineStyle"] != ExcelLineStyle.xlLineStyleNone.ToString())
                        {
                            border.ColorQwerty = GetColorOfHexCode(diagonalBordersDic["BorderDiagonalUpColor"]);
                            border.Weight = (ExcelBorderWeight)Enum.Parse(typeof(ExcelBorderWeight),diagonalBordersDic["BorderDiagonalUpWeight"]);
                            border.LineStyle = (ExcelLineStyle)Enum.Parse(typeof(ExcelLineStyle),diagonalBordersDic["BorderDiagonalUpLineStyle"]);
                        }
                    }

                }
            }
        }
    }
}
