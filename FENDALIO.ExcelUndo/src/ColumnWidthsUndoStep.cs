/*
 * Records column widths for every area of a range so they can be put back later. LearnCurrentState
 * stores either one ColumnWidthsState per column of each area or one per area, and OnExecuteUndo
 * replays them in that order on the persisted worksheet. The original address is kept for
 * CompareTarget and for rebuilding the step on another sheet.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;
using System.Collections.Generic;

namespace FENDALIO.ExcelUndo
{
	public class ColumnWidthsUndoStep : UndoStep
	{
        private readonly List<ColumnWidthsState> _states = new List<ColumnWidthsState>();

        private string _originalRangeAddress;

        private ColumnWidthsUndoStep(Range range, bool splitByColumns)
        {
            LearnCurrentState(range, splitByColumns);
        }

        private void LearnCurrentState(Range range, bool splitByColumns)
        {
            using (var worksheet = range.Worksheet) PersistByName(worksheet, true, true); //hidden columns should be saved before just in case of EntireRow to recover 0 height
            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            using (var areas = range.Areas)
            {
                foreach (Range area in areas)
                {
                    using (area)
                    {
                        if (splitByColumns)
                        {
                            using (var columns = area.Columns)
                            {
                                // For an area A1:C5 with splitByColumns true, this loop adds three
                                // states, one per column; with false, a single state covers the
                                // whole area. The indexer is called with i - 1, so the counts
                                // 1..Count map to 0..Count-1.
                                for (int i = 1; i <= columns.Count; i++)
                                {
                                    using (var column = columns[i - 1])
                                    {
                                        _states.Add(new ColumnWidthsState(column));
                                    }
                                }
                            }
                        }
                        else
                        {
                            _states.Add(new ColumnWidthsState(area));
                        }
                    }
                }
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            foreach (ColumnWidthsState state in _states)
            {
                state.RecoverState(persistedWorksheet);                
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Rebuilds the step from the new sheet's current widths at the same address, always
            // split by columns whatever the original setting was.
            return Create(newWorksheet.GetRange(_originalRangeAddress), true);
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            ColumnWidthsUndoStep cws = compareTo as ColumnWidthsUndoStep;
            if (cws == null) { return false; }
            // Two steps match only when both are ColumnWidthsUndoStep and their address strings
            // are equal.
            return cws._originalRangeAddress == _originalRangeAddress;
        }

        public static UndoStep Create(Range range, bool splitByColumns = true)
        {
            try
            {
                // The null check sits inside the try, so a null range is logged and returned as a
                // FaultedUndoStep rather than thrown.
                if (range == null)
                {
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                return new ColumnWidthsUndoStep(range, splitByColumns);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of ColumnWidthsUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }
    }
}
