/*
 * Marks a linked table by painting the right border of every cell in its last column as a solid
 * 5-point line, green for a valid link and red otherwise. Before that, it saves the right border
 * of that column's first cell as BorderInfo JSON in a shape tag. Removing the highlight writes
 * that single saved border to every cell of the column, so cells whose borders differed get the
 * first cell's border back. IsShapeHighlighted checks only the first cell of the last column. If
 * its border no longer matches the fixed specs, the tag is dropped. If its colour disagrees with
 * the validity, the saved border is restored. Either way the shape counts as not highlighted, so
 * the highlight is drawn again.
 */
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Linking;
using FENDALIO.Linking.Constants;
using MITEZA.Linking.Helper;

namespace MITEZA.PowerPointLinking.HighlightLinks
{
    public sealed class TableHighlightLinkedItemsHelper : BaseHighlightLinkedItemsHelper
    {
        #region Constants

        /// <summary>
        /// The value equals HighlightLinkedItemsHelper.HighlighLinkTag, but here the tag holds
        /// BorderInfo JSON instead of shadow data.
        /// </summary>
        private const string HighlighLinkTag = "MITEZAHighlightLinkTag";

        private const LineDashStyle DashStyle = LineDashStyle.msoLineSolid;
        /// <summary>
        /// These are the same values the shadow helper uses: 25600 for green and 255 for red, with
        /// red in the low byte.
        /// </summary>
        private const int BorderForeColorGreen = (0 << 16 | 100 << 8 | 0);
        private const int BorderForeColorRed = (0 << 16 | 0 << 8 | 255);
        private const LineStyle BorderLineStyle = LineStyle.msoLineSingle;
        private const float Transparency = 0f;
        /// <summary>
        /// The detection check compares the live border with these values using exact equality.
        /// </summary>
        private const float Weight = 5f;
        private const TriState Visible = TriState.msoTrue;

        #endregion
        private static readonly TableHighlightLinkedItemsHelper _instance
            = new TableHighlightLinkedItemsHelper();
        public static TableHighlightLinkedItemsHelper Instance => _instance;

        #region Highlight/UnHighlight Links

        /// <summary>
        /// Verifes whether a shape is highlighted. If not then applies the highlighter color
        /// according to the validation results
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="isLinkValid"></param>
        public static void HighlightLinkDestination(ShapeWrapper shape, bool isLinkValid)
        {
            // IsShapeHighlighted may already have removed the tag or the stale highlight before
            // this decides whether to draw.
            if (!IsShapeHighlighted(shape, isLinkValid))
            {
                AddHighlightLinkEffect(shape, isLinkValid);
            }
        }

