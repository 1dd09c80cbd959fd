/*
 * Snapshots the content of a range, with one RangeState per area plus the sheet's auto-filter, and
 * writes them back on undo. The restore runs with calculation set to manual through an ExcelState
 * push and pop. The application's iterative-calculation flag is saved beforehand and put back
 * afterwards. The restore is refused on a protected sheet. LearnCurrentState is protected so
 * derived steps can refresh the snapshot, and the stored address serves both cloning to another
 * sheet and comparing targets with other steps.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelUndo.AutoFilter;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Implements a basic <see cref="UndoStep"/> capable of undoing the effects of a changes to a range.
    /// </summary>
    public class RangeUndoStep : UndoStep
    {
        /// <summary>
        /// Kept in capture order and iterated, not removed, during undo; RangeState.RecoverState
        /// disposes each state after using it.
        /// </summary>
        private readonly List<RangeState> _states = new List<RangeState>();

        private string _originalRangeAddress;
        private AutoFilterBackup _autoFilterBackup;
        /// <summary>
        /// Holds the iteration flag that is read at the start of each undo and written back in the
        /// finally block.
        /// </summary>
        private bool _enableIterativeCalculation;

        protected RangeUndoStep(Range range)
        {
            LearnCurrentState(range);
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            // Read before the try; if reading the flag throws, this is false and the flag is left
            // untouched at the end.
            bool isBackupOfStatesValid = backupApplicationSetting(persistedWorksheet);
            ExcelState excelState = new ExcelState(persistedWorkbook);
            try
            {
                excelState.Calculation = ExcelState.ExcelCalculationStatus.Manual;
                excelState.Push();
                // Checked after the push, so the finally block still pops the calculation state
                // when this throws. This exception is not wrapped, because only ClipBoardException
                // is caught.
                if (persistedWorksheet.IsProtected)
                {
                    throw new UndoOnProtectedSheetException(MITEZA.Localization.ResourceStrings.ProtectedWorksheetError);
                }
                
                using (new RangeSerializationStateProtector(application, true, false))
                {
                    foreach (RangeState state in _states)
                    {
                        state.RecoverState(persistedWorksheet);
                    }
                    //You have to add the auto filter after the range because the range recovery move the auto-filter range and then the auto-filter restoring doesn't work well.
                    if (_autoFilterBackup != null)
                    {
                        _autoFilterBackup.Restore(persistedWorksheet);
                    }
                }
            }
            catch (UndoCacheHelper.ClipBoardException exception)
            {
                throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, exception, exception.SafeToContinueUndo);
            }
            finally
            {
                excelState.Pop();

                if (isBackupOfStatesValid)
                {
                    restoreApplicationSetting(persistedWorksheet);
                }
            }
        }

        private void restoreApplicationSetting(Worksheet persistedWorksheet)
        {
            using (Application application = persistedWorksheet.Application)
            {
                application.Iteration = _enableIterativeCalculation;
            }
        }

        private bool backupApplicationSetting(Worksheet persistedWorksheet)
        {
            try
            {
                using (Application application = persistedWorksheet.Application)
                {
                    _enableIterativeCalculation = application.Iteration;
                }

                return true;
            }
            catch (Exception)
            {
                return false; // we could not backup the state of the iterative calculation
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet.GetRange(_originalRangeAddress));
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            // Uses an is test, so a derived step also matches when its address string is
            // identical; any other step type never matches.
            if (!(compareTo is RangeUndoStep))
            {
                return false;
            }

            return ((RangeUndoStep)compareTo)._originalRangeAddress == _originalRangeAddress;
        }

        /// <summary>
        /// Factory to create a new <see cref="RangeUndoStep"/>.
        /// </summary>
        /// <param name="range">The range to track.</param>
        /// <returns>A new <see cref="RangeUndoStep"/>.</returns>
        public static UndoStep Create(Range range)
        {
            try
            {
                // Inside the try, so a null range is logged and returned as a FaultedUndoStep
                // rather than thrown.
                if (range == null)
                {
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
                }

                return new RangeUndoStep(range);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of RangeUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        /// <summary>
        /// Updates the recorded state to match the current state of the selected range.
        /// </summary>
        /// <remarks>This method exposes a way for overriding classes to refresh their tracked state.</remarks>
        /// <param name="range">The range to track.</param>
        protected void LearnCurrentState(Range range)
        {
            // Calling this again appends new states to those already held. The address is
            // overwritten, but the auto-filter backup is replaced only when the sheet is in
            // auto-filter mode.
            using (Application app = range.Application)
            using (Worksheet worksheet = range.Worksheet)
            {
                PersistByName(worksheet, true, true);
                _originalRangeAddress = ExcelHelper.GetRangeAddress(range);
                using (new RangeSerializationStateProtector(app, true, true))
                using (Areas areas = range.Areas)
                {
                    foreach (Range areaRange in areas)
                    {
                        using (areaRange)
                        {
                            // Each area is snapshotted as it stands, without being widened to
                            // whole rows or columns as the move steps do.
                            _states.Add(new RangeState(areaRange));
                        }
                    }

                    if (worksheet.IsAutoFilterMode)
                    {
                        _autoFilterBackup = AutoFilterBackup.Create(worksheet);
                    }
                }
            }
        }

        protected override void OnDisposing(bool disposingFromFinalizer)
        {
            foreach (RangeState state in _states)
            {
                state.Dispose();
            }

            base.OnDisposing(disposingFromFinalizer);
        }
    }
}
