using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// StartCustomRecord and EndCustomRecord are meant to be called in pairs. Word treats the edits
    /// made between them as one undo step.
    /// </summary>
    public class UndoRecordWrapper : ComWrapper<Microsoft.Office.Interop.Word.UndoRecord>
    {
        /// <summary>
        /// Create or reuse a wrapper for Microsoft.Office.Interop.Word.UndoRecord
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Word.UndoRecord to initialize the wrapper with</param>
        /// <returns>Instance of a UndoRecordWrapper object</returns>
        public static UndoRecordWrapper CreateWrapper(Microsoft.Office.Interop.Word.UndoRecord wrappedObject)
        {
            UndoRecordWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(UndoRecordWrapper)) as UndoRecordWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new UndoRecordWrapper(wrappedObject);
            }

            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private UndoRecordWrapper(Microsoft.Office.Interop.Word.UndoRecord wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Begin recording user actions.
        /// </summary>
        public void StartCustomRecord()
        {
            // Opens the custom record; it stays open until EndCustomRecord is called on this
            // record.
            WrappedObject.StartCustomRecord("");
        }

        /// <summary>
        /// End recording user actions.
        /// </summary>
        public void EndCustomRecord()
        {
            // Closes the record opened by StartCustomRecord.
            WrappedObject.EndCustomRecord();
        }
    }
}
