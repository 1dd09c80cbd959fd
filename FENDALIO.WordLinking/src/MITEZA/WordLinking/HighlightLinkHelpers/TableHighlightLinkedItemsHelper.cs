/*
 * Highlights a linked Word table by drawing a thick single right border down its last column,
 * green when the link source is valid and red when it is not. Before changing anything, the right
 * border of the first cell in that column and the table's own right border are read. Both are
 * saved as JSON in a table tag keyed by TableInfo. Removal restores the table border, or the cell
 * borders if that fails, and then deletes the tag. The highlighted check looks at the first cell's
 * right border to decide whether the highlight is still intact and still matches validity.
 */
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using WordColor = FENDALIO.WordWrappers.WordEnums.WordColor;
using WordLineStyle = FENDALIO.WordWrappers.WordEnums.WordLineStyle;
using WordLineWidth = FENDALIO.WordWrappers.WordEnums.WordLineWidth;
using Newtonsoft.Json;
using MITEZA.Linking.Helper;
using System;
using System.Collections.Generic;

namespace MITEZA.WordLinking.HighlightLinkHelpers
{
    /// <summary>
    /// Snapshot of one right border, holding its colour, line style and width. It is used both for
    /// the saved original state and for the highlight style.
    /// </summary>
    [Serializable]
    public class TableOrCellBorderInfo
    {
        public WordColor Color { get; set; }
        public WordLineStyle LineStyle { get; set; }
        public WordLineWidth LineWidth {get;set;}

    }

    public sealed class TableHighlightLinkedItemsHelper : BaseHighlightLinkedItemsHelper
    {
        private static readonly TableHighlightLinkedItemsHelper _instance = new TableHighlightLinkedItemsHelper();

        /// <summary>
        /// Same tag name as in the picture and text helpers, stored here in the table's Tags
        /// collection.
        /// </summary>
        public const string HighlighLinkTag = "MITEZAHighlightLinkTag";
        private const WordLineStyle BorderLineStyle = WordLineStyle.wdLineStyleSingle;
        private const WordLineWidth BorderLineWidth = WordLineWidth.wdLineWidth450pt;
        private const TriState Visible = TriState.True;

        public static TableHighlightLinkedItemsHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// This method sets the border information to all the cells of last column from the specified link table.
        /// </summary>
        /// <param name="tableWrapper"> Object of TableWrapper</param>
        /// <param name="isSourceValid">Boolean value to check if source is valid.</param>
        public static void AddHighlightLinkEffect(TableWrapper tableWrapper, bool isSourceValid)
        {
            // Keyed by TableInfo, holding one entry for the first cell of the last column and one
            // for the table.
            var borderDictionary = new Dictionary<TableInfo, TableOrCellBorderInfo>();

            // The wrappers index from zero, so Count - 1 is the last column and index 0 below is
            // its first cell.
            using (ColumnsWrapper columnsWrapper = tableWrapper.Columns)
            using (ColumnWrapper columnWrapper = columnsWrapper[columnsWrapper.Count - 1])
            using (CellsWrapper cellsWrapper = columnWrapper.Cells)
            {
                if (cellsWrapper.Count >= 1)
                {
                    using (CellWrapper cellWrapper = cellsWrapper[0])
                    {
                        StoreTableLastColumnFirstCellBorderInfo(tableWrapper, cellWrapper, borderDictionary);
                    }

                    StoreTableBorderInfo(tableWrapper, borderDictionary);

                    // The tag is written only after both borders have been read. A table whose
                    // last column has no cells gets no tag and no new borders.
                    if (borderDictionary.Count == 2)
                    {
                        tableWrapper.Tags.SetTag(HighlighLinkTag, StoreBorderInfoInJsonString(borderDictionary));
                    }
                }
                // Every cell in the last column gets the same right border: single line,
                // wdLineWidth450pt, and green or red by validity. A new style object is built for
                // each cell.
                for (int i = 0; i < cellsWrapper.Count; i++)
                {
                    using (CellWrapper cellWrapper = cellsWrapper[i])
                    {
                        ApplyBorderToCells(cellWrapper, CreateDefualtBorderInfoObject(isSourceValid));
                    }
                }
            }
        }

