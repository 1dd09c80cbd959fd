/*
 * Returns the undo and redo stacks as strings by passing each call on to
 * UndoStackManager.Instance.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;

namespace MITEZA.ExcelUndoCustom
{
    public class CustomUndoAdapter : ICustomUndoAdapter
    {
        public string GetRedoStack()
        {
            return UndoStackManager.Instance.GetRedoStackJson();
        }

        public string GetUndoStack()
        {
            return UndoStackManager.Instance.GetUndoStackJson();
        }
    }
}
