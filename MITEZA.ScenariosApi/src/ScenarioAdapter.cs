using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using MITEZA.Scenarios;
using System.Runtime.InteropServices;
using MITEZA.OfficeUi;

namespace MITEZA.ScenariosApi
{
    /// <summary>
    /// This class is the ScenarioManager Interop Helper
    /// </summary>
    [ComVisible(true)]
    
    public class ScenarioAdapter : IScenarioAdapter, IDisposable
    {
        #region Private Var

        Application _application;
        ScenarioManager scenarioManager;
        Range activeRangeAtStart;

        #endregion Private Var

        #region Constructors

        /// <summary>
        /// Construction order matters: the manager is fetched or created, marked open, and its
        /// scenarios loaded before selection events are hooked.
        /// </summary>
        public ScenarioAdapter(Application application)
        {
            _application = application;
            scenarioManager = GetScenarioManager();
            scenarioManager.SetScenarioManagerIsOpen(true);
            scenarioManager.InitializeDbSheetAndLoadScenarios();

            _application.RangeSelectionChangeEvent += OnRangeSelectionChanged;
            // The range active at start is kept so ClosingScenarioManager can restore it; it holds
            // a COM reference released in Dispose.
            _application.TryGetActiveRange(out activeRangeAtStart);

        }

        #endregion Constructors

        #region events
        /// <summary>
        /// The public event pass information when the scenario manager selection changes
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Handlers receive the address serialized as JSON, not the raw string.
        /// </summary>
        private void OnSelectionChanged(string address)
        {
            if (SelectionChanged != null)
            {
                string json = JsonUtilities.ToJson(address, true, false);
                SelectionChanged(this, new JsonEventArgs(json));
            }
        }
        #endregion

        #region Range Selection methods

