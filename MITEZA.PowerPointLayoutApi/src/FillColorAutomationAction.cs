/*
 * Applies one fill colour to the current selection. AutomationTask reads the active window's
 * selection and, when it has a shape range, passes it to ApplyFillColor, which sends each shape
 * down a path chosen by its type. Tables are walked cell by cell and pictures get their own path;
 * both set the colour plus Transparency. Groups defer to the selection's child range when one
 * exists, and other shapes get the colour plus Visible. The colour and both transparency settings
 * are fixed at construction and shared by every path, and each wrapper is disposed by a using
 * block right after it is read or written.
 */
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Applies one fill colour to the selected shapes, with the same table, group and default split
    /// as the border command and a separate path for pictures.
    /// </summary>
    public class FillColorAutomationAction : PowerPointAutomationAction
    {
        #region Private Members
        /// <summary>
        /// Written unchanged into ForeColor.RGB on every path, so shapes, cells and pictures all
        /// receive the same value.
        /// </summary>
        private int _oleColor;
        private bool _isTransparent;
        private OfficeWrapperEnums.TriState _visibility;
        private float _transparency;
        #endregion

        #region Constructor
        public FillColorAutomationAction(ApplicationWrapper application, int oleColor,
            bool isTransparent, string activityType, string category) :
            base(application, activityType, category, true, true, true)
        {
            _oleColor = oleColor;
            _isTransparent = isTransparent;

            // Shapes hide a transparent fill through Visible, while table cells and pictures use
            // Transparency; both are derived here from the one flag.
            _visibility = isTransparent ?
                OfficeWrapperEnums.TriState.msoFalse : OfficeWrapperEnums.TriState.msoTrue;
            // Worked values: isTransparent false gives msoTrue and 0.0, while isTransparent true
            // gives msoFalse and 1.0.
            _transparency = _visibility == OfficeWrapperEnums.TriState.msoTrue ? 0.0f : 1.0f;
        }
        #endregion

        #region Protected Methods
        protected override void AutomationTask()
        {
            using (DocumentWindowWrapper pptDocumentWindow = base.Application.ActiveWindow)
            using (SelectionWrapper selection = pptDocumentWindow.Selection)
            {
                // Only a selection that reports a shape range is coloured; any other selection
                // leaves the presentation unchanged.
                if (selection.HasShapeRange())
                {
                    using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                    {
                        ApplyFillColor(selection, shapeRange, _isTransparent);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        private void ApplyFillColor(SelectionWrapper selection, ShapeRangeWrapper shapeRange,
            bool isTransparent)
        {
            if (shapeRange != null)
            {
                // The wrapper indexer runs from 0 to Count - 1, unlike the 1-based table loops
                // further down.
                for (int i = 0; i < shapeRange.Count; i++)
                {
                    using (ShapeWrapper shape = shapeRange[i])
                    {
                        OfficeWrapperEnums.ShapeType shapeType = shape.Type;

                        // The type is read once per shape and checked in order: table, then
                        // picture, then group, and anything else takes the default fill path.
                        if (shapeType == OfficeWrapperEnums.ShapeType.msoTable)
                        {
                            ApplyFillColorToTable(shape);
                        }
                        else if (shapeType == OfficeWrapperEnums.ShapeType.msoPicture)
                        {
                            ApplyFillColorToPicture(shape);
                        }
                        else if (shapeType == OfficeWrapperEnums.ShapeType.msoGroup)
                        {
                            ApplyFillColorToGroup(selection, shape);
                        }
                        else
                        {
                            ApplyFillColorDefault(shape);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The colour is written before Visible, so a hidden fill still has the new colour stored
        /// if it is shown later.
        /// </summary>
        private void ApplyFillColorDefault(ShapeWrapper shape)
        {
            using (FillFormatWrapper fillFormat = shape.Fill)
            using (ColorFormatWrapper colorFormat = fillFormat.ForeColor)
            {
                colorFormat.RGB = _oleColor;
                fillFormat.Visible = _visibility;
            }
        }

        private void ApplyFillColorToTable(ShapeWrapper shape)
        {
            using (TableWrapper table = shape.Table)
            using (RowsWrapper rows = table.Rows)
            using (ColumnsWrapper columns = table.Columns)
            {
                // Rows and columns are walked from 1 to Count inclusive, so a 3-by-4 table makes
                // 12 Cell calls, each disposed before the next.
                for (int rowIndex = 1; rowIndex <= rows.Count; rowIndex++)
                {
                    for (int columnIndex = 1; columnIndex <= columns.Count; columnIndex++)
                    {
                        using (CellWrapper cell = table.Cell(rowIndex, columnIndex))
                        {
                            ApplyFillColorToCell(cell);
                        }
                    }
                }
            }
        }

        private void ApplyFillColorToCell(CellWrapper cell)
        {
            // Only selected cells are filled, so picking a few cells leaves the rest of the table
            // as it was.
            if (cell.Selected)
            {
                // A cell's fill is reached through the shape the cell exposes rather than through
                // the cell itself.
                using (ShapeWrapper cellColumn = cell.Shape)
                using (FillFormatWrapper cellColumnFillFormat = cellColumn.Fill)
                using (ColorFormatWrapper cellColumnColorFormat = cellColumnFillFormat.ForeColor)
                {
                    cellColumnColorFormat.RGB = _oleColor;
                    // For a transparent choice this sets 1.0, which keeps the new colour stored
                    // but unseen; the fill's Visible flag is not touched on this path.
                    cellColumnFillFormat.Transparency = _transparency;
                }
            }
        }

        /// <summary>
        /// Pictures get the colour with a transparency value rather than a visibility switch.
        /// </summary>
        private void ApplyFillColorToPicture(ShapeWrapper shape)
        {
            using (FillFormatWrapper fillFormat = shape.Fill)
            using (ColorFormatWrapper colorFormat = fillFormat.ForeColor)
            {
                colorFormat.RGB = _oleColor;
                fillFormat.Transparency = _transparency;
            }
        }

        private void ApplyFillColorToGroup(SelectionWrapper selection, ShapeWrapper shape)
        {
            // When shapes inside a group are selected, that child range goes back through
            // ApplyFillColor with the same selection, so each child is handled by type and the
            // group itself is not filled. If the range holds several groups, each of them colours
            // this same child range.
            if (selection.HasChildShapeRange)
            {
                using (ShapeRangeWrapper childShapeRange = selection.ChildShapeRange)
                {
                    ApplyFillColor(selection, childShapeRange, _isTransparent);
                }
            }
            else
            {
                // A group selected as a whole has its own fill set, and its members are not
                // visited one by one.
                ApplyFillColorDefault(shape);
            }
        }
        #endregion
    }
}
