/*
 * Builds a new Excel workbook that lists quick keys which could not be migrated, one row per key
 * with its name, migration type and formatted key combination. AutomationTask passes the list
 * given to the constructor to ExportFailedQuickKeysToExcel. That method turns off screen updating
 * and alerts, adds a book, names the active sheet and sets column widths. It then writes the
 * shared header, sub-header and logo, followed by the column titles on row StartRow and the data
 * rows below them. Borders, a split pane and a filter on the title row follow, and the first cell
 * is selected. On any failure inside the try, the error is logged and shown as a toast, and the
 * new book is closed on dispose.
 */
using System;
using System.Collections.Generic;
using MITEZA.LegacyMelmefenMigration;
using MITEZA.QuickKeys;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;

namespace MITEZA.LegacyMelmefenMigrationApi
{
    /// <summary>
    /// ExportUnsupportedQuickKeys Automation Action
    /// </summary>
    /// <seealso cref="FENDALIO.OfficeAutomation.OfficeAutomationAction" />
    internal class ExportUnsupportedQuickKeysAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// Row that holds the column titles; data starts one row below, so with a value of four the
        /// first key lands on row 5. The split pane and the filter are both placed on this row.
        /// </summary>
        private const int StartRow = 4;
        /// <summary>
        /// Zero-based column positions. They index the Columns collection directly in
        /// SetColumnWidths, but get one added before each GetCell call, so name, type and key
        /// combination go to GetCell columns 1, 2 and 3.
        /// </summary>
        private const int SHORTCUT_COLUMN_NUMBER = 0;
        private const int TYPE_COLUMN_NUMBER = 1;
        private const int KEY_COMBINATION_COLUMN_NUMBER = 2;

        private Application _application;
        /// <summary>
        /// Rows to write, in list order. An empty list gives a sheet with titles and no data rows.
        /// A null list fails inside the try and ends in the logged, closed-book path.
        /// </summary>
        private List<LegacyKeyBindingUiModel> _unsupportedQuickKeys;

        public ExportUnsupportedQuickKeysAutomationAction(
            Application application,
            List<LegacyKeyBindingUiModel> unsupportedQuickKeys
            ) : base(
                    "LegacyUnsupportedQuickKeysExport",
                    "SETTINGS",
                    true,
                    true,
                    false,
                    true,
                    true,
                    OfficeAutomationActionType.SingleApplicationInstance)
        {
            _application = application;
            _unsupportedQuickKeys = unsupportedQuickKeys;
        }

        /// <summary>
        /// Task Method
        /// </summary>
        protected override void AutomationTask()
        {
            ExportFailedQuickKeysToExcel(_unsupportedQuickKeys);
        }

