namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Both stacks are returned serialized as strings rather than as collections.
    /// </summary>
    public interface ICustomUndoAdapter
    {
        /// <summary>
        /// Fetches LastisStack from FENDALIO.Addin.CustomUndo
        /// </summary>
        /// <returns></returns>
        string GetUndoStack();

        /// <summary>
        /// Fetches LastRsStack from FENDALIO.Addin.CustomUndo
        /// </summary>
        /// <returns></returns>
        string GetRedoStack();
    }
}
