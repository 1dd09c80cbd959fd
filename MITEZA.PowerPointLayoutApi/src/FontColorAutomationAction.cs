/*
 * Sets the font colour of the text in the current PowerPoint selection. AutomationTask reads the
 * active window's selection and acts on shape selections and text selections. For shapes, each one
 * is handled by type: tables colour the text of their selected cells, charts colour the chart
 * area's text, and other shapes colour the selection's text range. A text selection colours that
 * text range directly. Afterwards the selection's text range is unselected and selected again, and
 * a failure on one shape is swallowed so the remaining shapes are still processed.
 */
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;

// Only PowerPoint COM relevant objects are being declared within the following namespace
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.PowerPointLayoutApi
{
    using PowerPointWrappers = FENDALIO.PowerPointWrappers;
    public class FontColorAutomationAction : PowerPointAutomationAction
    {
        #region Private Members
        /// <summary>
        /// OLE colour written to every RGB this action touches.
        /// </summary>
        private int _oleColor;
        #endregion

        #region Constructor
        public FontColorAutomationAction(ApplicationWrapper application, int oleColor,
            string activityType, string category) : 
            base(application, activityType, category, true, true, true)
        {
            _oleColor = oleColor;
        }
        #endregion

        #region Protected Methods
        protected override void AutomationTask()
        {
            using (DocumentWindowWrapper pptDocumentWindow = base.Application.ActiveWindow)
            using (SelectionWrapper selection = pptDocumentWindow.Selection)
            {
                EnumsWrapper.PPTSelectionType type = selection.Type;

                if (type == EnumsWrapper.PPTSelectionType.ppSelectionShapes)
                {
                    ApplyFontColorToShape(selection);
                }
                else if (type == EnumsWrapper.PPTSelectionType.ppSelectionText)
                {
                    ApplyFontColorDefault(selection);
                }

                // Runs for every selection type, including ones neither branch handled; it only
                // acts when the selection has a text range.
                RefreshTextSelection(selection);
            }
        }
        #endregion

        #region Private Methods
        private void RefreshTextSelection(SelectionWrapper selection)
        {
            // The null-conditional access and the null check let selections without text pass
            // through untouched.
            using (TextRangeWrapper textRange = selection?.TextRange)
            {
                if (textRange != null)
                {
                    // Unselects the selection and then selects the same text range again after the
                    // colour has been applied.
                    selection.Unselect();
                    textRange.Select();
                }
            }
        }

        private void ApplyFontColorToShape(SelectionWrapper selection)
        {
            using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
            {
                if (shapeRange != null)
                {
                    for (int i = 0; i < shapeRange.Count; i++)
                    {
                        using (ShapeWrapper shape = shapeRange[i])
                        {
                            TryToApplyFontColor(selection, shape);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from one shape is caught and turned into false, so the loop in
        /// ApplyFontColorToShape goes on to the next shape.
        /// </summary>
        private bool TryToApplyFontColor(SelectionWrapper selection,
            ShapeWrapper shape)
        {
            bool success = true;
            OfficeWrapperEnums.ShapeType shapeType = shape.Type;

            try
            {
                if (shapeType == OfficeWrapperEnums.ShapeType.msoTable)
                {
                    ApplyFontColorToTable(shape);
                }
                else if (shapeType == OfficeWrapperEnums.ShapeType.msoChart)
                {
                    ApplyFontColorToChart(shape);
                }
                else
                {
                    // Other shapes are coloured through the selection's text range rather than
                    // through the shape, so with several such shapes this step runs once per shape
                    // on the same range.
                    ApplyFontColorDefault(selection);
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Makes two passes over the text range. The first colours whatever text is selected. The
        /// second handles an empty range, such as a bare cursor, whose colour still differs after
        /// the first pass: it inserts a space, selects it and colours it again.
        /// </summary>
        private void ApplyFontColorDefault(SelectionWrapper selection)
        {
            using (TextRangeWrapper textRange = selection.TextRange)
            {
                if (textRange != null)
                {
                    using (FontWrapper font = textRange.Font)
                    using (ColorFormatWrapper colorFormat = font.Color)
                    {
                        colorFormat.RGB = _oleColor;
                    }
                }
            }

            // A fresh text range is read from the selection rather than reusing the first one.
            using (PowerPointWrappers.TextRangeWrapper textRange = selection.TextRange)
            {
                if (textRange != null)
                {
                    using (PowerPointWrappers.FontWrapper font = textRange.Font)
                    using (PowerPointWrappers.ColorFormatWrapper colorFormat = font.Color)
                    {
                        // Acts only when the colour still differs and the range is empty, for
                        // example a cursor between two characters with Length 0.
                        if (colorFormat.RGB != _oleColor && textRange.Length == 0)
                        {
                            ExpandTextSelection(textRange);
                            colorFormat.RGB = _oleColor;
                        }
                    }
                }
            }
        }

        private void ExpandTextSelection(TextRangeWrapper textRange)
        {
            // Replaces the empty range's text with a single space and selects it, so the following
            // RGB write has a character to apply to; the space stays in the text.
            textRange.Text = " ";
            textRange.Select(); 
        }

        private void ApplyFontColorToTable(ShapeWrapper shape)
        {
            using (PowerPointWrappers.TableWrapper table = shape.Table)
            using (PowerPointWrappers.RowsWrapper rows = table.Rows)
            using (PowerPointWrappers.ColumnsWrapper columns = table.Columns)
            {
                // Indices start at 1, as Table.Cell expects; ApplyFontColorToCell skips cells that
                // are not selected.
                for (int rowIndex = 1; rowIndex <= rows.Count; rowIndex++)
                {
                    for (int columnIndex = 1; columnIndex <= columns.Count; columnIndex++)
                    {
                        using (PowerPointWrappers.CellWrapper cell = table.Cell(rowIndex, columnIndex))
                        {
                            ApplyFontColorToCell(cell);
                        }
                    }
                }
            }
        }

        private void ApplyFontColorToCell(CellWrapper cell)
        {
            if (cell.Selected)
            {
                // Cell text is coloured through the TextFrame2 font fill's ForeColor; each wrapper
                // in the chain is disposed when the block ends.
                using (ShapeWrapper cellColumn = cell.Shape)
                using (TextFrame2Wrapper cellColumnTextFrame = cellColumn.TextFrame2)
                using (TextRange2 cellColumnTextRange = cellColumnTextFrame.TextRange)
                using (Font2 cellColumnTextRangeFont = cellColumnTextRange.Font)
                using (FillFormat cellColumnTextRangeFontFillFormat = cellColumnTextRangeFont.Fill)
                using (ColorFormat cellColumnTextRangeFontFillFormatColorFormat = cellColumnTextRangeFontFillFormat.ForeColor)
                {
                    cellColumnTextRangeFontFillFormatColorFormat.RGB = _oleColor;
                }
            }
        }

        private void ApplyFontColorToChart(ShapeWrapper shape)
        {
            // The colour is set on the font fill of the chart area's text, reached through the
            // chain of wrappers below.
            using (PowerPointWrappers.ChartWrapper chart = shape.Chart)
            using (IChartArea chartArea = chart.ChartArea)
            using (IChartFormat chartFormat = chartArea.Format)
            using (ITextFrame2 textFrame2 = chartFormat.TextFrame2)
            using (TextRange2 textRange = textFrame2.TextRange)
            using (Font2 font = textRange.Font)
            using (FillFormat fillFormat = font.Fill)
            using (ColorFormat colorFormat = fillFormat.ForeColor)
            {
                colorFormat.RGB = _oleColor;
            }
        }
        #endregion
    }
}
