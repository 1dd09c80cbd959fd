/*
 * Turns the current Excel selection into the list of link sources a copy operation works on. Get
 * looks for charts first and falls back to ranges only when no chart is found, so a selection that
 * could yield both produces only chart sources. Chart discovery tries the active chart, then chart
 * objects in the selection, then chart-typed shapes. Range discovery makes one RangeLinkSource per
 * area and may first create an automatic named range for it. The COM wrappers obtained here are
 * disposed within this class, and an empty result ends in InvalidLinkSourceSelectedException.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.Linking;
using FENDALIO.Linking.NamedRange;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Defines the LinkSourceForCopyFactory to handle Excel Source Slection.
    /// </summary>
    public class LinkSourceForCopyFactory : ILinkSourceFactory<FENDALIO.ExcelWrappers.Selection>
    {
        #region Singleton

        /// <summary>
        /// creator delegate to ensure thread-safe instantiation
        /// </summary>
        private static Lazy<LinkSourceForCopyFactory> _instance = new Lazy<LinkSourceForCopyFactory>(() => new LinkSourceForCopyFactory());

        /// <summary>
        /// Gets the Singleton instance
        /// </summary>
        public static LinkSourceForCopyFactory Instance => _instance.Value;
        #endregion

        /// <summary>
        /// The out variable is reused: when the chart attempt finds nothing, its empty list is
        /// replaced by the range attempt's list.
        /// </summary>
        public List<ILinkSource> Get(FENDALIO.ExcelWrappers.Selection input)
        {
            if (TryGetChartLinkSources(input, out var result) || TryGetRangeLinkSources(input, out result))
                return result;

            // Reached when both attempts return empty lists, including when the user declines the
            // large-range warning.
            throw new InvalidLinkSourceSelectedException();
        }

        private bool TryGetChartLinkSources(FENDALIO.ExcelWrappers.Selection selection, out List<ILinkSource> sources)
        {
            // Starts with an empty list so the caller always receives one; a null selection
            // returns false.
            sources = new List<ILinkSource>();

            if (selection != null)
            {
                try
                {
                    // The active chart is the copy-paste case. GetActiveChart throwing
                    // NoActiveChartException is what moves the search on to the selection's own
                    // objects.
                    using (var app = selection.Application)
                    {
                        // Copy-paste chart
                        var chart = app.GetActiveChart();
                        AddChart(chart, sources);
                    }
                }
                catch (NoActiveChartException)
                {
                    // Chart objects in the selection take precedence; the shape range is examined
                    // only when TryGetChartObjects fails.
                    if (selection.TryGetChartObjects(out var chartObjects))
                    {
                        using (chartObjects)
                        {
                            //Linked chart
                            foreach (var chartObject in chartObjects)
                            {
                                AddChart(chartObject, sources);
                            }
                        }
                    }
                    else if (selection.TryGetShapeRange(out var shapeRange))
                    {
                        using (shapeRange)
                        {
                            foreach (var shape in shapeRange)
                            {
                                using (shape)
                                {
                                    // Only chart shapes are considered. Each is tried first as an
                                    // embedded chart object and, failing that, through its chart
                                    // area.
                                    if (shape.Type ==
                                        OfficeWrapperEnums.ExcelShapeType.Chart)
                                    {
                                        //Linked chart
                                        ChartObject chart = default(ChartObject);
                                        ChartArea chartArea = default(ChartArea);
                                        if (shape.TryGetChartObject(out chart))
                                        {
                                            AddChart(chart, sources);
                                        }
                                        //Copy-paste chart
                                        else if (shape.TryGetChartArea(out chartArea))
                                        {
                                            using (chartArea)
                                            {
                                                AddChart(chartArea.Chart, sources);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return sources.Count > 0;
        }

        /// <summary>
        /// Disposes the chart object once its Chart has been wrapped. A null object adds nothing,
        /// and using accepts a null value.
        /// </summary>
        private void AddChart(ChartObject chartObject, List<ILinkSource> sources)
        {
            using (chartObject)
            {
                if (chartObject != null)
                {
                    AddChart(chartObject.Chart, sources);
                }
            }
        }

        /// <summary>
        /// A null list throws ArgumentNullException before anything is wrapped. Otherwise the chart
        /// wrapper is disposed as soon as the ChartLinkSource constructor returns.
        /// </summary>
        private void AddChart(ExcelWrappers.Chart chart, List<ILinkSource> sources)
        {
            if (sources == null)
            {
                throw new ArgumentNullException();
            }

            using (chart)
            {
                sources.Add(new ChartLinkSource(chart));
            }
        }

        private bool TryGetRangeLinkSources(FENDALIO.ExcelWrappers.Selection selection, out List<ILinkSource> sources)
        {
            sources = new List<ILinkSource>();

            if (selection.TryGetRange(out ExcelWrappers.Range range))
            {
                using (range)
                {
                    // The threshold check can prompt the user. A false result stops here with an
                    // empty list, so no areas are processed.
                    if (!RangeLinkSource.CheckRangeCountWarningThreshold(range))
                    {
                        // if user chooses to not continue, clear sources and short circuit.
                        sources.Clear();
                        return sources.Count > 0;
                    }

                    using (var areas = range.Areas)
                    using (var worksheet = range.Worksheet)
                    using (var workbook = worksheet.Workbook)
                    {
                        // The name cache is built for the workbook once, before the area loop, and
                        // the per-area lookups below read from it.
                        NamedRangeCache.Instance.BuildCache(workbook);

                        string fullPath = null;

                        // If the path cannot be read, fullPath stays null. That only disables
                        // automatic naming below; range sources are still added.
                        try
                        {
                            fullPath = workbook.FullName;
                        }
                        catch
                        {
                            // for security reason we don't want to log unknown exceptions here. 
                            // there have been cases in which the full path is found equal to the 
                            // extention like ".docx" where we might end up reading some secure data 

                            // Some exception may also be generated while reading full path for an unsaved workbook
                        }

                        List<KeyValuePair<string, string>> value = null;

                        // A multi-area selection yields one RangeLinkSource per area, in the order
                        // Areas returns them.
                        foreach (ExcelWrappers.Range selectedRange in areas)
                        {
                            using (selectedRange)
                            {
                                if (UserOfficeSettings.Default.AutoGenerateNamedRanges && !string.IsNullOrEmpty(fullPath))
                                {
                                    string address = selectedRange.GetAddressLocal(true, true, external: true);

                                    // An automatic name is created only when the setting is on,
                                    // the workbook path is known, and the cache holds no names for
                                    // this external address, so an already-named area does not get
                                    // another name.
                                    if (!NamedRangeCache.Instance.TryGetCachedItem(fullPath, address, out value)
                                        || value == null
                                        || value.Count == 0)
                                    {
                                        try
                                        {
                                            NamedRangeManager.CreateMELMEFENAutoNamedRange(selectedRange);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Default.Error(ex);
                                        }
                                    }
                                }

                                sources.Add(new RangeLinkSource(selectedRange));
                            }
                        }
                    }
                }
            }

            return sources.Count > 0;
        }
    }
}
