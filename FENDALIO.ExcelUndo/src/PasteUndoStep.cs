/*
 * Captures the cell contents and column widths of the current selection on the active sheet before
 * a paste, and writes them back on undo. The constructor is reached only through Create. It
 * records the active workbook name and selection through the base class. It then records the
 * selection's address, each area's ValueXml keyed by that area's address, and each touched
 * column's width keyed by its whole-column address. OnExecuteUndo finds the sheet by its saved
 * name in whatever workbook is active at undo time, re-resolves the saved address, and feeds each
 * area and column back through those two dictionaries, so the lookups rely on the addresses coming
 * out as they did at capture.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WindowsHelper;
using System;
using System.Collections.Generic;

namespace FENDALIO.ExcelUndo
{
    public class PasteUndoStep : UndoStep
    {
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            // No sheet name is recorded when there was no selection at creation, so there is
            // nothing to restore.
            if (string.IsNullOrWhiteSpace(this._sheetName))
                return;

            using (Workbook workbook = application.GetActiveWorkbook(false))
            using (Worksheet worksheet = workbook.GetWorksheetByName(_sheetName))
            {
                // An empty address, left when the selection was not a range, or a failed
                // TryGetRange skips the restore without error.
                if (!string.IsNullOrWhiteSpace(_rangeAddress)
                    && worksheet.TryGetRange(_rangeAddress, out Range range))
                {

                    using (range)
                    {
                        RestoreOldRangeValues(range);

                        RestoreOldColumnWidths(range);
                    }
                }
            }
        }

        private void RestoreOldRangeValues(Range currentRange)
        {
            using (Areas areas = currentRange.Areas)
            {
                foreach (Range range in areas)
                {
                    using (range)
                    {
                        string rangeAddress = ExcelHelper.GetRangeAddress(range);
                        // The indexer throws KeyNotFoundException if this area's address was not
                        // recorded at creation, and ExecuteUndo wraps that as an UndoException.
                        range.ValueXml = _rangeAreas[rangeAddress];
                    }
                }
            }
        }

        private void RestoreOldColumnWidths(Range currentRange)
        {
            using (Range columns = currentRange.Columns)
            {
                foreach (Range column in columns)
                {
                    using (column)
                    {
                        using (Range entireColumn = column.EntireColumn)
                        {
                            // Each column is taken as its whole column. For example, a selection
                            // of B2:C5 yields the keys for columns B and C, the same keys
                            // GetColumnWidths wrote. The width is written only when it differs
                            // from the saved one.
                            double oldColumnWidth = this._columnWidths[entireColumn.Address.RangePart];
                            if ((double)entireColumn.ColumnWidth != oldColumnWidth)
                                entireColumn.ColumnWidth = _columnWidths[entireColumn.Address.RangePart];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The new worksheet is used only to reach the application, so the clone captures whatever
        /// selection and active sheet are current when it is made.
        /// </summary>
        internal override ExcelUndo.UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            using (Application application = newWorksheet.Application)
            {
                return PasteUndoStep.Create(application);
            }
        }

        public static UndoStep Create(Application application)
        {
            try
            {
                return new PasteUndoStep(application);
            }
            catch (Exception ex)
            {
                // Any failure while capturing state, including a repeated key in either
                // dictionary, yields a FaultedUndoStep instead of an exception.
                Logger.Default.Error(ex, "Error during creation of Paste undo step.");
                return new FaultedUndoStep(ex);
            }
        }

        private PasteUndoStep(Application application)
        {
            LearnCurrentState(application);
        }

        private void LearnCurrentState(Application application)
        {
            using (Workbook workbook = application.GetActiveWorkbook(false))
            {
                // Through the defaults this saves the workbook name, the selection and any copy or
                // cut source, so the base class can restore them after the undo.
                PersistByName(workbook, persistCurrentSelection: true);

                if (application.TryGetSelection(out Selection selection))
                {
                    using (Worksheet worksheet = application.GetActiveWorksheet())
                    {
                        this._sheetName = worksheet.Name;
                    }   
                    using (selection)
                    {
                        if (selection.TryGetRange(out Range currentRange))
                        {
                            using (currentRange)
                            {
                                GetRangeValues(currentRange);
                                GetColumnWidths(currentRange);
                            }
                        }
                    }
                }
            }
        }

        private void GetRangeValues(Range range)
        {
            this._rangeAddress = ExcelHelper.GetRangeAddress(range);

            using (Areas areas = range.Areas)
            {
                foreach (Range childRange in areas)
                {
                    using (childRange)
                    {
                        string currentRangeAddress = ExcelHelper.GetRangeAddress(childRange);
                        // Add throws on a repeated address, and that exception escapes to Create.
                        _rangeAreas.Add(currentRangeAddress, childRange.ValueXml);
                    }
                }
            }
        }

        private void GetColumnWidths(Range range)
        {
            using (Range columns = range.Columns)
            {
                foreach (Range column in columns)
                {
                    using (column)
                    {
                        using (Range entireColumn = column.EntireColumn)
                        {
                            _columnWidths.Add(entireColumn.Address.RangePart, (double)entireColumn.ColumnWidth);
                        }
                    }
                }
            }
        }

        private string _rangeAddress = string.Empty;
        private string _sheetName = string.Empty;
        private Dictionary<string, double> _columnWidths = new Dictionary<string, double>();
        private Dictionary<string, string> _rangeAreas = new Dictionary<string, string>();
    }
}
