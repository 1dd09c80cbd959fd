/*
 * Wraps an arbitrary delegate as an undo step: undoing simply invokes it, and cloning for another
 * worksheet reuses the same delegate, which never sees the sheet.
 */
using FENDALIO.Interfaces;
using System;

namespace FENDALIO.ExcelUndo
{
    public class TemplateActionUndoStep : UndoStep
    {
        private Action _action;

        public TemplateActionUndoStep(Action action)
        {
            _action = action;
        }

        protected override void OnExecuteUndo(ExcelWrappers.Application application, ExcelWrappers.Workbook persistedWorkbook, ExcelWrappers.Worksheet persistedWorksheet)
        {
            _action.Invoke();
        }

        internal override UndoStep CloneToDifferentWorksheet(ExcelWrappers.Worksheet newWorksheet)
        {
            return new TemplateActionUndoStep(_action);
        }
    }
}