        private static TableOrCellBorderInfo CreateDefualtBorderInfoObject(bool isSourceValid)
        {
            TableOrCellBorderInfo defaultBorderInfo = new TableOrCellBorderInfo();
            defaultBorderInfo.Color = ValidatedForeColor(isSourceValid);
            defaultBorderInfo.LineStyle = BorderLineStyle;
            defaultBorderInfo.LineWidth = BorderLineWidth;
            return defaultBorderInfo;
        }

        /// <summary>
        /// Only the first cell is saved. On removal its border is copied to every cell in the
        /// column, so cells that had different right borders all end up with the first cell's
        /// border.
        /// </summary>
        private static void StoreTableLastColumnFirstCellBorderInfo(TableWrapper tableWrapper, CellWrapper cellWrapper, Dictionary<TableInfo, TableOrCellBorderInfo> borderInfoDictionary)
        {
            var cellBorderInfo = new TableOrCellBorderInfo();
            using (var bordersWrapper = cellWrapper.Borders)
            using (var borderWrapper = bordersWrapper[WordBorderType.Right])
            {
                cellBorderInfo.Color = borderWrapper.Color;
                cellBorderInfo.LineStyle = borderWrapper.LineStyle;
                cellBorderInfo.LineWidth = borderWrapper.LineWidth;
            }

            borderInfoDictionary.Add(TableInfo.CellBorderInfo, cellBorderInfo);
        }

        /// <summary>
        /// The table-level right border is saved separately. Removal tries it first.
        /// </summary>
        private static void StoreTableBorderInfo(TableWrapper tableWrapper, Dictionary<TableInfo, TableOrCellBorderInfo> borderInfoDictionary)
        {
            var tableBorderInfo = new TableOrCellBorderInfo();
            using (var tableBordersWrapper = tableWrapper.Borders)
            using (var borderWrapper = tableBordersWrapper[WordBorderType.Right])
            {
                tableBorderInfo.Color = borderWrapper.Color;
                tableBorderInfo.LineStyle = borderWrapper.LineStyle;
                tableBorderInfo.LineWidth = borderWrapper.LineWidth;
            }

            borderInfoDictionary.Add(TableInfo.TableBorderInfo, tableBorderInfo);
        }

        /// <summary>
        /// Json.NET writes the TableInfo keys as property names and the enums inside each entry as
        /// numbers.
        /// </summary>
        private static string StoreBorderInfoInJsonString(Dictionary<TableInfo, TableOrCellBorderInfo> borderInfoDictionary)
        {
            return JsonConvert.SerializeObject(borderInfoDictionary);
        }

        private static void ApplyBorderToCells(CellWrapper cellWrapper, TableOrCellBorderInfo borderInfo)
        {
            using (var bordersWrapper = cellWrapper.Borders)
            using (var bottomBorder = bordersWrapper[WordBorderType.Right])
            {
                bottomBorder.LineStyle = borderInfo.LineStyle;
                bottomBorder.LineWidth = borderInfo.LineWidth;
                bottomBorder.Color = borderInfo.Color;
            }
        }

        private static WordColor ValidatedForeColor(bool isSourceValid)
        {
            if (isSourceValid)
            {
                return WordColor.wdColorGreen;
            }

            return WordColor.wdColorRed;
        }

        /// <summary>
        /// This method retains the original border information from the list and sets the border information to all the cells of last column from the specified link table.
        /// </summary>
        /// <param name="tableWrapper"> Object of TableWrapper </param>
        public static void RemoveHighlightLinkEffect(TableWrapper tableWrapper)
        {
            var borderInformation = JsonConvert.DeserializeObject<Dictionary<TableInfo, TableOrCellBorderInfo>>(tableWrapper.Tags.GetTag(HighlighLinkTag));

            // When the table-level border can be set again, the cells are not touched. The
            // per-cell copy of the first cell's border runs only when setting the table border
            // throws. Either way the tag is deleted afterwards.
            if (!IsRetainBorderToTableSuccess(tableWrapper, borderInformation[TableInfo.TableBorderInfo]))
            {
                using (ColumnsWrapper columnsWrapper = tableWrapper.Columns)
                using (ColumnWrapper columnWrapper = columnsWrapper[columnsWrapper.Count - 1])
                using (CellsWrapper cellsWrapper = columnWrapper.Cells)
                {
                    for (int i = 0; i < cellsWrapper.Count; i++)
                    {
                        using (CellWrapper cellWrapper = cellsWrapper[i])
                        {
                            RetainBorderToCells(cellWrapper, borderInformation[TableInfo.CellBorderInfo]);
                        }
                    }
                }
            }

            tableWrapper.Tags.DeleteTag(HighlighLinkTag);
        }

