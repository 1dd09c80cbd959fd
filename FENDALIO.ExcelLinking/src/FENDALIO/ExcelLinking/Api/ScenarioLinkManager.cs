/*
 * Fills the scenario dropdowns of summary rows and source rows with the scenarios defined in each
 * linked source file. The expected order is: construct the manager, which initializes the shared
 * ScenarioManagerPool, then call InitializeScenarioLinkManagerWithLinks to collect the unique
 * source paths, then call PopulateSummaryRowDropdowns. For each path, scenarios are read from the
 * file's XML or, when the file is open in Excel or the XML read throws, through background Excel
 * automation. Each loaded list is cached by path for GetAllScenariosFromOneSource. Dispose
 * releases every pooled scenario manager.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities;
using MITEZA.Automators;
using MITEZA.Localization;
using MITEZA.Scenarios;
using MITEZA.ScenariosApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MITEZA.Utilities;
using FENDALIO.OfficeAutomation;
using FENDALIO.Interfaces;

namespace FENDALIO.ExcelLinking.Api
{
    public class ScenarioLinkManager : IDisposable
    {
        /// <summary>
        /// Keys are the filename as passed when scenarios come from XML, and the workbook's
        /// FullName when they come from automation. The dictionary stays empty until
        /// PopulateSummaryRowDropdowns has run.
        /// </summary>
        private Dictionary<string, ScenarioList> PathToScenarioDictionary;
        /// <summary>
        /// Only the keys are read. Every value is stored as false.
        /// </summary>
        private Dictionary<string, bool> FullFilePaths = new Dictionary<string, bool>();

        public ScenarioLinkManager()
        {
            this.PathToScenarioDictionary = new Dictionary<string, ScenarioList>();
            this.FullFilePaths = new Dictionary<string, bool>();

            // The pool is a shared singleton. It is initialized on every construction, and
            // CreateScenarioManagerAndLoadScenariosAndDispose later looks up and adds managers in
            // it.
            ScenarioManagerPool.Instance.Initialize(null);
        }

        /// <summary>
        /// Must run before PopulateSummaryRowDropdowns. Otherwise no paths are known and no row
        /// gets any scenarios.
        /// </summary>
        public void InitializeScenarioLinkManagerWithLinks(Dictionary<string, ILinkDestination> linkDestinations)
        {
            GetAllUniquePaths(linkDestinations);
        }

        public void PopulateSummaryRowDropdowns(List<ApiLimSummaryRow> apiListRow, SortedDictionary<string, ApiLinkSource> apiSourceRows)
        {
            PopulateScenarioInformation(apiListRow, apiSourceRows);
        }

        private void GetAllUniquePaths(Dictionary<string, ILinkDestination> linkDestinations)
        {
            // Calling again replaces the previous path set. Several destinations that share one
            // file yield a single key, so each file is loaded once.
            FullFilePaths.Clear();
            foreach (var dest in linkDestinations.Values)
            {
                if (!FullFilePaths.ContainsKey(dest.LinkInfo.FullFileName))
                {
                    FullFilePaths.Add(dest.LinkInfo.FullFileName, false);
                }
            }
        }

        /// <summary>
        /// Exceptions inside the per-file blocks are handled there. An exception from the cache
        /// calls or the automation context reaches the catches below and skips the remaining paths,
        /// while rows already filled keep their data.
        /// </summary>
        private void PopulateScenarioInformation(List<ApiLimSummaryRow> apiListRow, SortedDictionary<string, ApiLinkSource> apiSourceRows)
        {
            try
            {
                // The open-workbook cache is released in the finally block whatever happens.
                OpenExcelApplicationCache.Instance.BuildCache();

                using (AutomationContextManager automationContextManager = new AutomationContextManager())
                {
                    // If the first build finds no running Excel, the cache is rebuilt once and
                    // checked again before the method picks a branch.
                    if (!OpenExcelApplicationCache.Instance.IsAnyOpenApplications())
                    {
                        OpenExcelApplicationCache.Instance.RebuildCache();
                    }

                    if (OpenExcelApplicationCache.Instance.IsAnyOpenApplications())
                    {
                        // Files already open in Excel are read through automation rather than from
                        // disk.
                        foreach (string filename in FullFilePaths.Keys)
                        {
                            if (OpenExcelApplicationCache.Instance.IsFileOpen(filename))
                            {
                                UseAutomatorToPopulateList(automationContextManager, filename, apiListRow, apiSourceRows);
                            }
                            else
                            {
                                // A closed file is read from its XML first. Any exception from
                                // that read falls back to opening it through automation.
                                try
                                {
                                    DisplayScenarioInfo(filename, apiListRow, apiSourceRows);
                                }
                                catch (Exception)
                                {
                                    UseAutomatorToPopulateList(automationContextManager, filename, apiListRow, apiSourceRows);
                                }
                            }

                        }
                    }
                    else
                    {
                        // With no Excel running, every file tries XML first and falls back to
                        // automation on any exception.
                        foreach (string filename in FullFilePaths.Keys)
                        {
                            try
                            {
                                DisplayScenarioInfo(filename, apiListRow, apiSourceRows);
                            }
                            catch (Exception)
                            {
                                UseAutomatorToPopulateList(automationContextManager, filename, apiListRow, apiSourceRows);
                            }
                        }
                    }
                }
            }
            catch (ExcelInEditModeException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.LeaveEditModeError, ToastNotificationType.Error);
            }
            catch (Exception e)
            {
                string test = e.ToString();
            }
            finally
            {
                // Runs on success and on every caught exception.
                OpenExcelApplicationCache.Instance.ReleaseCache();
            }

        }

        /// <summary>
        /// Returns a new list sorted by scenario name. An unknown path or one not yet loaded gives
        /// an empty list.
        /// </summary>
        public List<ScenarioData> GetAllScenariosFromOneSource(string filename)
        {
            List<ScenarioData> listofScenarioData = new List<ScenarioData>();
            

            if (PathToScenarioDictionary.ContainsKey(filename))
            {
                listofScenarioData = PathToScenarioDictionary[filename].ScenarioDataList.Values.ToList();
                listofScenarioData = listofScenarioData.OrderBy(x => x.ScenarioName).ToList();
            }

            return listofScenarioData;
        }

        /// <summary>
        /// Any failure here, including a failure to open the file, is swallowed. The matching
        /// summary rows are reset to scenario "0", and source rows are left unchanged.
        /// </summary>
        private void UseAutomatorToPopulateList(AutomationContextManager automationContextManager, string filename, List<ApiLimSummaryRow> apiListRow, SortedDictionary<string, ApiLinkSource> apiSourceRows)
        {
            try
            {
                automationContextManager.SetActiveFor(typeof(BackGroundExcelComAutomator));
                // The workbook and application wrappers are disposed when loading finishes. For
                // this reason, a new pooled manager receives a clone of the workbook rather than
                // this wrapper.
                using (Workbook openWorkbook = BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(filename, false))
                {
                    using (Application app = openWorkbook.Application)
                    {
                        CreateScenarioManagerAndLoadScenariosAndDispose(app, openWorkbook, apiListRow, apiSourceRows);
                    }
                }
            }
            catch (Exception)
            {
                foreach (var lSummaryRow in apiListRow)
                {
                    if (lSummaryRow.SourceFullFileName.Equals(filename))
                    {
                        lSummaryRow.CurrentScenario = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions from the XML loader are not caught here but pass to the caller, which relies
        /// on them to switch to automation.
        /// </summary>
        public void DisplayScenarioInfo(string filename, List<ApiLimSummaryRow> apiListRow, SortedDictionary<string, ApiLinkSource> apiSourceRows)
        {
            //This handels the cloud files.
            if (CloudFileHelper.IsCloudPath(filename) || !System.IO.File.Exists(filename))
            {
                foreach (var lSummaryRow in apiListRow)
                {
                    if (lSummaryRow.SourceFullFileName.Equals(filename))
                    {
                        lSummaryRow.CurrentScenario = "0";
                    }
                }
                return;
            }

            // Cloud paths and files missing on disk were handled above: their matching rows are
            // reset to "0", and nothing is cached.
            ScenarioList temp = DatasheetHelper.LoadScenarioInformationIntoMemoryViaXml(filename);
            // A null result leaves rows and cache unchanged.
            if (temp != null)
            {
                PathToScenarioDictionary[filename] = temp;
                PopulateScenarioInformationToSummaryRow(temp, apiListRow, filename);
                PopulateScenarioInformationToSourceRow(temp, apiSourceRows, filename);
            }
        }

        /// <summary>
        /// Reuses a pooled manager for the workbook's FullName when one exists, and otherwise adds
        /// a new one to the pool. Either way it reinitializes the manager against the current
        /// workbook before reading its scenario list.
        /// </summary>
        private void CreateScenarioManagerAndLoadScenariosAndDispose(Application app, Workbook wb, List<ApiLimSummaryRow> apiRowList, SortedDictionary<string, ApiLinkSource> apiSourceRows)
        {
            var manager = ScenarioManagerPool.Instance.GetScenarioManager(wb.FullName);
            if(manager == null)
            {
                manager = new ScenarioManager(app, wb.Clone());
                ScenarioManagerPool.Instance.AddScenarioManagerToPool(manager);
            }

            manager.InitializeScenarioManagerForLinking(wb);
            PathToScenarioDictionary[wb.FullName] = manager.scenarioList;
            PopulateScenarioInformationToSummaryRow(manager.scenarioList, apiRowList, wb.FullName);
            PopulateScenarioInformationToSourceRow(manager.scenarioList, apiSourceRows, wb.FullName);

        }

        /// <summary>
        /// Rows match on the exact SourceFullFileName. Rows of cloud files only get child-link
        /// scenarios disabled and receive no scenarios.
        /// </summary>
        private void PopulateScenarioInformationToSummaryRow(ScenarioList scenarioList, List<ApiLimSummaryRow> summaryRowList, string fileName)
        {
            foreach (var summaryRow in summaryRowList)
            {
                if (summaryRow.SourceFullFileName.Equals(fileName))
                {
                    if (CloudFileHelper.IsCloudPath(fileName))
                    {
                        summaryRow.IsChildlinkScenarioEnabled = false;
                    }
                    else
                    {
                        summaryRow.IsChildlinkScenarioEnabled = true;
                        // The new entries join the existing list, which already holds the
                        // no-scenario entry.
                        summaryRow.ScenarioList.AddRange(scenarioList.ScenarioDataList.Values.ToList());
                        summaryRow.ScenarioList = summaryRow.ScenarioList.OrderBy(x => x.ScenarioName).ToList();
                        // After the name sort, the Id "0" entry is moved back to the top. This
                        // step relies on that entry being present, and CreateApiLimSummaryRow
                        // supplies it.
                        var zeroIndex = summaryRow.ScenarioList.FindIndex(x => x.Id == "0");
                        var zeroScenario = summaryRow.ScenarioList[zeroIndex];
                        summaryRow.ScenarioList.RemoveAt(zeroIndex);
                        summaryRow.ScenarioList.Insert(0, zeroScenario);
                        // The current scenario is kept only when it is a key of the file's
                        // scenario list. For example, "7" against a file with keys "3" and "5"
                        // becomes "0", and so does null.
                        if (summaryRow.CurrentScenario == null || !scenarioList.ScenarioDataList.ContainsKey(summaryRow.CurrentScenario))
                        {
                            summaryRow.CurrentScenario = "0";
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Visits every source row, not only those that use this file. As a result, the
        /// scenarios-enabled flag and CurrentScenario of each row are recomputed after each file is
        /// loaded.
        /// </summary>
        private void PopulateScenarioInformationToSourceRow(ScenarioList scenarioList, SortedDictionary<string, ApiLinkSource> sourceRows, string fileName)
        {
            foreach (var sourceRow in sourceRows)
            {
                string thirdPartyCurrent;
                if (sourceRow.Value.FilePaths.Contains(fileName))
                {
                    sourceRow.Value.ScenariosEnabled = true;
                    // Cloud files enable the row's scenarios but add no entries and mark
                    // parent-link scenarios inactive.
                    if (CloudFileHelper.IsCloudPath(fileName))
                    {
                        sourceRow.Value.IsParentLinkScenariosActive = false;
                    }
                    else
                    {
                        sourceRow.Value.IsParentLinkScenariosActive = true;
                        sourceRow.Value.ScenariosInSource.AddRange(scenarioList.ScenarioDataList.Values.ToList());
                        sourceRow.Value.ScenariosInSource = sourceRow.Value.ScenariosInSource.OrderBy(x => x.ScenarioName).ToList();
                        // After sorting, the set-scenario entry (Id "-1") is placed first and the
                        // no-scenario entry (Id "0") second. The result is "set scenario, no
                        // scenario, then named scenarios". Both entries are expected from
                        // BuildApiLimSourceRows.
                        var setScenarioIndex = sourceRow.Value.ScenariosInSource.FindIndex(x => x.Id == "-1");
                        var setScenario = sourceRow.Value.ScenariosInSource[setScenarioIndex];
                        sourceRow.Value.ScenariosInSource.RemoveAt(setScenarioIndex);
                        sourceRow.Value.ScenariosInSource.Insert(0, setScenario);
                        var zeroIndex = sourceRow.Value.ScenariosInSource.FindIndex(x => x.Id == "0");
                        var zeroScenario = sourceRow.Value.ScenariosInSource[zeroIndex];
                        sourceRow.Value.ScenariosInSource.RemoveAt(zeroIndex);
                        sourceRow.Value.ScenariosInSource.Insert(1, zeroScenario);
                    }
                }

                // A row spanning more than one source file keeps scenarios disabled even when one
                // of its files was loaded.
                if (sourceRow.Value.FilePaths.Count > 1)
                {
                    sourceRow.Value.ScenariosEnabled = false;
                }
                // Relies on LinksInSource being non-empty, which BuildApiLimSourceRows guarantees
                // by creating every row with one link. For example, links on "2" and "2" give "2",
                // and "2" and "0" give "-1".
                thirdPartyCurrent = (sourceRow.Value.LinksInSource[0]).CurrentScenario;
                if(AreAllCurrentScenariosTheSame(thirdPartyCurrent, sourceRow.Value.LinksInSource))
                {
                    sourceRow.Value.CurrentScenario = thirdPartyCurrent;
                }
                else
                {
                    sourceRow.Value.CurrentScenario = "-1";
                }
            }
        }

        /// <summary>
        /// Uses exact string comparison. An empty list returns true.
        /// </summary>
        private bool AreAllCurrentScenariosTheSame(string currentScenario, List<ApiLimSummaryRow> summaryRows)
        {
            foreach(var summaryRow in summaryRows)
            {
                if(currentScenario != summaryRow.CurrentScenario)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the already-open workbook with that FullName, or otherwise opens it.
        /// </summary>
        private Workbook GetWorkbookOrOpen(Application app, string fullFileName)
        {
            using (Workbooks workbooks = app.Workbooks)
            {
                //If the workbook is already open, return it.
                foreach (Workbook wb in workbooks)
                {
                    // Every enumerated wrapper is disposed when it leaves this block, including
                    // the match.
                    using (wb)
                    {
                        if (wb.FullName.Equals(fullFileName))
                        {
                            // A clone is returned because the original wrapper is disposed as the
                            // return leaves the using block.
                            return wb.Clone();
                        }
                    }
                }
                // Only reached when no open workbook's FullName equals the path exactly.
                return workbooks.Open(fullFileName);
            }
        }

        /// <summary>
        /// Calls the dispose-all method on the shared pool singleton.
        /// </summary>
        public void Dispose()
        {
            ScenarioManagerPool.Instance.DisposeOfAllScenarioManagers();
        }
    }
}
