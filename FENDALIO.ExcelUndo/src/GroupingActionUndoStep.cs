using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// This class is responsible for undoing application of custom grouping (outlining). Since the underlying grouping action is a tri-state one, there is care needed while rolling
    /// back
    /// the operation - i.e., it cannot be just replaced by an inverse operation or just left as it is in the undo list. In Excel Undo command gets disabled if there is any change
    /// after
    /// application of a custom grouping. This class is responsible for solving both of those issues.
    /// </summary>
    public class GroupingActionUndoStep : UndoStep
    {
        /// <summary>
        /// Address covering entire rows or entire columns, depending on _mode.
        /// </summary>
        private String _affectedRangeAddress;
        private RowsColumnsMode _mode;
        private GroupingOperationType _operation;

        /// <summary>
        /// <see cref="UndoStep.OnExecuteUndo"/>
        /// </summary>
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            Range rangeToUse = persistedWorksheet.GetRange(this._affectedRangeAddress);
            if (this._mode == RowsColumnsMode.Column)
            {
                rangeToUse = rangeToUse.EntireColumn;
            }
            else
            {
                rangeToUse = rangeToUse.EntireRow;
            }
            // The stored operation is the one run at undo time. Callers must therefore pass the
            // inverse of the action they performed.
            if (this._operation == GroupingOperationType.Ungroup)
            {
                rangeToUse.Ungroup();
            }
            else
            {
                rangeToUse.Group();
            }
        }

        /// <summary>
        /// <see cref="UndoStep.CloneToDifferentWorksheet"/>
        /// </summary>
        /// <param name="newWorksheet"><see cref="UndoStep.CloneToDifferentWorksheet"/></param>
        /// <returns><see cref="UndoStep.CloneToDifferentWorksheet"/></returns>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Recreating the step from the stored address keeps the clone's range identical on the
            // new sheet.
            return Create(newWorksheet.GetRange(this._affectedRangeAddress), this._mode, this._operation);
        }

        /// <summary>
        /// Two steps match when they have the same address, mode and operation. This is the test
        /// for duplicate steps.
        /// </summary>
        internal override bool CompareTarget(UndoStep compareTo)
        {
            GroupingActionUndoStep step = compareTo as GroupingActionUndoStep;
            if (step == null)
            {
                return false;
            }
            return (step._affectedRangeAddress == this._affectedRangeAddress) &&
                (step._mode == this._mode) && (step._operation == this._operation);
        }

        /// <summary>
        /// Creates an undo step with given range.
        /// </summary>
        /// <param name="range">The range of which the group state are to be captured. This parameter cannot be null.</param>
        /// <param name="mode">Whether capture at row or column level</param>
        /// <param name="operation">Whether it is a grouping or ungrouping operation</param>
        /// <returns>Undo step to undo the destruction of this range.</returns>
        public static UndoStep Create(Range range, RowsColumnsMode mode, GroupingOperationType operation)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new GroupingActionUndoStep(range, mode, operation);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of GroupingActionUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        private GroupingActionUndoStep(Range range, RowsColumnsMode mode, GroupingOperationType operation)
        {
            this.LearnCurrentState(range, mode, operation);
        }

        private void LearnCurrentState(Range range, RowsColumnsMode mode, GroupingOperationType operation)
        {
            this.PersistByName(range.Worksheet, true, true);

            if (mode == RowsColumnsMode.Column)
            {
                // The address is widened to entire columns or rows, so a partial selection still
                // groups whole lines.
                this._affectedRangeAddress = ExcelHelper.GetRangeAddress(range.EntireColumn);
            }
            else
            {
                this._affectedRangeAddress = ExcelHelper.GetRangeAddress(range.EntireRow);
            }
            this._operation = operation;
            this._mode = mode;
        }
    }
}
