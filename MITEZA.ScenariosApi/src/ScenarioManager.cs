using System;
using System.Linq;
using System.Collections.Generic;
using MITEZA.Scenarios;
using FENDALIO.ExcelWrappers;
using System.Runtime.InteropServices;
using FENDALIO.Utilities;
using FENDALIO.OfficeWrappers;
using FENDALIO.Automation;
using MITEZA.ExcelAutomation;
using System.Diagnostics;
using FENDALIO.Notification.ToastNotification;

namespace MITEZA.ScenariosApi
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ScenarioManager : IDisposable
    {
        bool disposeTempFiles = false;
        private Application _application;
        private Workbook workbook;
        private Worksheets worksheets;
        private Worksheet dbSheet;  // for scenario data
        bool scenarioManagerIsOpen = false;
        bool disableRangeSelectionChange = false;
        bool fromRangeSelectionChange = false;
        bool _unhookEvents = false;

        // data items
        public ScenarioList scenarioList;
        const string dbSheetName = "MITEZA_HiddenDbScenarioSheet";


        /************************************************************************************************************/
        /*                                     INITIALIZING                                                         */
        /************************************************************************************************************/
        public ScenarioManager(Application application, Workbook activeWorkbook)
        {
            _application = application;
            workbook = activeWorkbook;
            worksheets = workbook.Worksheets;
            _application.WorkbookAfterSaveEvent += OnWorkbookAfterSave;
            disposeTempFiles = false;
            _unhookEvents = true;
        }
        public ScenarioManager(Application application, Workbook activeWorkbook,bool DisposeTempFiles)
        {
            _application = application;
            workbook = activeWorkbook;
            worksheets = workbook.Worksheets;
            disposeTempFiles = DisposeTempFiles;
        }
        public string WorkbookPath()
        {
            return workbook.FullName;
        }
        public bool DisableRangeSelectionChange()
        {
            return disableRangeSelectionChange;
        }
        public void SetDisposeTempFile(bool disposeTempFile)
        {
            disposeTempFiles = disposeTempFile;
        }
        public void SetDisableRangeSelectionChange(bool disable)
        {
            disableRangeSelectionChange = disable;
        }
        public void SetFromRangeSelectionChange(bool fromSelectionChange)
        {
            fromRangeSelectionChange = fromSelectionChange;
        }
        public void SetScenarioManagerIsOpen(bool isOpen)
        {
            scenarioManagerIsOpen = isOpen;
        }

        /************************************************************************************************************/
        /*                     EVENT HANDLING -  after save  for UI and                                             */
        /*             SELECT RANGE IN WORKBOOK FOR SPREADSHEET TO JAVASCRIPT                                       */
        /************************************************************************************************************/
        private void OnWorkbookAfterSave(Workbook workbook, bool success)
        {
            // Saving happens only when the save succeeded, the cache holds unsaved edits and the
            // saved workbook is the one this manager wraps. The handler is hooked for every
            // workbook in the application, so without the path check saving another workbook would
            // write this workbook's scenarios.
            if (success && scenarioList != null && scenarioList.isModified && workbook.FullName == WorkbookPath())
            {
                // The flag is cleared before workbook.Save() below. That second save raises this
                // event again, and the cleared flag makes the nested call skip the whole block
                // instead of looping.
                scenarioList.isModified = false;
                // The scenarios must be written into the hidden sheet before the re-save, or the
                // file on disk would keep the old scenario data.
                SaveScenarioInformationToSheet();
                // Once the data is in the sheet the temp cache file is no longer needed. It is
                // deleted by path whatever disposeTempFiles is set to.
                CacheFileManager.DeleteTempFile(WorkbookPath());
                // With the manager UI closed nothing else holds this instance, so it leaves the
                // pool and releases its COM wrappers. The later workbook.Save() still uses the
                // event's own workbook argument, which Dispose does not touch.
                if (!scenarioManagerIsOpen)
                {
                    ScenarioManagerPool.Instance.RemoveFromPool(WorkbookPath());
                    Dispose();
                }
                // need to disable display alerts due to a known issue
                bool currentDisplayAlertsValue = _application.DisplayAlerts;
                // Alerts are turned off around the re-save so it runs without prompting, then the
                // caller's setting is restored.
                _application.DisplayAlerts = false;
                workbook.Save();
                _application.DisplayAlerts = currentDisplayAlertsValue;
            }
        }

        // javascript calls this when the human clicks elsewhere in the spreadsheet
        // without this, the personalList would need to notice the address change and update itself
        // I think with this, if it changed behind the scenes we need to give a warning or an error 
        //  (though I havent seen it be bad)
        public bool CheckForWorksheetScenarioReadiness()
        {
            // This always returns false. The checks described above are not done here.
            return false;
        }
        // I call this when human changes the address in the text box in JavaScript or someone presses Apply.
        // This is not used any more, I do the logic it calls right in javascript
        //  but I thought it would be more easily accessible in COM this way
        public void SelectRangeInWorkbook(string stringAddress)
        {
            string cellAddress = CellAddressValidationHelper.GetAddress(stringAddress);
            string sheetName = CellAddressValidationHelper.GetSheetName(stringAddress);
            // A bare address with no sheet part selects nothing.
            if (sheetName != null)
            {
                if (_application.TryGetActiveCell(out Cell mostRecentSelectedCell))
                {
                    using (mostRecentSelectedCell)
                    {
                        Address address = mostRecentSelectedCell.Address;
                        // A range is selected only when the target differs from the active cell,
                        // so a redundant selection change is not raised.
                        if (address.SheetPart != sheetName || address.RangePart != cellAddress)
                        {
                            if (address.SheetPart != sheetName)
                            {
                                using (Worksheets sheets = _application.Worksheets)
                                {
                                    if (sheets.TryGetSheetByName(sheetName, out Worksheet worksheet))
                                    {
                                        using (worksheet)
                                        {
                                            // Selecting and activating the target sheet first lets
                                            // the range be selected; a range on an inactive sheet
                                            // generally cannot be selected.
                                            worksheet.Select(true);
                                            worksheet.Activate();
                                        }
                                    }
                                }
                            }

                            if (Address.TryParse(_application, cellAddress, out Address parsedAddress, false)
                                && worksheets.TryGetSheetByName(sheetName, out Worksheet targetWorksheet))
                            {
                                using (targetWorksheet)
                                using (Range range = targetWorksheet.GetRange(cellAddress))
                                {
                                    try
                                    {
                                        // A selection failure from Excel, such as when the sheet
                                        // cannot be selected, is ignored so the caller is not
                                        // interrupted.
                                        range.Select();
                                    }
                                    catch (System.Runtime.InteropServices.COMException)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //this is also not being used any more, I'm using it javascript
        //also, it is returning a javascript version of a "ScenarioAddressValidaterData"
        public ScenarioAddressValidaterData ValidateAddress(string stringAddress)
        {
            //go to excel and see if address is valid
            // if valid, get value from cell and name of cell and say it's valid. 
            // if not valid, the name of the address is itself and the value is ""
            //  and IsValid=false

            // initializing my return struct
            bool IsValid = true;
            string address = stringAddress;
            string cellName = "";
            string CurrentCellValue = "";

            // Validate the worksheet name
            if (stringAddress.Contains("[") && stringAddress.Contains("]"))
            {
                IsValid = CellAddressValidationHelper.SheetNameIsValid(_application, stringAddress);
            }
            if (IsValid)
            {
                string cellAddress = stringAddress;
                if (stringAddress.Contains("[") && stringAddress.Contains("]"))
                {
                    cellAddress = CellAddressValidationHelper.GetAddress(stringAddress);
                }
                IsValid = CellAddressValidationHelper.CellAddressIsValid(_application, cellAddress);
                if (IsValid)
                {
                    try
                    {
                        using (Range range = _application.GetRange(cellAddress))
                        using (Range rangeCell = range.GetCell(1, 1))
                        {
                            // Only the top-left cell is used. For "A1:B3" the reported address,
                            // value and name come from A1, with the sheet part added back on.
                            address = rangeCell.Address.RangePart;
                            address = CellAddressValidationHelper.AddSheetInfo(_application, address);
                            CurrentCellValue = CellAddressValidationHelper.GetCellValue(rangeCell);
                            cellName = CellAddressValidationHelper.GetCellName(range);

                        }
                    }
                    catch (Exception ex)
                    {
                        // its already invalid, if its also an incorrect address 
                        // -- we want it to return the same thing
                    }
                    // When the call comes from a selection change in the workbook, selecting the
                    // range again would raise another change. That round is skipped, and the flag
                    // is reset for the next call.
                    if (!fromRangeSelectionChange)
                    {
                        // Range-selection handling is suppressed while this method selects the
                        // range itself, so it does not answer its own selection.
                        disableRangeSelectionChange = true;
                        SelectRangeInWorkbook(address);
                        disableRangeSelectionChange = false;
                    }
                    else
                    {
                        fromRangeSelectionChange = false;
                    }

                }

            }
            // When the address is invalid, the input string comes back unchanged with an empty
            // name and value.
            return new ScenarioAddressValidaterData() { Address = address, IsValid = IsValid, CellName = cellName, CurrentCellValue = CurrentCellValue };

        }

        //called by javascript

        // FormatCellNumber
        public string FormatStringToCellFormat(string stringAddress, string stringToFormat)
        {
            bool IsValid = true;
            string formattedString = "";

            // Validate the worksheet name
            if (stringAddress.Contains("[") && stringAddress.Contains("]"))
            {
                IsValid = CellAddressValidationHelper.SheetNameIsValid(_application, stringAddress);
            }
            if (IsValid)
            {
                string cellAddress = stringAddress;
                if (stringAddress.Contains("[") && stringAddress.Contains("]"))
                {
                    cellAddress = CellAddressValidationHelper.GetAddress(stringAddress);
                }
                IsValid = CellAddressValidationHelper.CellAddressIsValid(_application, cellAddress);
                if (IsValid)
                {
                    try
                    {
                        using (Range range = _application.GetRange(cellAddress))
                        {
                            formattedString = CellAddressValidationHelper.FormatStringToRangesNumberFormat(range, stringToFormat);
                        }
                    }
                    catch (Exception ex)
                    {
                        // its already invalid, if its also an incorrect address 
                        // -- we want it to return the same thing
                    }
                }

            }
            // An empty string is returned for an invalid sheet or address, or when formatting
            // throws.
            return formattedString;

        }
        public void SelectNamedRangeInWorkbook(string namedRange)
        {
            if (!string.IsNullOrEmpty(namedRange))
            {
                using (Range range = _application.GetRange(namedRange))
                {
                    range?.Select();
                }
            }
        }

        //called by javascript on ScenarioManager::performAction and also from the TaskPaneIcon.  
        //ApplyRow also calls this in the present directly version of this
        public bool ApplyScenario(string Id)
        {
            // Stale inputs are repaired or removed first, so a scenario whose sheets are all gone
            // is deleted and not applied.
            bool wasModified = ValidateScenarioInputData(workbook);
            // An unknown id applies nothing, but any repair still gets reported and returned.
            if (DoesScenarioExist(Id))
            {
                ExcelAutomationContext context = new ExcelAutomationContext(_application);
                ScenarioData data = scenarioList.ScenarioDataList[Id];
                AutomationAction action = new ApplyScenarioAutomationAction(context, data);
                action.Execute();
            }
            // The return value reports the repair, not whether a scenario was applied.
            if (wasModified)
            {
                ToastNotificationManager.Instance.Show("Your worksheet has been renamed or deleted. Scenario Manager has been refreshed.", FENDALIO.Interfaces.ToastNotificationType.Warning);
            }
            return wasModified;
        }

        //called by javascript 
        public ScenarioList GetAllScenarios()
        {
            return scenarioList;
        }
        public bool HasScenarios()
        {
            return scenarioList.ScenarioDataList.Count > 0;
        }
        public bool CanAddScenario()
        {
            // is cached count index At or past the hard limit 
            return scenarioList.ScenarioDataList.Count < 50;
        }

        //called by javascript 
        public ScenarioData GetScenario(string id)
        {
            // An unknown id returns null rather than throwing.
            if (scenarioList.ScenarioDataList.TryGetValue(id, out ScenarioData tempScenario))
            {
                return tempScenario;
            }
            return null;
        }

        //called by javascript 
        public string AddNewScenarioToCache(ScenarioData scenarioData)
        {
            // A new id is always assigned here, replacing any id the caller set, so ids stay
            // unique keys in the dictionary.
            string newGuid = Guid.NewGuid().ToString();
            scenarioData.Id = newGuid;
            foreach (ScenarioInputData scenarioInputData in scenarioData.ScenarioInputs.Values)
            {
                string sheetName = CellAddressValidationHelper.GetSheetName(scenarioInputData.Address);
                // Each input records its sheet GUID and name. Validation later matches on the
                // GUID, so renamed sheets can be followed. An input whose sheet is not found keeps
                // whatever ID it came with; if that is null, the next validation removes it.
                if (worksheets.TryGetSheetByName(sheetName, out Worksheet worksheet))
                {
                    using (worksheet)
                    {
                        scenarioInputData.WorksheetID = worksheet.MITEZAWorksheetGuid;
                        scenarioInputData.WorksheetName = sheetName;
                    }
                }
            }

            scenarioList.ScenarioDataList.Add(scenarioData.Id, scenarioData);
            scenarioList.isModified = true;
            // Every change is written to the temp file right away. The hidden sheet is updated
            // only after a successful save.
            CacheFileManager.UpdateTempFile(scenarioList, WorkbookPath());
            ToastNotificationManager.Instance.Show("Scenario saved successfully.", FENDALIO.Interfaces.ToastNotificationType.Confirmation);
            return newGuid;
        }

        //called by javascript 
        public ScenarioData UpdateScenarioInCache(ScenarioData updatedSd)
        {
            if (scenarioList.ScenarioDataList.TryGetValue(updatedSd.Id, out ScenarioData tempSD))
            {
                scenarioList.isModified = true;
                ToastNotificationManager.Instance.Show("Scenario updated successfully.", FENDALIO.Interfaces.ToastNotificationType.Confirmation);

                foreach (ScenarioInputData updateScenarioInputData in updatedSd.ScenarioInputs.Values)
                {
                    string sheetName = CellAddressValidationHelper.GetSheetName(updateScenarioInputData.Address);
                    if (worksheets.TryGetSheetByName(sheetName, out Worksheet worksheet))
                    {
                        using (worksheet)
                        {
                            updateScenarioInputData.WorksheetID = worksheet.MITEZAWorksheetGuid;
                            updateScenarioInputData.WorksheetName = sheetName;
                        }
                    }

                }
                // The stored entry is replaced as a whole by the caller's object, not merged.
                // Inputs left out of updatedSd are dropped.
                tempSD = updatedSd;
                scenarioList.ScenarioDataList[tempSD.Id] = updatedSd;

                CacheFileManager.UpdateTempFile(scenarioList, WorkbookPath());
                return tempSD;
            }

            ToastNotificationManager.Instance.Show("Scenario not updated.", FENDALIO.Interfaces.ToastNotificationType.Error);
            return null;
        }
        public void RemoveScenarioInCache(string id)
        {
            ToastNotificationManager.Instance.Show("Scenario deleted.", FENDALIO.Interfaces.ToastNotificationType.Confirmation);

            // Removing an unknown id does nothing, but the list is still marked modified, the
            // cache is rewritten and the "deleted" toast is still shown.
            scenarioList.ScenarioDataList.Remove(id);
            scenarioList.isModified = true;

            CacheFileManager.UpdateTempFile(scenarioList, WorkbookPath());
        }

        // called by javascript
        public void InitializeDbSheetAndLoadScenarios()
        {
            // Loading happens only once per manager. Later calls reuse the in-memory list and only
            // revalidate it.
            if (scenarioList == null)
            {
                if (worksheets.TryGetSheetByName(dbSheetName, out dbSheet))
                {
                    LoadScenarioInformationIntoMemoryAndCreateCacheFile();
                }
                else
                {
                    scenarioList = new ScenarioList();
                    scenarioList.ScenarioDataList = new Dictionary<string, ScenarioData>();
                    // No hidden sheet exists yet. It is created only at the first save, in
                    // SaveScenarioInformationToSheet.
                    CacheFileManager.CreateTempFile(scenarioList, WorkbookPath());
                }

            }
            if (scenarioList.ScenarioDataList.Count > 0)
            {
                ValidateScenarioInputData(workbook);
            }
        }

        // called by javascript for linking
        public void InitializeScenarioManagerForLinking(Workbook workbookToCheck)
        {
            if (scenarioList == null)
            {
                // An existing cache file wins over the hidden sheet because it may hold unsaved
                // edits from another manager on this workbook. Temp-file deletion is turned off so
                // this manager does not remove that file.
                if (CacheFileManager.DoesFileExist(WorkbookPath()))
                {
                    scenarioList = JsonUtilities.ParseJson<ScenarioList>(CacheFileManager.ReadTempFile(WorkbookPath()));
                    disposeTempFiles = false;
                }
                else if (worksheets.TryGetSheetByName(dbSheetName, out dbSheet))
                {
                    LoadScenarioInformationIntoMemoryForLinking();
                }
                else
                {
                    // Reaching this point means the workbook that we're linking to doesn't have MITEZA scenarios yet
                    // After the initial link operation, the other workbook will have the MITEZA_HiddenDbScenarioSheet
                    // However, since we cant make any changes yet, we need to keep an empty scenario list in memory so that
                    // the scenario manager will load correctly when it is opened
                    scenarioList = new ScenarioList();
                    scenarioList.ScenarioDataList = new Dictionary<string, ScenarioData>();
                }
            }
            // The dictionary can be null after parsing the cache JSON, so it is checked here,
            // unlike in the other load paths.
            if (scenarioList.ScenarioDataList != null && scenarioList.ScenarioDataList.Count > 0)
            {
                ValidateScenarioInputData(workbookToCheck);
            }
        }

        /************************************************************************************************************/
        /*                     DETECTING LOST SHEETS OR SCENARIO VARIABLES                                          */
        /************************************************************************************************************/

        // Retrieves an up to date dictionary of worksheets and their GUIDs from the current workbook.
        // Used after loading Scenario data to determine if any scenario variables need to be altered/removed
        // Returns -> Dictionary<string, string> where string 1 is worksheet ID and string 2 is worksheet name
        private Dictionary<string, string> GetOpenWorksheetData(Workbook workbook)
        {
            Dictionary<string, string> openWorksheetIdToOpenWorksheetName = new Dictionary<string, string>();
            using (Worksheets sheets = workbook.Worksheets)
            {
                foreach (Worksheet sheet in sheets)
                {
                    using (sheet)
                    {
                        string sheetId = sheet.MITEZAWorksheetGuid;
                        string sheetName = sheet.Name;
                        // The indexer is used instead of Add, so if two sheets report the same
                        // GUID the later sheet's name wins instead of throwing.
                        openWorksheetIdToOpenWorksheetName[sheetId] = sheetName;
                    }

                }
            }

            return openWorksheetIdToOpenWorksheetName;
        }

        // Helper method to get the Updated cell address where the original address is in the form -> "[Worksheet]A1"
        private string GetUpdatedCellAddress(string address, string newWorksheetName)
        {
            string cellAddress = CellAddressValidationHelper.GetAddress(address);
            // For example "[Sheet1]B4" with the new name "Inputs" gives "[Inputs]B4".
            return "[" + newWorksheetName + "]" + cellAddress;
        }

        // Helper function to delete scenarios that have no scenario inputs after validation.
        private void DeleteScenariosWithNoScenarioInputs(List<string> scenariosToDelete)
        {
            if (scenariosToDelete.Count > 0)
            {
                foreach (string scenario in scenariosToDelete)
                {
                    scenarioList.ScenarioDataList.Remove(scenario);
                }
            }
        }

        // Used to validate if any scenario inputs have been invalidated
        // e.g. Worksheetname or Worksheet has been removed, hence Guid is not in our Cache Json
        public bool ValidateScenarioInputData(Workbook workbook)
        {
            bool wasModified = false;
            // The sheet map is built once per call, and every input is checked against it by GUID.
            Dictionary<string, string> openWorksheetIdToOpenWorksheetName = GetOpenWorksheetData(workbook);

            // First, loop through our list of JS scenarios to update/remove ScenarioInput items 
            // as necessary
            List<string> scenariosToDelete = new List<string>();
            foreach (ScenarioData scenario in scenarioList.ScenarioDataList.Values)
            {
                // Store a list of ScenarioInputs to remove since the loop cannot modify the dictionary for which we are
                // iterating through
                List<string> scenarioInputsToRemove = new List<string>();
                foreach (ScenarioInputData scenarioInput in scenario.ScenarioInputs.Values)
                {
                    string scenarioInputWorksheetID = scenarioInput.WorksheetID;
                    string scenarioInputWorksheetName = scenarioInput.WorksheetName;

                    // If the ID exists in the dictionary, then we simply need to see if the worksheet name has changed
                    // e.g. The user changed the worksheet name, but our GUID stored in our save data is still the same.
                    if (scenarioInputWorksheetID != null && openWorksheetIdToOpenWorksheetName.ContainsKey(scenarioInputWorksheetID))
                    {
                        string openWorksheetName = openWorksheetIdToOpenWorksheetName[scenarioInputWorksheetID];
                        if (!openWorksheetName.Equals(scenarioInputWorksheetName))
                        {
                            // Worksheet name no longer matches our saved data, so we need to update our ScenarioInput
                            scenarioInput.WorksheetName = openWorksheetName;
                            // The address is rewritten along with the name because GetSheetName on
                            // the address is what locates the sheet elsewhere.
                            scenarioInput.Address = GetUpdatedCellAddress(scenarioInput.Address, openWorksheetName);
                            wasModified = true;
                        }
                    }

                    // Otherwise, our GUID does not exist in the dictionary of worksheet IDs to Worksheet names, so we need
                    // to remove this ScenarioInput.
                    else
                    {
                        scenarioInputsToRemove.Add(scenarioInput.Id);
                    }
                }

                // Finally, update any scenarios that are now invalid after clearing out any removed Worksheets
                if (scenarioInputsToRemove.Count > 0)
                {
                    wasModified = true;
                    foreach (string id in scenarioInputsToRemove)
                    {
                        scenario.ScenarioInputs.Remove(id);
                    }
                }

                // After changes, our Scenario is now invalid, so remove it from our active scenarios.
                if (scenario.ScenarioInputs.Count == 0)
                {
                    // The scenario is only queued for deletion here, because removing it from the
                    // dictionary being enumerated would throw.
                    scenariosToDelete.Add(scenario.Id);
                }
            }

            // Lastly, delete scenarios without any scenario inputs
            DeleteScenariosWithNoScenarioInputs(scenariosToDelete);

            // Deleting empty scenarios does not set wasModified on its own, but it only happens
            // after an input was removed, which already set it. The list's isModified flag is
            // never set here, and the cache file is not rewritten.
            return wasModified;
        }

        /************************************************************************************************************/
        /*                     Used to link scenarios from excel workbook to excel workbook                        */
        /************************************************************************************************************/

        // Callled by javascript when linking scenarios from one open excel file to another.
        public void GetLatestScenarioManagerDataForLinking()
        {
            if (CacheFileManager.DoesFileExist(WorkbookPath()))
            {
                // The cache is reread so edits made through another workbook's manager are seen.
                // Without a cache file, the current in-memory list is kept.
                scenarioList = JsonUtilities.ParseJson<ScenarioList>(CacheFileManager.ReadTempFile(WorkbookPath()));
            }
            if (scenarioList.ScenarioDataList != null && scenarioList.ScenarioDataList.Count > 0)
            {
                ValidateScenarioInputData(workbook);
            }
        }

        /************************************************************************************************************/
        /*                     Lookup functions used by javascript                        */
        /************************************************************************************************************/


        // Called by javascript when rendering an already saved scenario or calculating what to apply onto the value
        // Returns -> bool: True if valid scenario, false if not valid.
        public bool DoesScenarioExist(string scenarioID)
        {
            if (scenarioList.ScenarioDataList.ContainsKey(scenarioID))
            {
                return true;
            }

            return false;
        }

        /************************************************************************************************************/
        /*                     DB sheet interactions                                                                */
        /************************************************************************************************************/
        private void CreateNewDbSheet()
        {
            // Screen updating is off while the sheet is added and set up. An exception before the
            // end leaves it off.
            _application.ScreenUpdating = false;

            dbSheet = worksheets.AddEmptySheet();
            dbSheet.Name = dbSheetName;
            // VeryHidden keeps the sheet out of Excel's Unhide dialog; only code can show it
            // again.
            dbSheet.Visible = OfficeWrapperEnums.ExcelSheetVisibility.VeryHidden;

            _application.ScreenUpdating = true;
        }

        private void LoadScenarioInformationIntoMemoryAndCreateCacheFile()
        {
            Debug.WriteLine(">>>>>>> LoadScenarioInformationIntoMemoryAndCreateCacheFile ");

            scenarioList = DatasheetHelper.LoadScenarioInformationIntoMemory(dbSheet);
            // is there a specific reason for making this here and not in LoadScenarioInformationIntoMemory?
            CacheFileManager.CreateTempFile(scenarioList, WorkbookPath());
        }

        //We aren't creating a cache file here because all the other necessary cache files for the other workbook were already created.
        //We don't need to update the other workbook's cache file.
        private void LoadScenarioInformationIntoMemoryForLinking()
        {
            Debug.WriteLine(">>>>>>> LoadScenarioInformationIntoMemoryForLinking ");
            scenarioList = DatasheetHelper.LoadScenarioInformationIntoMemory(dbSheet);
        }
        public void SaveScenarioInformationToSheet()
        {
            Debug.WriteLine(">>>>>>> SaveScenarioInformationToSheet ");
            // The sheet is looked up again at each save because it may have been created by an
            // earlier save or may not exist in this workbook yet.
            if (!worksheets.TryGetSheetByName(dbSheetName, out dbSheet)) // it doesnt exist in this workbook
            {
                CreateNewDbSheet();
            }
            DatasheetHelper.SaveScenarioInformationToSheet(dbSheet, scenarioList);
        }

        public bool DoesScenarioNameExist(string name, string scenarioId)
        {
            bool scenarioExists = false;
            foreach (ScenarioData scenario in scenarioList.ScenarioDataList.Values)
            {
                // Names are compared ignoring case, so "Base" and "base" clash. The scenario being
                // edited is left out by its id, so it can keep its own name.
                if (scenario.ScenarioName.Equals(name, StringComparison.CurrentCultureIgnoreCase) && scenario.Id != scenarioId)
                {
                    scenarioExists = true;
                    break;
                }
            }

            return scenarioExists;
        }

        public void Dispose()
        {
            Debug.WriteLine(">>>>>>> DisposeScenarioManager ");
            // The temp file is deleted only when this manager owns it. The first constructor and a
            // linking load from cache both leave it in place.
            if (disposeTempFiles == true)
            {
                try
                {
                    CacheFileManager.DeleteTempFile(WorkbookPath());
                }
                catch (Exception ex)
                {
                    // There is currently a rare edge cases where deleting temp files will fail, but its not a big deal
                }
            }
            // The COM wrappers are released leaf-first, sheet before collection before workbook.
            dbSheet?.Dispose();
            worksheets?.Dispose();
            workbook?.Dispose();
            // Only the first constructor subscribes to the save event, so only that instance
            // unhooks.
            if (_unhookEvents)
            {
                _application.WorkbookAfterSaveEvent -= OnWorkbookAfterSave;
            }
        }
        public void Dispose(bool disposeOfApplication = false)
        {
            Dispose();
            if (disposeOfApplication)
            {
                // The application is shared, so only a caller that owns it should pass true.
                _application.Dispose();
            }
        }
    }
}
