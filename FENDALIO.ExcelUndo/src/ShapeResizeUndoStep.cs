using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    public class ShapeResizeUndoStep : UndoStep
    {
        /// <summary>
        /// A shape is matched by both name and ID, so a shape with the same name but a new ID is
        /// not resized.
        /// </summary>
        private string _name;
        private int _id;
        private float _height;
        private float _width;
        private float _top;
        private float _left;

        private ShapeResizeUndoStep(Shape shape)
        {
            LearnCurrentState(shape);
        }

        /// <summary>
        /// Every matching shape is resized and selected; if none matches, undo does nothing.
        /// </summary>
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            using (Shapes shapes = persistedWorksheet.Shapes)
            {
                foreach (Shape shape in shapes)
                {
                    using (shape)
                    {
                        if (shape.Name == _name && shape.ID == _id)
                        {
                            // Width is set before height; the shape is then selected without
                            // scrolling to it.
                            shape.Width = _width;
                            shape.Height = _height;
                            shape.Top = _top;
                            shape.Left = _left;
                            shape.SelectWithoutGoTo();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null, so callers must handle the absence of a cloned step.
        /// </summary>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            //There aren't correct ways to remap this action.
            return null;
        }

        /// <summary>
        /// Factory to create a new <see cref="ShapeResizeUndoStep"/>.
        /// </summary>
        /// <param name="shape">The Shape to track.</param>
        /// <returns>A new <see cref="ShapeResizeUndoStep"/>.</returns>
        public static UndoStep Create(Shape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new ShapeResizeUndoStep(shape);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of ShapeResizeUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        /// <summary>
        /// The sheet is persisted without its selection state, as only the shape's size and position are needed.
        /// </summary>
        private void LearnCurrentState(Shape shape)
        {
            using (Worksheet worksheet = shape.Worksheet)
            {
                // Now we don't need the selection state to do undo/redo. We need to persist the worksheet by stateKey to correctly perform redo aftwrwards.
                PersistByName(worksheet, false, true);

                _name = shape.Name;
                _id = shape.ID;
                _width = shape.Width;
                _height = shape.Height;
                _top = shape.Top;
                _left = shape.Left;
            }
        }
    }
}
