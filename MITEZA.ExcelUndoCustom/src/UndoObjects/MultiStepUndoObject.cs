/*
 * Groups several undo steps into one entry that is undone or redone as a whole. Steps are pushed
 * onto an undo stack. ExecuteUndo drains it newest first, replaying each step in its own workbook
 * and sheet and moving it to the redo stack, and ExecuteRedo drains that stack back the other way.
 * The cell count sums only the steps currently on the undo stack.
 */
using FENDALIO.ExcelWrappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.ExcelUndoCustom.UndoObjects
{
    public class MultiStepUndoObject : BaseUndoObject
    {

        public int Count => this._undoSteps.Count();
        public int RedoCount => this._redoSteps.Count();

        /// <summary>
        /// For example, steps touching 3 and 4 cells give 7 before undo and 0 after, since undo
        /// moves every replayed step to the redo stack.
        /// </summary>
        protected override int _numberOfCellsUpdated => this._undoSteps.Sum(a => a.GetNUmberOfCellsModified());

        public Stack<BaseUndoObject> _undoSteps = new Stack<BaseUndoObject>();

        public Stack<BaseUndoObject> _redoSteps = new Stack<BaseUndoObject>();

        public MultiStepUndoObject(string friendlyName, bool shouldLogPerformanceLocally = true)
        {
            this.ShouldLogPerformanceLocally = shouldLogPerformanceLocally;
            this.IsMultiStepUndo = true;
            this.FriendlyUndoName = friendlyName;
            this.RangeAdressToActivateAfterUndo = null;
        }

        public void Add(BaseUndoObject undoStep)
        {
            // Null steps are dropped, so Count only reflects real steps.
            if (undoStep == null) return;
            this._undoSteps.Push(undoStep);
        }

        public override void ExecuteRedo(Application application)
        {
            while(_redoSteps.Count > 0)
            {
                bool sheetFound = false;
                BaseUndoObject obj = _redoSteps.Pop();
                if (obj.FullAddress != null)
                {
                    bool bookFound = obj.ActivateWorkbook(application);
                    // Both calls run even if the workbook is not found; a step replays only when
                    // both report success.
                    bool sheetActivated = obj.ActivateSheet(application);
                    sheetFound = bookFound && sheetActivated;
                }
                // A step whose location cannot be activated, or which has no FullAddress, is
                // popped but not pushed onto the redo stack, so it leaves this group.
                if (sheetFound)
                {
                    obj.ExecuteRedo(application);
                    _undoSteps.Push(obj);
                    // With a stored address, selection moves there after each replayed step, not
                    // once at the end.
                    if (this.RangeAdressToActivateAfterUndo != null)
                    {
                        using (Range rangeToActivate = application.GetRange(this.RangeAdressToActivateAfterUndo))
                        {
                            this.SelectRangeAfterUndo(application, rangeToActivate);
                        }
                    }
                }

            }
        }

        public override void ExecuteUndo(Application application)
        {
            while (_undoSteps.Count > 0)
            {
                bool sheetFound = false;
                BaseUndoObject obj = _undoSteps.Pop();
                if (obj.FullAddress != null)
                {
                    bool bookFound = obj.ActivateWorkbook(application);
                    bool sheetActivated = obj.ActivateSheet(application);
                    sheetFound = bookFound && sheetActivated;
                }
                if (sheetFound)
                {
                    obj.ExecuteUndo(application);
                    _redoSteps.Push(obj);
                    if (this.RangeAdressToActivateAfterUndo != null)
                    {
                        using (Range rangeToActivate = application.GetRange(this.RangeAdressToActivateAfterUndo))
                        {
                            this.SelectRangeAfterUndo(application, rangeToActivate);
                        }
                    }
                }
            }
        }

        public override void SetUndoProperties(object previousObject, object newObject, Range range)
        {
            // This is a container object which admits undo steps. It does not have any properties that need to be set here.
        }

        public override void SelectRangeAfterUndo(Application application, Range range)
        {
            range.Activate();
        }
    }
}
