/*
 * Sets the border colour of the shapes in the current PowerPoint selection, or hides the border
 * when a transparent border is requested. AutomationTask reads the active window's selection and
 * passes its shape range to ApplyBorderColor, which sends each shape down one of three paths by
 * its type. Tables colour the four borders of their selected cells, groups colour either the
 * selected child shapes or the group's own line, and any other shape colours its line. Colour,
 * visibility and transparency are fixed in the constructor and reused for every shape.
 */
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;
using System;

// Only PowerPoint COM relevant objects are being declared within the following namespace
using PPWrappers = FENDALIO.PowerPointWrappers;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.PowerPointLayoutApi
{
    using PowerPointWrappers = FENDALIO.PowerPointWrappers;
    public class BorderColorAutomationAction : PowerPointAutomationAction
    {
        #region Private Members
        /// <summary>
        /// OLE colour value written to every ForeColor.RGB this action touches.
        /// </summary>
        private int _oleColor;
        private bool _isTransparent;
        /// <summary>
        /// Line visibility used for ordinary shapes and whole groups; table cell borders use
        /// _transparency instead.
        /// </summary>
        private OfficeWrapperEnums.TriState _visibility;
        /// <summary>
        /// Table cell border transparency: 0 when the border is shown, 1 when it is hidden.
        /// </summary>
        private float _transparency;

        /// <summary>
        /// Only these four sides are written for each selected table cell.
        /// </summary>
        private static OfficeWrapperEnums.PpBorderType[] BORDER_TYPES = new[]
        {
            OfficeWrapperEnums.PpBorderType.ppBorderBottom,
            OfficeWrapperEnums.PpBorderType.ppBorderLeft,
            OfficeWrapperEnums.PpBorderType.ppBorderRight,
            OfficeWrapperEnums.PpBorderType.ppBorderTop
        };
        #endregion

        #region Constructor
        public BorderColorAutomationAction(ApplicationWrapper application, int oleColor, bool isTransparent, string activityType, string category) : 
            base(application, activityType, category, true, true, true)
        {
            _oleColor = oleColor;
            _isTransparent = isTransparent;
            // A transparent request maps to a hidden line (msoFalse) and a transparency of 1.0;
            // otherwise the line is visible (msoTrue) with transparency 0.0, so both forms
            // describe the same choice.
            _visibility = isTransparent ? 
                OfficeWrapperEnums.TriState.msoFalse : OfficeWrapperEnums.TriState.msoTrue;
            _transparency = _visibility == OfficeWrapperEnums.TriState.msoTrue ? 0.0f : 1.0f;
        }
        #endregion

        #region Protected Methods
        protected override void AutomationTask()
        {
            using (PowerPointWrappers.DocumentWindowWrapper pptDocumentWindow = base.Application.ActiveWindow)
            using (PowerPointWrappers.SelectionWrapper selection = pptDocumentWindow.Selection)
            {
                PPWrappers.EnumsWrapper.PPTSelectionType selType = selection.Type;

                // With nothing selected, or only slide thumbnails selected, there is no shape
                // range to colour and the action does nothing.
                if (selType != PPWrappers.EnumsWrapper.PPTSelectionType.ppSelectionNone &&
                    selType != PPWrappers.EnumsWrapper.PPTSelectionType.ppSelectionSlides)
                {
                    using (PPWrappers.ShapeRangeWrapper shapeRange = selection.ShapeRange)
                    {
                        ApplyBorderColor(selection, shapeRange);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        private void ApplyBorderColor(SelectionWrapper selection, ShapeRangeWrapper shapeRange)
        {
            if (shapeRange != null)
            {
                for (int i = 0; i < shapeRange.Count; i++)
                {
                    using (ShapeWrapper shape = shapeRange[i])
                    {
                        OfficeWrapperEnums.ShapeType shapeType = shape.Type;

                        // Tables are coloured cell by cell and groups may be coloured through
                        // their selected children; a shape of any other type takes the plain line
                        // path.
                        if (shapeType == OfficeWrapperEnums.ShapeType.msoTable)
                        {
                            ApplyBorderColorToTable(shape);
                        }
                        else if (shapeType == OfficeWrapperEnums.ShapeType.msoGroup)
                        {
                            ApplyBorderColorToGroup(selection, shape);
                        }
                        else
                        {
                            ApplyBorderColorDefault(shape);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the line colour first and then its visibility, so a transparent request still
        /// writes the colour but leaves the line hidden.
        /// </summary>
        private void ApplyBorderColorDefault(ShapeWrapper shape)
        {
            using (PowerPointWrappers.LineFormatWrapper lineFormat = shape.Line)
            using (PowerPointWrappers.ColorFormatWrapper colorFormat = lineFormat.ForeColor)
            {
                colorFormat.RGB = _oleColor;
                lineFormat.Visible = _visibility;
            }
        }

        private void ApplyBorderColorToTable(ShapeWrapper shape)
        {
            using (PowerPointWrappers.TableWrapper table = shape.Table)
            using (PowerPointWrappers.RowsWrapper rows = table.Rows)
            using (PowerPointWrappers.ColumnsWrapper columns = table.Columns)
            {
                // Row and column indices start at 1, as Table.Cell expects; every cell is visited
                // and ApplyBorderColorToCell keeps only the selected ones.
                for (int rowIndex = 1; rowIndex <= rows.Count; rowIndex++)
                {
                    for (int columnIndex = 1; columnIndex <= columns.Count; columnIndex++)
                    {
                        using (PowerPointWrappers.CellWrapper cell = table.Cell(rowIndex, columnIndex))
                        {
                            ApplyBorderColorToCell(cell);
                        }
                    }
                }
            }
        }

        private void ApplyBorderColorToCell(CellWrapper cell)
        {
            // Unselected cells are skipped, so with one selected cell in a 3x3 table only that
            // cell's four borders change.
            if (cell.Selected)
            {
                using (PowerPointWrappers.BordersWrapper borders = cell.Borders)
                {
                    foreach (OfficeWrapperEnums.PpBorderType borderType in BORDER_TYPES)
                    {
                        using (PowerPointWrappers.LineFormatWrapper lineFormat = borders[borderType])
                        using (PowerPointWrappers.ColorFormatWrapper colorFormat = lineFormat.ForeColor)
                        {
                            // For a transparent request each side gets transparency 1 together
                            // with the colour, so the colour is stored but not seen.
                            lineFormat.Transparency = _transparency;
                            colorFormat.RGB = _oleColor;
                        }
                    }
                }
            }
        }

        private void ApplyBorderColorToGroup(SelectionWrapper selection, ShapeWrapper shape)
        {
            // When the user has selected shapes inside the group, only those children are
            // coloured; nested groups among them are coloured as a whole.
            if (selection != null && selection.HasChildShapeRange)
            {
                using (ShapeRangeWrapper childShapeRange = selection.ChildShapeRange)
                {
                    // Passing null as the selection stops the recursion from reading the child
                    // range again, so a group among the children takes the default path and is
                    // coloured through its own line.
                    ApplyBorderColor(null, childShapeRange);
                }
            }
            else
            {
                ApplyBorderColorDefault(shape);
            }
        }
        #endregion
    }
}