        /// <summary>
        /// Export a list of UnsupportedQuickKeys to new Excel file
        /// </summary>
        private void ExportFailedQuickKeysToExcel(List<LegacyKeyBindingUiModel> failedQuickKeys)
        {
            // Screen updating stays off for the whole build and is switched back on both in the
            // catch and after the book is disposed.
            _application.ScreenUpdating = false;

            // The current alert setting is saved here so the end of the method restores it, rather
            // than forcing it back on.
            var displayAlerts = _application.DisplayAlerts;
            _application.DisplayAlerts = false;

            using (var workBooks = _application.Workbooks)
            {

                // The catch sets CloseOnDispose, so a partly built book is closed when this using
                // block ends; on success the flag is left as it is.
                using (var workBook = workBooks.AddNewBook())
                {
                    try
                    {
                        using (var window = _application.ActiveWindow)
                        {
                            window.DisplayGridlines = false;
                        }

                        using (var workSheet = workBook.ActiveSheet)
                        {
                            workSheet.Name = ResourceStrings.MelmefenToMIMigration_FailedMigration_UnsupportedQuickKeys;

                            using (var cellRange = workSheet.Cells())
                            {
                                SetColumnWidths(workSheet);

                                ExportToExcelHelper.SetMITEZAHeader(cellRange);
                                ExportToExcelHelper.SetSubHeader(cellRange, ResourceStrings.MelmefenToMIMigration_FailedMigration_UnsupportedMigrationHeader);
                                ExportToExcelHelper.AddMITEZALogo(workSheet, cellRange, COLUMN_COUNT);

                                // Titles go on row StartRow, then one row per key, then borders
                                // sized from the key count.
                                SetHeaderDetails(cellRange);
                                SetQuickKeyDetails(failedQuickKeys, cellRange);
                                SetBottomBorder(cellRange, workSheet,failedQuickKeys.Count);

                                ExportToExcelHelper.AddSplitRowPane(cellRange, StartRow);
                                ExportToExcelHelper.AddFilterToRow(workSheet, StartRow, COLUMN_COUNT);
                                ExportToExcelHelper.SelectFirstCell(cellRange);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error(ex);
                        ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Error);
                        // Marks the failed book to be closed when the enclosing using disposes it.
                        workBook.CloseOnDispose = true;
                        _application.ScreenUpdating = true;
                    }
                }
            }

            _application.ScreenUpdating = true;
            // Restores the alert setting saved before the book was added.
            _application.DisplayAlerts = displayAlerts;
        }




        /// <summary>
        /// Widths use Excel's ColumnWidth character units: 34 for the name, 24 for the type and 34
        /// for the key combination.
        /// </summary>
        private void SetColumnWidths(Worksheet workSheet)
        {
            using (var excelColumns = workSheet.Columns)
            {
                using (var column = excelColumns[SHORTCUT_COLUMN_NUMBER])
                {
                    column.ColumnWidth = 34;
                }
                using (var column = excelColumns[TYPE_COLUMN_NUMBER])
                {
                    column.ColumnWidth = 24;
                }
                using (var column = excelColumns[KEY_COMBINATION_COLUMN_NUMBER])
                {
                    column.ColumnWidth = 34;
                }
            }
        }

        /// <summary>
        /// Writes the three localized column titles on row StartRow and gives each one the shared
        /// header format.
        /// </summary>
        private void SetHeaderDetails(Range cellRange)
        {
            using (var titleCell = cellRange.GetCell(StartRow, SHORTCUT_COLUMN_NUMBER + 1))
            {
                titleCell.SetValue(ResourceStrings.MelmefenToMIMigration_FailedMigration_NameColumn);
                ExportToExcelHelper.FormatHeader(titleCell);
            }

            using (var titleCell = cellRange.GetCell(StartRow, TYPE_COLUMN_NUMBER + 1))
            {
                titleCell.SetValue(ResourceStrings.MelmefenToMIMigration_FailedMigration_TypeColumn);
                ExportToExcelHelper.FormatHeader(titleCell);
            }

            using (var titleCell = cellRange.GetCell(StartRow, KEY_COMBINATION_COLUMN_NUMBER + 1))
            {
                titleCell.SetValue(ResourceStrings.MelmefenToMIMigration_FailedMigration_KeyCombinationColumn);
                ExportToExcelHelper.FormatHeader(titleCell);
            }
        }

        /// <summary>
        /// Writes the i-th key on row StartRow + 1 + i, so with three keys rows 5, 6 and 7 are
        /// filled. The type and key-combination text come from the model's own formatting methods.
        /// </summary>
        private void SetQuickKeyDetails(List<LegacyKeyBindingUiModel> failedQuickKeys, Range cellRange)
        {
            int row = StartRow + 1;

            for (int i = 0; i < failedQuickKeys.Count; i++)
            {
                using (var shortcutName = cellRange.GetCell(row, SHORTCUT_COLUMN_NUMBER + 1))
                {
                    shortcutName.SetValue(failedQuickKeys[i].Name);
                }

                using (var type = cellRange.GetCell(row, TYPE_COLUMN_NUMBER + 1))
                {
                    type.SetValue(failedQuickKeys[i].MigrationTypeString());
                }

                using (var keyCombination = cellRange.GetCell(row, KEY_COMBINATION_COLUMN_NUMBER + 1))
                {
                    keyCombination.SetValue(failedQuickKeys[i].FormattedKeyMask());
                }

                row++;
            }
        }

        /// <summary>
        /// Draws borders in two passes. The first covers columns A to C from the first data row
        /// down to row 5 + count, with wrap text on; with two keys that is A5:C7. The second uses
        /// an A-to-C range computed from count, with CreateBorder's second argument set to true.
        /// </summary>
        private void SetBottomBorder(Range cellRange, Worksheet workSheet, int count)
        {
            var topTable = workSheet.GetRange("A" + (StartRow + 1), "C" + (5 + count));

            try
            {
                ExportToExcelHelper.CreateBorder(topTable, false);
                topTable.WrapText = true;

            }
            finally
            {
                (topTable)?.Dispose();
            }

            using (var lastRowCell = workSheet.GetRange("A" + (4 + count), "C" + (2 + count)))
            {
                lastRowCell.WrapText = true;
                ExportToExcelHelper.CreateBorder(lastRowCell, true);
            }
        }

        /// <summary>
        /// Number of exported columns, passed to the logo and filter helpers alongside the three
        /// column constants.
        /// </summary>
        private static readonly int COLUMN_COUNT = 3;
    }
}
