using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Implements an <see cref="UndoStep"/> capable of undoing the effect of a change to the outline section of a worksheet.
    /// </summary>
    public class OutlineVisibilityUndoStep : UndoStep
    {
        private RowsColumnsModeHelper _modeHelper;
        private OutlineGroupFinder _groupFinder;

        /// <summary>
        /// The ungroup flag is handed to the group finder and controls how groups are restored.
        /// </summary>
        private OutlineVisibilityUndoStep(Worksheet worksheet, RowsColumnsMode mode, bool isUngroupAndRestoringNeeded)
        {
            _groupFinder = new OutlineGroupFinder(mode, isUngroupAndRestoringNeeded);

            LearnCurrentState(worksheet, mode);
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            _groupFinder.RestoreGroups(persistedWorksheet);
        }

        /// <summary>
        /// The clone uses the default flag of false, not the flag this step was created with.
        /// </summary>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet, _modeHelper.Mode);
        }

        /// <summary>
        /// Factory to create a new <see cref="OutlineVisibilityUndoStep"/>.
        /// </summary>
        /// <param name="worksheet">The worksheet whose outline will be tracked.</param>
        /// <param name="mode">The mode the execute the command (rows or columns).</param>
        /// <param name="isUngroupAndRestoringNeeded">Specified the need to undo groups collapsed.</param>
        /// <returns>A new <see cref="OutlineVisibilityUndoStep"/>.</returns>
        public static UndoStep Create(Worksheet worksheet, RowsColumnsMode mode, bool isUngroupAndRestoringNeeded = false)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new OutlineVisibilityUndoStep(worksheet, mode, isUngroupAndRestoringNeeded);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of OutlineVisibilityUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        /// <summary>
        /// Returns if in the state exist a collapsed group.
        /// </summary>
        /// <returns>Exist a collapsed group.</returns>
        public bool CollapsedExist()
        {
            return _groupFinder.CollapsedExist();
        }

        /// <summary>
        /// Returns if in the state exist a Expanded group.
        /// </summary>
        /// <returns>Exist an expanded group.</returns>
        public bool ExpandedExist()
        {
            return _groupFinder.ExpandedExist();
        }

        /// <summary>
        /// Only the used range is scanned, so outlines outside it are not recorded.
        /// </summary>
        private void LearnCurrentState(Worksheet worksheet, RowsColumnsMode mode)
        {
            PersistByName(worksheet, true, true);
            _modeHelper = new RowsColumnsModeHelper(mode);
            using (Range usedRange = worksheet.UsedRange)
            {
                _groupFinder.FindGroups(usedRange);
            }
        }
    }
}
