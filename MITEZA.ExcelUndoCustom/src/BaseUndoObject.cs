/*
 * Defines the common shape of an undoable Excel change: the changed property, its old and new
 * values, where it happened and a display name. It also declares the abstract undo, redo, capture
 * and reselect operations each step kind supplies. Subclasses fill these fields through
 * SetUndoProperties, usually from their constructors. ActivateWorkbook and ActivateSheet bring a
 * step's FullAddress location to the front before it is replayed, and GetNUmberOfCellsModified
 * exposes each subclass's cell count.
 */
using FENDALIO.ExcelWrappers;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace MITEZA.ExcelUndoCustom
{
    /// <summary>
    /// Serialization is opt-in, so of the members here only FriendlyUndoName is written to JSON by
    /// Newtonsoft.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class BaseUndoObject
    {
        public BaseUndoObject()
        {
            // Defaults are a plain single step with local performance logging on; subclass
            // constructors may override either.
            IsMultiStepUndo = false;
            ShouldLogPerformanceLocally = true;
        }

        public string Property { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }

        public bool IsOfficeToolsFunctionality { get; set; }
        
        [JsonProperty]
        public string FriendlyUndoName { get; set; }

        public string WorksheetName { get; set; }

        public string WorksheetGuid { get; set; }

        public string WorkbookName { get; set; }

        public Address FullAddress { get; set; }

        public bool IsMultiStepUndo { get; set; }

        public bool ShouldLogPerformanceLocally { get; set; }

        public String RangeAdressToActivateAfterUndo { get; set; }

        /// <summary>
        /// Subclasses report how many cells the step touched; GetNUmberOfCellsModified is the
        /// public reader.
        /// </summary>
        protected abstract int _numberOfCellsUpdated { get; }

        public abstract void ExecuteUndo(Application application);

        public abstract void ExecuteRedo(Application application);

        public abstract void SetUndoProperties(object previousObject, object newObject, Range range);
          
        public abstract void SelectRangeAfterUndo(Application application, Range range);

        public override string ToString()
        {
            return FriendlyUndoName;
        }

        /// <summary>
        /// Returns true when the sheet named by FullAddress.SheetPart is already active or was
        /// found and activated, and false if no sheet has that name. FullAddress must be set, or
        /// reading SheetPart throws.
        /// </summary>
        public bool ActivateSheet(Application app )
        {
            bool sheetFound = false;
            using (Worksheet activeSheet = app.GetActiveWorksheet())
            {
                string sheetName = this.FullAddress.SheetPart;
                if (activeSheet.Name != sheetName)
                {
                    using (Worksheets sheets = app.Worksheets)
                    {
                        if (sheets.TryGetSheetByName(sheetName, out var sheet))
                        {
                            using (sheet)
                            {
                                sheet.Select(true);
                                sheet.Activate();
                                sheetFound = true;
                            }
                        }
                    }
                }
                else
                {
                    sheetFound = true;
                }
            }
            return sheetFound;
        }
        /// <summary>
        /// Follows the same pattern for the workbook in FullAddress.WorkbookName: true if it is
        /// already active or was found and activated, false otherwise.
        /// </summary>
        public bool ActivateWorkbook(Application app)
        {
            bool workbookFound = false;
            using (Workbook activeBook = app.GetActiveWorkbook(false))
            {

                string workbookName = this.FullAddress.WorkbookName;
                if (activeBook.Name != workbookName)
                {
                    using (Workbooks books = app.Workbooks)
                    {
                        if (books.TryGetWorkbook(workbookName, out var book))
                        {
                            book.Activate();
                            workbookFound = true;
                        }
                    }
                }
                else
                {
                    workbookFound = true;
                }
                return workbookFound;
            }
        }
        public int GetNUmberOfCellsModified()
        {
            return this._numberOfCellsUpdated;
        }
    }
}
