using FENDALIO.ExcelWrappers;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Undo for a copy action; it copies the same range again instead of reversing anything.
    /// </summary>
    public class CopySelectionUndoStep : UndoStep
    {       
        private string _copySelectionAddress;

        /// <summary>
        /// Produce an undo step to copy an Excel selection.
        /// </summary>
        /// <param name="copySelectionRange"></param>
        public static UndoStep Create(Range copySelectionRange)
        {
            if (copySelectionRange == null)
            {
                throw new ArgumentNullException("copySelectionRange", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            try
            {
                return new CopySelectionUndoStep(copySelectionRange);
            }
            catch(Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of CopySelectionUndoStep.");
                return new FaultedUndoStep(ex);
            }
            
        }

        private CopySelectionUndoStep(Range copySelectionRange)
        {            
            LearnCurrentState(copySelectionRange);            
        }

        private void LearnCurrentState(Range copySelectionRange)
        {                        
            // The sheet is persisted so the address can be found again on the same sheet.
            PersistByName(copySelectionRange.Worksheet, true, true);  //hidden rows need to be recovered first!
            _copySelectionAddress = ExcelHelper.GetRangeAddress(copySelectionRange);
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {            
            // This only puts the range on the clipboard again, and nothing is pasted.
            persistedWorksheet.GetRange(_copySelectionAddress).Copy();
            //pasting undo is intentionally removed since paste evens generates new undo steps which become odd
            //retaining ability to paste contents of the copy selection                        
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return null;
        }
    }
}
