using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using MITEZA.Linking;
using FENDALIO.Logging;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using FENDALIO.Linking.Api;
using FENDALIO.Interfaces;

using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Supports copying a range to clipboard so that it can be paste as a picture in PowerPoint.
    /// </summary>
    public static class ExcelLinkManager
    {
        /// <summary>
        /// At 1000 or more workbook names a warning toast is shown, but the copy still goes ahead.
        /// </summary>
        private static int NAMED_RANGES_MAX_NUMBER = 1000;

        /// <summary>
        /// Called on MainThread.
        /// </summary>
        /// <param name="app"></param>
        public static void Copy(Application app, UsageTracking.UsageTrackingToken usageTrackingToken = null)
        {
            // Every selected item is exported into a LinkInfo, and all of them are placed on the
            // link clipboard together, with a timing per item sent for usage tracking.
            using (Selection selection = app.Selection)
            {
                Cell exActiveCell;
                bool isSelectionAnActiveCell = app.TryGetActiveCell(out exActiveCell);
                bool selectionCharts = false;
                using (exActiveCell)
                {
                    List<ILinkSource> linkSources = null;

                    try
                    {
                        //If None is returned... Cancel right away
                        linkSources = LinkSourceForCopyFactory.Instance.Get(selection);

                        //Since it's a deep copy.. we will need to clean up
                        if (linkSources != null && linkSources.Count > 0)
                        {
                            LinkInfo[] links = new LinkInfo[linkSources.Count];
                            List<SourceFileNameRangesDto> sourceFileList = new List<SourceFileNameRangesDto>();
                            int i = 0;
                            while (i < linkSources.Count)
                            {
                                // The check runs for every item. It returns false only when there
                                // is no active workbook, and in that case the copy stops without
                                // putting anything on the clipboard.
                                if (HighNamedRangesNumberWarning(app) == true)
                                {
                                    Stopwatch sw = Stopwatch.StartNew();

                                    links[i] = linkSources[i].Export(true);

                                    sw.Stop();
                                    sourceFileList.Add(new SourceFileNameRangesDto()
                                    {
                                        DurationInMs = (int)sw.ElapsedMilliseconds,
                                        NameRangeCount = links[i].WorkbookNameRangeCount
                                    });
                                }
                                else
                                {
                                    return;
                                }

                                if (linkSources[i] is ChartLinkSource)
                                {
                                    selectionCharts = true;
                                }

                                i++;
                            }

                            LinkClipboard.Instance.SetClipboardData(links);

                            if (usageTrackingToken != null)
                            {
                                SourceDetails sourceDetails = new SourceDetails()
                                {
                                    SourceFileCount = sourceFileList.Count,
                                    SourceFiles = sourceFileList.Select((s, idx) => new { Key = "SourceFile" + (idx + 1), Value = s }).ToDictionary(s => s.Key, s => (IKibanaDto)s.Value)
                                };
                                usageTrackingToken.AdditionalMetrics.Add("NumberOfUpdatedLinks", links.Length.ToString());
                                usageTrackingToken.AdditionalMetrics.Add("SourceDetails", Newtonsoft.Json.JsonConvert.SerializeObject(sourceDetails, Newtonsoft.Json.Formatting.Indented));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // COMException HResult -2147467263 0x80004001 (E_NOTIMPL) is being thrown for Group objects
                        //    The COMException error code for Group objects is E_NOTIMPL which
                        //    is currently thrown by Charts only
                        //    This error code is wrapped with an Exception object without HResult
                        //    to non-COM objects
                        if (ex.HResult == -2147467263 || ex.HResult == -2146827284)
                        {
                            throw new LinkingUnSupportedChartException();
                        }

                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        // The sources hold COM objects, so they are disposed on every path,
                        // including the early return.
                        DisposableListManager.DisposeAndClear(linkSources);
                    }

                    //We need to reselect the cell that was clicked no matter
                    if (!selectionCharts & isSelectionAnActiveCell == true && exActiveCell != null)
                    {
                        exActiveCell.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true whenever there is an active workbook, warning as well when the name count
        /// reaches the limit; returns false only when there is no active workbook.
        /// </summary>
        private static bool HighNamedRangesNumberWarning(Application app)
        {
            Workbook wb = null;
            if (app.TryGetActiveWorkbook(out wb, false))
            {
                using (wb)
                {
                    using (Names names = wb.Names)
                    {
                        if (names.Count >= NAMED_RANGES_MAX_NUMBER)
                        {
                            ToastNotificationManager.Instance.Show(ResourceStrings.HigherNumberOfNamedRangesDetectedWarning, ToastNotificationType.ErrorOrWarning);
                            return true;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks to see if a Range is selected. If a chart is selected, it assumes that it will be
        /// the range and returns true.
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        public static bool IsSelectionValidForCopy(Workbook workbook = null)
        {
            // Without a workbook there is no selection to copy.
            if (workbook == null)
            {
                return false;
            }

            // for the copy command we will check only on if workbook level protection
            using (Application app = workbook.Application)
            {
                using (Selection selection = app.Selection)
                {
                    if (selection != null)
                    {
                        Range range = null;
                        if (selection.TryGetRange(out range))
                        {
                            using (range)
                            {
                                return range.IsValidForCopy;
                            }
                        }
                        else if (app.IsSelectionCharts())
                        {
                            // For a chart selection no worksheet is passed, so only the selection
                            // type is checked, and that returns true.
                            return IsSelectionValidForCopy(ExcelSelectionType.ChartObject);
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns if workbook is protected or not for the operations that require writing to file.
        /// Update uses this method.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="worksheet"></param>
        /// <returns></returns>
        public static bool IsSelectionValidForCopy(ExcelSelectionType type, Worksheet worksheet = null)
        {
            // We validated workbook rename for the operation where we write into files.
            if (worksheet != null)
            {
                using (Workbook workbook = worksheet.Workbook)
                {
                    if (!IsWorkbookValidForCopy(workbook))
                    {
                        return false;
                    }

                }
            }

            // The Range branch reads worksheet.Workbook, so a worksheet has to be passed whenever
            // the type is Range.
            if (type == ExcelSelectionType.Range) // One or more contiguous cells
            {
                using (Workbook workbook = worksheet.Workbook)
                using (Application app = workbook.Application)
                using (Selection selection = app.Selection)
                {
                    Range r = null;
                    if (selection != null && selection.TryGetRange(out r))
                    {
                        using (r)
                        {
                            return r.IsValidForCopy;
                        }
                    }
                }
            }

            // The user cannot copy/link multiple Ranges
            if (type == ExcelSelectionType.Ranges) // The selection contains multiple rows or columns
            {
                // A multi-area selection can never be copied.
                return false;
            }

            return true;
        }

        /// <summary>
        /// The workbook passed in is disposed here, so callers must not use it afterwards.
        /// </summary>
        public static bool IsWorkbookValidForCopy(Workbook workbook)
        {
            using(workbook) //Required Dispose
            using (Application app = workbook.Application)
            {
                if (workbook == null && app.WorkbooksCount > 0)
                {
                    Workbook activeWorkbook = null;
                    if (app.TryGetActiveWorkbook(out activeWorkbook, false) && activeWorkbook != null)
                    {
                        using (activeWorkbook) // Required Dispose
                        {
                            return ExcelUtils.IsWorkbookCopyable(activeWorkbook);
                        }
                    }
                    else
                        return false;
                }
                else
                {
                    return ExcelUtils.IsWorkbookCopyable(workbook);
                }
            }
        }

        public static LinkInfo GetUpdatedLinkInfo(ILinkDestination dest, bool maintainDimension = false, LinkOperation linkOperation = LinkOperation.Update)
        {            
            ILinkSource source = null;
            try
            {
                if (linkOperation == LinkOperation.Paste)
                {
                    source = LinkSourceForPasteFactory.Instance.GetLinkSourceFromLinkDestination(dest);
                }
                else
                {
                    source = LinkSourceForUpdateFactory.Instance.GetLinkSourceFromLinkDestination(dest);

                    // The effective file name is used only when cloud linking is neither supported
                    // nor enabled with any provider.
                    if (!CloudLinking.IsCloudLinkingSupported() && !CloudLinking.IsAtLeastOneCloudLinkingProviderEnabled()) //Temporary Check
                    {
                        // If the path is OneDrive or SharePoint, get the appropriate file path
                        source.LinkInfo.FullFileName = PresentationUtils.GetEffectiveFullFilename(source.LinkInfo.FullFileName);
                    }
                }

                // The source is disposed in finally, but the LinkInfo it returns is still valid
                // after that.
                source.Export();

                return source.LinkInfo;
            }
            finally
            {
                // Dispose of the excel objects.
                if (source != null)
                {
                    source.Dispose();
                }
            }
        }

        /// <summary>
        /// The source is not disposed here; when it is a range source, the caller gets it through
        /// rngLinkSource and owns it.
        /// </summary>
        public static LinkInfo GetUpdatedLinkInfo(ILinkDestination dest, out RangeLinkSource rngLinkSource, bool maintainDimension = false, LinkOperation linkOperation = LinkOperation.Update)
        {
            ILinkSource source = null;

            if (linkOperation == LinkOperation.Paste)
            {
                source = LinkSourceForPasteFactory.Instance.GetLinkSourceFromLinkDestination(dest);
            }

            else
            {
                source = LinkSourceForUpdateFactory.Instance.GetLinkSourceFromLinkDestination(dest);

                if (source.LinkInfo != null && !CloudLinking.IsLinkPathCloudEnabled(source.LinkInfo.FullFileName)) //Temporary Check
                {
                    // If the path is OneDrive or SharePoint, get the appropriate file path
                    source.LinkInfo.FullFileName = PresentationUtils.GetEffectiveFullFilename(source.LinkInfo.FullFileName);
                }
            }

            source.Export();

            rngLinkSource = source as RangeLinkSource;

            return source.LinkInfo;
        }

        public static RangeLinkSource GetRangeLinkSource(ILinkDestination dest)
        {
            try
            {
                // Returns null both when the lookup fails, after logging the error, and when the
                // source is not a range source.
                return LinkSourceForPasteFactory.Instance.GetLinkSourceFromLinkDestination(dest) as RangeLinkSource;
            }
            catch(Exception ex)
            {
                Logger.Default.Error(ex.Message);
                return null;
            }
        }
    }
}
