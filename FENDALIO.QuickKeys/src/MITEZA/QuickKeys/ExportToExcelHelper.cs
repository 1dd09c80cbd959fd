/*
 * Static formatting helpers that the quick-key export calls on its worksheet to lay out the title
 * block, logo, bordered body rows, bold headers, frozen header pane, filter dropdowns and final
 * selection. Each helper takes a range or worksheet wrapper, fetches the sub-objects it needs and
 * disposes each one in a using block. Cell positions are relative to the range passed in, which in
 * the export is the sheet's whole cell grid, so GetCell(1, 1) is A1.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using MITEZA.Localization;
using MITEZA.QuickKeys.Properties;
using System.Drawing;
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Drawing2D;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Font = FENDALIO.ExcelWrappers.Font;
using Application = FENDALIO.ExcelWrappers.Application;
using Resources = MITEZA.QuickKeys.Properties.Resources;

namespace MITEZA.QuickKeys
{
    public class ExportToExcelHelper
    {
        /// <summary>
        /// Writes the localized title into the range's first cell at 24 points.
        /// </summary>
        public static void SetMITEZAHeader(Range cellRange)
        {
            using (Range objLRange = cellRange.GetCell(1, 1))
            {
                objLRange.SetValue(ResourceStrings.View_QuickKeys_In_Excel_Title);
                using (Font title = objLRange.Font)
                {
                    title.Size = 24;
                }
            }
        }
        /// <summary>
        /// Puts the subheader one row below the title at 18 points, so it reads as secondary to the
        /// 24-point title.
        /// </summary>
        public static void SetSubHeader(Range cellRange, string subHeader)
        {
            using (Range cellRange2 = cellRange.GetCell(2, 1))
            {
                cellRange2.SetValue(subHeader);
                using (Font subtitle = cellRange2.Font)
                    subtitle.Size = 18;
            }
        }
        /// <summary>
        /// Copies the logo image to the system clipboard, which replaces whatever the user had
        /// copied; Clipboard calls need an STA thread. The image is pasted at row 1, column
        /// columnCount. The sheet's first shape is then moved so its right edge meets the left edge
        /// of column columnCount + 1, which relies on the logo being that first shape. With
        /// columnCount 5, the logo ends flush with column E's right side.
        /// </summary>
        public static void AddMITEZALogo(Worksheet workSheet, Range cellRange, int columnCount)
        {
            var logo = Resources.newlogo;
            Clipboard.SetImage(logo);
            using (Range logoCell = cellRange.GetCell(1, columnCount))
            {
                workSheet.Paste(logoCell);
            }
            using (Range logoCell = cellRange.GetCell(1, columnCount + 1))
            {
                using (Shapes imgLogo = workSheet.Shapes)
                {
                    using (Shape paste = imgLogo[0])
                    {
                        paste.Left = logoCell.Left - paste.Width;
                    }
                }
            }
        }
        /// <summary>
        /// Styles a block at font size 9 with no side or diagonal edges. For a body block
        /// (isLastRow false), top and bottom edges are cleared and light-gray lines run between
        /// rows. For the final row (true), top and bottom edges are drawn and inside borders are
        /// left untouched, so calling it after the body styling keeps the gray lines above.
        /// </summary>
        public static void CreateBorder(Range cellRange, bool isLastRow)
        {
            using (Borders border = cellRange.Borders)
            {
                using (Font fnt = cellRange.Font)
                {
                    fnt.Size = 9;
                }

                using (Border bdr = border[ExcelBordersIndex.EdgeLeft])
                {
                    bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                }

                using (Border bdr = border[ExcelBordersIndex.EdgeRight])
                {
                    bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                }

                using (Border bdr = border[ExcelBordersIndex.EdgeTop])
                {
                    if (isLastRow)
                    {
                        // ColorTranslator.ToOle packs the RGB color into the OLE integer form that
                        // Excel border colors take.
                        bdr.Color = ColorTranslator.ToOle(Color.FromArgb(242, 242, 242));
                        bdr.LineStyle = ExcelLineStyle.xlContinuous;
                    }
                    else bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                }

                using (Border bdr = border[ExcelBordersIndex.EdgeBottom])
                {
                    if (isLastRow)
                    {
                        bdr.LineStyle = ExcelLineStyle.xlContinuous;
                        bdr.Color = 1;
                    }
                    else bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                }

                using (Border bdr = border[ExcelBordersIndex.DiagonalUp])
                {
                    bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                }

                using (Border bdr = border[ExcelBordersIndex.DiagonalDown])
                {
                    bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                }

                if (!isLastRow)
                {
                    using (Border bdr = border[ExcelBordersIndex.InsideHorizontal])
                    {
                        bdr.Color = ColorTranslator.ToOle(Color.FromArgb(242, 242, 242));
                        bdr.LineStyle = ExcelLineStyle.xlContinuous;
                    }

                    using (Border bdr = border[ExcelBordersIndex.InsideVertical])
                    {
                        bdr.LineStyle = ExcelLineStyle.xlLineStyleNone;
                    }
                }
            }
        }
        /// <summary>
        /// Makes header cells 11 points and bold, so they stand out from the 9-point body text that
        /// CreateBorder sets.
        /// </summary>
        public static void FormatHeader(Range _range)
        {
            using (Font fnt = _range.Font)
            {
                fnt.Size = 11;
                fnt.Bold = true;
            }

        }
        /// <summary>
        /// SplitRow is set before FreezePanes is turned on so that the freeze happens at that row.
        /// With row 4, the title block and header row stay in view while scrolling.
        /// </summary>
        public static void AddSplitRowPane(Range cellRange, int row)
        {
            using (Application excelApp = cellRange.Application)
            {
                using (Window window = excelApp.ActiveWindow)
                {
                    window.SplitRow = row;
                    window.FreezePanes = true;
                }
            }
        }
        /// <summary>
        /// row is one-based as callers pass it and becomes the wrapper's zero-based index, so 4
        /// selects the header row. The field argument totalColumns - 1 (4 for five columns) with
        /// Missing criteria turns on the dropdowns without a filter condition, and the final true
        /// keeps the dropdowns visible.
        /// </summary>
        public static void AddFilterToRow(FENDALIO.ExcelWrappers.Worksheet workSheet, int row, int totalColumns)
        {
            using (Range rangeRow = workSheet.Rows)
            {
                using (Range filterRow = rangeRow[row - 1])
                {
                    filterRow.AutoFilter(totalColumns - 1, Missing.Value, OfficeWrapperEnums.ExcelAutoFilterOperator.xlAnd, Missing.Value, true);
                }
            }
        }
        /// <summary>
        /// Selects the range's top-left cell, which is A1 for the export's whole-sheet range.
        /// </summary>
        public static void SelectFirstCell(Range cellRange)
        {
            using (Range firstCell = cellRange.GetCell(1, 1))
            {
                firstCell.Select();
            }
        }
    }
}
