using System;
using System.Drawing;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.ExcelAutomation;
using MITEZA.StylesAndCyclesApi;

namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Wrapper for calling Excel Formatting from other modules
    /// </summary>
    public class ExcelFormattingAdapter
    {
        /// <summary>
        /// Color Type of selected range
        /// </summary>
        private enum ColorType
        {
            /// <summary>
            /// Text colors
            /// </summary>
            FontColor,

            /// <summary>
            /// Background colors
            /// </summary>
            FillColor,

            /// <summary>
            /// Border colors
            /// </summary>
            BorderColor
        }

        private Application _app;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFormattingAdapter"/> class.
        /// </summary>
        /// <param name="app">Excel application</param>
        public ExcelFormattingAdapter(Application app)
        {
            _app = app;
        }

        /// <summary>
        /// Apply Font color to current selection
        /// </summary>
        /// <param name="oleColor">OleColor</param>
        public void ApplyFontColor(int oleColor)
        {
            Color color = GetColorFromOle(oleColor);
            ApplyFontColorAutomationAction fontColor = new ApplyFontColorAutomationAction(new ExcelAutomationContext(_app),
                @"ApplyFontColor", string.Empty, color);

            fontColor.Execute();
        }

        /// <summary>
        /// Gets the font color of the first cell in the current selection.
        /// If the current selection has more than one font unique color used, 
        /// then this return a null to indicate there is no single unique font color
        /// </summary>
        /// <returns>Font color of the first cell in the current selection OR null if current selection has no single unique font color</returns>
        public int? GetFontColor()
        {
            using (var selection = _app.Selection)
            {
                if (selection.TryGetRange(out Range range))
                {
                    using (range)
                    {
                        return GetColor(range, ColorType.FontColor);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Apply Fill color to current selection
        /// </summary>
        /// <param name="oleColor">OleColor</param>
        public void ApplyFillColor(int oleColor)
        {
            Color color = GetColorFromOle(oleColor);
            ApplyFillColorAutomationAction fillColor = new ApplyFillColorAutomationAction(
                new ExcelAutomationContext(_app), @"ApplyFillColor", string.Empty, color);

            fillColor.Execute();
        }

        /// <summary>
        /// Gets the fill color of the first cell in the current selection.
        /// If the current selection has more than one fill unique color used, 
        /// OR if the color is XlColorIndex, then this will return null 
        /// to indicate there is no single unique fill color
        /// </summary>
        /// <returns>Fill color of the first cell in the current selection OR null if current selection has no single unique fill color</returns>
        public int? GetFillColor()
        {
            using (var selection = _app.Selection)
            {
                if (selection.TryGetRange( out Range range))
                {
                    using (range)
                    {
                        return GetColor(range, ColorType.FillColor);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Apply Border color to current selection
        /// </summary>
        /// <param name="oleColor">OleColor</param>
        public void ApplyBorderColor(int oleColor)
        {
            Color color = GetColorFromOle(oleColor);

            ApplyBorderColorAutomationAction borderColor = new ApplyBorderColorAutomationAction(
                new ExcelAutomationContext(_app), string.Empty, string.Empty, color);

            borderColor.Execute();
        }

        /// <summary>
        /// Gets the border color of the first cell in the current selection.
        /// If the current selection has more than one Border unique color used, 
        /// then this will return null to indicate there is no single unique border color
        /// </summary>
        /// <returns>Border color of the first cell in the current selection OR null if current selection has no single unique border color</returns>
        public int? GetBorderColor()
        {
            using (var selection = _app.Selection)
            {
                if (selection.TryGetRange( out Range range))
                {
                    using (range)
                    {
                        return GetColor(range, ColorType.BorderColor);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An OLE colour stores red in the low byte, then green, then blue. For example 0x0000FF
        /// gives red 255, green 0 and blue 0.
        /// </summary>
        private Color GetColorFromOle(int oleColor)
        {
            int r = (byte)((oleColor) & 0xFF);
            int g = (byte)((oleColor >> 8) & 0xFF);
            int b = (byte)((oleColor >> 16) & 0xFF);
            return Color.FromArgb(r, g, b);
        }

        private int GetOleFromColor(Color color)
        {
            // This is the inverse of GetColorFromOle, and alpha is dropped. For example, red 255,
            // green 128 and blue 0 gives 0x0080FF.
            return color.R | color.G << 8 | color.B << 16;
        }

        /// <summary>
        /// Returns a colour only when every cell shares it; a selection that is too large, or a
        /// cell with no fill or no border, gives null.
        /// </summary>
        private int? GetColor(Range range, ColorType colorType)
        {
            if (!IsValidSelection(range))
            {
                return null;
            }

            //return null if there are more than one unique color applied in a cell range
            int? uniqueColorInRange = null; //hold the color in all the cells in current selected range
            int? color = null; //hold the color of the current cell
            // Each cell COM object is disposed after its colour has been read.
            foreach (Range cell in range.Cells)
            {
                using (cell)
                {
                    switch (colorType)
                    {
                        case ColorType.FontColor:
                            using (var f = cell.Font)
                            {
                                color = GetOleFromColor(f.Color);
                            }

                            break;
                        case ColorType.FillColor:
                            using (Interior i = cell.Interior)
                            {
                                if (i.IsColorIndexNull() || i.IsColorIndexNone())
                                {
                                    color = null;
                                }
                                else
                                {
                                    color = GetOleFromColor(i.Color);
                                }
                            }

                            break;
                        case ColorType.BorderColor:
                            using (Borders border = cell.Borders)
                            {
                                var style = border.LineStyle;
                                if (style != ExcelLineStyle.LineStyleNone)
                                {
                                    color = GetOleFromColor(border.Color);
                                }
                                else
                                {
                                    color = null;
                                }
                            }

                            break;
                    }
                }

                // A first cell with no colour means there is no single colour, so null is returned.
                if (uniqueColorInRange == null)
                {
                    uniqueColorInRange = color;
                    if (color == null)
                    {
                        break;
                    }
                }
                else
                {
                    //if any cell returns unique color as null then return null
                    if (color != uniqueColorInRange)
                    {
                        uniqueColorInRange = null;
                        break;
                    }
                }
            }

            return uniqueColorInRange;
        }

        private bool IsValidSelection(Range range)
        {
            // Large selections are not scanned cell by cell; above 1000 cells, or for whole rows,
            // columns or the sheet, no colour is reported.
            int CellLimit = 1000;
            if (range.IsEntireRow || range.IsEntireColumn || range.IsEntireWorksheet || range.CellCount > CellLimit)
            {
                return false;
            }

            return true;
        }
    }
}
