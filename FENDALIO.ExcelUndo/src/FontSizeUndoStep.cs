/*
 * Undoes a font size increase or decrease across all areas of a range. The delta and direction are
 * stored before LearnCurrentState runs; it then persists the worksheet and adds one FontSizeState
 * per area built from them. OnExecuteUndo replays the states in order. Because each state applies
 * the delta to the current size, undo gives the old sizes back only if the sizes are still those
 * left by the original change.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;
using System.Collections.Generic;

namespace FENDALIO.ExcelUndo
{
    public class FontSizeUndoStep : UndoStep
    {
        private readonly List<FontSizeState> _previousStates = new List<FontSizeState>();

        private bool _isFontIncreased;

        private double _fontSize;

        private string _originalRangeAddress;             


        private FontSizeUndoStep(Range range, bool isFontIncreased, double fontSize, bool splitByRows)
        {
            // These fields must be set before LearnCurrentState, because each FontSizeState is
            // built from them.
            _fontSize = fontSize;
            _isFontIncreased = isFontIncreased;
            LearnCurrentState(range, splitByRows);
        }

        private void LearnCurrentState(Range range, bool splitByRows)
        {
            using (var worksheet = range.Worksheet) PersistByName(worksheet, true, true);  //hidden rows need to be recovered first! also rows outside range.Worksheet.UsedRange
            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            using (var areas = range.Areas)
            {
                foreach (Range area in areas)
                {
                    using (area)
                    {
                        // The font is always the font of the first cell in the range so we don't need to save off the values of each individual cell
                        _previousStates.Add(new FontSizeState(area, _isFontIncreased, _fontSize));
                    }
                }
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            foreach (FontSizeState state in _previousStates)
            {
                state.RecoverState(persistedWorksheet);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            using (var range = newWorksheet.GetRange(_originalRangeAddress))
            {
                // The copy reuses the same delta and direction on the new sheet's range at the
                // same address.
                return Create(range, _isFontIncreased, _fontSize, false);
            }
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            FontSizeUndoStep fs = compareTo as FontSizeUndoStep;
            if (fs == null) { return false; }
            // Steps match only when they are the same type and their address strings are
            // identical.
            return fs._originalRangeAddress == _originalRangeAddress;
        }

        public static UndoStep Create(Range range, bool isFontIncreased, double fontSize, bool splitByRows = false)
        {
            try
            {
                // The null check sits inside the try, so a null range comes back as a
                // FaultedUndoStep.
                if (range == null)
                {
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                return new FontSizeUndoStep(range, isFontIncreased, fontSize, splitByRows);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of FontUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }
    }
}
