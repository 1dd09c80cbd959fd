/*
 * Reads the formatting of an Excel range through wrapper objects and appends it to a
 * FormatChangesList as name and string-value pairs. CaptureStyles is the only public entry point
 * and calls the private capture methods in a fixed order: font, alignment, borders, then a few
 * single values, then the interior. Each wrapper it reads (font, borders, single borders,
 * interior, gradients, color stops) is fetched and disposed inside a using block. Switch helpers
 * turn enum values into fixed names and return an empty string for anything they do not list.
 * Colors become HTML strings through ColorTranslator.ToHtml, and diagonal borders and gradients
 * are stored as JSON strings made by Newtonsoft.Json.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Settings;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;

namespace MITEZA.StylesAndCycles
{
    /// <summary>
    /// Stateless: every method only reads the given range and appends to the FormatChanges
    /// collection of the list passed in.
    /// </summary>
    public static class CaptureCellPropertiesHelper
    {
        
        public static void CaptureStyles(Range range, FormatChangesList paintBrushCycleStepSettings)
        {
            // Entries are appended in this order: font, alignment, borders, indent, number format,
            // fill color, interior. The list is only appended to and never cleared, so calling
            // this twice on the same list adds every key twice.
            CaptureFontStyles(range, paintBrushCycleStepSettings);
            CaptureAlignmentStyles(range, paintBrushCycleStepSettings);
            CaptureBorderStyles(range, paintBrushCycleStepSettings);
            // CaptureAlignmentStyles has already added the same IndentLevel value under the key
            // "IndentLevel", so the list holds it under two keys.
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Indent", range.IndentLevel.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("NumberFormat", range.NumberFormat));
            using (var rangeInterior = range.Interior)
            {
                // Color.FromArgb on an ARGB int gives an unnamed Color, so ToHtml writes "#RRGGBB"
                // and drops alpha; for example, opaque red becomes "#FF0000".
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("FillColor", ColorTranslator.ToHtml(Color.FromArgb(rangeInterior.Color.ToArgb()))));
            }
            // CaptureInterior fetches its own Interior wrapper because the one above has already
            // been disposed. When the interior has no gradient, the fill color is recorded again
            // as "InteriorColor".
            CaptureInterior(range, paintBrushCycleStepSettings);
        }

        private static void CaptureFontStyles(Range range, FormatChangesList paintBrushCycleStepSettings)
        {
            // The font wrapper stays open for all eleven reads and is disposed once they are done.
            using (var rangeFont = range.Font)
            {
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("FontName",rangeFont.Name));
                // Size, Bold, Italic and the other flags are stored in the ToString form of
                // whatever the wrapper returns, not as mapped names.
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("FontSize",rangeFont.Size.ToString()));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Bold",rangeFont.Bold.ToString()));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Italic",rangeFont.Italic.ToString()));
                // Any underline value that GetUnderlineStyle does not list is stored as an empty
                // string.
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Underline", GetUnderlineStyle(rangeFont.Underline)));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("FontColor", ColorTranslator.ToHtml(Color.FromArgb(rangeFont.Color.ToArgb()))));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Strikethrough",rangeFont.Strikethrough.ToString()));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Subscript",rangeFont.Subscript.ToString()));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Superscript",rangeFont.Superscript.ToString()));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("OutlineFont",rangeFont.OutlineFont.ToString()));
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Shadow",rangeFont.Shadow.ToString()));
            }            
        }

        private static void CaptureBorderStyles(Range range, FormatChangesList paintBrushCycleStepSettings)
        {
            using (var rangeBorders = range.Borders)
            {
                // Each edge is handled the same way, in the order top, left, bottom, right, giving
                // a weight, a line style and a color entry per edge. Weight and LineStyle are
                // nullable, so .Value throws if the wrapper reports no value.
                using (var topBorder = rangeBorders[ExcelBordersIndex.XlEdgeTop])
                {
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderTopWeight", GetBorderWeight(topBorder.Weight.Value)));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderTopLineStyle", GetBorderLineStyle(topBorder.LineStyle.Value)));
                    // When an edge has no line, its color is stored as the known color White.
                    // ToHtml writes that as the name "White", not "#FFFFFF", and ColorQwerty is
                    // not read.
                    if (topBorder.LineStyle.Value == ExcelLineStyle.XlLineStyleNone)
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderTopColor", ColorTranslator.ToHtml(Color.White)));
                    }
                    else
                    {
                        // Only edges that have a line pass their own color through the FromArgb
                        // round trip, which yields a "#RRGGBB" string.
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderTopColor", ColorTranslator.ToHtml(Color.FromArgb(topBorder.ColorQwerty.ToArgb()))));
                    }                    
                }
                using (var leftBorder = rangeBorders[ExcelBordersIndex.XlEdgeLeft])
                {
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderLeftWeight", GetBorderWeight(leftBorder.Weight.Value)));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderLeftLineStyle", GetBorderLineStyle(leftBorder.LineStyle.Value)));
                    if (leftBorder.LineStyle.Value == ExcelLineStyle.XlLineStyleNone)
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderLeftColor", ColorTranslator.ToHtml(Color.White)));
                    }
                    else
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderLeftColor", ColorTranslator.ToHtml(Color.FromArgb(leftBorder.ColorQwerty.ToArgb()))));
                    }
                }
                using (var bottomBorder = rangeBorders[ExcelBordersIndex.XlEdgeBottom])
                {
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderBottomWeight", GetBorderWeight(bottomBorder.Weight.Value)));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderBottomLineStyle", GetBorderLineStyle(bottomBorder.LineStyle.Value)));
                    if (bottomBorder.LineStyle.Value == ExcelLineStyle.XlLineStyleNone)
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderBottomColor", ColorTranslator.ToHtml(Color.White)));
                    }
                    else
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderBottomColor", ColorTranslator.ToHtml(Color.FromArgb(bottomBorder.ColorQwerty.ToArgb()))));
                    }
                }
                using (var rightBorder = rangeBorders[ExcelBordersIndex.XlEdgeRight])
                {
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderRightWeight", GetBorderWeight(rightBorder.Weight.Value)));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderRightLineStyle", GetBorderLineStyle(rightBorder.LineStyle.Value)));
                    if (rightBorder.LineStyle.Value == ExcelLineStyle.XlLineStyleNone)
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderRightColor", ColorTranslator.ToHtml(Color.White)));
                    }
                    else
                    {
                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderRightColor", ColorTranslator.ToHtml(Color.FromArgb(rightBorder.ColorQwerty.ToArgb()))));
                    }
                }
                // The inside-horizontal entries are not read from a separate inside border. They
                // are built from the top and bottom edges, fetched again here as new wrappers, and
                // AddInsideBorderStyles picks one of the two to represent them.
                using (var borderInsideHorizontalTop = rangeBorders[ExcelBordersIndex.XlEdgeTop])
                {
                    using (var borderInsideHorizontalBottom = rangeBorders[ExcelBordersIndex.XlEdgeBottom])
                    {
                        AddInsideBorderStyles(borderInsideHorizontalTop, borderInsideHorizontalBottom, "BorderInsideHorizontalColor","BorderInsideHorizontalWeight","BorderInsideHorizontalLineStyle", paintBrushCycleStepSettings);
                    }
                }
                // The inside-vertical entries are built the same way from the left and right
                // edges.
                using (var borderInsideVerticalLeft = rangeBorders[ExcelBordersIndex.XlEdgeLeft])
                {
                    using (var borderInsideVerticalRight = rangeBorders[ExcelBordersIndex.XlEdgeRight])
                    {
                        AddInsideBorderStyles(borderInsideVerticalLeft, borderInsideVerticalRight, "BorderInsideVerticalColor","BorderInsideVerticalWeight", "BorderInsideVerticalLineStyle", paintBrushCycleStepSettings);
                    }
                }
                // Both diagonals are stored under one key as a JSON object with six string values.
                // Unlike the edges, the color is read even when the line style is none.
                using (var borderDiagonalDown = rangeBorders[ExcelBordersIndex.XlDiagonalDown])
                {
                    using (var borderDiagonalUp = rangeBorders[ExcelBordersIndex.XlDiagonalUp])
                    {
                        var diagonalStyle = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            { "BorderDiagonalDownColor", ColorTranslator.ToHtml(Color.FromArgb(borderDiagonalDown.ColorQwerty.ToArgb())) },
                            { "BorderDiagonalDownWeight",  borderDiagonalDown.Weight.Value.ToString() },
                            { "BorderDiagonalDownLineStyle", borderDiagonalDown.LineStyle.Value.ToString() },
                            { "BorderDiagonalUpColor",ColorTranslator.ToHtml(Color.FromArgb(borderDiagonalUp.ColorQwerty.ToArgb())) },
                            { "BorderDiagonalUpWeight",borderDiagonalUp.Weight.Value.ToString() },
                            { "BorderDiagonalUpLineStyle", borderDiagonalUp.LineStyle.Value.ToString()}
                        }, new JsonSerializerSettings {});

                        paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("BorderDiagonalStyles", diagonalStyle));
                    }
                }

            }
        }

        /// <summary>
        /// Chooses which of two opposite edges stands for an inside border and adds three entries
        /// in the order weight, color, line style. If both edges have a line, the heavier one wins
        /// and a tie goes to bottomOrRight. If only one has a line, that one is used. If neither
        /// has a line, bottomOrRight is used.
        /// </summary>
        private static void AddInsideBorderStyles(Border borderTopOrLeft, Border borderBottomOrRight, string borderColorStyleName, string borderWeightStylename, string borderLineStyleName, FormatChangesList paintBrushCycleStepSettings)
        {
            Color borderColor; 
            ExcelBorderWeight borderWeight; 
            ExcelLineStyle borderLineStyle;

            // Every branch below assigns all three values again, so the choice depends only on the
            // branches.
            borderWeight = borderBottomOrRight.Weight.Value;
            borderLineStyle = borderBottomOrRight.LineStyle.Value;
            // LineStyle is nullable, so a null style compares as not equal to XlLineStyleNone and
            // counts as having a line. Its .Value read later then throws.
            if (borderTopOrLeft.LineStyle != ExcelLineStyle.XlLineStyleNone && borderBottomOrRight.LineStyle != ExcelLineStyle.XlLineStyleNone)
            {
                // Weights become ranks through GetValueOfBorderWeight (Hairline 1, Thin 2, Medium
                // 3, Thick 4), and any other or null weight becomes -1.
                var widthOfBorderTopOrLeft = GetValueOfBorderWeight(borderTopOrLeft.Weight);
                var widthOfBorderBottomOrRight = GetValueOfBorderWeight(borderBottomOrRight.Weight);
                // Strictly greater, so equal ranks fall to bottomOrRight. For example, top Thick
                // (4) and bottom Thin (2) picks top, while top Thin (2) and bottom Thin (2) picks
                // bottom.
                if (widthOfBorderTopOrLeft > widthOfBorderBottomOrRight)
                {
                    borderColor = borderTopOrLeft.ColorQwerty;
                    borderWeight = borderTopOrLeft.Weight.Value;
                    borderLineStyle = borderTopOrLeft.LineStyle.Value;
                }
                else
                {
                    borderColor = borderBottomOrRight.ColorQwerty;
                    borderWeight = borderBottomOrRight.Weight.Value;
                    borderLineStyle = borderBottomOrRight.LineStyle.Value;
                }
            }
            else
            {
                // At least one edge has no line here. Top or left is used if it has a line;
                // otherwise bottomOrRight is used even when it has no line either.
                if (borderTopOrLeft.LineStyle != ExcelLineStyle.XlLineStyleNone)
                {
                    borderColor = borderTopOrLeft.ColorQwerty;
                    borderWeight = borderTopOrLeft.Weight.Value;
                    borderLineStyle = borderTopOrLeft.LineStyle.Value;
                }
                else
                {
                    borderColor = borderBottomOrRight.ColorQwerty;
                    borderWeight = borderBottomOrRight.Weight.Value;
                    borderLineStyle = borderBottomOrRight.LineStyle.Value;
                }
            }
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange(borderWeightStylename, GetBorderWeight(borderWeight)));
            // borderColor is a System.Drawing.Color and goes through the same FromArgb round trip,
            // so this entry is always written in the "#RRGGBB" form, even for a white border.
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange(borderColorStyleName, ColorTranslator.ToHtml(Color.FromArgb(borderColor.ToArgb()))));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange(borderLineStyleName, GetBorderLineStyle(borderLineStyle)));
        }

        /// <summary>
        /// Gives an order to border weights so two edges can be compared. It returns -1 for null or
        /// for any weight not listed, which ranks below Hairline.
        /// </summary>
        private static int GetValueOfBorderWeight(ExcelBorderWeight? weight)
        {
            int weightValue = -1;
            if (weight.HasValue)
            {
                switch (weight.GetValueOrDefault()) 
                { 
                    case ExcelBorderWeight.XlMedium :
                        weightValue = 3;
                        break;
                    case ExcelBorderWeight.XlHairline:
                        weightValue = 1;
                        break;
                    case ExcelBorderWeight.XlThin:
                        weightValue = 2;
                        break;
                    case ExcelBorderWeight.XlThick:
                        weightValue = 4;
                        break;
                }
            }
            return weightValue;
        }
        /// <summary>
        /// Uses the aggregated alignment properties of the range, mapped to names. The other
        /// alignment values are stored in their ToString form.
        /// </summary>
        private static void CaptureAlignmentStyles(Range range, FormatChangesList paintBrushCycleStepSettings)
        {
            // An alignment value not listed in the mapping helpers is stored as an empty string.
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("HorizontalAlignment", GetHorizontalAlignmentStyle(range.HorizontalAlignmentAggregated)));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("VerticalAlignment", GetVerticalAlignmentStyle(range.VerticalAlignmentAggregated)));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("WrapText", range.WrapText.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("Orientation", range.Orientation.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("AddIndent", range.AddIndent.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("ShrinkToFit", range.ShrinkToFit.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("ReadingOrder", range.ReadingOrder.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("MergeCells", range.MergeCells.ToString()));
            paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("IndentLevel", range.IndentLevel.ToString()));
        }

        /// <summary>
        /// Records either gradient JSON or plain pattern entries, never both. When a gradient is
        /// present but the pattern is neither linear nor rectangular, nothing about the interior is
        /// added here.
        /// </summary>
        private static void CaptureInterior(Range range, FormatChangesList paintBrushCycleStepSettings)
        {
            using (var rangeInterior = range.Interior)
            {
                if (rangeInterior.Gradient != null)
                {
                    if (rangeInterior.Pattern == ExcelPattern.XlPatternLinearGradient)
                    {
                        CaptureLinearGradientStyles(rangeInterior, paintBrushCycleStepSettings);
                    }
                    else if (rangeInterior.Pattern == ExcelPattern.XlPatternRectangularGradient)
                    {
                        CaptureRectangularGradientStyles(rangeInterior, paintBrushCycleStepSettings);
                    }
                }
                else 
                {
                    // Without a gradient, seven entries are added. Pattern, theme color and tint
                    // values are stored in their ToString form, and the two colors are stored as
                    // "#RRGGBB" strings.
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorPattern", rangeInterior.Pattern.ToString()));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorColor", ColorTranslator.ToHtml(Color.FromArgb(rangeInterior.Color.ToArgb()))));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorPatternColor", ColorTranslator.ToHtml(Color.FromArgb(rangeInterior.PatternColor.ToArgb()))));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorThemeColor", rangeInterior.ThemeColor.ToString()));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorPatternThemeColor", rangeInterior.PatternThemeColor.ToString()));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorPatternTintAndShade", rangeInterior.PatternTintAndShade.ToString()));
                    paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("InteriorTintAndShade", rangeInterior.TintAndShade.ToString()));
                }
            }
        }

        /// <summary>
        /// Adds nothing if TryGetLinearGradient fails. The gradient wrapper is disposed by the
        /// using block after serializing, and the entry is added afterwards from the string already
        /// built.
        /// </summary>
        private static void CaptureLinearGradientStyles(Interior sourceInterior, FormatChangesList paintBrushCycleStepSettings)
        {
            if (LinearGradient.TryGetLinearGradient(sourceInterior.Gradient, out LinearGradient linearGradient))
            {
                var colorStopStyles = new List<GradientColorStop>();
                var serializedLinearGradientStyle = string.Empty;
                
                using (linearGradient)
                {              
                    using (var colorStops = linearGradient.ColorStops)
                    {
                        CaptureColorStopsForGradientStyles(colorStopStyles, colorStops);

                        // Serializing must happen while the wrappers are still open, because it
                        // reads Degree from the live gradient and uses the stops copied just
                        // before.
                        serializedLinearGradientStyle = JsonConvert.SerializeObject(new LinearGradientStyle(linearGradient.Degree, sourceInterior.Pattern, colorStopStyles), new JsonSerializerSettings {});
                    }
                }
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("LinearGradientStyle", serializedLinearGradientStyle));
            }
        }

        /// <summary>
        /// Copies each stop into a GradientColorStop and disposes each stop wrapper right after
        /// reading it. The list keeps the order in which the wrapper enumerates the stops.
        /// </summary>
        private static void CaptureColorStopsForGradientStyles(List<GradientColorStop> colorStopStyles, ColorStops lColorStops)
        {
            foreach (var lColorStop in lColorStops)
            {
                using (var colorstop = lColorStop)
                {
                    colorStopStyles.Add(new GradientColorStop(colorstop.Color,colorstop.Position, colorstop.ThemeColor, colorstop.TintAndShade));
                }
            }
        }

        /// <summary>
        /// Works the same way as the linear case, but the JSON holds the four rectangle edges
        /// instead of a degree. If TryGetRectangularGradient fails, nothing is added.
        /// </summary>
        private static void CaptureRectangularGradientStyles(Interior sourceInterior, FormatChangesList paintBrushCycleStepSettings)
        {
            if (RectangularGradient.TryGetRectangularGradient(sourceInterior.Gradient, out RectangularGradient rectangularGradient))
            {
                var colorStopStyles = new List<GradientColorStop>();
                var serializedRectangularGradientStyle = string.Empty;

                using (rectangularGradient)
                {
                    using (var colorStops = rectangularGradient.ColorStops)
                    {
                        CaptureColorStopsForGradientStyles(colorStopStyles, colorStops);

                        serializedRectangularGradientStyle = JsonConvert.SerializeObject(new RectangularGradientStyle(rectangularGradient.RectangleTop, rectangularGradient.RectangleBottom, rectangularGradient.RectangleLeft, rectangularGradient.RectangleRight, sourceInterior.Pattern, colorStopStyles), new JsonSerializerSettings {});
                    }
                }
                paintBrushCycleStepSettings.FormatChanges.Add(new FormatChange("RectangularGradientStyle", serializedRectangularGradientStyle));
            }
        }
        /// <summary>
        /// Left and right map to "AlignLeft" and "AlignRight", while the other values keep plain
        /// names. Any value not listed gives an empty string.
        /// </summary>
        private static string GetHorizontalAlignmentStyle(ExcelConstants horizontalAlignment)
        {
            string horizontalAlignmentStyle = string.Empty;
            switch (horizontalAlignment)
            {
                case ExcelConstants.XlGeneral:
                    horizontalAlignmentStyle = "General";
                    break;
                case ExcelConstants.XlLeft:
                    horizontalAlignmentStyle = "AlignLeft";
                    break;
                case ExcelConstants.XlCenter:
                    horizontalAlignmentStyle = "Center";
                    break;
                case ExcelConstants.XlRight:
                    horizontalAlignmentStyle = "AlignRight";
                    break;
                case ExcelConstants.XlFill:
                    horizontalAlignmentStyle = "Fill";
                    break;
                case ExcelConstants.XlJustify:
                    horizontalAlignmentStyle = "Justify";
                    break;
                case ExcelConstants.XlCenterAcrossSelection:
                    horizontalAlignmentStyle = "CenterAcrossSelection";
                    break;
                case ExcelConstants.XlDistributed:
                    horizontalAlignmentStyle = "Distributed";
                    break;
            }
            return horizontalAlignmentStyle;
        }

        /// <summary>
        /// Shares the strings "Center", "Justify" and "Distributed" with the horizontal mapping.
        /// Any value not listed gives an empty string.
        /// </summary>
        private static string GetVerticalAlignmentStyle(ExcelConstants verticalAlignment)
        {
            string verticalAlignmentStyle = string.Empty;
            switch (verticalAlignment)
            {
                case ExcelConstants.XlTop:
                    verticalAlignmentStyle = "Top";
                    break;
                case ExcelConstants.XlCenter:
                    verticalAlignmentStyle = "Center";
                    break;
                case ExcelConstants.XlBottom:
                    verticalAlignmentStyle = "Bottom";
                    break;
                case ExcelConstants.XlJustify:
                    verticalAlignmentStyle = "Justify";
                    break;
                case ExcelConstants.XlDistributed:
                    verticalAlignmentStyle = "Distributed";
                    break;
            }
            return verticalAlignmentStyle;
        }

        /// <summary>
        /// Unlike the weight mapping, XlLineStyleNone has a name ("None"). Any value not listed
        /// gives an empty string.
        /// </summary>
        private static string GetBorderLineStyle(ExcelLineStyle borderLineStyle)
        {
            string borderLineStyleStyle = string.Empty;
            switch (borderLineStyle)
            {
                case ExcelLineStyle.XlContinuous:
                    borderLineStyleStyle = "Continuous";
                    break;
                case ExcelLineStyle.XlDash:
                    borderLineStyleStyle = "Dash";
                    break;
                case ExcelLineStyle.XlDashDot:
                    borderLineStyleStyle = "DashDot";
                    break;
                case ExcelLineStyle.XlDashDotDot:
                    borderLineStyleStyle = "DashDotDot";
                    break;
                case ExcelLineStyle.XlDot:
                    borderLineStyleStyle = "Dot";
                    break;
                case ExcelLineStyle.XlDouble:
                    borderLineStyleStyle = "Double";
                    break;
                case ExcelLineStyle.XlLineStyleNone:
                    borderLineStyleStyle = "None";
                    break;
                case ExcelLineStyle.XlSlantDashDot:
                    borderLineStyleStyle = "SlantDashDot";
                    break;
                case ExcelLineStyle.XlAutomatic:
                    borderLineStyleStyle = "Automatic";
                    break;
            }
            return borderLineStyleStyle;
        }

        /// <summary>
        /// Maps the four listed weights to names. Any other value gives an empty string, and that
        /// empty string is what the border entries store.
        /// </summary>
        private static string GetBorderWeight(ExcelBorderWeight borderWeight)
        {
            string fillBorderWeight = string.Empty;
            switch (borderWeight)
            {
                case ExcelBorderWeight.XlMedium:
                    fillBorderWeight = "Medium";
                    break;
                case ExcelBorderWeight.XlHairline:
                    fillBorderWeight = "Hairline";
                    break;
                case ExcelBorderWeight.XlThin:
                    fillBorderWeight = "Thin";
                    break;
                case ExcelBorderWeight.XlThick:
                    fillBorderWeight = "Thick";
                    break;
            }
            return fillBorderWeight;
        }

        /// <summary>
        /// Maps the five listed underline styles to names. Any other value gives an empty string.
        /// </summary>
        private static string GetUnderlineStyle(ExcelUnderlineStyle underlineStyle)
        {
            string fontUnderlineStyle = string.Empty;
            switch (underlineStyle)
            {
                case ExcelUnderlineStyle.XlUnderlineStyleDouble:
                    fontUnderlineStyle = "Double";
                    break;
                case ExcelUnderlineStyle.XlUnderlineStyleDoubleAccounting:
                    fontUnderlineStyle = "DoubleAccounting";
                    break;
                case ExcelUnderlineStyle.XlUnderlineStyleNone:
                    fontUnderlineStyle = "None";
                    break;
                case ExcelUnderlineStyle.XlUnderlineStyleSingle:
                    fontUnderlineStyle = "Single";
                    break;
                case ExcelUnderlineStyle.XlUnderlineStyleSingleAccounting:
                    fontUnderlineStyle = "SingleAccounting";
                    break;
            }
            return fontUnderlineStyle;
        }
    }
}
