/*
 * Reverses a row or column shift by cutting one range and inserting it at the other. Both ranges
 * are cloned at creation and held until undo. The boolean chooses which range is cut and which one
 * receives the insert. The step cannot be carried over to another worksheet.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Implements a <see cref="UndoStep"/> capable of undoing the effects of a changes to rows or columns.
    /// </summary>
    public class MoveRowColumnUndoStep : UndoStep
    {
        private Range _sourceRange;
        private Range _destinationRange;
        private bool _direction;

        private MoveRowColumnUndoStep(Range sourceRange, Range destinationRange, bool direction)
        {
            _sourceRange = sourceRange.Clone();
            _destinationRange = destinationRange.Clone();
            _direction = direction;
        }
        
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            // When true, the source is cut and inserted at the destination; when false, the
            // destination is cut and inserted at the source.
            if (_direction)
            {
                _sourceRange.Cut();
                _destinationRange.Insert();
            }
            else
            {
                _destinationRange.Cut();
                _sourceRange.Insert();
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Throws instead of returning null, so callers cloning steps across worksheets get an
            // exception for this type.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Factory to create a new <see cref="MoveRowColumnUndoStep"/>.
        /// </summary>
        /// <param name="sourceRange">Range to delete.</param>
        /// <param name="destinationRange">Destination Range.</param>
        /// <param name="direction">Shift direction, true if shift right or down.</param>
        /// <returns>A new <see cref="MoveRowColumnUndoStep"/>.</returns>
        public static UndoStep Create(Range sourceRange, Range destinationRange, bool direction)
        {
            try
            {
                // The null checks sit inside the try, so a null argument is logged and returned as
                // a FaultedUndoStep instead of reaching the caller as an exception.
                if (sourceRange == null)
                {
                    throw new ArgumentNullException("sourceRange", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                if (destinationRange == null)
                {
                    throw new ArgumentNullException("destinationRange", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                return new MoveRowColumnUndoStep(sourceRange, destinationRange, direction);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of RangeUndoStep.");
                return new FaultedUndoStep(e);
            }
        }
        
        protected override void OnDisposing(bool disposingFromFinalizer)
        {
            if (_destinationRange != null)
            {
                _destinationRange.Dispose();
            }

            base.OnDisposing(disposingFromFinalizer);
        }
    }
}
