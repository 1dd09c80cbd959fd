/*
 * Repairs broken chart links by getting or opening the source workbook through the Excel
 * automator, finding the chart that best matches what the link stored, and writing that chart's
 * sheet, name, GUID and address back into the LinkInfo. RepairBrokenLinks picks out chart links,
 * times each repair and sums the times per workbook. RepairChartLink searches in stages: an exact
 * GUID match among embedded charts, then the best score among those charts without a GUID match,
 * then a chart sheet looked up by the name parsed from the link, then every chart sheet, then
 * every embedded chart again. ChartLinkRepairInfo holds one chart's identity and its match flags
 * and score. The first stage that matches changes the LinkInfo and stops the search; if none
 * matches, the link is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Utilities;
using MITEZA.Automators;
using MITEZA.Settings;

using FENDALIO.ExcelWrappers.Utils;

namespace FENDALIO.Linking
{
    public class LinkingUtils
    {
        /// <summary>
        /// Repairs the given link if it is a Chart link
        /// </summary>
        /// <param name="brokenLink"></param>
        public static void RepairBrokenLink(ILinkDestination brokenLink)
        {
            // The single link is wrapped in a list, and the timing dictionary returned for it is
            // not used.
            RepairBrokenLinks(new List<ILinkDestination> { brokenLink });
        }

        /// <summary>
        /// Goes through the collection of links and repairs them if they are chart links
        /// </summary>
        /// <param name="brokenLinks"></param>
        /// <returns>The paths of repaired chart links with time duration to open and close files</returns>
        public static Dictionary<string, double> RepairBrokenLinks(IEnumerable<ILinkDestination> brokenLinks)
        {
            // Keyed by full file name. Times of broken chart links that point to the same
            // workbook are summed.
            Dictionary<string, double> linkPathAndTime = new Dictionary<string, double>();
            // Links whose source type is not Chart are skipped and get no entry in the result.
            foreach (var brokenLink in brokenLinks)
            {
                if (brokenLink.LinkInfo.SourceType == SourceType.Chart)  
                {
                    // The stopwatch covers the whole repair, including getting or opening the
                    // workbook, even when the repair returns early without changing anything.
                    var sw = new Stopwatch();
                    sw.Start();
                    RepairChartLink(brokenLink);
                    sw.Stop();
                    double previousTime;
                    // TryGetValue leaves previousTime at 0 for a new key, so times add up per
                    // workbook; for example, two chart links to one file taking 120 ms and 30 ms
                    // give 150. The key stays the same after the repair because UpdateLinkInfo
                    // does not change the path or file name.
                    linkPathAndTime.TryGetValue(brokenLink.LinkInfo.FullFileName, out previousTime);
                    linkPathAndTime[brokenLink.LinkInfo.FullFileName] = previousTime + sw.ElapsedMilliseconds;
                }
            }
            return linkPathAndTime;
        }

        private static void RepairChartLink(ILinkDestination ld)
        {
            // Only links that failed validation because the object or the sheet was not found are
            // repaired; any other result returns before the workbook is touched.
            if (ld.ValidationResult != ValidationResult.ObjectNotFound &&
                ld.ValidationResult != ValidationResult.SheetNotFound) return;

            var hasGuid = !ld.LinkInfo.SourceObjectGuid.Equals(Guid.Empty);
            // A link with neither an address nor a GUID is left alone.
            if (String.IsNullOrEmpty(ld.LinkInfo.Address) && !hasGuid) return;

            ComApiOfficeAutomator<Application, Workbook> excelAutomator = ExcelComApiAutomator.GetFromContext();
            // The workbook is not closed here after the search.
            var wb = excelAutomator.GetOrOpenFile(ld.LinkInfo.FullFileName, false);

            // Candidates from the GUID pass are kept for the scoring pass; when the link has no
            // GUID the list stays empty and the scoring pass is skipped.
            var searchInfo = new List<ChartLinkRepairInfo>();

            // search for any matching guid
            if (hasGuid)
            {
                using (var worksheets = wb.Worksheets)
                {
                    for (int j = 0; j < worksheets.Count; j++)
                    {
                        using (var ws = worksheets[j])
                        using (var chartObjects = ws.ChartObjects())
                        {
                            for (int k = 0; k < chartObjects.Count; k++)
                            {
                                using (var chObj = chartObjects[k])
                                using (var chart = chObj.Chart)
                                {
                                    var info = new ChartLinkRepairInfo(ld.LinkInfo, chart);
                                    // The first embedded chart whose GUID equals the link's GUID
                                    // wins; returning from inside the using blocks still disposes
                                    // the wrappers.
                                    if (info.GuidMatches)
                                    {
                                        // this is it
                                        info.UpdateLinkInfo(ld.LinkInfo);
                                        return;
                                    }

                                    // Only charts without a GUID match are added, so no candidate
                                    // in this list can score the GUID points.
                                    searchInfo.Add(info);
                                }
                            }
                        }
                    }
                }
            }

            // matching guid not found, search for anything in info list that contains the highest possible score
            // since Chart guids hasn't been found for Charts created pre-MELMEFEN 7.3, use this search parameters
            if (searchInfo.Count > 0)
            {
                // The comparison behind Max looks at RankingScore alone, so candidates with equal
                // scores are not told apart by anything else.
                var info = ChartLinkRepairInfo.GetHighestRankedRepairInfo(searchInfo);
                // The best possible score without the GUID is 3 (name and address 2 plus type 1);
                // a candidate is accepted only if name, address and type all match.
                if (info.HasHighestPossibleScoreWithoutGuid)
                {
                    info.UpdateLinkInfo(ld.LinkInfo);
                    return;
                }
            } 
            // we need to check embedded charts and chart sheets
            // embedded format is ShortName - ChartType - Address [- optional count number]
            ChartLinkNameInfo chartLinkNameInfo = new ChartLinkNameInfo(ld.LinkInfo.Name);
            // Names with a single part skip the chart sheet and embedded name searches, leaving
            // the link unchanged.
            if (chartLinkNameInfo.NamePartsCount > 1)
            {
                string chartName = chartLinkNameInfo.Name;
                // named/standalone worksheets are not in the ChartSheet collection
                // Note: we need to try both named and standalone chart sheets separately
                // as the name can have different spaces. Embedded charts are examined in the next loop.
                Chartsheet chartSheet = null;
                // The finally block disposes the chart sheet found by name, including when a match
                // returns early or the lookup throws.
                try
                {
                    // first try without removing whitespaces
                    chartSheet = wb.GetChartsheetByName(chartName);
                    // if not found, try it once again with removing whitespaces
                    if (chartSheet == null)
                        chartSheet = wb.GetChartsheetByName(chartName.Replace(" ", ""));

                    if (chartSheet != null)
                    {
                        using (var chart = chartSheet.Chart())
                        {
                            var info = new ChartLinkRepairInfo(ld.LinkInfo, chart);
                            // Chart sheets are accepted on type and address alone; the name is not
                            // compared here.
                            if (info.TypeMatches && info.AddressMatches)
                            {
                                info.UpdateLinkInfo(ld.LinkInfo);
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (chartSheet!=null)
                    {
                        chartSheet.Dispose();
                    }
                }


                // Every chart sheet is scanned, because the lookup by name can miss when spacing
                // in the name differs.
                using (var chartsheets = wb.Chartsheets)
                {
                    for (int c = 0; c < chartsheets.Count; c++)
                    {
                        // The chartSheet variable is reused here, and each chart sheet is disposed
                        // at the end of its own iteration.
                        using (chartSheet = chartsheets[c])
                        using (var chart = chartSheet.Chart())
                        {
                            var info = new ChartLinkRepairInfo(ld.LinkInfo, chart);
                            if (info.TypeMatches && info.AddressMatches)
                            {
                                info.UpdateLinkInfo(ld.LinkInfo);
                                return;
                            }
                        }
                    }
                }

                // search embedded charts
                using (var worksheets = wb.Worksheets)
                {
                    for (int j = 0; j < worksheets.Count; j++)
                    {
                        using (var ws = worksheets[j])
                        using (var chartObjects = ws.ChartObjects())
                        {
                            for (int k = 0; k < chartObjects.Count; k++)
                            {
                                using (var chObj = chartObjects[k])
                                using (var chart = chObj.Chart)
                                {
                                    var info = new ChartLinkRepairInfo(ld.LinkInfo, chart);
                                    // This pass runs even for links without a GUID, and accepts
                                    // either type and address or name and address, so a chart with
                                    // a changed type can still be found by its name.
                                    if ((info.TypeMatches && info.AddressMatches) ||
                                        info.NameAndAddressMatches)
                                    {
                                        info.UpdateLinkInfo(ld.LinkInfo);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snapshot of one chart's sheet name, chart name, type, GUID and series source ranges,
        /// with flags saying how each compares with a LinkInfo; the flags are set once in the
        /// constructor.
        /// </summary>
        public class ChartLinkRepairInfo : IComparable
        {
            
            /// <summary>
            /// The weights are distinct powers of two, so every combination of matches gives its
            /// own sum from 0 to 7.
            /// </summary>
            private const int MatchingGuidScore = 4;
            private const int MatchingNameAndAddressScore = 2;
            private const int MatchingTypeScore = 1;

            public string SheetName { get; private set; }
            public string ChartName { get; private set; }
            public string ChartType { get; private set; }
            public Guid ChartGuid { get; private set; }
            public string ChartAddres { get; private set; }
            public bool GuidMatches { get; private set; }
            public bool NameMatches { get; private set; }
            public bool AddressMatches { get; private set; }
            // same name embedded charts have the same name; additional number identifies the chart order
            public bool NameAndAddressMatches { get { return NameMatches && AddressMatches; } }
            public bool TypeMatches { get; private set; }

            private ChartLinkNameInfo _chartLinkNameInfo;

            public bool HasHighestPossibleScore
            {
                // True only at 4 + 2 + 1 = 7, meaning GUID, name and address, and type all match.
                get { return RankingScore == (MatchingGuidScore + MatchingNameAndAddressScore + MatchingTypeScore); }
            }

            public bool HasHighestPossibleScoreWithoutGuid
            {
                // True only at exactly 3; a candidate that also matches the GUID scores 7 and does
                // not count.
                get { return RankingScore == MatchingNameAndAddressScore + MatchingTypeScore; }
            }

            public int RankingScore
            {
                get
                {
                    // For example, a chart matching only the type scores 1, and one matching name,
                    // address and type scores 3.
                    return (GuidMatches ? MatchingGuidScore : 0) +
                           (NameAndAddressMatches ? MatchingNameAndAddressScore : 0) +
                           (TypeMatches ? MatchingTypeScore : 0);
                }
            }

            public ChartLinkRepairInfo(LinkInfo linkInfo, Chart chart)
            {
                using (ChartObject co = chart.ChartObject)
                {
                    // embedded chart
                    if (co != null)
                    {
                        using (var ws = co.Worksheet)
                        {
                            SheetName = ws.Name;
                        }
                        ChartName = co.Name;
                        ChartGuid = LinkingMetadataHelper.GetAttachedChartGuid(co.Chart);
                    }
                    // standalone Chart or ChartSheet
                    else
                    {
                        // Standalone charts and chart sheets get an empty sheet name and
                        // Guid.Empty.
                        SheetName = String.Empty;
                        ChartName = chart.Name;
                        ChartGuid = Guid.Empty;
                    }
                    // The type is the enum's text, compared at 838 with the type part parsed from
                    // the link name, so both must spell it the same way.
                    ChartType = chart.ChartType.ToString();
                    ChartAddres = chart.GetSeriesSourceRanges();
                }
                _chartLinkNameInfo = new ChartLinkNameInfo(chart);

                // Uses Equals, so a link whose GUID is Guid.Empty matches every chart that has no
                // GUID, including standalone charts.
                GuidMatches = linkInfo.SourceObjectGuid.Equals(ChartGuid);
                
                // Chart Names lately are built with a new format, so we need to get just the Custom Name to compare it
                ChartLinkNameInfo chartLinkNameInfoLI = new ChartLinkNameInfo(linkInfo.Name);
                // Both names go through ChartLinkNameInfo and only the parsed name parts are
                // compared, with ordinal, case-sensitive Equals.
                NameMatches = _chartLinkNameInfo.Name.Equals(chartLinkNameInfoLI.Name);
                TypeMatches = ChartType.Equals(chartLinkNameInfoLI.Type);
                // The series source ranges must equal the stored address exactly; a null address
                // never matches.
                AddressMatches = linkInfo.Address != null && linkInfo.Address.Equals(ChartAddres);
            }

            /// <summary>
            /// Only the sheet, name, GUID and address are overwritten; the path, file name and
            /// display names stay as they were. The name is rebuilt from the chart's own
            /// ChartLinkNameInfo.
            /// </summary>
            public void UpdateLinkInfo(LinkInfo li)
            {
                li.Sheet = SheetName;
                li.Name = _chartLinkNameInfo.ToString();
                li.SourceObjectGuid = ChartGuid;
                li.Address = ChartAddres;
            }

            /// <summary>
            /// The default display name becomes the chart title when there is one, otherwise the
            /// chart name; the display name follows it only when the user has not set a custom one.
            /// </summary>
            public void UpdateChartDisplayName(LinkInfo li, Chart chart)
            {
                if(chart.HasTitle)
                {
                    li.DefaultDisplayName = chart.GetChartTitle();
                }
                else
                {
                    li.DefaultDisplayName = chart.Name;
                }
                if(!li.HasCustomDisplayName)
                {
                    li.DisplayName = li.DefaultDisplayName;
                }
            }

            public static ChartLinkRepairInfo GetHighestRankedRepairInfo(List<ChartLinkRepairInfo> infos)
            {
                // The caller only passes a non-empty list.
                return infos.Max();
            }

            public int CompareTo(object obj)
            {
                // Ordering uses the ranking score alone; null or any other type throws
                // ArgumentException.
                ChartLinkRepairInfo repairInfo = obj as ChartLinkRepairInfo;
                if (repairInfo != null)
                {
                    var result = RankingScore.CompareTo(repairInfo.RankingScore);
                    switch (result)
                    {
                        case -1:
                            return -1;
                        case 1:
                            return 1;
                        default:
                            return 0;
                    }
                }

                throw new ArgumentException("Object is not a ChartRepairInfo");
            }

        }

        
    }
}
