/*
 * Manages a dictionary of link destinations keyed by id and runs the automation actions that list,
 * validate, update, unlink, re-source and re-scenario them. Callers pass ids that select entries
 * from LinkDestinations. The selection goes to an automation action, and helper builders turn the
 * outcome into API result models. Changing source takes several calls: ChangeSourceInitialize
 * disposes any old clone cache, ChangeSourceOrNewVersionValidateNewPathAndUpdate validates clones
 * that carry a new path and keeps them in _newSourceLinkDestinationCache, and ChangeSourceUpdate
 * or ChangeSourcePostUpdate copies their LinkInfo onto the originals. Several paths build and
 * release the shared OpenExcelApplicationCache around Excel work, and several link-changing
 * operations reset HasLinkDestinationsBeenBuilt so the list is rebuilt.
 */
using FENDALIO.Automation;
using FENDALIO.ComWrappers;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities;
using MITEZA.ExcelLinking.Api;
using MITEZA.ExcelLinking.AutomationAction;
using MITEZA.Linking;
using MITEZA.Localization;
using MITEZA.Scenarios;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FENDALIO.ExcelLinking.Api
{
    public class ApiLinksManager : IDisposable
    {
        /// <summary>
        /// Owned by this manager: Dispose and ClearLinkDestinations dispose every non-null value
        /// and clear the dictionary, including a dictionary passed to the constructor.
        /// </summary>
        public Dictionary<string, ILinkDestination> LinkDestinations;
        /// <summary>
        /// Set false by unlink, change-source and Dispose to signal that the link list must be
        /// rebuilt.
        /// </summary>
        protected bool HasLinkDestinationsBeenBuilt;
        protected string CurrentlyOpenedDocument;
        /// <summary>
        /// Source list reused across GetLinksBySource calls. Its entries are reset and pruned on
        /// each call rather than recreated, so callers holding its Values view see those changes.
        /// </summary>
        protected SortedDictionary<string, ApiLinkSource> _sortedSourceList;
        protected ScenarioLinkManager scenarioLinkManager;
        /// <summary>
        /// Cloned destinations with a new source path, kept between the validate step and
        /// ChangeSourceUpdate. It is null when no change-source operation is pending, and its
        /// entries are disposed when it is cleaned.
        /// </summary>
        private Dictionary<string, ILinkDestination> _newSourceLinkDestinationCache;

        /// <summary>
        /// Combined with GetPath to locate the destination document for new-version checks and the
        /// session opt-out.
        /// </summary>
        protected string _destinationFileName;
        protected int _slideCount;

        /// <summary>
        /// The supplied dictionary goes to the scenario manager at once. The parameterless
        /// constructor leaves LinkDestinations null and leaves scenario initialization to later
        /// calls.
        /// </summary>
        public ApiLinksManager(Dictionary<string, ILinkDestination> linkDestinations)
        {
            LinkDestinations = linkDestinations;
            _sortedSourceList = new SortedDictionary<string, ApiLinkSource>();

            scenarioLinkManager = new ScenarioLinkManager();
            scenarioLinkManager.InitializeScenarioLinkManagerWithLinks(LinkDestinations);
        }

        public ApiLinksManager()
        {
            _sortedSourceList = new SortedDictionary<string, ApiLinkSource>();
            scenarioLinkManager = new ScenarioLinkManager();
        }

        /// <summary>
        /// Builds a new sorted dictionary on every call, so it shares nothing with
        /// _sortedSourceList. Rows from all sources are flattened so the scenario manager can fill
        /// their dropdowns. The sources are then re-sorted with
        /// ComparerForStringsWithNumbersAfterFirstSpace, which replaces the dictionary's default
        /// key order.
        /// </summary>
        public List<ApiLinkSource> GetLinksByLocation()
        {
            SortedDictionary<string, ApiLinkSource> sortedSourceList = new SortedDictionary<string, ApiLinkSource>();

            int numberOfLinks = 0;

            // Uses the same helper as GetLinksBySource; only the mode string and the target
            // dictionary differ.
            LinksManagerHelper.BuildApiLimSourceRows(LinkDestinations, sortedSourceList, numberOfLinks, "LOCATION");

            List<ApiLimSummaryRow> rows = new List<ApiLimSummaryRow>();
            foreach (ApiLinkSource apiLinkSource in sortedSourceList.Values)
            {
                rows.AddRange(apiLinkSource.LinksInSource);
            }

            // Re-initialized on each call so the scenario manager reflects the current
            // LinkDestinations before the dropdowns are populated.
            scenarioLinkManager.InitializeScenarioLinkManagerWithLinks(LinkDestinations);
            scenarioLinkManager.PopulateSummaryRowDropdowns(rows, sortedSourceList);

            List<ApiLinkSource> list = sortedSourceList.Values.ToList();
            list.Sort(new MITEZA.Utilities.ComparerForStringsWithNumbersAfterFirstSpace());
            return list;
        }

        /// <summary>
        /// Returns a live view of _sortedSourceList, not a copy. A later call that resets or prunes
        /// the dictionary changes what an earlier caller holds.
        /// </summary>
        public SortedDictionary<string, ApiLinkSource>.ValueCollection GetLinksBySource()
        {
            // Counts and rows are reset first so the helper refills existing entries instead of
            // appending to the previous results. Sources whose links are gone are left with zero
            // rows and removed by RemoveSourceRowsWithNoLinks.
            ClearLinkCountAndLinksInSourceForSourceList();

            int numberOfLinks = 0;

            LinksManagerHelper.BuildApiLimSourceRows(LinkDestinations, _sortedSourceList, numberOfLinks, "SOURCE");
            RemoveSourceRowsWithNoLinks();

            List<ApiLimSummaryRow> rows = new List<ApiLimSummaryRow>();
            foreach (ApiLinkSource apiLinkSource in _sortedSourceList.Values)
            {
                rows.AddRange(apiLinkSource.LinksInSource);
            }

            scenarioLinkManager.InitializeScenarioLinkManagerWithLinks(LinkDestinations);
            // Each source starts with exactly two scenario options, the no-scenario entry and the
            // set-source-scenario entry, before PopulateSummaryRowDropdowns runs over the rows.
            foreach (ApiLinkSource apiLinkSource in _sortedSourceList.Values)
            {
                apiLinkSource.ScenariosInSource = new List<ScenarioData>
                    {
                        LinksManagerHelper.CreateNoScenarioData(),
                        LinksManagerHelper.CreateSetScenarioData(ResourceStrings.SetScenario_SetSourceScenario)
                    };
            }
            scenarioLinkManager.PopulateSummaryRowDropdowns(rows, _sortedSourceList);

            return _sortedSourceList.Values;
        }

        private void ClearLinkCountAndLinksInSourceForSourceList()
        {
            if (_sortedSourceList != null)
            {
                foreach (KeyValuePair<string, ApiLinkSource> item in _sortedSourceList)
                {
                    item.Value.LinkCount = 0;
                    item.Value.LinksInSource = new List<ApiLimSummaryRow>();
                }
            }
        }

        private void RemoveSourceRowsWithNoLinks()
        {
            // Keys are collected before removal because removing from a SortedDictionary while
            // enumerating it throws InvalidOperationException.
            List<string> listToRemove = new List<string>();

            // Loop 1: Find all items to be removed
            foreach (KeyValuePair<string, ApiLinkSource> item in _sortedSourceList)
            {
                if (item.Value.LinksInSource.Count == 0)
                {
                    listToRemove.Add(item.Key);
                }
            }

            // Loop 2: Remove the identified items from the dictionary
            foreach (string removeItem in listToRemove)
            {
                _sortedSourceList.Remove(removeItem);
            }
        }

        /// <summary>
        /// This method and the next two ignore unknown ids; only a destination that is found gets
        /// an action.
        /// </summary>
        public void GoToSourceById(string id, string activityType, string category)
        {
            ILinkDestination linkDestination;
            if (LinkDestinations.TryGetValue(id, out linkDestination))
            {
                var goToSourceAutomation = new GoToSourceFromLimAutomationAction(linkDestination, activityType, category);
                goToSourceAutomation.Execute();
            }
        }

        public void GoToDestinationById(string id)
        {
            ILinkDestination linkDestination;
            if (LinkDestinations.TryGetValue(id, out linkDestination))
            {
                linkDestination.GoToDestination();
            }
        }

        public void ChangeDisplayName(string id, string displayName)
        {
            ILinkDestination linkDestination;
            if (LinkDestinations.TryGetValue(id, out linkDestination))
            {
                var changeDisplayNameAutomation = new LimChangeDisplayNameAutomationAction(linkDestination, displayName);
                changeDisplayNameAutomation.Execute();
            }
        }

        /// <summary>
        /// A null ids selects the whole LinkDestinations dictionary without copying it. Otherwise
        /// each id is looked up through the indexer, so an unknown id throws KeyNotFoundException
        /// and a repeated id throws ArgumentException, both before any Excel check.
        /// </summary>
        public ApiLimValidationResult GetValidationResults(List<string> ids = null, bool runValidateForLinks = true)
        {
            Dictionary<string, ILinkDestination> selectedLinkDestinations;
            if (ids == null)
            {
                selectedLinkDestinations = LinkDestinations;
            }
            else
            {
                selectedLinkDestinations = new Dictionary<string, ILinkDestination>();
                foreach (string id in ids)
                {
                    selectedLinkDestinations.Add(id, LinkDestinations[id]);
                }
            }

            // A non-null result means Excel or Office is not ready; it is returned as a
            // GLOBALERROR without validating any link.
            ApiLimValidationResult apiLimValidationResult = CheckIfExcelIsReadyForAutomation();
            if (apiLimValidationResult != null)
            {
                return apiLimValidationResult;
            }

            // With runValidateForLinks false, the result is built from each link's current state
            // without running validation again.
            if (runValidateForLinks)
            {
                var automationAction = new LimValidateAutomationAction(selectedLinkDestinations.Values.ToList());
                automationAction.Execute();
            }

            return LinksValidationUiHelper.BuildApiLimValidationResult(selectedLinkDestinations);
        }

        /// <summary>
        /// Unlike the other id lookups, unknown ids are skipped here by the catch, so the action
        /// runs on whatever subset was found, which may be an empty list. The result instance goes
        /// to the action and is returned after the action runs.
        /// </summary>
        public ApiLimValidationResult UnlinkLinks(List<string> ids)
        {
            ApiLimValidationResult apiLimValidationResult = new ApiLimValidationResult();
            List<ILinkDestination> linkDestinationsToUnlink = new List<ILinkDestination>();
            foreach (string id in ids)
            {
                try
                {
                    linkDestinationsToUnlink.Add(LinkDestinations[id]);
                }

                catch (Exception)
                {
                    // There is something wrong with the LinkDestination, but not a critical failure of LIM.
                }
            }
            var unlinkAutomationAction = new LimUnlinkAutomationAction(linkDestinationsToUnlink, apiLimValidationResult);
            unlinkAutomationAction.Execute();
            // The dictionary itself is not pruned here; the flag asks for the link list to be
            // rebuilt.
            HasLinkDestinationsBeenBuilt = false;
            return apiLimValidationResult;
        }

        /// <summary>
        /// Virtual hook for the destination document's folder; the base returns null.
        /// </summary>
        public virtual string GetPath()
        {
            return null;
        }

        /// <summary>
        /// Virtual hook for the label shown in change-source models; the base returns null.
        /// </summary>
        public virtual string ChangeSourceStringToDisplay()
        {
            return null;
        }

        /// <summary>
        /// Disposes the cached clones before dropping the reference, so destinations taken from the
        /// cache must not be used afterwards. With no cache, the method only sets the field to
        /// null.
        /// </summary>
        public void CleanNewSourceLinkDestinationCache()
        {
            if (_newSourceLinkDestinationCache != null)
            {
                DisposableListManager.DisposeAndClear(_newSourceLinkDestinationCache);
            }
            _newSourceLinkDestinationCache = null;
        }

        /// <summary>
        /// Starts a change-source dialog and disposes any cache left from a previous dialog first.
        /// Candidate files are gathered for three lists (new destination version, new source-folder
        /// version and open workbooks), all using one OpenExcelFiles instance. If Office readiness
        /// or any lookup throws, all three lists fall back to minimal models with
        /// AllLinksFromOneFile false and the error is shown as a toast, so the dialog still gets
        /// the base model from BuildInitializeModel.
        /// </summary>
        public ApiChangeSourceInitializeModel ChangeSourceInitialize(List<string> ids)
        {
            CleanNewSourceLinkDestinationCache();

            ApiChangeSourceInitializeModel initializeModel = ChangeSourceUiHelper.BuildInitializeModel(ids, LinkDestinations);
            initializeModel.PresOrDoc = ChangeSourceStringToDisplay();

            try
            {
                OfficeReadinessTests.TestExcelAutomationPossible();

                var openExcelFiles = new OpenExcelFiles();

                initializeModel.NewDestinationFiles = ChangeSourceGetNewExcelVersions(ids, NewExcelVersionType.NewPresVersion, openExcelFiles);
                initializeModel.NewSourceFolderFiles = ChangeSourceGetNewExcelVersions(ids, NewExcelVersionType.NewSourceVersion, openExcelFiles);
                initializeModel.OpenFiles = ChangeSourceGetNewExcelVersions(ids, NewExcelVersionType.OpenFile, openExcelFiles);
            }
            catch (Exception ex)
            {
                initializeModel.NewDestinationFiles = new ApiChangeSourceNewExcelVersions { AllLinksFromOneFile = false };
                initializeModel.NewSourceFolderFiles = new ApiChangeSourceNewExcelVersions { AllLinksFromOneFile = false };
                initializeModel.OpenFiles = new ApiChangeSourceNewExcelVersions { AllLinksFromOneFile = false };

                ToastNotificationManager.Instance.Show(ex.Message, FENDALIO.Interfaces.ToastNotificationType.Error);
            }

            return initializeModel;
        }
        public ApiChangeSourceResult ChangeSourceOrNewVersionValidateNewPathAndUpdate(List<string> ids, string path, bool hasSourceChanged = true)
        {
            // The destinations are cloned with the new path; the originals in LinkDestinations
            // change only in ChangeSourcePostUpdate after every clone is valid. The clones are
            // disposed in finally unless they were kept as the cache.
            Dictionary<string, ILinkDestination> newLinkDestinationsSelection = ChangeSourceUiHelper.CloneAndSetNewPathForLinkDestinations(ids, LinkDestinations, path);

            try
            {
                var openExcelFiles = new OpenExcelFiles();

                // The first clone's file name stands for the whole selection. A workbook with the
                // same name open from another folder blocks the change with a fatal GLOBALERROR,
                // and finally disposes the clones because the cache was not pointed at them. An
                // empty selection makes First throw, and the catch turns that into a fatal
                // GLOBALERROR.
                if (openExcelFiles.IsWorkbookWithSameNameFromDifferentPathOpen(path, newLinkDestinationsSelection.First().Value.LinkInfo.FileName))
                {
                    return new ApiChangeSourceResult
                    {
                        ValidationResult = new ApiLimValidationResult
                        {
                            Message = string.Format(ResourceStrings.General_Validation_SameNameAlreadyOpenMessage, newLinkDestinationsSelection.First().Value.LinkInfo.FileName),
                            Result = "GLOBALERROR"
                        },
                        ErrorSeverity = ErrorSeverity.FatalError, // no point in trying further updates, as there is a global error
                        Message = string.Format(ResourceStrings.General_Validation_SameNameAlreadyOpenMessage, newLinkDestinationsSelection.First().Value.LinkInfo.FileName)
                    };
                }

                // The returned flag picks the path: false builds an error result and caches only
                // the clones the helper accepts, true goes straight to the success path.
                bool isUpdateTaskAllValidList = UpdateTask.ValidateAndUpdateIfAllValid(newLinkDestinationsSelection.Values.ToList(), hasSourceChanged);

                _newSourceLinkDestinationCache = new Dictionary<string, ILinkDestination>();
                // When errors exist, the cache keeps only the good clones and the list flag is
                // reset. If BuildChangeSourceResultIfError finds nothing to report, control falls
                // through and the whole selection becomes the cache.
                if (!isUpdateTaskAllValidList)
                {
                    ApiChangeSourceResult apiChangeSourceNewActiveFileResult = ChangeSourceUiHelper.BuildChangeSourceResultIfError(newLinkDestinationsSelection);

                    //we need to memorize the good changed sources (even from a bad path chosen) to cache, to be the starting point for the next operations in the same dialog
                    ChangeSourceUiHelper.AddValidLinksToDestinationCache(newLinkDestinationsSelection, _newSourceLinkDestinationCache);
                    
                    if (apiChangeSourceNewActiveFileResult != null)
                    {
                        apiChangeSourceNewActiveFileResult.ErrorSeverity = ErrorSeverity.Error; //we set the update watermark to Error because not all the update was OK
                        HasLinkDestinationsBeenBuilt = false; //because signs we no longer have a set valid link selection
                        return apiChangeSourceNewActiveFileResult;
                    }
                }

                // The cache points at this dictionary, so finally leaves it for
                // CleanNewSourceLinkDestinationCache to dispose.
                _newSourceLinkDestinationCache = newLinkDestinationsSelection; //set the valid (at the moment) list selection to cache
                return ChangeSourcePostUpdate(_newSourceLinkDestinationCache);

            }
            catch (Exception ex)
            {
                // Any exception from validation or ChangeSourcePostUpdate becomes a fatal
                // GLOBALERROR that carries the exception message.
                return new ApiChangeSourceResult
                {
                    ValidationResult = new ApiLimValidationResult
                    {
                        Message = ex.Message,
                        Result = "GLOBALERROR"
                    },
                    ErrorSeverity = ErrorSeverity.FatalError,
                    Message = ex.Message
                };
            }
            finally
            {
                if (!ReferenceEquals(_newSourceLinkDestinationCache, newLinkDestinationsSelection))
                {
                    DisposableListManager.DisposeAndClear(newLinkDestinationsSelection);
                }
            }
        }
        /// <summary>
        /// Second step after validation. It relies on _newSourceLinkDestinationCache set by
        /// ChangeSourceOrNewVersionValidateNewPathAndUpdate, runs the update on those clones, then
        /// copies their LinkInfo to the originals through ChangeSourcePostUpdate. The finally block
        /// always disposes the cache and releases the Excel application cache, so the clones can be
        /// used only once.
        /// </summary>
        public ApiChangeSourceResult ChangeSourceUpdate(bool hasSourceChanged = true)
        {
            OpenExcelApplicationCache.Instance.BuildCache();
            try
            {
                if (hasSourceChanged)
                {
                    // No need to keep this scenario as output file has changed
                    foreach (ILinkDestination linkDestination in _newSourceLinkDestinationCache.Values)
                    {
                        linkDestination.LinkInfo.ClearScenario();
                    }
                }

                var updateAutomation = new LimUpdateAutomationAction(_newSourceLinkDestinationCache.Values.ToList(), false);
                updateAutomation.Execute();

                return ChangeSourcePostUpdate(_newSourceLinkDestinationCache);
            }
            catch (Exception ex)
            {
                // A per-link error summary built from the clones takes priority; the raw exception
                // becomes a fatal result only when there is no such summary.
                ApiChangeSourceResult apiChangeSourceResult = ChangeSourceUiHelper.BuildChangeSourceResultIfError(_newSourceLinkDestinationCache);
                if (apiChangeSourceResult != null)
                {
                    return apiChangeSourceResult;
                }
                return new ApiChangeSourceResult
                {
                    ErrorSeverity = ErrorSeverity.FatalError,
                    Message = ex.Message
                };
            }
            finally
            {
                CleanNewSourceLinkDestinationCache();
                OpenExcelApplicationCache.Instance.ReleaseCache();
            }
        }

        /// <summary>
        /// Copies LinkInfo from each new destination onto the original with the same key, but only
        /// when BuildChangeSourceResultIfError reports nothing. Otherwise the originals stay
        /// unchanged and the error result is returned. Each key must exist in LinkDestinations, or
        /// the indexer throws.
        /// </summary>
        public ApiChangeSourceResult ChangeSourcePostUpdate(Dictionary<string, ILinkDestination> newLinkDestinations = null)
        {
            ApiChangeSourceResult apiChangeSourceResult = ChangeSourceUiHelper.BuildChangeSourceResultIfError(newLinkDestinations); // keep checking if there are new failed updates, and build the structure for status

            if (apiChangeSourceResult != null)
            {
                return apiChangeSourceResult;
            }

            foreach (KeyValuePair<string, ILinkDestination> keyValuePair in newLinkDestinations)
            {
                LinkDestinations[keyValuePair.Key].LinkInfo = keyValuePair.Value.LinkInfo; // update the source from view.
            }

            HasLinkDestinationsBeenBuilt = false; // Because we want to rebuild the list
            return new ApiChangeSourceResult { ErrorSeverity = ErrorSeverity.NoError };
        }

        /// <summary>
        /// Checks only the given ids against GetPath and _destinationFileName, also considering
        /// open workbooks outside the source and document folders. Any failure, including Office
        /// not being ready or an unknown id, yields false.
        /// </summary>
        public bool CheckForNewVersions(List<string> idLinksToCheck)
        {
            try
            {
                // Throws if office not installed or unsuppoted version
                OfficeReadinessTests.RunAllReadinessTests();

                var openExcelFiles = new OpenExcelFiles();
                Dictionary<string, ILinkDestination> selectedLinkDestinations = new Dictionary<string, ILinkDestination>();
                foreach (string id in idLinksToCheck)
                {
                    selectedLinkDestinations.Add(id, LinkDestinations[id]);
                }
                return ChangeSourceFileHelper.AreThereNewVersions(selectedLinkDestinations.Values.ToList(), GetPath(), _destinationFileName, openExcelFiles.OpenFilesNotInSourceOrPresDocFolder);
            }
            catch (Exception)
            {
                // no need to toast here. just show 2 result folder cards as usually as if no new version found.
                return false;
            }
        }

        /// <summary>
        /// Fills one candidate list for the change-source dialog. Files are looked up only when
        /// every selected link comes from one file; otherwise the list stays empty and
        /// AllLinksFromOneFile is false. For OpenFile, the lookup is limited to open workbooks
        /// outside the source and document folders.
        /// </summary>
        private ApiChangeSourceNewExcelVersions ChangeSourceGetNewExcelVersions(List<string> idlinksToChecks, NewExcelVersionType newExcelVersionType, OpenExcelFiles openExcelFiles)
        {
            ApiChangeSourceNewExcelVersions newExcelVersions = new ApiChangeSourceNewExcelVersions
            {
                NewExcelFiles = new List<SourceFileInformation>()
            };

            FileInfo[] newFiles = null;

            bool allLinksFromOneFile = ChangeSourceFileHelper.AllLinksFromOneFile(idlinksToChecks, LinkDestinations);

            newExcelVersions.AllLinksFromOneFile = allLinksFromOneFile;

            if (allLinksFromOneFile == true)
            {
                if (newExcelVersionType != NewExcelVersionType.OpenFile)
                {
                    newFiles = ChangeSourceFileHelper.GetNewFilesFromLinkInformation(idlinksToChecks, LinkDestinations, newExcelVersionType, GetPath(), null);
                }
                else
                {
                    List<string> filenamesOpenExceptDestFile = openExcelFiles.OpenFilesNotInSourceOrPresDocFolder;
                    newFiles = ChangeSourceFileHelper.GetNewFilesFromLinkInformation(idlinksToChecks, LinkDestinations, newExcelVersionType, GetPath(), filenamesOpenExceptDestFile);
                }

                if (newFiles != null)
                {
                    PopulateNewExcelFilesToReturn(newFiles, newExcelVersionType, openExcelFiles, newExcelVersions.NewExcelFiles);
                    // Takes the directory of the helper's first file, which is independent of the
                    // later sorting of the returned list.
                    newExcelVersions.CurrentFolder = newFiles[0].DirectoryName;
                }
            }

            // Only the new-destination-version list carries the display label.
            if (newExcelVersionType == NewExcelVersionType.NewPresVersion)
            {
                newExcelVersions.PresOrDoc = ChangeSourceStringToDisplay();
            }

            return newExcelVersions;
        }

        /// <summary>
        /// Converts found files to SourceFileInformation entries, each marked as found. For
        /// OpenFile the candidates came from open workbooks, so FileOpen is set true without asking
        /// Excel; other types check each path. LastWriteDate is a culture-formatted string, and the
        /// ticks keep a sortable value.
        /// </summary>
        private void PopulateNewExcelFilesToReturn(FileInfo[] newFiles, NewExcelVersionType newExcelVersionType, OpenExcelFiles openExcelFiles, List<SourceFileInformation> newExcelFiles)
        {
            foreach (FileInfo newFile in newFiles)
            {
                bool isFileOpen = false;
                if (newExcelVersionType != NewExcelVersionType.OpenFile)
                {
                    isFileOpen = openExcelFiles.IsWorkBookOpen(newFile.FullName);
                }
                else
                {
                    isFileOpen = true;
                }

                SourceFileInformation sourceFileInformation = new SourceFileInformation
                {
                    FullFileName = newFile.FullName,
                    FileName = Path.GetFileName(newFile.FullName),
                    FileFolder = Path.GetDirectoryName(newFile.FullName),
                    LastWriteDate = newFile.LastWriteTime.ToString(),
                    LastWriteDateTicks = newFile.LastWriteTime.Ticks,
                    FileFound = true,
                    FileOpen = isFileOpen
                };

                newExcelFiles.Add(sourceFileInformation);
            }

            newExcelFiles.Sort(SourceFileInformation.Compare);
        }

        /// <summary>
        /// Local paths get real metadata through FileInfo. Cloud paths are not read from disk, so
        /// their date string is empty, their ticks keep the default and IsCloudFile is set. Both
        /// branches report FileFound true.
        /// </summary>
        public SourceFileInformation GetFileDetails(string fullFilename)
        {
            if (!MITEZA.Utilities.CloudFileHelper.IsCloudPath(fullFilename))
            {
                FileInfo fileInfo = new FileInfo(fullFilename);

                return new SourceFileInformation
                {
                    FullFileName = fileInfo.FullName,
                    FileName = Path.GetFileName(fileInfo.FullName),
                    LastWriteDate = fileInfo.LastWriteTime.ToString(),
                    LastWriteDateTicks = fileInfo.LastWriteTime.Ticks,
                    FileFolder = fileInfo.DirectoryName,
                    FileFound = true,
                };
            }

            return new SourceFileInformation
            {
                FullFileName = fullFilename,
                FileName = MITEZA.Utilities.CloudFileHelper.GetFileNameFromCloudPath(fullFilename),
                LastWriteDate = "",
                FileFolder = MITEZA.Utilities.CloudFileHelper.GetFilePathFromCloudPath(fullFilename),
                FileFound = true,
                IsCloudFile = true
            };
        }


        /// <summary>
        /// Excel readiness is checked before the ids are looked up, so a not-ready state is
        /// reported even when ids are bad. The Excel application cache built here is released in
        /// finally. Success passes "update" to the result builder; the catch builds the result
        /// without it.
        /// </summary>
        public ApiLimValidationResult UpdateLinks(List<string> ids = null)
        {
            ApiLimValidationResult apiLimValidationResult = CheckIfExcelIsReadyForAutomation();
            if (apiLimValidationResult != null)
            {
                return apiLimValidationResult;
            }

            FENDALIO.OfficeAutomation.OpenExcelApplicationCache.Instance.BuildCache();

            Dictionary<string, ILinkDestination> selectedLinkDestinations;

            if (ids == null)
            {
                // A copy, so adding or removing entries in LinkDestinations during the update does
                // not change the selection.
                selectedLinkDestinations = new Dictionary<string, ILinkDestination>(LinkDestinations);
            }
            else
            {
                selectedLinkDestinations = new Dictionary<string, ILinkDestination>();
                foreach (string id in ids)
                {
                    selectedLinkDestinations.Add(id, LinkDestinations[id]);
                }
            }

            try
            {
                var updateAutomation = new LimUpdateAutomationAction(new List<ILinkDestination>(selectedLinkDestinations.Values));
                updateAutomation.Execute();
                return LinksValidationUiHelper.BuildApiLimValidationResult(selectedLinkDestinations, "update");
            }
            catch (Exception)
            {
                // Return ApiLimValidationResult but give no update results
                return LinksValidationUiHelper.BuildApiLimValidationResult(selectedLinkDestinations);
            }
            finally
            {
                FENDALIO.OfficeAutomation.OpenExcelApplicationCache.Instance.ReleaseCache();
            }
        }

        /// <summary>
        /// Registers the destination document's full path for the session, with false. An empty
        /// path yields only the file name; otherwise folder and name are joined with a backslash,
        /// e.g. "C:\Docs" and "a.pptx" give "C:\Docs\a.pptx".
        /// </summary>
        public void DisableNewVersionDetectionForFileForSession()
        {
            string fullFilePath = "";
            string path = GetPath();
            if (path == "")
            {
                fullFilePath = this._destinationFileName;
            }
            else
            {
                fullFilePath = path + "\\" + this._destinationFileName;
            }

            NewVersionDetectionSessionSetting.Instance.AddFileToCache(fullFilePath, false);
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException from the indexer before any action is created.
        /// </summary>
        public void ChangeScenario(string id, string scenario)
        {
            var changeScenarioAction = new LimChangeScenarioAutomationAction(LinkDestinations[id], scenario);
            changeScenarioAction.Execute();
        }

        /// <summary>
        /// Builds the scenario picker for the whole destination. It is enabled only when every link
        /// shares one source file, and the loop stops at the first different file. The current
        /// value starts as the first link's scenario and becomes "-2" once any non-null scenario
        /// differs; a null or empty value becomes "0". Both branches of the final insert put the
        /// "-2" entry first and the "0" entry second, ahead of the scenarios read from the first
        /// link's file.
        /// </summary>
        public ApiAllScenariosModelForDestination GetAllScenariosForDestinationFile()
        {
            string scenarioIDAllScenariosInSelectedFile = "-2";

            string scenarioIDNone = "0";
            bool isEnabled = true;
            bool isSelectedFileURL = true;

            string currentValueOfSelectedFile = scenarioIDAllScenariosInSelectedFile;
            ApiAllScenariosModelForDestination datatobeReturned = new ApiAllScenariosModelForDestination();

            if (LinkDestinations.Count > 0)
            {
                currentValueOfSelectedFile = LinkDestinations.First().Value.LinkInfo.SelectedScenario;
                string commonFileFullNamePath = LinkDestinations.First().Value.LinkInfo.FullFileName;
                foreach (ILinkDestination linkDestination in LinkDestinations.Values)
                {
                    if (!commonFileFullNamePath.Equals(linkDestination.LinkInfo.FullFileName))
                    {
                        isEnabled = false;
                        break;
                    }

                    // A cloud path for the common file sets isactive false.
                    if (MITEZA.Utilities.CloudFileHelper.IsCloudPath(commonFileFullNamePath))
                    {
                        isSelectedFileURL = false;
                    }

                    // A null scenario never forces the mixed value; only a non-null different one
                    // does. For example, "3","3",null stays "3", but "3","5" becomes "-2".
                    if (linkDestination.LinkInfo.SelectedScenario != null && !linkDestination.LinkInfo.SelectedScenario.Equals(currentValueOfSelectedFile))
                    {
                        currentValueOfSelectedFile = scenarioIDAllScenariosInSelectedFile;
                    }
                }
                datatobeReturned.ScenarioList = this.scenarioLinkManager.GetAllScenariosFromOneSource(commonFileFullNamePath);
            }
            else
            {
                isEnabled = false;
                datatobeReturned.ScenarioList = new List<ScenarioData>();
            }

            datatobeReturned.isEnabled = isEnabled;
            datatobeReturned.isactive = isSelectedFileURL;

            //we want all links with no scenario for backward compatibility to be able to change to no scenario
            if (currentValueOfSelectedFile == null || currentValueOfSelectedFile.Equals(""))
            {
                currentValueOfSelectedFile = scenarioIDNone; //to provide "No Scenario" as current value on UI
            }

            datatobeReturned.currentScenario = currentValueOfSelectedFile;

            ScenarioData scenarioNoScenario = new ScenarioData();
            scenarioNoScenario.Id = scenarioIDNone;
            scenarioNoScenario.ScenarioName = ResourceStrings.LIM_Scenarios_No_Scenarios;

            ScenarioData scenarioSetSCFAllScenarios = new ScenarioData();
            scenarioSetSCFAllScenarios.Id = scenarioIDAllScenariosInSelectedFile;
            scenarioSetSCFAllScenarios.ScenarioName = ResourceStrings.LIM_Scenarios_Set_All_Scenarios;

            if (datatobeReturned.ScenarioList.Count > 0)
            {
                datatobeReturned.ScenarioList.Insert(0, scenarioSetSCFAllScenarios);
                datatobeReturned.ScenarioList.Insert(1, scenarioNoScenario);
            }
            else
            {
                datatobeReturned.ScenarioList.Add(scenarioSetSCFAllScenarios);
                datatobeReturned.ScenarioList.Add(scenarioNoScenario);
            }

            return datatobeReturned;
        }

        /// <summary>
        /// Maps ids to their current SelectedScenario, which may be null. A null ids covers every
        /// link; listed ids must exist and be unique, or the indexer or Add throws.
        /// </summary>
        public Dictionary<string, string> IdToScenarioMapping(List<string> ids = null)
        {
            Dictionary<string, string> idToScenarioMapping = new Dictionary<string, string>();
            if (ids == null)
            {
                foreach (KeyValuePair<string, ILinkDestination> linkDestination in LinkDestinations)
                {
                    idToScenarioMapping.Add(linkDestination.Key, linkDestination.Value.LinkInfo.SelectedScenario);
                }
            }
            else
            {
                foreach (string id in ids)
                {
                    idToScenarioMapping.Add(id, LinkDestinations[id].LinkInfo.SelectedScenario);
                }
            }

            return idToScenarioMapping;
        }

        /// <summary>
        /// This is needed as all the GUI calls first in LIM won't go to their specific flow,
        /// that actually verifies they're ready, so we are faking the check by calling a specific flow earlier
        /// The flow chosen is just one that checks if Excel is in edit mode and verifies automation readyness
        /// </summary>
        private ApiLimValidationResult CheckIfExcelIsReadyForAutomation()
        {
            // Returns null when Excel is ready. Edit mode maps to a localized GLOBALERROR message,
            // and any other failure maps to its exception message. The application cache exists
            // only for the duration of the check.
            FENDALIO.OfficeAutomation.OpenExcelApplicationCache.Instance.BuildCache();
            try
            {
                FENDALIO.OfficeAutomation.OpenExcelApplicationCache.Instance.CheckIfExcelReadyForAutomation();
                OfficeReadinessTests.RunAllReadinessTests(); // for Office readiness and version
            }
            catch (ExcelInEditModeException)
            {
                return new ApiLimValidationResult { Result = "GLOBALERROR", Message = ResourceStrings.General_Validation_ExcelEditModeMessage };
            }
            catch (Exception ex)
            {
                return new ApiLimValidationResult { Result = "GLOBALERROR", Message = ex.Message };
            }
            finally
            {
                FENDALIO.OfficeAutomation.OpenExcelApplicationCache.Instance.ReleaseCache();
            }
            return null;
        }

        /// <summary>
        /// A null ids checks every link; the decision itself comes from
        /// CloudLinkingFeatureDiscoveryCheck.
        /// </summary>
        public bool CloudLinkingCheckShouldShowPrompt(List<string> ids)
        {
            List<ILinkDestination> selectedLinkDestinations;
            if (ids == null)
            {
                selectedLinkDestinations = LinkDestinations.Values.ToList();
            }
            else
            {
                selectedLinkDestinations = new List<ILinkDestination>();
                foreach (string id in ids)
                {
                    selectedLinkDestinations.Add(LinkDestinations[id]);
                }
            }
            return CloudLinking.CloudLinkingFeatureDiscoveryCheck(selectedLinkDestinations);
        }
        /// <summary>
        /// Disposes every non-null destination and the scenario manager. Pending clones in
        /// _newSourceLinkDestinationCache are disposed only by CleanNewSourceLinkDestinationCache
        /// or ChangeSourceUpdate.
        /// </summary>
        public void Dispose()
        {
            if (LinkDestinations != null)
            {
                foreach (KeyValuePair<string, ILinkDestination> item in LinkDestinations)
                {
                    if (item.Value != null)
                    {
                        item.Value.Dispose();
                    }
                }
                LinkDestinations.Clear();
            }
            if (scenarioLinkManager != null)
            {
                scenarioLinkManager.Dispose();
            }
            HasLinkDestinationsBeenBuilt = false;
        }

        /// <summary>
        /// Disposes destinations the same way Dispose does, but keeps the scenario manager and
        /// leaves HasLinkDestinationsBeenBuilt as it is. The dictionary object remains and is
        /// emptied, so other references to it see no entries.
        /// </summary>
        public void ClearLinkDestinations()
        {
            if (LinkDestinations != null)
            {
                foreach (KeyValuePair<string, ILinkDestination> item in LinkDestinations)
                {
                    if (item.Value != null)
                    {
                        item.Value.Dispose();
                    }
                }
                LinkDestinations.Clear();
            }
        }
    }
}
