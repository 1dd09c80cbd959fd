/*
 * Reads and changes the text layout of the shapes selected in PowerPoint: vertical and horizontal
 * alignment, overflow behaviour, word wrap and the four text margins. The application wrapper
 * supplies the selection anew on every call. The two selection-level read methods take the first
 * shape's values as a seed and fold each further shape into it. Any property that disagrees is
 * replaced by a mixed marker (NoValue for enums, false for wrap, null for margins), and the scan
 * stops once every property is marked. Tables are read and written cell by cell, using the
 * selected cells when there are any and otherwise every cell, and reads skip tables of more than
 * 600 cells. Each write method shows a warning toast when setting a value on a shape throws, and
 * continues with the next shape.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using Microsoft.Office.Core;
using TextRange2 = FENDALIO.OfficeWrappers.TextRange2;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;
using System;
using System.Collections.Generic;

namespace MITEZA.PowerPointLayout
{
    /// <summary>
    /// Keeps no selection state of its own. GetShapeTextFormattingInfo and
    /// GetTextFormattingMarginInfo summarise the current selection, while SetAlignment,
    /// SetTextOverflowOption, SetWrapText and SetMargin change it.
    /// </summary>
    public class TextFormattingManager
    {
        #region Fields
        /// <summary>
        /// Source of the active shape range for every selection-level read and write; it is set
        /// once by the constructor and never replaced.
        /// </summary>
        private ApplicationWrapper _application;
        #endregion

        public TextFormattingManager(ApplicationWrapper application)
        {
            _application = application;
        }

        #region GeneralTextFormatting

        /// <summary>
        /// Returns a default TextFormattingModel when GetActiveShapes gives null or an empty range.
        /// Otherwise the first shape seeds the model and each later shape is merged in. For
        /// example, three shapes set to clip, clip and shrink-to-fit leave textOverflowOption as
        /// NoValue, while an alignment shared by all three is kept.
        /// </summary>
        public TextFormattingModel GetShapeTextFormattingInfo()
        {
            TextFormattingModel textFormattingModel = new TextFormattingModel();

            using (ShapeRangeWrapper shapeRangeWrapper = _application.GetActiveShapes())
            {
                if (shapeRangeWrapper != null && shapeRangeWrapper.Count > 0)
                {
                    // Index 0 is the first shape of the range; its model becomes the seed that
                    // every later shape is compared against.
                    using (ShapeWrapper shapeWrapper = shapeRangeWrapper[0])
                    {
                        textFormattingModel = GetShapeTextFormat(shapeWrapper);
                    }
                    if (shapeRangeWrapper.Count > 1)
                    {
                        for (int i = 1; i < shapeRangeWrapper.Count; i++)
                        {
                            using (ShapeWrapper shapeWrapper = shapeRangeWrapper[i])
                            {
                                TextFormattingModel textFormatInfo = GetShapeTextFormat(shapeWrapper);
                                // The merge changes textFormattingModel in place. The check after
                                // it ends the scan once all three fields hold their mixed values,
                                // because no later shape can move a field back from them.
                                CompareShapeTextFormatAndUpdate(textFormattingModel, textFormatInfo);
                                if (AllTextFormatInfoDoesNotMatch(textFormattingModel))
                                {
                                    break;
                                }
                            }
                        }
                    }

                    return textFormattingModel;
                }
            }
            return textFormattingModel;
        }

        /// <summary>
        /// Shapes rejected by IsValidShape (SmartArt, charts, groups), and shapes with neither a
        /// text frame nor a table, return an untouched default model. That model still takes part
        /// in the merge like any other shape's.
        /// </summary>
        private TextFormattingModel GetShapeTextFormat(ShapeWrapper shape)
        {
            TextFormattingModel textFormattingModel = new TextFormattingModel();
            bool isValidShape = IsValidShape(shape);

            if (shape != null && isValidShape)
            {
                if (shape.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                    {
                        using (TextRange2 textRange = textFrame.TextRange)
                        {
                            using (ParagraphFormat2Wrapper paragraphFormat = textRange.ParagraphFormat2)
                            {
                                // All three values come from the same frame. Alignment also needs
                                // the paragraph format of the frame's whole text range, which is
                                // why that wrapper is opened here.
                                textFormattingModel.textOverflowOption = GetOverflowOptionEnum(textFrame);
                                textFormattingModel.wrapText = GetWrapTextBool(textFrame);
                                textFormattingModel.alignmentOption = GetAlignmentOptionEnumFromTextFrame(textFrame, paragraphFormat);
                            }
                        }
                    }
                }
                else if (shape.HasTable)
                {
                    using (TableWrapper table = shape.Table)
                    {
                        // A table has no single overflow or wrap setting, so both take their mixed
                        // values here and only alignment is gathered from the table's cells.
                        textFormattingModel.textOverflowOption = PptTextOverflowOptions.NoValue;
                        textFormattingModel.wrapText = false;
                        textFormattingModel.alignmentOption = GetAlignmentOptionEnumFromTable(table);
                    }
                }
            }
            return textFormattingModel;
        }

        /// <summary>
        /// Keeps the first argument and downgrades only the fields that disagree. Once a field
        /// holds its mixed value, every later comparison leaves it there. wrapText uses false as
        /// its mixed value, so callers see the same result for a disagreement as for a shared
        /// wrap-off setting.
        /// </summary>
        private void CompareShapeTextFormatAndUpdate(TextFormattingModel formatInfo, TextFormattingModel newFormatInfo)
        {
            if (formatInfo.textOverflowOption != newFormatInfo.textOverflowOption)
            {
                formatInfo.textOverflowOption = PptTextOverflowOptions.NoValue;
            }
            if (formatInfo.wrapText != newFormatInfo.wrapText)
            {
                formatInfo.wrapText = false;
            }
            if (formatInfo.alignmentOption != newFormatInfo.alignmentOption)
            {
                formatInfo.alignmentOption = PptTextAlignmentOptions.NoValue;
            }
        }

        /// <summary>
        /// True when alignment and overflow are NoValue and wrap is false. Because false is also a
        /// real wrap setting, a selection whose shapes all have wrap off also stops here once
        /// alignment and overflow are mixed. The result is the same, since the merge could not
        /// change any field afterwards.
        /// </summary>
        private bool AllTextFormatInfoDoesNotMatch(TextFormattingModel formatInfo)
        {
            bool bAllTextFormatInfoDoesNotMatch = false;
            if (formatInfo.alignmentOption == PptTextAlignmentOptions.NoValue
                && formatInfo.textOverflowOption == PptTextOverflowOptions.NoValue
                && formatInfo.wrapText == false)
            {
                bAllTextFormatInfoDoesNotMatch = true;
            }
            return bAllTextFormatInfoDoesNotMatch;
        }
        #endregion

        #region MarginInfo

        /// <summary>
        /// Applies the same seed-and-merge scheme as GetShapeTextFormattingInfo to the four margins
        /// in inches, with null marking a side that differs between shapes. With nothing selected,
        /// all four sides stay null. Example: left margins of 0.1, 0.1 and 0.25 give a null Left,
        /// while a Top of 0.05 on all three is kept.
        /// </summary>
        public TextFormattingMarginModel GetTextFormattingMarginInfo()
        {
            TextFormattingMarginModel marginInfo = new TextFormattingMarginModel(null, null, null, null);

            using (ShapeRangeWrapper shapeRangeWrapper = _application.GetActiveShapes())
            {
                if (shapeRangeWrapper != null && shapeRangeWrapper.Count > 0)
                {
                    using (ShapeWrapper shapeWrapper = shapeRangeWrapper[0])
                    {
                        marginInfo = GetShapeMarginInfo(shapeWrapper);
                    }

                    if (shapeRangeWrapper.Count > 1)
                    {
                        for (int i = 1; i < shapeRangeWrapper.Count; i++)
                        {
                            using (ShapeWrapper shapeWrapper = shapeRangeWrapper[i])
                            {
                                TextFormattingMarginModel newMarginInfo = GetShapeMarginInfo(shapeWrapper);
                                CompareMarginInfoAndUpdate(marginInfo, newMarginInfo);
                                if (AllMarginsAreNull(marginInfo))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    return marginInfo;
                }
            }
            return marginInfo;
        }

        /// <summary>
        /// Any shape with a text frame or a table contributes its margins. Any other shape
        /// contributes the values of the parameterless model.
        /// </summary>
        private TextFormattingMarginModel GetShapeMarginInfo(ShapeWrapper shape)
        {
            TextFormattingMarginModel marginDetails = new TextFormattingMarginModel();
            if (shape != null)
            {
                if (shape.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                    {
                        GetMarginFromTextFrame(textFrame, marginDetails);
                    }
                }
                else if (shape.HasTable)
                {
                    using (TableWrapper table = shape.Table)
                    {
                        GetMarginFromTable(table, marginDetails);
                    }
                }
            }
            return marginDetails;
        }

        /// <summary>
        /// Each side is compared separately with exact equality. Two nulls count as equal, and null
        /// against a number counts as different, so a side that has been nulled stays null for the
        /// rest of the scan.
        /// </summary>
        private void CompareMarginInfoAndUpdate(TextFormattingMarginModel marginInfo, TextFormattingMarginModel newMarginInfo)
        {
            if (marginInfo.Left != newMarginInfo.Left)
            {
                marginInfo.Left = null;
            }
            if (marginInfo.Right != newMarginInfo.Right)
            {
                marginInfo.Right = null;
            }
            if (marginInfo.Top != newMarginInfo.Top)
            {
                marginInfo.Top = null;
            }
            if (marginInfo.Bottom != newMarginInfo.Bottom)
            {
                marginInfo.Bottom = null;
            }
        }

        /// <summary>
        /// Stopping condition for the margin scans. Once every side is null, no later shape or cell
        /// can restore a value, so reading further would change nothing.
        /// </summary>
        private bool AllMarginsAreNull(TextFormattingMarginModel marginInfo)
        {
            bool bAllMarginsAreNull = false;
            if (marginInfo.Left == null && marginInfo.Right == null
                && marginInfo.Top == null && marginInfo.Bottom == null)
            {
                bAllMarginsAreNull = true;
            }
            return bAllMarginsAreNull;
        }

        /// <summary>
        /// Copies all four sides from the frame in inches, as the wrapper exposes them, and
        /// overwrites whatever the target model held.
        /// </summary>
        private void GetMarginFromTextFrame(TextFrame2Wrapper textFrame, TextFormattingMarginModel marginDetails)
        {
            marginDetails.Left = textFrame.MarginLeftInInches;
            marginDetails.Right = textFrame.MarginRightInInches;
            marginDetails.Top = textFrame.MarginTopInInches;
            marginDetails.Bottom = textFrame.MarginBottomInInches;
        }

        /// <summary>
        /// Tables with more than 600 cells are not read, and every side is reported as null. For
        /// example, 20 × 30 = 600 cells are scanned but 25 × 25 = 625 are not.
        /// </summary>
        private void GetMarginFromTable(TableWrapper table, TextFormattingMarginModel marginDetails)
        {
            using (RowsWrapper rows = table.Rows)
            using (ColumnsWrapper columns = table.Columns)
            {
                int maxCellsToBeProcessedForTable = 600; // Max number of cells in table.
                bool tableCountIsWithInLimit = (rows.Count * columns.Count <= maxCellsToBeProcessedForTable);
                if (tableCountIsWithInLimit)
                {
                    // An empty list is taken to mean no cell selection, so the whole table is
                    // read; otherwise only the listed cells are.
                    List<CellPosition> cellSelectionList = table.GetCellSelectionList();
                    if (cellSelectionList.Count == 0)
                    {
                        GetMarginInfoForEntireTable(table, rows, columns, marginDetails);
                    }
                    else
                    {
                        GetMarginInfoForSelectedCells(table, marginDetails, cellSelectionList);
                    }
                }
                else
                {
                    marginDetails.Left = null;
                    marginDetails.Right = null;
                    marginDetails.Top = null;
                    marginDetails.Bottom = null;
                }
            }
        }

        /// <summary>
        /// Seeds from cell (1, 1), then walks rows and columns from 1 in row-major order, so the
        /// first comparison is the seed cell against itself. The shared flag lets both loops end
        /// together once every side is null. A table with no rows or columns leaves marginDetails
        /// as it was passed in.
        /// </summary>
        private void GetMarginInfoForEntireTable(TableWrapper table, RowsWrapper rows, ColumnsWrapper cols, TextFormattingMarginModel marginDetails)
        {
            bool bContinueProcessing;

            if (rows.Count > 0 && cols.Count > 0)
            {
                using (CellWrapper cellWrapper = table.Cell(1, 1))
                {
                    GetMarginFromCell(cellWrapper, marginDetails);
                }
            }

            bContinueProcessing = true;

            for (int i = 1; i <= rows.Count && bContinueProcessing; i++)
            {
                for (int j = 1; j <= cols.Count && bContinueProcessing; j++)
                {
                    using (CellWrapper cellWrapper = table.Cell(i, j))
                    {
                        // A fresh model is created for each cell before that cell's margins are
                        // read into it and compared.
                        TextFormattingMarginModel newMarginInfo = new TextFormattingMarginModel();
                        GetMarginFromCell(cellWrapper, newMarginInfo);
                        CompareMarginInfoAndUpdate(marginDetails, newMarginInfo);
                        if (AllMarginsAreNull(marginDetails))
                        {
                            bContinueProcessing = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-empty list, which GetMarginFromTable ensures. The first selected cell
        /// seeds the result, and the rest are merged in list order until every side is null.
        /// </summary>
        private void GetMarginInfoForSelectedCells(TableWrapper table, TextFormattingMarginModel marginDetails, List<CellPosition> selectedCells)
        {
            CellPosition CellPos = selectedCells[0];
            using (CellWrapper cellWrapper = table.Cell(CellPos.Row, CellPos.Col))
            {
                GetMarginFromCell(cellWrapper, marginDetails);
            }

            if (selectedCells.Count > 1)
            {
                TextFormattingMarginModel newMarginInfo = new TextFormattingMarginModel();

                for (int index = 1; index < selectedCells.Count; index++)
                {
                    CellPosition cellPos = selectedCells[index];
                    using (CellWrapper cellWrapper = table.Cell(cellPos.Row, cellPos.Col))
                    {
                        GetMarginFromCell(cellWrapper, newMarginInfo);
                        CompareMarginInfoAndUpdate(marginDetails, newMarginInfo);
                        if (AllMarginsAreNull(marginDetails))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes into marginDetails only when the cell's shape has a text frame; otherwise the
        /// model keeps whatever it held before.
        /// </summary>
        private void GetMarginFromCell(CellWrapper cell, TextFormattingMarginModel marginDetails)
        {
            using (ShapeWrapper shapeWrapper = cell.Shape)
            {
                if (shapeWrapper.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame = shapeWrapper.TextFrame2)
                    {
                        GetMarginFromTextFrame(textFrame, marginDetails);
                    }
                }
            }
        }
        #endregion

        #region Alignment
        /// <summary>
        /// Maps the frame's vertical anchor and paragraph alignment to one of nine grid values; for
        /// example, a middle anchor with centred paragraphs gives TextMiddleCenter. Any of the
        /// following yields NoValue: a horizontal anchor other than none, a vertical anchor other
        /// than top, middle or bottom, or a paragraph alignment other than left, right or centre.
        /// </summary>
        private PptTextAlignmentOptions GetAlignmentOptionEnumFromTextFrame(TextFrame2Wrapper textFrame, ParagraphFormat2Wrapper paragraphFormat)
        {
            PptTextAlignmentOptions pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;

            if (textFrame.VerticalAlignment == MsoVerticalAnchor.msoAnchorTop)
            {
                if (textFrame.HorizontalAlignment == MsoHorizontalAnchor.msoAnchorNone)
                {
                    if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignLeft)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextTopLeft;
                    }
                    else if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignRight)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextTopRight;
                    }
                    else if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignCenter)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextTopCenter;
                    }
                }
            }
            else if (textFrame.VerticalAlignment == MsoVerticalAnchor.msoAnchorMiddle)
            {
                if (textFrame.HorizontalAlignment == MsoHorizontalAnchor.msoAnchorNone)
                {
                    if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignLeft)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextMiddleLeft;
                    }
                    else if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignRight)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextMiddleRight;
                    }
                    else if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignCenter)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextMiddleCenter;
                    }
                }
            }
            else if (textFrame.VerticalAlignment == MsoVerticalAnchor.msoAnchorBottom)
            {
                if (textFrame.HorizontalAlignment == MsoHorizontalAnchor.msoAnchorNone)
                {
                    if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignLeft)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextBottomLeft;
                    }
                    else if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignRight)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextBottomRight;
                    }
                    else if (paragraphFormat.ParagraphAlignment == MsoParagraphAlignment.msoAlignCenter)
                    {
                        pptTextAlignmentOption = PptTextAlignmentOptions.TextBottomCenter;
                    }
                }
            }

            return pptTextAlignmentOption;
        }

        /// <summary>
        /// Returns NoValue for tables over 600 cells without reading any cell. Otherwise it reads
        /// the selected cells, or the whole table when none are selected, in the same way as the
        /// margin read.
        /// </summary>
        private PptTextAlignmentOptions GetAlignmentOptionEnumFromTable(TableWrapper table)
        {
            PptTextAlignmentOptions pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;

            using (RowsWrapper rows = table.Rows)
            using (ColumnsWrapper columns = table.Columns)
            {
                int maxCellsToBeProcessedForTable = 600; // Max number of cells in table.
                bool tableCountIsWithInLimit = (rows.Count * columns.Count <= maxCellsToBeProcessedForTable);

                if (tableCountIsWithInLimit)
                {
                    List<CellPosition> selectedCells = table.GetCellSelectionList();
                    if (selectedCells.Count == 0)
                    {
                        pptTextAlignmentOption = GetAlignmentOptionEnumForEntireTable(table, rows, columns);
                    }
                    else
                    {
                        pptTextAlignmentOption = GetAlignmentOptionEnumForSelectedCells(table, selectedCells);
                    }
                }
            }
            return pptTextAlignmentOption;
        }

        /// <summary>
        /// Seeds from cell (1, 1) and stops at the first cell whose alignment differs, returning
        /// NoValue. A table whose cells all agree returns their shared value, and a table with no
        /// rows or columns returns NoValue.
        /// </summary>
        private PptTextAlignmentOptions GetAlignmentOptionEnumForEntireTable(TableWrapper table, RowsWrapper rows, ColumnsWrapper cols)
        {
            PptTextAlignmentOptions pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;
            bool bContinueProcessing;

            if (rows.Count > 0 && cols.Count > 0)
            {
                using (CellWrapper cellWrapper = table.Cell(1, 1))
                {
                    pptTextAlignmentOption = GetAligmentOptionEnumFromCell(cellWrapper);
                }
            }

            bContinueProcessing = true;

            for (int i = 1; i <= rows.Count && bContinueProcessing; i++)
            {
                for (int j = 1; j <= cols.Count && bContinueProcessing; j++)
                {
                    using (CellWrapper cellWrapper = table.Cell(i, j))
                    {
                        PptTextAlignmentOptions newTextAlignmentOption = GetAligmentOptionEnumFromCell(cellWrapper);
                        // Any disagreement ends the scan. Alignment is one combined value, so once
                        // it is mixed there is nothing left to compare; one cell without a text
                        // frame among aligned cells is enough to produce NoValue.
                        if (pptTextAlignmentOption != newTextAlignmentOption)
                        {
                            pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;
                            bContinueProcessing = false;
                        }
                    }
                }
            }
            return pptTextAlignmentOption;
        }

        /// <summary>
        /// Works like the whole-table scan but over the selected cells in list order. The list must
        /// be non-empty, which GetAlignmentOptionEnumFromTable ensures before calling.
        /// </summary>
        private PptTextAlignmentOptions GetAlignmentOptionEnumForSelectedCells(TableWrapper table, List<CellPosition> selectedCells)
        {
            PptTextAlignmentOptions pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;

            CellPosition CellPos = selectedCells[0];
            using (CellWrapper cellWrapper = table.Cell(CellPos.Row, CellPos.Col))
            {
                pptTextAlignmentOption = GetAligmentOptionEnumFromCell(cellWrapper);
            }
            
            if (selectedCells.Count > 1)
            {
                for (int index = 1; index < selectedCells.Count; index++)
                {
                    PptTextAlignmentOptions newTextAlignmentOption = PptTextAlignmentOptions.NoValue;
                    CellPosition cellPos = selectedCells[index];
                    using (CellWrapper cellWrapper = table.Cell(cellPos.Row, cellPos.Col))
                    {
                        newTextAlignmentOption = GetAligmentOptionEnumFromCell(cellWrapper);
                        if (pptTextAlignmentOption != newTextAlignmentOption)
                        {
                            pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;
                            break;
                        }
                    }
                }
            }
            return pptTextAlignmentOption;
        }

        /// <summary>
        /// Applies the text-frame mapping to the cell's own shape; a cell without a text frame
        /// gives NoValue.
        /// </summary>
        private PptTextAlignmentOptions GetAligmentOptionEnumFromCell(CellWrapper cell)
        {
            PptTextAlignmentOptions pptTextAlignmentOption = PptTextAlignmentOptions.NoValue;
            using (ShapeWrapper shapeWrapper = cell.Shape)
            {
                if (shapeWrapper.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame = shapeWrapper.TextFrame2)
                    {
                        using (TextRange2 textRange = textFrame.TextRange)
                        {
                            using (ParagraphFormat2Wrapper paragraphFormat = textRange.ParagraphFormat2)
                            {
                                pptTextAlignmentOption = GetAlignmentOptionEnumFromTextFrame(textFrame, paragraphFormat);
                            }
                        }
                    }
                }
            }
            return pptTextAlignmentOption;
        }
        #endregion

        #region TextOverflowOption
        /// <summary>
        /// Maps the three autosize modes one to one to overflow options and returns NoValue for any
        /// other AutoSize value, such as the mixed state.
        /// </summary>
        public PptTextOverflowOptions GetOverflowOptionEnum(TextFrame2Wrapper textFrame)
        {
            if (textFrame.AutoSize == MsoAutoSize.msoAutoSizeNone)
            {
                return PptTextOverflowOptions.ClipTextOnOverflow;
            }
            if (textFrame.AutoSize == MsoAutoSize.msoAutoSizeShapeToFitText)
            {
                return PptTextOverflowOptions.ResizeShapeToFitText;
            }
            if (textFrame.AutoSize == MsoAutoSize.msoAutoSizeTextToFitShape)
            {
                return PptTextOverflowOptions.ShrinkTextOnOverflow;
            }
            return PptTextOverflowOptions.NoValue;
        }

        /// <summary>
        /// Only msoTrue counts as wrapping; msoFalse and every other tri-state value return false.
        /// </summary>
        public bool GetWrapTextBool(TextFrame2Wrapper textFrame)
        {
            if (OfficeWrapperEnums.TriState.msoTrue == textFrame.WordWrap)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region UpdateApis
        /// <summary>
        /// Applies one grid position to each selected shape: text frames get both anchors and the
        /// paragraph alignment, and tables get it cell by cell. Each shape rejected by
        /// IsValidShape, or whose update throws, raises one warning toast and the loop moves on.
        /// Shapes with neither a text frame nor a table are passed over without a warning.
        /// </summary>
        public void SetAlignment(PptTextAlignmentOptions selectedAlignmentOption)
        {
            using (ShapeRangeWrapper shapeRange = _application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        // using (shape) disposes each enumerated wrapper at the end of its
                        // iteration, whether or not the shape was valid.
                        using (shape)
                        {
                            if ((shape != null) && IsValidShape(shape))
                            {
                                try
                                {
                                    if (shape.HasTextFrame)
                                    {
                                        using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                                        {
                                            // Vertical first, then horizontal. The horizontal step
                                            // also resets the frame's horizontal anchor to none,
                                            // the only state GetAlignmentOptionEnumFromTextFrame
                                            // recognises, so a value written here reads back as
                                            // the same option.
                                            ApplyVerticalAlignmentToTextFrame(textFrame, selectedAlignmentOption);
                                            ApplyHorizontalAlignmentToTextFrame(textFrame, selectedAlignmentOption);
                                        }
                                    }
                                    else if (shape.HasTable)
                                    {
                                        using (TableWrapper table = shape.Table)
                                        {
                                            ApplyAlignmentToTable(table, selectedAlignmentOption);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Shows the same message as for rejected shapes further down;
                                    // the exception itself is discarded.
                                    ToastNotificationManager.Instance.Show(ResourceStrings.UnsupportedObjectTypeWarningMessage, ToastNotificationType.Warning);
                                }
                            }
                            else
                            {
                                ToastNotificationManager.Instance.Show(ResourceStrings.UnsupportedObjectTypeWarningMessage, ToastNotificationType.Warning);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the vertical anchor from the row part of the option. NoValue, or any option outside
        /// the nine, leaves the anchor unchanged.
        /// </summary>
        private void ApplyVerticalAlignmentToTextFrame(TextFrame2Wrapper textFrame, PptTextAlignmentOptions selectedAlignmentOption)
        {
            if (selectedAlignmentOption == PptTextAlignmentOptions.TextTopCenter
                || selectedAlignmentOption == PptTextAlignmentOptions.TextTopLeft
                || selectedAlignmentOption == PptTextAlignmentOptions.TextTopRight)
            {
                textFrame.VerticalAlignment = MsoVerticalAnchor.msoAnchorTop;
            }
            else if (selectedAlignmentOption == PptTextAlignmentOptions.TextMiddleCenter
                || selectedAlignmentOption == PptTextAlignmentOptions.TextMiddleLeft
                || selectedAlignmentOption == PptTextAlignmentOptions.TextMiddleRight)
            {
                textFrame.VerticalAlignment = MsoVerticalAnchor.msoAnchorMiddle;
            }
            else if (selectedAlignmentOption == PptTextAlignmentOptions.TextBottomCenter
                || selectedAlignmentOption == PptTextAlignmentOptions.TextBottomLeft
                || selectedAlignmentOption == PptTextAlignmentOptions.TextBottomRight)
            {
                textFrame.VerticalAlignment = MsoVerticalAnchor.msoAnchorBottom;
            }
        }

        /// <summary>
        /// Sets paragraph alignment on the frame's whole text range from the column part of the
        /// option. Any option that is neither a right nor a centre option, NoValue included, falls
        /// through to left alignment.
        /// </summary>
        private void ApplyHorizontalAlignmentToTextFrame(TextFrame2Wrapper textFrame2, PptTextAlignmentOptions selectedAlignmentOption)
        {
            textFrame2.HorizontalAlignment = MsoHorizontalAnchor.msoAnchorNone;

            using (TextRange2 textRange = textFrame2.TextRange)
            using (ParagraphFormat2Wrapper paragraphFormat = textRange.ParagraphFormat2)
            {
                // Example: TextBottomRight lands here and sets right alignment; its bottom anchor
                // was already set by ApplyVerticalAlignmentToTextFrame.
                if (selectedAlignmentOption == PptTextAlignmentOptions.TextTopRight
                    || selectedAlignmentOption == PptTextAlignmentOptions.TextMiddleRight
                    || selectedAlignmentOption == PptTextAlignmentOptions.TextBottomRight)
                {
                    paragraphFormat.ParagraphAlignment = MsoParagraphAlignment.msoAlignRight;
                }
                else if (selectedAlignmentOption == PptTextAlignmentOptions.TextTopCenter
                    || selectedAlignmentOption == PptTextAlignmentOptions.TextMiddleCenter
                    || selectedAlignmentOption == PptTextAlignmentOptions.TextBottomCenter)
                {
                    paragraphFormat.ParagraphAlignment = MsoParagraphAlignment.msoAlignCenter;
                }
                else
                {
                    paragraphFormat.ParagraphAlignment = MsoParagraphAlignment.msoAlignLeft;
                }
            }
        }

        /// <summary>
        /// Writes to the selected cells when the table has a cell selection, otherwise to every
        /// cell. Unlike the reads, this has no 600-cell limit.
        /// </summary>
        private void ApplyAlignmentToTable(TableWrapper table, PptTextAlignmentOptions selectedAlignmentOption)
        {
            List<CellPosition> selectedCells = table.GetCellSelectionList();
            if (selectedCells.Count == 0)
            {
                using (RowsWrapper rows = table.Rows)
                using (ColumnsWrapper columns = table.Columns)
                {
                    for (int i = 1; i <= rows.Count; i++)
                    {
                        for (int j = 1; j <= columns.Count; j++)
                        {
                            using (CellWrapper cellWrapper = table.Cell(i, j))
                            {
                                ApplyAlignmentToCell(cellWrapper, selectedAlignmentOption);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (CellPosition position in selectedCells)
                {
                    using (CellWrapper cellWrapper = table.Cell(position.Row, position.Col))
                    {
                        ApplyAlignmentToCell(cellWrapper, selectedAlignmentOption);
                    }
                }
            }
        }

        /// <summary>
        /// Cells whose shape has no text frame are left unchanged.
        /// </summary>
        private void ApplyAlignmentToCell(CellWrapper cell, PptTextAlignmentOptions selectedAlignmentOption)
        {
            using (ShapeWrapper shapeWrapper = cell.Shape)
            {
                if (shapeWrapper.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame = shapeWrapper.TextFrame2)
                    {
                        ApplyVerticalAlignmentToTextFrame(textFrame, selectedAlignmentOption);
                        ApplyHorizontalAlignmentToTextFrame(textFrame, selectedAlignmentOption);
                    }
                }
            }
        }

        /// <summary>
        /// Only shapes with a text frame are changed, and no IsValidShape check is made. Tables and
        /// shapes without a frame are passed over without a toast, and NoValue sets nothing at all.
        /// </summary>
        public void SetTextOverflowOption(PptTextOverflowOptions selectedTextOverflowOption)
        {
            using (ShapeRangeWrapper shapeRange = _application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            if (shape != null && shape.HasTextFrame)
                            {
                                using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                                {
                                    try
                                    {
                                        // Inverse of GetOverflowOptionEnum: clip maps to no
                                        // autosize, resize maps to shape-to-fit and shrink maps to
                                        // text-to-fit.
                                        if (selectedTextOverflowOption == PptTextOverflowOptions.ClipTextOnOverflow)
                                        {
                                            textFrame.AutoSize = MsoAutoSize.msoAutoSizeNone;
                                        }
                                        else if (selectedTextOverflowOption == PptTextOverflowOptions.ResizeShapeToFitText)
                                        {
                                            textFrame.AutoSize = MsoAutoSize.msoAutoSizeShapeToFitText;
                                        }
                                        else if (selectedTextOverflowOption == PptTextOverflowOptions.ShrinkTextOnOverflow)
                                        {
                                            textFrame.AutoSize = MsoAutoSize.msoAutoSizeTextToFitShape;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        ToastNotificationManager.Instance.Show(ResourceStrings.UnsupportedObjectTypeWarningMessage, ToastNotificationType.Warning);
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes msoTrue for true and msoFalse for false to each selected text frame. Shapes
        /// without a text frame, tables included, are passed over without a warning, and a failing
        /// write shows a toast before the next shape.
        /// </summary>
        public void SetWrapText(bool wrapText)
        {
            using (ShapeRangeWrapper shapeRange = _application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        if (shape != null && shape.HasTextFrame)
                        {
                            using (shape)
                            {
                                if (shape != null && shape.HasTextFrame)
                                {
                                    using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                                    {
                                        try
                                        {
                                            if (wrapText == true)
                                            {
                                                textFrame.WordWrap = OfficeWrapperEnums.TriState.msoTrue;
                                            }
                                            else
                                            {
                                                textFrame.WordWrap = OfficeWrapperEnums.TriState.msoFalse;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            ToastNotificationManager.Instance.Show(ResourceStrings.UnsupportedObjectTypeWarningMessage, ToastNotificationType.Warning);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        #endregion

        #region Margin
        /// <summary>
        /// Sets one side's margin in inches on every valid selected shape, or on the cells of a
        /// selected table; the double is narrowed to float before it is written. Rejected shapes
        /// and failed writes each raise a warning toast, as in SetAlignment.
        /// </summary>
        public void SetMargin(double margin, PptTextMargin position)
        {
            using (ShapeRangeWrapper shapeRange = _application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            if ((shape != null) && IsValidShape(shape))
                            {
                                try
                                {
                                    if (shape.HasTextFrame)
                                    {
                                        using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                                        {
                                            ApplyMarginOnTextFrame(textFrame, (float)margin, position);
                                        }
                                    }
                                    else if (shape.HasTable)
                                    {
                                        using (TableWrapper table = shape.Table)
                                        {
                                            ApplyMarginToTable(table, (float)margin, position);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    ToastNotificationManager.Instance.Show(ResourceStrings.UnsupportedObjectTypeWarningMessage, ToastNotificationType.Warning);
                                }
                            }
                            else
                            {
                                ToastNotificationManager.Instance.Show(ResourceStrings.UnsupportedObjectTypeWarningMessage, ToastNotificationType.Warning);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Writes only the side named by position; a value outside the four cases changes nothing.
        /// </summary>
        private void ApplyMarginOnTextFrame(TextFrame2Wrapper textFrame, float margin, PptTextMargin position)
        {
            switch (position)
            {
                case PptTextMargin.Top:
                    textFrame.MarginTopInInches = margin;
                    break;
                case PptTextMargin.Bottom:
                    textFrame.MarginBottomInInches = margin;
                    break;
                case PptTextMargin.Right:
                    textFrame.MarginRightInInches = margin;
                    break;
                case PptTextMargin.Left:
                    textFrame.MarginLeftInInches = margin;
                    break;
            }
        }

        private void ApplyMarginToCell(CellWrapper cell, Single margin, PptTextMargin position)
        {
            using (ShapeWrapper shapeWrapper = cell.Shape)
            {
                if (shapeWrapper.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame = shapeWrapper.TextFrame2)
                    {
                        ApplyMarginOnTextFrame(textFrame, margin, position);
                    }
                }
            }
        }
        
        /// <summary>
        /// Mirrors ApplyAlignmentToTable: selected cells when there are any, otherwise every cell,
        /// with no cell-count limit. The same side and value go to every cell.
        /// </summary>
        private void ApplyMarginToTable(TableWrapper table, Single margin, PptTextMargin position)
        {
            List<CellPosition> selectedCells = table.GetCellSelectionList();
            if (selectedCells.Count == 0)
            {
                using (RowsWrapper rows = table.Rows)
                using (ColumnsWrapper columns = table.Columns)
                {
                    for (int i = 1; i <= rows.Count; i++)
                    {
                        for (int j = 1; j <= columns.Count; j++)
                        {
                            using (CellWrapper cellWrapper = table.Cell(i, j))
                            {
                                ApplyMarginToCell(cellWrapper, margin, position);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (CellPosition position1 in selectedCells)
                {
                    using (CellWrapper cellWrapper = table.Cell(position1.Row, position1.Col))
                    {
                        ApplyMarginToCell(cellWrapper, margin, position);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Rejects SmartArt, charts and grouped shapes. Content is not checked here, so a valid
        /// shape may still have neither a text frame nor a table, and the callers then skip it.
        /// </summary>
        private bool IsValidShape(ShapeWrapper shape)
        {
            bool bValidShape = true;
            if (shape.HasSmartArt || shape.HasChart || IsGroupedShape(shape))
            {
                bValidShape = false;
            }
            return bValidShape;
        }

        /// <summary>
        /// Treats a shape as grouped when reading GroupItems succeeds, and as not grouped when the
        /// read throws for any reason. The wrapper returned is disposed at once, because only
        /// whether the read succeeds is used.
        /// </summary>
        private bool IsGroupedShape(ShapeWrapper shape)
        {
            bool bIsGroupedShape = true;
            try
            {
                using (shape.GroupItems)
                {
                }
            }
            catch
            {
                bIsGroupedShape = false;
            }
            return bIsGroupedShape;
        }
    }
}
