/*
 * Holds a cycle id, a range address and a style id. On undo it hands them to the static
 * UndoService.UndoCurrentStyleInCycle delegate instead of changing the workbook itself. Nothing is
 * persisted from the worksheet, so the step carries only these strings.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Localization;
using FENDALIO.Logging;

namespace FENDALIO.ExcelUndo
{
    public class CurrentStyleInCycleUndoStep : UndoStep
    {
        protected string RangeAddress { get; set; }

        protected string CurrentStyleId { get; set; }

        protected CurrentStyleInCycleUndoStep(string cycleId, string rangeAddress, string currentStyleId)
        {
            CycleId = cycleId;
            RangeAddress = rangeAddress;
            CurrentStyleId = currentStyleId;
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            // With no handler assigned, undo does nothing; when there is one, it receives a null
            // sender.
            if (UndoService.UndoCurrentStyleInCycle != null)
            {
                UndoService.UndoCurrentStyleInCycle(null, new UndoService.UndoCurrentStyleInCycleArgs()
                {
                    CycleId = CycleId,
                    RangeAddress = RangeAddress,
                    CurrStyleId = CurrentStyleId
                });
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // The new worksheet is ignored, and the copy carries the same cycle, address and style
            // id.
            return Create(CycleId, RangeAddress, CurrentStyleId);
        }

        public static UndoStep Create(string cycleId, string rangeAddress, string currentStyleId)
        {
            return new CurrentStyleInCycleUndoStep(cycleId, rangeAddress, currentStyleId);
        }
    }
}
