/*
 * Turns a JSON list of quick-key records into a new, formatted Excel workbook that lists each key
 * for one Office application. ExportQuickKeysToExcelMethod deserializes the JSON under a
 * per-instance lock and passes the list to ExporttoExcel. ExporttoExcel picks the sheet name and
 * type label from appType, drives Excel through the foreground COM automator, and writes a title,
 * a logo, a header row at row 4 and one row per record from row 5 down. Borders, fonts, the logo,
 * frozen panes and filters come from ExportToExcelHelper. Failures inside ExporttoExcel are logged
 * and shown as an error toast instead of being thrown to the caller.
 */
using Newtonsoft.Json;
using MITEZA.Automators;
using MITEZA.Localization;
using MITEZA.QuickKeys;
using System;
using System.Collections.Generic;
using FENDALIO.Notification.ToastNotification;
using static FENDALIO.Logging.Logger;
using ExcelWrapper = FENDALIO.ExcelWrappers;

namespace FENDALIO.QuickKeys.ManageConfiguration
{
    public class ExportQuickKeysToExcel
    {
        /// <summary>
        /// Holds the sheet name chosen by the last ExporttoExcel call. Because it is an instance
        /// field, an appType that matches no case reuses the previous call's value, or null on the
        /// first call.
        /// </summary>
        private string ExcelQuickKeyApplication;
        /// <summary>
        /// Serializes exports on one instance so that two calls can't overwrite _quickeKeyDetails
        /// and ExcelQuickKeyApplication mid-run. Each instance has its own lock and the constructor
        /// is public, so separate instances don't block each other. Direct calls to ExporttoExcel
        /// don't take this lock.
        /// </summary>
        private readonly object _exportLock = new object();
        /// <summary>
        /// Records whose Type contains this substring (ordinal, case-sensitive string.Contains) get
        /// the application-specific label in column 4; all other records get the ObleVia label.
        /// </summary>
        private const string NativeText = "Native";
        /// <summary>
        /// Last deserialized list, kept on the instance. ExporttoExcel works on its own parameter
        /// of the same name, which shadows this field.
        /// </summary>
        private List<QuickKeyDetails> _quickeKeyDetails;
        private static ExportQuickKeysToExcel _instance;
        /// <summary>
        /// Lazily creates the shared instance with double-checked locking on _syncLock. The second
        /// null check stops two threads that both passed the first check from each building an
        /// instance.
        /// </summary>
        public static ExportQuickKeysToExcel Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new ExportQuickKeysToExcel();
                        }
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// quickKeys must be a JSON array of QuickKeyDetails objects. Deserialization runs outside
        /// ExporttoExcel's try blocks, so malformed JSON throws to the caller instead of being
        /// logged. A JSON literal null yields a null list, which fails at the first Count inside
        /// the inner try and is caught there.
        /// </summary>
        public void ExportQuickKeysToExcelMethod(string quickKeys, string appType)
        {
            lock (_exportLock)
            {
                _quickeKeyDetails = JsonConvert.DeserializeObject<List<QuickKeyDetails>>(quickKeys);
                ExporttoExcel(_quickeKeyDetails, appType);
            }
        }
        /// <summary>
        /// Static initializers run before Instance is first read, so this lock exists even though
        /// it is declared after the property.
        /// </summary>
        private static readonly object _syncLock = new object();