        private static bool isTableHasBorder(TableWrapper tableWrapper, Dictionary<TableInfo, TableOrCellBorderInfo> borderInfo)
        {
            return true;
        }

        /// <summary>
        /// Any exception while setting the table's right border is caught and turned into false,
        /// which makes the caller fall back to the cells.
        /// </summary>
        private static bool IsRetainBorderToTableSuccess(TableWrapper tableWrapper, TableOrCellBorderInfo borderInfo)
        {
            try
            {
                using (var bordersWrapper = tableWrapper.Borders)
                using (var bottomBorder = bordersWrapper[WordBorderType.Right])
                {
                    bottomBorder.LineStyle = borderInfo.LineStyle;
                    bottomBorder.LineWidth = borderInfo.LineWidth;
                    bottomBorder.Color = borderInfo.Color;
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// The line style is set first and read back. Width and colour are applied only when the
        /// border did not end up as wdLineStyleNone, e.g. for a cell that had no right border
        /// before the highlight.
        /// </summary>
        private static void RetainBorderToCells(CellWrapper cellWrapper, TableOrCellBorderInfo borderInfo)
        {
            using (var bordersWrapper = cellWrapper.Borders)
            using (var bottomBorder = bordersWrapper[WordBorderType.Right])
            {
                bottomBorder.LineStyle = borderInfo.LineStyle;
                if (bottomBorder.LineStyle != WordLineStyle.wdLineStyleNone)
                {
                    bottomBorder.LineWidth = borderInfo.LineWidth;
                    bottomBorder.Color = borderInfo.Color;
                }
            }
        }

        /// <summary>
        /// This method checks if shape is highlighted. 
        /// First it checks if highlight tag is present on shape,
        /// then it checks if the border properties match the highlight settings
        /// </summary>
        public static bool IsShapeHighlighted(TableWrapper currentShape, bool isLinkValid, bool isRemoveHighlightAction = false)
        {
            if (currentShape.ContainsTag(HighlighLinkTag))
            {
                if (IsShapeShadowDetailsOrValidationResultChanged(currentShape, isLinkValid, isRemoveHighlightAction))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads only the first cell of the last column, whose right border stands for the whole
        /// column.
        /// </summary>
        private static bool IsShapeShadowDetailsOrValidationResultChanged(TableWrapper tableWrapper, bool isLinkValid, bool isRemoveHighlightAction)
        {
            var tableInformationJson = JsonConvert.DeserializeObject<TableOrCellBorderInfo>(tableWrapper.Tags.GetTag(HighlighLinkTag));
            using (var columnsWrapper = tableWrapper.Columns)
            using (var columnWrapper = columnsWrapper[columnsWrapper.Count - 1])
            using (var cellsWrapper = columnWrapper.Cells)
            using (CellWrapper cellWrapper = cellsWrapper[0])
            using (var bordersWrapper = cellWrapper.Borders)
            using (var borderWrapper = bordersWrapper[WordBorderType.Right])
            {
                // A colour other than green or red, or a style or width other than the
                // highlight's, means the border was changed by hand. The tag is dropped and the
                // border is kept as it is.
                if (!((borderWrapper.Color == WordColor.wdColorGreen) || (borderWrapper.Color == WordColor.wdColorRed)) ||
                    (!((borderWrapper.LineStyle == BorderLineStyle) && (borderWrapper.LineWidth == BorderLineWidth))))
                {
                    tableWrapper.Tags.DeleteTag(HighlighLinkTag);
                    return true;
                }

                if (!isRemoveHighlightAction)
                {
                    // A red border on a valid link, or a green one on an invalid link, is put back
                    // to the saved original so the caller can highlight it again in the right
                    // colour. The test is skipped during removal.
                    if ((((borderWrapper.Color == WordColor.wdColorRed)) && isLinkValid) ||
                        (((borderWrapper.Color == WordColor.wdColorGreen) && !isLinkValid)))
                    {
                        RemoveHighlightLinkEffect(tableWrapper);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
