using FENDALIO.Interfaces;
using FENDALIO.Logging;

namespace MITEZA.ExcelUndoCustom
{
    /// <summary>
    /// Read-only view of the undo and redo history, passed through as JSON from the shared
    /// UndoStackManager instance.
    /// </summary>
    public class CustomUndoAdapter : ICustomUndoAdapter
    {
        public string GetRedoStack()
        {
            string redoStack = UndoStackManager.Instance.GetRedoStackJson();
            return redoStack;
        }

        public string GetUndoStack()
        {
            string undoStack = UndoStackManager.Instance.GetUndoStackJson();
            return undoStack;
        }
    }
}