        /// <summary>
        /// Verifies whether a shape is highlighted and if yes removes the highlighter color
        /// </summary>
        /// <param name="currentShape"></param>
        /// <param name="isLinkValid"></param>
        public static bool UnHighlightLinkDestination(ShapeWrapper currentShape, bool isLinkValid)
        {
            // A colour that disagrees with isLinkValid makes the check restore the borders itself;
            // in that case this returns false even though the highlight was removed.
            if (IsShapeHighlighted(currentShape, isLinkValid))
            {
                RemoveHighlightLinkEffect(currentShape);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Adds highlighter border effect on a shape based on validation results
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="isSourceValid"></param>
        private static void AddHighlightLinkEffect(ShapeWrapper shape, bool isSourceValid)
        {
            // The wrappers index from 0, so Count - 1 is the last column; for a 3-column table
            // that is index 2, and [0] is its first cell.
            using (var tableWrapper = shape.Table)
            using (var shapeColumnWrapper = tableWrapper.Columns)
            using (var tableColumnWrapper = shapeColumnWrapper[shapeColumnWrapper.Count - 1])
            using (var tableColumnsCellRangeWrapper = tableColumnWrapper.Cells)
            {
                // A column without cells leaves the shape untagged and the loop below does
                // nothing.
                if (tableColumnsCellRangeWrapper.Count >= 1)
                {
                    using (var cellWrapper = tableColumnsCellRangeWrapper[0])
                    {
                        // The first cell's border is saved before the loop changes it, and it
                        // stands in for the whole column.
                        StoreTableLastColumnFirstCellBorderInfo(shape, cellWrapper);
                    }
                }

                for (int i = 0; i < tableColumnsCellRangeWrapper.Count; i++)
                {
                    using (var cellWrapper = tableColumnsCellRangeWrapper[i])
                    {
                        // Every cell gets the same values; a new BorderInfo is built for each
                        // cell.
                        ApplyBorderToCells(cellWrapper, CreateDefualtBorderInfoObject(isSourceValid));
                    }
                }
            }
        }

        private static BorderInfo CreateDefualtBorderInfoObject(bool isSourceValid)
        {
            return new BorderInfo
            {
                DashStyle = DashStyle,
                ForeColor = ValidatedForeColor(isSourceValid),
                LineStyle = BorderLineStyle,
                Transparency = Transparency,
                Weight = Weight
            };
        }

        /// <summary>
        /// Only the right border is changed; the other borders are never touched.
        /// </summary>
        private static void ApplyBorderToCells(CellWrapper cellWrapper, BorderInfo borderInfo)
        {
            using (var cellBordersWrapper = cellWrapper.Borders)
            using (var cellBorderWrapper = cellBordersWrapper[PpBorderType.ppBorderRight])
            {
                cellBorderWrapper.Transparency = borderInfo.Transparency;
                cellBorderWrapper.Weight = borderInfo.Weight;
                cellBorderWrapper.DashStyle = borderInfo.DashStyle;
                cellBorderWrapper.LineStyle = borderInfo.LineStyle;
                using (var tblBorderForeColor = cellBorderWrapper.ForeColor)
                {
                    tblBorderForeColor.RGB = borderInfo.ForeColor;
                }
            }
        }

        private static int ValidatedForeColor(bool isSourceValid)
        {
            if (isSourceValid)
            {
                return BorderForeColorGreen;
            }

            return BorderForeColorRed;
        }

        private static void RemoveHighlightLinkEffect(ShapeWrapper shapeWrapper)
        {
            // The saved border is read once and then applied unchanged to every cell of the last
            // column.
            BorderInfo borderInfo = JsonConvert.DeserializeObject<BorderInfo>(shapeWrapper.GetTag(HighlighLinkTag));

            using (var tableWrapper = shapeWrapper.Table)
            using (var tblColumnsWrapper = tableWrapper.Columns)
            using (var tblColumnWrapper = tblColumnsWrapper[tblColumnsWrapper.Count - 1])
            using (var tblColumnCellRangeWrapper = tblColumnWrapper.Cells)
            {
                for (int i = 0; i < tblColumnCellRangeWrapper.Count; i++)
                {
                    using (CellWrapper cellWrapper = tblColumnCellRangeWrapper[i])
                    {
                        RetainBorderToCells(cellWrapper, borderInfo);
                    }
                }
            }

            // Deleting the tag last means that, afterwards, IsShapeHighlighted reports the table
            // as not highlighted.
            shapeWrapper.DeleteTag(HighlighLinkTag);
        }


        private static void RetainBorderToCells(CellWrapper cellWrapper, BorderInfo borderInfo)
        {
            using (var cellBordersWrapper = cellWrapper.Borders)
            using (var cellBorderWrapper = cellBordersWrapper[PpBorderType.ppBorderRight])
            {
                // Mixed dash or line styles are not written back; the current style stays.
                if (borderInfo.DashStyle != LineDashStyle.msoLineDashStyleMixed)
                {
                    cellBorderWrapper.DashStyle = borderInfo.DashStyle;
                }
                if (borderInfo.LineStyle != LineStyle.msoLineStyleMixed)
                {
                    cellBorderWrapper.LineStyle = borderInfo.LineStyle;
                }
                cellBorderWrapper.Transparency = borderInfo.Transparency;
                cellBorderWrapper.Weight = borderInfo.Weight;

                using (var tblRightBorderForeColor = cellBorderWrapper.ForeColor)
                {
                    tblRightBorderForeColor.RGB = borderInfo.ForeColor;
                }
            }
        }

        private static void StoreTableLastColumnFirstCellBorderInfo(ShapeWrapper shapeWraper, CellWrapper cellWrapper)
        {
            BorderInfo borderInfo = new BorderInfo();

            using (var tblBordersWrapper = cellWrapper.Borders)
            using (var tblBorderWrapper = tblBordersWrapper[PpBorderType.ppBorderRight])
            {
                borderInfo.DashStyle = tblBorderWrapper.DashStyle;
                using (var fore_color = tblBorderWrapper.ForeColor)
                {
                    borderInfo.ForeColor = fore_color.RGB;
                }

                borderInfo.LineStyle = tblBorderWrapper.LineStyle;
                // A negative transparency is saved as 1.0 and a negative weight as 0, so a weight
                // of -2 is restored as 0.
                borderInfo.Transparency = (tblBorderWrapper.Transparency < 0
                    ? 1.0f : tblBorderWrapper.Transparency);
                borderInfo.Weight = tblBorderWrapper.Weight < 0 ? 0.0f : tblBorderWrapper.Weight;
            }

            // This overwrites any earlier tag, so only the most recent pre-highlight border is
            // kept.
            string borderInfoString = JsonConvert.SerializeObject(borderInfo);
            shapeWraper.SetTag(HighlighLinkTag, borderInfoString);
        }

        #endregion

        #region Verification/Checking

        /// <summary>
        /// Verifies whether a shape is highlighted with validation "Red" or "Green" shadow
        /// and validates whether the shadow has correct specs
        /// </summary>
        /// <param name="currentShape"></param>
        /// <param name="isLinkValid">True for validation "Green" Halo and false for validation "Red" Halo</param>
        /// <returns>True if shape is highlighted</returns>
        public static bool IsShapeHighlighted(ShapeWrapper currentShape, bool isLinkValid, bool isRemoveHighlightAction = false)
        {
            // Passing isRemoveHighlightAction as true skips the colour-versus-validity comparison,
            // so only spec drift is handled.
            if (currentShape.ContainsTag(HighlighLinkTag))
            {
                if (IsShapeShadowDetailsOrValidationResultChanged(currentShape, isLinkValid, isRemoveHighlightAction))
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Verifies whether a shape's shadow specs are consistent with Halo Specs and calculates existing
        /// and new validation results. If validation results change the existing Halo shadow is removed
        /// and a new one is applied using the new validation result
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="isLinkValid">True for validation "Green" Halo and false for validation "Red" Halo</param>
        /// <returns>True if the existing Shadow specs are valid and existing validation results are same as the new validation result</returns>

        private static bool IsShapeShadowDetailsOrValidationResultChanged(ShapeWrapper shapeWrapper, bool isLinkValid, bool isRemoveHighlightAction)
        {
            BorderInfo borderInfo = JsonConvert.DeserializeObject<BorderInfo>(shapeWrapper.GetTag(HighlighLinkTag));

            // Returns true when the tag was dropped or the highlight was removed, and false when
            // the first cell still shows a highlight that fits isLinkValid.
            using (var tableWrapper = shapeWrapper.Table)
            using (var tblColumnsWrapper = tableWrapper.Columns)
            using (var tblColumnWrapper = tblColumnsWrapper[tblColumnsWrapper.Count - 1])
            using (var tblColumnCellRangeWrapper = tblColumnWrapper.Cells)
            using (var cellWrapper = tblColumnCellRangeWrapper[0])
            using (BordersWrapper cellBordersWrapper = cellWrapper.Borders)
            using (LineFormatWrapper cellBorderWrapper = cellBordersWrapper[PpBorderType.ppBorderRight])
            using (var fore_color = cellBorderWrapper.ForeColor)
            {
                // && binds tighter than ||: the first two lines mean the colour is neither red nor
                // green, and a mismatch in any other spec also counts.
                if (fore_color.RGB != BorderForeColorRed &&
                    fore_color.RGB != BorderForeColorGreen ||
                    cellBorderWrapper.DashStyle != DashStyle ||
                    cellBorderWrapper.LineStyle != BorderLineStyle ||
                    cellBorderWrapper.Transparency != Transparency ||
                    cellBorderWrapper.Weight != Weight)
                {
                    // The saved border is discarded without being restored, so the next highlight
                    // saves the current, user-modified border.
                    shapeWrapper.DeleteTag(HighlighLinkTag);
                    return true;
                }

                if (!isRemoveHighlightAction)
                {
                    // Example: the border is green but isLinkValid is false. The saved border is
                    // restored and true is returned, and HighlightLinkDestination then redraws the
                    // border in red.
                    if (fore_color.RGB == BorderForeColorRed && isLinkValid || fore_color.RGB == BorderForeColorGreen && !isLinkValid)
                    {
                        RemoveHighlightLinkEffect(shapeWrapper);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
