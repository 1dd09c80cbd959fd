/*
 * Restores the size and position of a group of shapes. The constructor persists the worksheet and
 * calls AddShape for each shape, keyed by the string form of its ShapeId. OnExecuteUndo selects
 * the shapes by their recorded names and writes back width, height, top and left to each one whose
 * ID and name key still matches. It then selects them again.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelUndo
{
    public class ShapeRangeResizeUndoStep : UndoStep
    {
        private Dictionary<string, ShapeResizeUndoInfo> resizeUndoSteps;

        private ShapeRangeResizeUndoStep(ShapeRange sr)
        {
            using (var worksheet = sr.WorkSheet)
                PersistByName(worksheet, false, true);
            resizeUndoSteps = new Dictionary<string, ShapeResizeUndoInfo>();
            foreach (Shape item in sr)
                AddShape(item);
        }

        public static UndoStep Create(ShapeRange shapeRange)
        {
            if (shapeRange == null)
            {
                throw new ArgumentNullException("shapeRange", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            try
            {
                return new ShapeRangeResizeUndoStep(shapeRange);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of ShapeRangeResizeUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            using (var shapes = persistedWorksheet.Shapes)
            {
                // Shapes are looked up here by recorded name only; the ID is checked for each
                // shape in the loop below.
                object[] shapesToSelect = resizeUndoSteps.Values.Select(steps => steps._shapeId._name).ToArray();
                var range = shapes.get_Range(shapesToSelect);
                foreach (Shape shape in range)
                {

                    ShapeResizeUndoInfo info;
                    // A shape whose ID or name no longer matches its recorded key is left
                    // unchanged but is still selected.
                    if (resizeUndoSteps.TryGetValue(new ShapeId(shape.ID, shape.Name).ToString(), out info))
                    {
                        shape.Width = info._width;
                        shape.Height = info._height;
                        shape.Top = info._top;
                        shape.Left = info._left;
                    }
                }
                range.Select();
            }
        }

        public void AddShape(Shape shape)
        {
            var id = new ShapeId(shape.ID, shape.Name);
            // Dictionary.Add throws on a duplicate key; if that happens during construction,
            // Create returns it as a FaultedUndoStep.
            resizeUndoSteps.Add(id.ToString(), new ShapeResizeUndoInfo(id, shape.Height, shape.Width, shape.Top, shape.Left));
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Returns null, so no copy of this step is made for another worksheet.
            return null;
        }
    }
}
