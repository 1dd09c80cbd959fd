/*
 * Records the fill colour of each area of a range so it can be restored. LearnCurrentState
 * persists the worksheet, keeps the full address and adds one FillColorState per area.
 * OnExecuteUndo replays those states on the persisted worksheet in area order.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;
using System.Collections.Generic;

namespace FENDALIO.ExcelUndo
{
    public class FillUndoStep : UndoStep
    {
        private readonly List<FillColorState> _previousStates = new List<FillColorState>();

        private string _originalRangeAddress;

        private FillUndoStep(Range range, bool splitByRows)
        {
            LearnCurrentState(range, splitByRows);
        }

        private void LearnCurrentState(Range range, bool splitByRows)
        {
            using (var worksheet = range.Worksheet) PersistByName(worksheet, true, true); //hidden rows need to be recovered first! also rows outside range.Worksheet.UsedRange
            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            using (var areas = range.Areas)
            {
                // For example, the range A1:B2,D4 yields two states, one for each area.
                foreach (Range area in areas)
                {
                    using (area)
                    {
                        // The fill is always the fill on the first cell in the area so we don't need to save off the values of each individual cell
                        _previousStates.Add(new FillColorState(area));
                    }
                }
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            foreach (FillColorState state in _previousStates)
            {
                state.RecoverState(persistedWorksheet);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // The new step is built from the target sheet's current colours at the same address,
            // and the temporary range is disposed afterwards.
            using (var range = newWorksheet.GetRange(_originalRangeAddress))
            {
                return Create(range);
            }
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            FillUndoStep fus = compareTo as FillUndoStep;
            if (fus == null) { return false; }
            // Steps match only when they are the same type and their address strings are
            // identical.
            return fus._originalRangeAddress == _originalRangeAddress;
        }

        public static UndoStep Create(Range range, bool splitByRows = false)
        {
            try
            {
                // The null check sits inside the try, so a null range comes back as a
                // FaultedUndoStep.
                if (range == null)
                {
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                return new FillUndoStep(range, splitByRows);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of FillUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }
    }
}
