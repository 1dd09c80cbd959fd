/*
 * Stores a ScenarioList as JSON in worksheet cells and reads it back. Because one cell takes at
 * most MAXCHARSINCELL characters here, SaveScenarioInformationToSheet clears the sheet and splits
 * longer JSON into chunks written through GetCell from the first cell.
 * LoadScenarioInformationIntoMemory rejoins the used range's values through the Excel object
 * model. The XML loader instead opens the saved file with the Open XML SDK, finds the sheet named
 * MITEZA_HiddenDbScenarioSheet and joins shared strings from A1, A2 and onward until a cell is
 * missing. IsWorkbookCopyable decides, with optional prompts, whether a workbook is a saved local
 * Excel file outside edit mode, offering Save As when it was never saved.
 */
using DocumentFormat.OpenXml.Packaging;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities;
using MITEZA.Localization;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Application = FENDALIO.ExcelWrappers.Application;
using Sheet = DocumentFormat.OpenXml.Spreadsheet.Sheet;
using XmlCell = DocumentFormat.OpenXml.Spreadsheet.Cell;

namespace MITEZA.Scenarios
{
    public static class DatasheetHelper
    {
        /// <summary>
        /// Chunk size for one cell; Excel's cell limit is 32,767 characters, and this stays
        /// slightly below it.
        /// </summary>
        private const int MAXCHARSINCELL = 32760;
        /// <summary>
        /// Concatenates Value2 of every used cell in the order the range enumerates them, so split
        /// chunks rejoin into one JSON string before parsing.
        /// </summary>
        public static ScenarioList LoadScenarioInformationIntoMemory(Worksheet worksheet)
        {
            string jsonString = "";
            using (Range range = worksheet.UsedRange)
            {
                foreach (Cell cell in range)
                {
                    using (cell)
                    {
                        jsonString += cell.Value2;
                    }
                }
            }
            return JsonUtilities.ParseJson<ScenarioList>(jsonString);
        }
        /// <summary>
        /// Reads the workbook file directly rather than through Excel, and returns null when no
        /// sheet has the expected name. The document is opened editable (true) although it is only
        /// read.
        /// </summary>
        public static ScenarioList LoadScenarioInformationIntoMemoryViaXml(string path)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, true))
            {
                //find the wanted sheet-node
                WorkbookPart workbookPart = document.WorkbookPart;
                IEnumerable<Sheet> sheets = workbookPart.Workbook.Descendants<Sheet>();
                Sheet scenarioListSheet = null;

                // Names are compared exactly and case-sensitively, and the first match wins.
                foreach (Sheet item in sheets)
                {
                    if (item.Name.Value.Equals("MITEZA_HiddenDbScenarioSheet"))
                    {
                        scenarioListSheet = item;
                        break;
                    }
                }

                //if sheet was found, we are assuming the problem is there.
                if (scenarioListSheet != null)
                {
                    // The Sheet element holds only a relationship id; the cells live in the
                    // WorksheetPart that id points to.
                    WorksheetPart worksheetPart = (WorksheetPart)workbookPart.GetPartById(scenarioListSheet.Id);

                    int currentSheetIndex = 1;

                    //A1 is allways there so we can read it ignoring exceptions
                    XmlCell fistCellInSheet = worksheetPart.Worksheet.Descendants<XmlCell>().Where(c => c.CellReference == "A1").FirstOrDefault();
                    SharedStringTablePart sharedStringTablePart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                    // For example, if A1 holds "3", the fourth shared string, at index 3, becomes
                    // the start of the JSON.
                    string scenarioJson = sharedStringTablePart.SharedStringTable.ElementAt(int.Parse(fistCellInSheet.InnerText)).InnerText;

                    // Reading continues at A2, then A3, and so on; the loop stops at the first
                    // address with no cell element, so a gap in column A ends the JSON there.
                    currentSheetIndex++;
                    string currentAddress = "A" + currentSheetIndex;

                    string nextChunk = null;
                    while (IsNextCellPopulatedViaXml(worksheetPart, sharedStringTablePart, currentAddress, out nextChunk))
                    {
                        if (nextChunk != null)
                        {
                            scenarioJson += nextChunk;
                            nextChunk = null;
                        }
                        currentSheetIndex++;
                        currentAddress = "A" + currentSheetIndex;
                    }

                    return JsonUtilities.ParseJson<ScenarioList>(scenarioJson);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Finds the cell whose reference equals address by scanning every cell of the sheet, so
        /// each call costs time linear in the sheet's cell count. Returns true with that cell's
        /// shared string text when the cell exists; a missing cell gives false and a null out
        /// value.
        /// </summary>
        private static bool IsNextCellPopulatedViaXml(WorksheetPart wsPart, SharedStringTablePart stringTable, string address, out string nextCellString)
        {
            nextCellString = null;
            bool isPopulated = false;
            XmlCell nextCell = wsPart.Worksheet.Descendants<XmlCell>().Where(c => c.CellReference == address).FirstOrDefault();
            if (nextCell != null)
            {
                string nextCellText = stringTable.SharedStringTable.ElementAt(int.Parse(nextCell.InnerText)).InnerText;
                if (nextCellText != null)
                {
                    nextCellString = nextCellText;
                    isPopulated = true;
                }
            }
            return isPopulated;
        }

        public static void SaveScenarioInformationToSheet(Worksheet worksheet, ScenarioList scenarioList)
        {
            int sizeMultiplier = 1;
            string jsonString = JsonUtilities.ToJson(scenarioList, true);
            int jsonLength = jsonString.Length;
            // Worked example: 70,000 characters give sizeMultiplier = ceil(70000 / 32760) = 3.
            if (jsonLength > MAXCHARSINCELL)
            {
                sizeMultiplier = (int)Math.Ceiling((double)jsonLength / MAXCHARSINCELL);
            }

            // Clearing first removes chunks left from an earlier, longer save, which the loaders
            // would otherwise append to the new JSON.
            ClearWorksheet(worksheet);
            using (Range firstCell = worksheet.GetFirstCell())
            {
                // JSON that fits in one cell goes straight into the first cell.
                if (sizeMultiplier <= 1)
                {
                    firstCell.Value2 = jsonString;
                }
                else
                {
                    for (int i = 0; i < sizeMultiplier; i++)
                    {
                        using (Range range = firstCell.GetCell(i + 1, 1))
                        {
                            int end = (i + 1) * MAXCHARSINCELL;
                            int start = i * MAXCHARSINCELL;
                            // The last chunk takes whatever remains: for 70,000 characters, i = 2
                            // gives start 65,520 and end 98,280, so 4,480 characters. When the
                            // length is an exact multiple, end equals the length on the last pass
                            // and the else branch still takes a full chunk.
                            if (end < jsonString.Length)
                            {
                                range.Value2 = jsonString.Substring(start, MAXCHARSINCELL);
                            }
                            else
                            {
                                range.Value2 = jsonString.Substring(start, jsonString.Length - start);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears each cell of the used range individually, disposing each cell wrapper as it goes.
        /// </summary>
        public static void ClearWorksheet(Worksheet worksheet)
        {
            using (Range range = worksheet.UsedRange)
            {
                foreach (Cell cell in range)
                {
                    using (cell)
                    {
                        cell.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without prompting when there is no active workbook; otherwise defers to
        /// the Workbook overload and disposes the wrapper afterwards.
        /// </summary>
        public static bool IsWorkbookCopyable(Application app, bool showPrompt = true)
        {
            if (app.TryGetActiveWorkbook(out Workbook wb, false))
            {
                using (wb)
                {
                    return IsWorkbookCopyable(wb, showPrompt);
                }
            }
            return false;
        }

        /// <summary>
        /// Checks, in order, a missing wrapper, a never-saved workbook, a non-file URI, a non-Excel
        /// file and Excel edit mode. The unsaved case returns true only after a successful Save As,
        /// or at once when showPrompt is false.
        /// </summary>
        public static bool IsWorkbookCopyable(Workbook wb, bool showPrompt = true)
        {
            if (wb == null || wb.IsUnderlyingWrapperNull())
            {
                return false;
            }

            // An empty Path means the workbook was never saved. Without showPrompt this branch
            // returns true directly and skips every later check.
            if (string.IsNullOrEmpty(wb.Path))
            {
                if (showPrompt)
                {
                    // Answering No cancels the whole action by throwing rather than by returning
                    // false.
                    if (OfficeMessageBox.Instance.Show(ResourceStrings.Excel_WorkbookNotSaved, MessageBoxButtons.YesNo, false) == DialogResult.No)
                    {
                        throw new AutomationActionCanceledException();
                    }
                    // Prompt for a filename to save the file
                    int fileFormat = 1;          // from sheet preset
                    string defaultExtension = ".xlsx";  // from sheet preset
                    string fileFilter = "Excel Workbook (*.xlsx), *.xlsx," + "Excel 97-2003 Workbook (*.xls), *.xls";    // from sheet preset
                    // Suggest default location and name
                    using (Application app = wb.Application)
                    {
                        // Suggests the user's Documents folder (SpecialFolder.Personal) with the
                        // workbook's current name plus .xlsx.
                        var suggestedFilename = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), wb.Name + defaultExtension);
                        // If no filename comes back from the dialog, the check fails without
                        // saving.
                        if (app.TrySaveAsFilename(suggestedFilename, fileFilter, fileFormat, out string saveFilename))
                        {
                            try
                            {
                                wb.SaveAs(saveFilename);
                                // -- Open the file again --
                                // Note: this is not strictly needed for the macro.
                                // However, it's convenient to leave the file open and to
                                // save subsequent changes. Otherwise, there can be confusion
                                // about which file is being updated (a closed file, or
                                // an open file that was saved)
                                if (wb.Saved && !saveFilename.Equals(wb.FullName) && string.IsNullOrEmpty(wb.Path))
                                {
                                    using (Workbooks workbooks = app.Workbooks)
                                    {
                                        using (Workbook reloadedWorkbook = workbooks.Open(saveFilename))
                                        {
                                            reloadedWorkbook.Activate();
                                            wb.Close();
                                            wb.Dispose();
                                        }
                                    }
                                }
                            }
                            catch (CannotSaveAsException c)
                            {
                                // Only messages containing "cannot access" raise a toast, but
                                // every CannotSaveAsException makes the check return false.
                                if (c.Message.ToLower().Contains("cannot access"))
                                {
                                    ToastNotificationManager.Instance.Show("Excel_Copy_AccesToFileDenied", ToastNotificationType.Error);
                                }
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else if (!(new Uri(wb.FullName).IsFile))
            {
                if (showPrompt)
                {
                    OfficeMessageBox.Instance.Show("You cannot create links to web based files.  Please save this file locally or to a network share and try again.");
                }
                return false;
            }
            else if (!(Workbook.IsExcelWorkbookFile(wb.FullName)))
            {
                return false;
            }

            using (Application app = wb.Application)
            {
                // While a cell is being edited, the workbook is refused.
                if (app.IsExcelEditMode)
                {
                    if (showPrompt)
                    {
                        OfficeMessageBox.Instance.Show("Please leave edit mode before trying to copy a link.");
                    }
                    return false;
                }
            }

            return true;
        }
    }
}