        public ExportQuickKeysToExcel() { }
        /// <summary>
        /// Builds the workbook from the given list. appType is matched case-insensitively through
        /// ToUpper against EXCEL, POWERPOINT and WORD; a null appType throws at ToUpper and reaches
        /// the outer catch. Errors after Excel is obtained go to the inner handler, while earlier
        /// ones, such as a failed CreateContext, go to the outer one.
        /// </summary>
        public void ExporttoExcel(List<QuickKeyDetails> _quickeKeyDetails, string appType)
        {
            // Stays empty when appType matches no case, so Native rows then get an empty type
            // cell.
            string exportType = string.Empty;
            try
            {
                switch (appType.ToUpper())
                {
                    case "EXCEL":
                        ExcelQuickKeyApplication = ResourceStrings.View_QuickKeys_In_Excel_AppType_ExcelQuickKeyApplication_caption;
                        exportType = ResourceStrings.View_QuickKeys_In_Excel_AppType_Excel_caption;
                        break;

                    case "POWERPOINT":
                        ExcelQuickKeyApplication = ResourceStrings.View_QuickKeys_In_Excel_AppType_Ppt_QuickKeyApplication_caption;
                        exportType = ResourceStrings.View_QuickKeys_In_Excel_AppType_Ppt_caption;
                        break;

                    case "WORD":
                        ExcelQuickKeyApplication = ResourceStrings.View_QuickKeys_In_Excel_AppType_Word_QuickKeyApplication_caption;
                        exportType = ResourceStrings.View_QuickKeys_In_Excel_AppType_Word_caption;
                        break;
                }
                // GetFromContext is called inside this using block, after CreateContext. The cast
                // assumes the context holds the Excel COM automator and throws
                // InvalidCastException otherwise.
                using (ForegroundExcelComAutomator.CreateContext(false))
                {
                    var excelApp = (ComApiOfficeAutomator<ExcelWrapper.Application, ExcelWrapper.Workbook>)ForegroundExcelComAutomator.GetFromContext();
                    var particularExcelApplication = excelApp.GetOrOpenApplication(null);
                    try
                    {
                        // Screen updating and alerts are off while the sheet is built. Screen
                        // updating is switched back on only at the end of a successful build; the
                        // catch below does not restore it.
                        particularExcelApplication.ScreenUpdating = false;
                        particularExcelApplication.DisplayAlerts = false;
                        using (var particularWorkbooks = particularExcelApplication.Workbooks)
                        {
                            using (var particularWorkbook = particularWorkbooks.AddNewBook())
                            {
                                using (var particularWindow = particularExcelApplication.ActiveWindow)
                                {
                                    particularWindow.DisplayGridlines = false;
                                }
                                using (var particularWorksheet = particularWorkbook.ActiveSheet)
                                {
                                    // The new book's active sheet takes the application-specific
                                    // caption chosen by the switch.
                                    particularWorksheet.Name = ExcelQuickKeyApplication;
                                    using (var particularcell = particularWorksheet.Cells())
                                    {
                                        // Sets column widths in character units to fit the
                                        // content: the description column is widest at 88 and the
                                        // short type column narrowest at 9.
                                        using (var colorHeader = particularWorksheet.Columns)
                                        {
                                            using (var range = colorHeader[0])
                                            {
                                                range.ColumnWidth = 34;
                                            }
                                            using (var range = colorHeader[1])
                                            {
                                                range.ColumnWidth = 23;
                                            }
                                            using (var range = colorHeader[2])
                                            {
                                                range.ColumnWidth = 16;
                                            }
                                            using (var range = colorHeader[3])
                                            {
                                                range.ColumnWidth = 9;
                                            }
                                            using (var range = colorHeader[4])
                                            {
                                                range.ColumnWidth = 88;
                                            }
                                            ExportToExcelHelper.SetMITEZAHeader(particularcell);
                                            ExportToExcelHelper.SetSubHeader(particularcell, ExcelQuickKeyApplication);
                                            // Places the logo in row 1 at column 5, the last used
                                            // column, so that it ends at column E's right edge.
                                            ExportToExcelHelper.AddMITEZALogo(particularWorksheet, particularcell, 5);
                                            // Row 4 holds the column headers; rows 1 and 2 hold
                                            // the title and subheader, and row 3 stays empty.
                                            using (var header = particularcell.GetCell(4, 1))
                                            {
                                                header.SetValue(ResourceStrings.View_QuickKeys_In_Excel_ToolName);
                                                ExportToExcelHelper.FormatHeader(header);
                                            }
                                            using (var header = particularcell.GetCell(4, 2))
                                            {
                                                header.SetValue(ResourceStrings.View_QuickKeys_In_Excel_Quickkey);
                                                ExportToExcelHelper.FormatHeader(header);
                                            }
                                            using (var header = particularcell.GetCell(4, 3))
                                            {
                                                header.SetValue(ResourceStrings.View_QuickKeys_In_Excel_Category);
                                                ExportToExcelHelper.FormatHeader(header);
                                            }
                                            using (var header = particularcell.GetCell(4, 4))
                                            {
                                                header.SetValue(ResourceStrings.View_QuickKeys_In_Excel_Type);
                                                ExportToExcelHelper.FormatHeader(header);
                                            }
                                            using (var header = particularcell.GetCell(4, 5))
                                            {
                                                header.SetValue(ResourceStrings.View_QuickKeys_In_Excel_Description);
                                                ExportToExcelHelper.FormatHeader(header);
                                            }
                                            // Styles the body. With 3 records the data fills rows
                                            // 5–7; this range is A5:E8 (Count + 5) and gets
                                            // 9-point text with light-gray lines between rows. The
                                            // next range, A7:E7 (Count + 4), is the last data row
                                            // and is then restyled with top and bottom edges.
                                            using (var border = particularWorksheet.GetRange("A5", "E" + (Convert.ToInt32(_quickeKeyDetails.Count) + 5).ToString()))
                                            {
                                                ExportToExcelHelper.CreateBorder(border, false);
                                                border.WrapText = true;
                                            }
                                            using (var border = particularWorksheet.GetRange("A" + (Convert.ToInt32(_quickeKeyDetails.Count) + 4).ToString(), "E" + (Convert.ToInt32(_quickeKeyDetails.Count) + 4).ToString()))
                                            {
                                                border.WrapText = true;
                                                ExportToExcelHelper.CreateBorder(border, true);
                                            }
                                            // Data starts right under header row 4 and moves down
                                            // one row per record, so list index i always lands on
                                            // row i + 5.
                                            int _currentRow = 5;
                                            for (int i = 0; i < _quickeKeyDetails.Count; i++)
                                            {
                                                using (var column = particularcell.GetCell(_currentRow, 1))
                                                {
                                                    column.SetValue(_quickeKeyDetails[i].Caption);
                                                }
                                                using (var column = particularcell.GetCell(_currentRow, 2))
                                                {
                                                    column.SetValue(_quickeKeyDetails[i].KeyCombination);
                                                }
                                                using (var column = particularcell.GetCell(_currentRow, 3))
                                                {
                                                    column.SetValue(_quickeKeyDetails[i].Category);
                                                }
                                                using (var column = particularcell.GetCell(_currentRow, 4))
                                                {
                                                    // A null Type throws here. The inner catch then ends
                                                    // the export, leaving only the rows written so far.
                                                    if (_quickeKeyDetails[i].Type.Contains(NativeText))
                                                        column.SetValue(exportType);
                                                    else
                                                        column.SetValue(ResourceStrings.View_QuickKeys_In_Excel_ObleVia);
                                                }
                                                using (var column = particularcell.GetCell(_currentRow, 5))
                                                {
                                                    column.SetValue(_quickeKeyDetails[i].Description);
                                                }
                                                _currentRow++;
                                            }
                                            // Freezes panes below row 4, adds filter dropdowns to
                                            // header row 4 across the five columns, and selects A1
                                            // so the sheet opens at the top.
                                            ExportToExcelHelper.AddSplitRowPane(particularcell, 4);
                                            ExportToExcelHelper.AddFilterToRow(particularWorksheet, 4, 5);
                                            ExportToExcelHelper.SelectFirstCell(particularcell);
                                            particularExcelApplication.ScreenUpdating = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Default.Error(ex);
                        ToastNotificationManager.Instance.Show(ex.Message, Interfaces.ToastNotificationType.Error);
                        // Set only on failure; the success path never touches this flag.
                        particularExcelApplication.CloseOnDispose = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer handler for failures before or around the Excel session, such as a null
                // appType or a context that can't be created or cast.
                Default.Error(ex);
                ToastNotificationManager.Instance.Show(ex.Message, Interfaces.ToastNotificationType.Error);
            }
        }
    }
}
