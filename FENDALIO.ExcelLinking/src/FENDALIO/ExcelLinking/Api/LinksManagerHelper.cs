/*
 * Turns link destinations into the display rows used by the links API. Source rows group links by
 * display location or by source path, and each holds one summary row per link. Every summary row
 * and source row starts with placeholder scenario entries: Id "0" for no scenario and Id "-1" for
 * setting a scenario. ScenarioLinkManager later finds these entries by Id, appends the real
 * scenarios and moves the placeholders to the front. GetSourceFileInformation separately reports
 * where a link's source file is, when it was last written, and whether it is a cloud file or was
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.IO;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Utilities.Helper;
using System.IO;
using MITEZA.Linking;
using MITEZA.Scenarios;
using MITEZA.Utilities;
using MITEZA.WindowsHelper;
using MITEZA.ExcelAutomation;

namespace FENDALIO.ExcelLinking.Api
{
    internal static class LinksManagerHelper
    {
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when linkId is not a key, and nothing
        /// here catches it.
        /// </summary>
        public static SourceFileInformation GetSourceFileInformation(string linkId, Dictionary<string, ILinkDestination> linkDestinations)
        {
            string sourceFullFileName = linkDestinations[linkId].LinkInfo.FullFileName;
            string sourceFileName = linkDestinations[linkId].LinkInfo.FileName;
            string sourceLastWriteDate = "";
            string sourceFileFolder = "";
            bool fileFound = true;
            bool isCloudFile = false;

            // Only FileNotFoundException is caught. For a local file, the folder is set before the
            // lookup runs, so a missing file still returns its folder, an empty LastWriteDate and
            // FileFound false.
            try
            {
                if (!CloudFileHelper.IsCloudPath(sourceFullFileName))
                {
                    isCloudFile = false;
                    sourceFileFolder = Path.GetDirectoryName(sourceFullFileName);
                    sourceLastWriteDate = FileFinder.Find(sourceFullFileName).LastWriteTime.ToString();
                }
                else
                {
                    isCloudFile = true;
                    sourceFileFolder = CloudFileHelper.GetFilePathFromCloudPath(sourceFullFileName);
                    // Cloud paths are never checked on disk, so they always report FileFound true
                    // and an empty last write date.
                    sourceLastWriteDate = "";
                }

            }
            catch (FileNotFoundException)
            {
                fileFound = false;
            }

            return new SourceFileInformation
            {
                FullFileName = sourceFullFileName,
                FileName = sourceFileName,
                LastWriteDate = sourceLastWriteDate,
                FileFolder = sourceFileFolder,
                FileFound = fileFound,
                IsCloudFile = isCloudFile
            };
        }

        /// <summary>
        /// Rows are added to or updated in sourceList, which the caller owns. idCounterForSlide is
        /// passed by value, so ids run on from the given start only within this call, and the
        /// caller's variable is unchanged. For example, with a start of 1 and destinations
        /// enumerated as A and B on "Slide 1", then C on "Slide 2", in LOCATION mode: "Slide 1"
        /// gets id 1 with LinkCount 2, and "Slide 2" gets id 2.
        /// </summary>
        public static void BuildApiLimSourceRows(Dictionary<string, ILinkDestination> LinkDestinations, SortedDictionary<string, ApiLinkSource> sourceList, int idCounterForSlide, string DisplayType)
        {
            foreach (KeyValuePair<string, ILinkDestination> entry in LinkDestinations)
            {
                // SortedDictionary throws ArgumentNullException for a null key, for example a null
                // DisplayLocation in LOCATION mode. The catch below swallows it, so that
                // destination is silently left out of every row.
                try
                {
                    string sourceKey;
                    string thumbnailImage = string.Empty;
                    // The comparison is exact and case-sensitive. Any other value groups links by
                    // source file path and leaves the thumbnail empty.
                    if (DisplayType.Equals("LOCATION"))
                    {
                        sourceKey = entry.Value.DisplayLocation;
                        thumbnailImage = entry.Value.ThumbnailImage;
                    }
                    else
                    {
                        if (!CloudLinking.IsLinkPathCloudEnabled(entry.Value.LinkInfo.FullFileName))
                        {
                            sourceKey = entry.Value.LinkInfo.FullFileName;
                        }
                        else
                        {
                            sourceKey = FENDALIO.Linking.Helper.LinkingPathHelper.Combine(entry.Value.LinkInfo.Path, entry.Value.LinkInfo.FileName);
                        }
                    }
                    if (!sourceList.ContainsKey(sourceKey))
                    {
                        ApiLimSummaryRow apiSummaryRow = CreateApiLimSummaryRow(entry.Value, entry.Key);
                        List<ApiLimSummaryRow> apiListRow = new List<ApiLimSummaryRow> { apiSummaryRow };
                        // For cloud-enabled links, the path stored in FilePaths is built from Path
                        // and FileName instead of being taken from FullFileName.
                        string nonNullFullPath;
                        if (!CloudLinking.IsLinkPathCloudEnabled(entry.Value.LinkInfo.FullFileName))
                        {
                            nonNullFullPath = entry.Value.LinkInfo.FullFileName;
                        }
                        else
                        {
                            nonNullFullPath = FENDALIO.Linking.Helper.LinkingPathHelper.Combine(entry.Value.LinkInfo.Path, entry.Value.LinkInfo.FileName);
                        }
                        List<string> linkedFilePaths = new List<string> { nonNullFullPath };
                        List<ScenarioData> apiScenarioList = new List<ScenarioData>();
                        // Every source row starts with two entries: no scenario (Id "0") and a
                        // set-scenario entry (Id "-1"), whose label depends on the grouping mode
                        // and, for locations, on the plugin type.
                        apiScenarioList.Add(CreateNoScenarioData());

                        if (DisplayType.Equals("LOCATION"))
                        {
                            if (RegistryOfficeSettings.Default.PluginType == FENDALIO.Utilities.Enums.OfficeApplicationId.POWERPOINT11)
                            {
                                apiScenarioList.Add(CreateSetScenarioData(MITEZA.Localization.ResourceStrings.SetScenario_SetSlideScenario));
                            }
                            else
                            {
                                apiScenarioList.Add(CreateSetScenarioData(MITEZA.Localization.ResourceStrings.Linking_SetPageScenario));
                            }

                        }
                        else
                        {
                            apiScenarioList.Add(CreateSetScenarioData(MITEZA.Localization.ResourceStrings.SetScenario_SetSourceScenario));
                        }
                        // A new row starts with CurrentScenario "-1" and scenarios disabled.
                        // ScenarioLinkManager enables scenarios later when it loads the row's
                        // file.
                        sourceList.Add(sourceKey, new ApiLinkSource
                        {
                            id = idCounterForSlide,
                            SourceName = sourceKey,
                            FullPath = entry.Value.LinkInfo.FileName,
                            CurrentScenario = "-1",
                            ScenariosInSource = apiScenarioList,
                            ScenariosEnabled = false,
                            FilePaths = linkedFilePaths,
                            LinksInSource = apiListRow,
                            LinkCount = 1,
                            ThumbnailImage = thumbnailImage,
                            ThumbnailIndex = entry.Value.ThumbnailIndex
                        });
                        ++idCounterForSlide;
                    }
                    else
                    {
                        // This branch is reached only when the key already exists, so the lookup
                        // succeeds.
                        ApiLinkSource apiRow;
                        if (sourceList.TryGetValue(sourceKey, out apiRow))
                        {
                            // Each additional link raises the count and adds its summary row.
                            ++apiRow.LinkCount;
                            apiRow.LinksInSource.Add(CreateApiLimSummaryRow(entry.Value, entry.Key));
                            // A second distinct source file under the same key turns scenarios off
                            // for the row, because a single scenario list cannot apply to several
                            // files.
                            if (!apiRow.FilePaths.Contains(entry.Value.LinkInfo.FullFileName))
                            {
                                apiRow.ScenariosEnabled = false;
                                apiRow.FilePaths.Add(entry.Value.LinkInfo.FullFileName);
                            }
                        }
                    }
                }
                catch (ArgumentNullException)
                {
                }

            }
        }

        /// <summary>
        /// Builds one link's summary row. Its scenario list holds only the no-scenario entry, and
        /// the file's real scenarios are appended later by ScenarioLinkManager.
        /// </summary>
        public static ApiLimSummaryRow CreateApiLimSummaryRow(ILinkDestination destination, string linkId)
        {
            LinkInfo linkInformation = destination.LinkInfo;
            List<ScenarioData> apiScenarioList = new List<ScenarioData>();
            apiScenarioList.Add(CreateNoScenarioData());
            string scenario;
            // An empty selection maps to "0", the no-scenario id. A null SelectedScenario fails
            // this comparison and is copied through as null.
            if (linkInformation.SelectedScenario == "")
            {
                scenario = "0";
            }
            else
            {
                scenario = linkInformation.SelectedScenario;
            }

            string nonNullFullPath;
            //We need to combine the path and filename because they do not exist in the instance where
            //    a user full copy/pastes a slide or copies a slides.
            if (!CloudLinking.IsLinkPathCloudEnabled(linkInformation.FullFileName))
            {
                nonNullFullPath = linkInformation.FullFileName;
            }
            else
            {
                nonNullFullPath = FENDALIO.Linking.Helper.LinkingPathHelper.Combine(linkInformation.Path, linkInformation.FileName);
            }

            // This flag uses CloudFileHelper.IsCloudPath, while the path choice above uses
            // CloudLinking.IsLinkPathCloudEnabled, so the two checks can be changed independently.
            bool enableChildLinkScenario;
            if (CloudFileHelper.IsCloudPath(linkInformation.FullFileName))
            {
                enableChildLinkScenario = false;
            }
            else
            {
                enableChildLinkScenario = true;
            }
            
            return new ApiLimSummaryRow
            {
                Id = linkId,
                DestinationType = destination.DestinationType.ToString(),
                SourceType = destination.LinkInfo.SourceType.ToString(),
                DisplayName = destination.DisplayName,
                DisplayLocation = destination.DisplayLocation,
                DefaultDisplayName = destination.LinkInfo.DefaultDisplayName,
                Sheet = linkInformation.Sheet,
                SourceAddress = linkInformation.Address,
                SourceFile = linkInformation.FileName,
                SourceFullFileName = nonNullFullPath,
                LastUpdated = linkInformation.LastUpdate.ToString(),
                CurrentScenario = scenario,
                IsChildlinkScenarioEnabled = enableChildLinkScenario,
                ScenarioList = apiScenarioList
            };
        }

        /// <summary>
        /// Id "0" is the entry that ScenarioLinkManager searches for and keeps at the top of each
        /// dropdown.
        /// </summary>
        public static ScenarioData CreateNoScenarioData()
        {
            return new ScenarioData
            {
                Id = "0",
                ScenarioName = MITEZA.Localization.ResourceStrings.SetScenario_NoScenario
            };
        }

        /// <summary>
        /// Id "-1" matches the CurrentScenario value that a source row shows when its links do not
        /// all share one scenario.
        /// </summary>
        public static ScenarioData CreateSetScenarioData(string scenarioName)
        {
            return new ScenarioData
            {
                Id = "-1",
                ScenarioName = scenarioName
            };
        }

    }
}
