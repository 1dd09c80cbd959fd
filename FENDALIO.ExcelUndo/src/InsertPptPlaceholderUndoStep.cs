/*
 * Deletes, on undo, the shapes on one worksheet whose ID and name both match a recorded list of
 * identifiers. Create requires a non-empty list, and the step is not carried over to another
 * worksheet.
 */
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using System;
using FENDALIO.ExcelUndo;

namespace FENDALIO.ExcelUndo
{
    public class InsertPptPlaceholderUndoStep : UndoStep
    {
        List<ShapeIdentifier> _shapes = new List<ShapeIdentifier>();

        InsertPptPlaceholderUndoStep(List<ShapeIdentifier> shapes, Worksheet worksheet)
		{
            this.LearnCurrentState(shapes, worksheet);
		}

        void LearnCurrentState(List<ShapeIdentifier> shapes, Worksheet worksheet)
        {
            this.PersistByName(worksheet, true, true);
            // The caller's list is stored by reference, not copied, so later changes to that list
            // change which shapes undo deletes.
            _shapes = shapes;
        }

        /// <summary>
        /// The undo implementation for this step.
        /// </summary>
        /// <param name="application"><see cref="UndoStep.OnExecuteUndo"/></param>
        /// <param name="persistedWorkbook"><see cref="UndoStep.OnExecuteUndo"/></param>
        /// <param name="persistedWorksheet"><see cref="UndoStep.OnExecuteUndo"/></param>
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
		{
            if (persistedWorksheet == null)
                return;

            using (var shapes = persistedWorksheet.Shapes)
            {
                // Walking from the last index down means that deleting a shape does not shift the
                // indices of shapes still to be visited.
                for (int i = shapes.Count - 1; i >= 0; i--)
                {
                    using (var shape = shapes[i])
                    {
                        // A shape is removed only when one identifier matches both its ID and its
                        // name, so a shape with the same name but a different ID is kept.
                        if (_shapes.Exists(sh => sh.Id == shape.ID && sh.Name == shape.Name))
                        {
                            shape.Delete();
                        }
                    }
                }
            }
        }

		/// <summary>
		/// <see cref="UndoStep.CloneToDifferentWorksheet(Worksheet)"/>
		/// </summary>
		/// <param name="newWorksheet"><see cref="UndoStep.CloneToDifferentWorksheet(Worksheet)"/></param>
		/// <returns>
		/// <see cref="UndoStep.CloneToDifferentWorksheet(Worksheet)"/>
		/// </returns>
		internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
		{
			return null;
		}

        public static UndoStep Create(List<ShapeIdentifier> shapes, Worksheet worksheet)
		{
            // A null or empty list throws ArgumentNullException; the worksheet is not checked
            // here, and failures in the constructor are logged and returned as a FaultedUndoStep.
            if (shapes == null || shapes.Count < 1)
                throw new ArgumentNullException("shapes", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            
            try
			{
                return new InsertPptPlaceholderUndoStep(shapes, worksheet);
			}
			catch (Exception e)
			{
				Logger.Default.Error(e, "Error during creation of InsertPptPlaceholderUndoStep.");
				return new FaultedUndoStep(e);
			}
		}

        /// <summary>
        /// Pairs a shape's name with its ID, the two values matched on undo.
        /// </summary>
        public class ShapeIdentifier
        {
            public string Name { get; set; }
            public int Id { get; set; }

            public ShapeIdentifier(string shapeName, int shapeId)
            {
                Name = shapeName;
                Id = shapeId;
            }
        }
    }
}
