/*
 * Checks that a chart link's source still exists in its Excel workbook and, when it does not,
 * tries to relink the link to a chart found elsewhere in the same workbook. ValidateSheet finds
 * either the chart sheet named by the link, when no sheet name is set, or the named worksheet.
 * ValidateObject looks for the embedded chart on that worksheet and falls back to
 * ValidateSheetMoved. That search tries a GUID match, then the best-ranked candidate, then charts
 * whose type and address match, and writes what it finds back into the link info. The found sheet,
 * chart sheet and chart are kept in fields, so ValidateObject skips its search when either chart
 * field is already set.
 */
using System;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.Linking.Validators
{
    public class ChartSourceValidator : ExcelSourceValidator
    {
        /// <summary>
        /// Worksheet found by ValidateSheet when the link names a sheet; Dispose releases it.
        /// </summary>
        private ExcelWrappers.Worksheet _sourceSheet;
        /// <summary>
        /// Chart sheet found by ValidateSheet when the link has no sheet name; while it is set,
        /// ValidateObject does no search.
        /// </summary>
        private ExcelWrappers.Chartsheet _sourceChartsheet;
        /// <summary>
        /// Embedded chart found by ValidateObject; Dispose releases it.
        /// </summary>
        private ExcelWrappers.Chart _sourceChart;

        public ChartSourceValidator(LinkInfo li): base(li)
        {
            _sourceSheet = null;
            _sourceChart = null;
        }

        /// <summary>
        /// Disposes the chart and worksheet wrappers held in fields and sets them to null, so a
        /// second call skips them.
        /// </summary>
        public override void Dispose()
        {
            if (null != this._sourceChart)
            {
                this._sourceChart.Dispose();
                this._sourceChart = null;
            }

            if (null != this._sourceSheet)
            {
                this._sourceSheet.Dispose();
                this._sourceSheet = null;
            }
        }

        protected override bool ValidateSheet()
        {
            // The workbook at the effective path is looked up through the automator of the current
            // context.
            var workbook = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath);
            // An empty sheet name means the link points at a chart sheet, which is looked up by
            // the link's Name instead of a worksheet.
            if (String.IsNullOrEmpty(_linkInfo.Sheet))
            {	
                _sourceChartsheet = workbook.GetChartsheetByName(_linkInfo.Name);

                if (_sourceChartsheet == null)
                {
                    _errorMsg = String.Format("The linked object \"{0}\" was not found in book \"{1}\".", _linkInfo.Name, _linkInfo.FileName);
                    return false;
                }
            }
            else
            {
                using (var worksheets = workbook.Worksheets)
                {

                    // Sheet names may come with single quotes doubled, as in a quoted reference,
                    // so a second try collapses each pair: Q1''s becomes Q1's. The field holds
                    // whatever the last try wrote to it.
                    if (!worksheets.TryGetSheetByName(_linkInfo.Sheet, out _sourceSheet)
                        && !worksheets.TryGetSheetByName(_linkInfo.Sheet.Replace("''","'"), out _sourceSheet))
                    {
                        _errorMsg = String.Format("The Sheet \"{0}\" was not found in Book \"{1}\".", _linkInfo.Sheet, _linkInfo.FileName);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Searches the workbook for the linked chart in another place and, on success, updates the
        /// link info to point at it and clears the error message. It returns false at once when the
        /// link has neither an address nor a GUID, since nothing could be matched.
        /// </summary>
        protected override bool ValidateSheetMoved()
        {
            var valueFound = false;

            // Guid.Empty counts as no GUID.
            var sourceObjectGuidSet = !_linkInfo.SourceObjectGuid.Equals(Guid.Empty);

            if (String.IsNullOrEmpty(_linkInfo.Address) && !sourceObjectGuidSet)
            {
                return false;
            }

            var workbook = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath);

            // Repair infos for charts whose GUID did not match, kept for ranking if no GUID match
            // turns up.
            var aChartLinkRepairInfos = new List<LinkingUtils.ChartLinkRepairInfo>();

            if (sourceObjectGuidSet)
            {
                using (var worksheets = workbook.Worksheets)
                {
                    // The outer loop stops once valueFound is set; the break below only leaves the
                    // loop over chart objects on the current worksheet.
                    for (var currentSheetIndex = 0; currentSheetIndex < worksheets.Count && !valueFound; currentSheetIndex++)
                    {
                        using (var worksheet = worksheets[currentSheetIndex])
                        {
                            using (var chartObjects = worksheet.ChartObjects())
                            {
                                for (int currentChartObjectIndex = 0; currentChartObjectIndex < chartObjects.Count; currentChartObjectIndex++)
                                {
                                    using(var chartObject = chartObjects[currentChartObjectIndex])
                                    using(var chart = chartObject.Chart)
                                    {
                                        var chartLinkRepairInfo = new LinkingUtils.ChartLinkRepairInfo(this._linkInfo, chart);
                                        // A GUID match is taken as the chart, and both the link
                                        // info and the chart's display name are updated from it.
                                        if (chartLinkRepairInfo.GuidMatches)
                                        {
                                            chartLinkRepairInfo.UpdateLinkInfo(this._linkInfo);
                                            chartLinkRepairInfo.UpdateChartDisplayName(_linkInfo, chart);
                                            valueFound = true;
                                            break;
                                        }
                                        else
                                        {
                                            aChartLinkRepairInfos.Add(chartLinkRepairInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Without a GUID match, the best-ranked candidate is used only if it has the top score
            // reachable without a GUID. The list is empty when no GUID was set, so this step is
            // then skipped.
            if (!valueFound && aChartLinkRepairInfos.Count > 0)
            {
                var highestRankedInfo = LinkingUtils.ChartLinkRepairInfo.GetHighestRankedRepairInfo(aChartLinkRepairInfos);
                if (highestRankedInfo.HasHighestPossibleScoreWithoutGuid)
                {
                    highestRankedInfo.UpdateLinkInfo(this._linkInfo);
                    valueFound = true;
                }
            }

            //Special case - didnt find chart based on guid.
            if (!valueFound)
            {
                ChartLinkNameInfo nameInfo = new ChartLinkNameInfo(this._linkInfo.Name);
                // The name-based search runs only when the link's Name has more than one part.
                if (nameInfo.NamePartsCount > 1)
                {
                    string NameOnly = nameInfo.Name;
                    ExcelWrappers.Chartsheet aChartSheet = null;
                    try
                    {
                        // Tries the chart sheet named by the name part, then the same name with
                        // every space removed, so "Chart 1" becomes "Chart1".
                        aChartSheet = workbook.GetChartsheetByName(NameOnly);
                        if (null == aChartSheet)
                        {
                            aChartSheet = workbook.GetChartsheetByName(NameOnly.Replace(" ", ""));
                        }

                        if (null != aChartSheet)
                        {
                            using (ExcelWrappers.Chart chart = aChartSheet.Chart())
                            {
                                LinkingUtils.ChartLinkRepairInfo chartLinkRepairInfo = new LinkingUtils.ChartLinkRepairInfo(this._linkInfo, chart);
                                // A chart sheet is accepted only when both its chart type and its
                                // address match.
                                if (chartLinkRepairInfo.TypeMatches && chartLinkRepairInfo.AddressMatches)
                                {
                                    chartLinkRepairInfo.UpdateLinkInfo(this._linkInfo);
                                    valueFound = true;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The finally block releases the chart sheet even if reading its chart or
                        // matching throws.
                        if (null != aChartSheet)
                        {
                            aChartSheet.Dispose();//this is necessary because we dont have a good handle on the chart sheets
                        }
                    }

                    ///now check all the chart sheets.
                    using (var chartsheets = workbook.Chartsheets)
                    {
                        // Every chart sheet is checked, including the one tried above. There is no
                        // break, so each match calls UpdateLinkInfo again after any earlier match.
                        for (int i = 0; i < chartsheets.Count; i++)
                        {
                            using (aChartSheet = chartsheets[i])
                            using (ExcelWrappers.Chart chart = aChartSheet.Chart())
                            {
                                LinkingUtils.ChartLinkRepairInfo chartLinkRepairInfo = new LinkingUtils.ChartLinkRepairInfo(this._linkInfo, chart);
                                if (chartLinkRepairInfo.TypeMatches && chartLinkRepairInfo.AddressMatches)
                                {
                                    chartLinkRepairInfo.UpdateLinkInfo(this._linkInfo);
                                    valueFound = true;
                                    //don't break since we want to make sure and check all
                                  
                                }
                            }
                        }
                    }

                    using (var worksheets = workbook.Worksheets)
                    {
                        for (int i = 0; i < worksheets.Count; i++)
                        {
                            using (var worksheet = worksheets[i])
                            using (var chartObjects = worksheet.ChartObjects())
                            {
                                for (int currentChartObjectIndex = 0; currentChartObjectIndex < chartObjects.Count; currentChartObjectIndex++)
                                using (var chartObject = chartObjects[currentChartObjectIndex])
                                using (var chart = chartObject.Chart)
                                {
                                    LinkingUtils.ChartLinkRepairInfo chartLinkRepairInfo = new LinkingUtils.ChartLinkRepairInfo(this._linkInfo, chart);
                                    // Embedded charts are also accepted when name and address
                                    // match, a test the chart sheet searches do not use.
                                    if ((chartLinkRepairInfo.TypeMatches && chartLinkRepairInfo.AddressMatches) ||
                                        chartLinkRepairInfo.NameAndAddressMatches)
                                    {
                                        chartLinkRepairInfo.UpdateLinkInfo(this._linkInfo);
                                        valueFound = true;
                                        //don't break since we want to make sure and check all
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Final step: update Errors
            if (valueFound)
            {
                // An error message left by earlier checks is cleared once the chart is found.
                this._errorMsg = String.Empty;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the embedded chart on the link's worksheet when neither the chart nor a chart
        /// sheet is set yet, and tries ValidateSheetMoved if the chart is missing. It returns true
        /// in every case except a missing chart that ValidateSheetMoved cannot relink.
        /// </summary>
        protected override bool ValidateObject()
        {
            if (null == this._sourceChart && null == this._sourceChartsheet)
            {
                var workbook = MITEZA.Automators.ExcelComApiAutomator.GetFromContext().GetOrOpenFile(_effectiveFullPath);
                using (var worksheets = workbook.Worksheets)
                {
                    ExcelWrappers.Worksheet worksheet;
                    if (worksheets.TryGetSheetByName(_linkInfo.Sheet, out worksheet) || worksheets.TryGetSheetByName(_linkInfo.Sheet.Replace("''","'"), out worksheet))
                    {
                        // Disposes the worksheet found here, which is separate from the
                        // _sourceSheet field.
                        using (worksheet)
                        {
                        using (var application = workbook.Application)
                        {
                            // Excel alert dialogs are off during the chart lookup, and the finally
                            // block restores the earlier setting even if the lookup throws.
                            bool old_DA = application.DisplayAlerts;
                            try
                            {
                                application.DisplayAlerts = false;
                                // A Name containing an underscore is passed as its parts, together
                                // with the address and GUID: A_B gives the parts A and B.
                                // Otherwise the whole name and the GUID are used.
                                if(_linkInfo.Name.Split(new string[]{"_"}, StringSplitOptions.None).Length>1)
                                {
                                    this._sourceChart = worksheet.GetEmbeddedChart(_linkInfo.Name.Split(new string[]{"_"}, StringSplitOptions.None), _linkInfo.Address,_linkInfo.SourceObjectGuid);
                                }
                                else
                                {
                                    this._sourceChart = worksheet.GetEmbeddedChart(_linkInfo.Name, _linkInfo.SourceObjectGuid);
                                }
                                
                            }
                            finally
                            {
                                application.DisplayAlerts = old_DA;
                            }

                            // ValidateSheetMoved runs only when no chart was found; if it relinks,
                            // the method returns true with the updated link info.
                            if (null == this._sourceChart && !ValidateSheetMoved())
                            {
                                _errorMsg = ResourceStrings.Linking_LinkObject_Not_Found;
                                // Result is set here only in this failure case.
                                Result = ValidationResult.ObjectNotFound;
                                return false;
                            }
                        }
                        }
                    }
                }
            }

            return true;
        }
    }
}