        /// <summary>
        /// Called when a range is selected in the currently opened workbook 
        /// This will propagate the address in the ScenarioManager
        /// </summary>
        /// <param name="range"></param>
        private void OnRangeSelectionChanged(Range range)
        {
            System.Diagnostics.Trace.WriteLine("================ScenarioAdapter:  OnSelectionChange Called");

            // Selections made by SelectAddress or SelectNamedRange set this flag, so they are not
            // echoed back to the UI.
            if (!scenarioManager.DisableRangeSelectionChange())
            {

                using (var worksheet = range.Worksheet)
                { 
                    using(var workbook = worksheet.Workbook)
                    { 
                        using(var rangeSelected = range.GetCell(1, 1))
                        {
                                // Selections in any other workbook are ignored; only the workbook
                                // bound to this manager reports changes.
                                if (workbook.FullName != scenarioManager.WorkbookPath())
                                {
                                    return;
                                }
                                string sheetname = worksheet.Name;
                                string sheetaddress = rangeSelected.Address.RangePart;
                                // Only the top-left cell is reported, in the form "[Sheet1]A1" for
                                // a selection on Sheet1 starting at A1.
                                string address = $"[{sheetname}]" + $"{sheetaddress}";

                                OnSelectionChanged(address);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the ScenarioManager for the currently open WB if existing, or creates a new one
        /// </summary>
        /// <returns></returns>
        private ScenarioManager GetScenarioManager()
        {
            // When a pooled manager exists the workbook wrapper is disposed here; otherwise
            // ownership passes to the new ScenarioManager.
            Workbook wb = _application.GetActiveWorkbook(false);
            string wbName = wb.FullName;

            // Managers are keyed by the workbook's full name, so reopening the same path reuses
            // the earlier manager.
            ScenarioManager sm = ScenarioManagerPool.Instance.GetScenarioManager(wbName);

            if (sm == null)
            {                
                sm = new ScenarioManager(_application, wb);
                ScenarioManagerPool.Instance.AddScenarioManagerToPool(sm);
            }
            else
            {
                wb.Dispose();
            }

            return sm;
        }

        #endregion Range Selection methods

        /// <summary>
        /// Checks that the Excel state is ok for usage of the ScenarioManager
        /// </summary>
        public bool CheckExcelReadyState()
        {
            return scenarioManager.CheckForWorksheetScenarioReadiness();
        }

        /// <summary>
        /// retrieves and serializes the scenarios
        /// </summary>
        public string GetAllScenarios()
        {
            return JsonUtilities.ToJson(scenarioManager.GetAllScenarios(), true, false);
        }

        /// <summary>
        /// Fills ScenarioInputsList from the ScenarioInputs dictionary for each scenario, then
        /// sorts by name, because the WPF view binds to lists rather than dictionaries.
        /// </summary>
        public string GetAllScenariosWPF() 
        {
            ScenarioList scenarioList = scenarioManager.GetAllScenarios();

            List<ScenarioData> listScenarios = new List<ScenarioData>();

            foreach (var scenarioData in scenarioList.ScenarioDataList.Values)
            {
                List<ScenarioInputData> listInputs = new List<ScenarioInputData>();
                foreach (var inputData in scenarioData.ScenarioInputs.Values)
                {
                    listInputs.Add(inputData);
                }
                scenarioData.ScenarioInputsList = listInputs;
                listScenarios.Add(scenarioData);
            }

            // Ordinal-insensitive culture comparison via string.CompareTo; a null ScenarioName
            // would throw here.
            listScenarios.Sort((x, y) => x.ScenarioName.CompareTo(y.ScenarioName));
            scenarioList.Scenarios = listScenarios;
            return JsonUtilities.ToJson(scenarioList, true, false);
        }

        /// <summary>
        /// returns whether there are any scenarios
        /// </summary>
        public bool HasScenarios()
        {
            return scenarioManager.HasScenarios();
        }

        public bool CanAddScenario()
        {
            return scenarioManager.CanAddScenario();
        }

        public string GetWorkbookName()
        {
            return Path.GetFileNameWithoutExtension(scenarioManager.WorkbookPath());
        }

        /// <summary>
        /// Called when the ScenarioManager is closing
        /// </summary>
        public void ClosingScenarioManager()
        {
            // Does nothing if no active range was captured at construction, since activeRangeAtStart
            // stays null in that case.
            activeRangeAtStart?.Select();
        }

        /// <summary>
        /// Deletes the given scenario from the cache of scenarios
        /// </summary>
        /// <param name="guid"></param>
        public void DeleteScenario(string guid)
        {
            scenarioManager.RemoveScenarioInCache(guid);
        }

        /// <summary>
        /// Applies the scenario with the given guid.  Returns true if the given scenario is an error state or false otherwise
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool ApplyScenario(string guid)
        {
            return scenarioManager.ApplyScenario(guid);
        }

        /// <summary>
        /// Updates the given scenario - takes the patial info of a scenario including the GUID - and updates the given fields for the given scenario
        /// </summary>
        /// <param name="scenarioDataJson"></param>
        public void UpdateScenario(string scenarioDataJson)
        {
            ScenarioData scenarioData = JsonUtilities.ParseJson<ScenarioData>(scenarioDataJson);
            scenarioManager.UpdateScenarioInCache(scenarioData);
        }

        public void UpdateScenarioForWpf(string scenarioDataJson)
        {
            ScenarioData scenarioData = JsonUtilities.ParseJson<ScenarioData>(scenarioDataJson);
            
            // Rebuilds the dictionary from the list; a duplicate Id in the list makes Add throw.
            scenarioData.ScenarioInputs = new Dictionary<string, ScenarioInputData>();

            foreach (var inputData in scenarioData.ScenarioInputsList)
            {
                if (inputData.Id != null)
                {
                    inputData.Id = inputData.Id ;
                }
                else
                {
                    // Inputs added in the WPF editor arrive without an Id and get a fresh GUID so
                    // they can be keyed.
                    inputData.Id = GenerateNewGuid();
                }
                scenarioData.ScenarioInputs.Add(inputData.Id, inputData);
            }

            scenarioManager.UpdateScenarioInCache(scenarioData);
        }


        /// <summary>
        /// Creates a new scenario with the given data
        /// </summary>
        /// <param name="scenarioDataJson"></param>
        public string CreateScenario(string scenarioDataJson)
        {
            ScenarioData scenarioData = JsonUtilities.ParseJson<ScenarioData>(scenarioDataJson);
            return scenarioManager.AddNewScenarioToCache(scenarioData);
        }

        public string CreateScenarioForWpf(string scenarioDataJson)
        {
            ScenarioData scenarioData = JsonUtilities.ParseJson<ScenarioData>(scenarioDataJson);

            scenarioData.ScenarioInputs = new Dictionary<string, ScenarioInputData>();

            foreach (var inputData in scenarioData.ScenarioInputsList)
            {
                // Every input of a new scenario gets a new GUID, replacing any Id sent by the UI.
                inputData.Id = GenerateNewGuid();
                scenarioData.ScenarioInputs.Add(inputData.Id, inputData);
            }

            return scenarioManager.AddNewScenarioToCache(scenarioData);
        }

        /// <summary>
        /// Checks that the given address string is a valid cell address.  Passes along the types and any errors found
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public string ValidateAddress(string address)
        {
            ScenarioAddressValidaterData validationInfo = scenarioManager.ValidateAddress(address);
            return JsonUtilities.ToJson(validationInfo, true, false);
        }

        public bool ValidateAddressBeforeSelection(string address)
        {

            bool isValidAddress = false;

            // Copied from VBA.  Valid addresses are either "" or have both "[" and "]"
            if (address != "" && address.Contains("[") && address.Contains("]"))
            {
                bool sheetExists = CellAddressValidationHelper.SheetNameIsValid(_application, address);

                string fullAddress = CellAddressValidationHelper.GetAddress(address);
                isValidAddress = CellAddressValidationHelper.CellAddressIsValid(_application, fullAddress) && sheetExists;

            }
            return isValidAddress;
            
        }

        /// <summary>
        /// Selects the given cell address in the excel window
        /// </summary>
        /// <param name="address"></param>
        public void SelectAddress(string address)
        {
            if (address != "")
            {
                // The flag is cleared after selecting; if selection throws it stays set and
                // further selection changes are not reported.
                scenarioManager.SetDisableRangeSelectionChange(true);
                scenarioManager.SelectRangeInWorkbook(address);
                scenarioManager.SetDisableRangeSelectionChange(false);
            }
        }

        /// <summary>
        /// Selects a namedRange in the excel window
        /// </summary>
        /// <param name="namedRange"></param>
        public void SelectNamedRange(string namedRange)
        {
            if (!string.IsNullOrEmpty(namedRange))
            {
                scenarioManager.SetDisableRangeSelectionChange(true);
                scenarioManager.SelectNamedRangeInWorkbook(namedRange);
                scenarioManager.SetDisableRangeSelectionChange(false);
            }
        }

        /// <summary>
        /// Called with a string to format the string based off the given address's number format style
        /// </summary>
        /// <param name="address"></param>
        /// <param name="stringToFormat"></param>
        /// <returns></returns>
        public string FormatStringBasedOffCellsNumberFormat(string address, string stringToFormat)
        {
            return scenarioManager.FormatStringToCellFormat(address, stringToFormat);
        }

        public string GenerateNewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        public bool DoesScenarioNameExist(string name)
        {
            // A null id means the name is checked against all scenarios with none excluded.
            string scenarioId = null;
            return scenarioManager.DoesScenarioNameExist(name, scenarioId);
        }

        public bool DoesScenarioNameExistWpf(string name, string scenarioId)
        {
            return scenarioManager.DoesScenarioNameExist(name, scenarioId);
        }

        /// <summary>
        /// Clears the manager's open flag but leaves it in the pool, so reopening the adapter
        /// reuses the cached scenarios.
        /// </summary>
        public void Dispose()
        {
            if(scenarioManager != null)
            {
                scenarioManager.SetScenarioManagerIsOpen(false);
            }
            // The objekt needs to be disposed, otherwise Excel will stay open
            activeRangeAtStart?.Dispose();

            // Unhooks the selection handler so a disposed adapter no longer receives Excel events.
            _application.RangeSelectionChangeEvent -= OnRangeSelectionChanged;
        }
    }
}
