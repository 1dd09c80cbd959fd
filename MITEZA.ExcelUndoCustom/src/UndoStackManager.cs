/*
 * Keeps the application-wide undo and redo histories as two linked lists whose first node is the
 * top of each stack, each capped at 100 entries. Callers push with AddUndoStep or AddRedoStep and
 * take the newest with GetLatestUndo or GetLatestRedo. Each change broadcasts a refresh message on
 * the matching "ExcelUndoRedo" channel so listeners can update. Histories can be cleared wholesale
 * or for one worksheet, and serialized to JSON top first.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using MITEZA.PubSub;
using MITEZA.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MITEZA.ExcelUndoCustom
{
    public class UndoStackManager
    {
        /// <summary>
        /// Lazy creation through the private constructor gives one shared instance, built on first
        /// use of Instance.
        /// </summary>
        private static Lazy<UndoStackManager> _instance = new Lazy<UndoStackManager>(() => new UndoStackManager());

        public static UndoStackManager Instance => _instance.Value;

        /// <summary>
        /// The limit applies to each list separately, so undo and redo can each hold 100 steps.
        /// </summary>
        private int UNDO_STACK_LIMIT = 100;

        private readonly LinkedList<BaseUndoObject> _undoList = new LinkedList<BaseUndoObject>();

        private readonly LinkedList<BaseUndoObject> _redoList = new LinkedList<BaseUndoObject>();

        private UndoStackManager()
        {
        }

        /// <summary>
        /// Clears both lists without broadcasting, unlike the per-sheet overload.
        /// </summary>
        public void ClearUndoAndRedoStacks()
        {
            if (_undoList.Count > 0)
            {
                _undoList.Clear();
            }

            if (_redoList.Count > 0)
            {
                _redoList.Clear();
            }
        }

        /// <summary>
        /// Matches by exact WorksheetName. Steps with no worksheet name, such as zoom or multi-step
        /// entries, are kept unless sheetName is null.
        /// </summary>
        public void ClearUndoAndRedoStacks(string sheetName)
        {
            try
            {
                // Matches are collected first and removed afterwards, since removing from a
                // LinkedList while enumerating it throws.
                LinkedList<BaseUndoObject> listToRemoveUndo = new LinkedList<BaseUndoObject>();
                foreach (BaseUndoObject undoStep in _undoList)
                {
                    if (undoStep.WorksheetName == sheetName)
                    {
                        listToRemoveUndo.AddLast(undoStep);
                    }
                }

                foreach (BaseUndoObject undoStep in listToRemoveUndo)
                {
                    _undoList.Remove(undoStep);
                }

                LinkedList<BaseUndoObject> listToRemoveRedo = new LinkedList<BaseUndoObject>();
                foreach (BaseUndoObject undoStep in _redoList)
                {
                    if (undoStep.WorksheetName == sheetName)
                    {
                        listToRemoveRedo.AddLast(undoStep);
                    }
                }

                foreach (BaseUndoObject undoStep in listToRemoveRedo)
                {
                    _redoList.Remove(undoStep);
                }

            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.ToString());
            }

            // Both refresh messages go out even when the removal failed and was only logged.
            PubSubManager.NotifyBroadcast("ExcelUndoRedo:RefreshExcelUndo", this, null);
            PubSubManager.NotifyBroadcast("ExcelUndoRedo:RefreshExcelRedo", this, null);
        }

        public string GetUndoStackJson()
        {
            // The list enumerates from the top, so the newest step comes first in the JSON.
            return JsonUtilities.ToJson(_undoList.Select(u => u), true, false);
        }
        public string GetRedoStackJson()
        {
            return JsonUtilities.ToJson(_redoList.Select(r => r), true, false);
        }

        public void AddUndoStep(BaseUndoObject undoStep)
        {
            UndoPush(undoStep);
            PubSubManager.NotifyBroadcast("ExcelUndoRedo:RefreshExcelUndo", this, null);
        }

        /// <summary>
        /// Returns null on an empty stack; otherwise it removes the newest step and broadcasts
        /// before returning it.
        /// </summary>
        public object GetLatestUndo()
        {
            if (_undoList.Count > 0)
            {
                BaseUndoObject undo = UndoPop();
                PubSubManager.NotifyBroadcast("ExcelUndoRedo:RefreshExcelUndo", this, null);
                return undo;
            }
            return null;
        }

        public void AddRedoStep(BaseUndoObject undoStep)
        {
            RedoPush(undoStep);
            PubSubManager.NotifyBroadcast("ExcelUndoRedo:RefreshExcelRedo", this, null);
        }

        /// <summary>
        /// Follows the same contract for the redo list.
        /// </summary>
        public object GetLatestRedo()
        {
            if (_redoList.Count > 0)
            {
               BaseUndoObject obj =  RedoPop();
                PubSubManager.NotifyBroadcast("ExcelUndoRedo:RefreshExcelRedo", this, null);
                return obj;
            }
            return null; 
        }

        /// <summary>
        /// Writes one display name per line at error level.
        /// </summary>
        private void LogStack(List<BaseUndoObject> stack)
        {
            StringBuilder items = new StringBuilder("Stack:" + Environment.NewLine);
            foreach (BaseUndoObject item in stack)
            {
                items.Append(item.ToString() + Environment.NewLine);
            }
            Logger.Default.Error(items.ToString());
        }


        private BaseUndoObject UndoPop()
        {
            // First() throws on an empty list, so callers must check Count first, as GetLatestUndo
            // does.
            BaseUndoObject first = this._undoList.First();
            this._undoList.RemoveFirst();
            return first;
        }

        private void UndoPush(BaseUndoObject item)
        {
            this._undoList.AddFirst(item);
            // For example, adding a 101st step puts it at the front and drops the oldest from the
            // back, keeping 100.
            if (this._undoList.Count > this.UNDO_STACK_LIMIT)
            {
                this._undoList.RemoveLast();
            }
        }

        private BaseUndoObject RedoPop()
        {
            BaseUndoObject first = this._redoList.First();
            this._redoList.RemoveFirst();
            return first;
        }

        private void RedoPush(BaseUndoObject item)
        {
            this._redoList.AddFirst(item);
            // Trims the redo list the same way, dropping its oldest entry once it passes 100.
            if (this._redoList.Count > this.UNDO_STACK_LIMIT)
            {
                this._redoList.RemoveLast();
            }
        }

    }
}
