/*
 * Records a workbook-level name so that undoing its addition deletes it again. Both Create
 * overloads check their arguments before the try block. A null or empty name, or a null workbook,
 * therefore throws, while any failure while building the step is logged and returned as a
 * FaultedUndoStep. The application overload resolves the active workbook and passes it to the
 * workbook overload. The constructor persists the workbook by name and keeps only the name string,
 * which OnExecuteUndo looks up in the persisted workbook's Names collection.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
    public class BookmarkToAddUndoStep : UndoStep
    {
        private string _bookmarkName;

        /// <summary>
        /// Produce an undo step to delete the name from the Names collection.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="bookmarkName"></param>
        public static UndoStep Create(Application application, string bookmarkName)
        {
            if (string.IsNullOrEmpty(bookmarkName))
            {
                throw new ArgumentNullException("bookmarkName", GlobalMessages.PARAMETER_CANNOT_BE_NULL_OR_EMPTY);
            }
            try
            {
                // The workbook wrapper is disposed as soon as the step is built, because the step
                // reaches the workbook only through PersistByName and not through this object.
                using (var activeWorkbook = application.GetActiveWorkbook(false))
                {
                    return BookmarkToAddUndoStep.Create(bookmarkName, activeWorkbook);
                }

            }
            catch(Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of BookmarkToAddUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        /// <summary>
        /// Produce an undo step to delete the name from the Names collection.
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="workbook"></param>
        public static UndoStep Create(string bookmarkName, Workbook workbook)
        {
            if (string.IsNullOrEmpty(bookmarkName))
            {
                throw new ArgumentNullException("bookmarkName", GlobalMessages.PARAMETER_CANNOT_BE_NULL_OR_EMPTY);
            }
            if (workbook == null)
            {
                throw new ArgumentNullException("workbook", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            try
            {
                return new BookmarkToAddUndoStep(bookmarkName, workbook);
            }
            catch(Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of BookmarkToAddUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        private BookmarkToAddUndoStep(string bookmarkName, Workbook workbook)
        {
            LearnCurrentState(bookmarkName, workbook);
        }

        private void LearnCurrentState(string bookmarkName, Workbook workbook)
        {
            // The workbook is persisted before the name is stored, and OnExecuteUndo receives it
            // back as persistedWorkbook.
            PersistByName(workbook, true, true);
            _bookmarkName = bookmarkName;
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet) // bookmarks only applies to workbook
        {
            var persistedName = _bookmarkName;
            Name name;
            // If the name no longer exists, TryGetName fails and undo does nothing instead of
            // throwing.
            using (var names = persistedWorkbook.Names)
                if (names.TryGetName(persistedName, out name))
                    using (name)
                        name.Delete();                        
        }

        /// <summary>
        /// Returns null, so no copy of this step is made for another worksheet.
        /// </summary>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return null;
        }
    }
}
