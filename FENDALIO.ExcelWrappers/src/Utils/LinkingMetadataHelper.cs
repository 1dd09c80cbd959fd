using System;
using System.Text.RegularExpressions;

namespace FENDALIO.ExcelWrappers.Utils
{
    /// <summary>
    /// Keeps the linking GUID of an embedded chart in the alternative text of the chart's shape,
    /// where it travels with the chart when the chart is copied.
    /// </summary>
    public static class LinkingMetadataHelper
    {
        private const string GuidTag = "FENDALIO.LinkGuid:";

        private static readonly Regex _guidRegex = new Regex(Regex.Escape(GuidTag) + @"(?<guid>[0-9a-fA-F-]{36})");

        /// <summary>
        /// The GUID attached to the chart, or Guid.Empty when it has none.
        /// </summary>
        public static Guid GetAttachedChartGuid(Chart chart)
        {
            Match match = _guidRegex.Match(GetAlternativeText(chart) ?? string.Empty);
            return match.Success ? new Guid(match.Groups["guid"].Value) : Guid.Empty;
        }

        public static void SetAttachedChartGuid(Chart chart, Guid guid)
        {
            using (ChartObject chartObject = chart.ChartObject)
            using (ShapeRange shapeRange = chartObject.ShapeRange)
            using (Shape shape = shapeRange[0])
            {
                string text = _guidRegex.Replace(shape.AlternativeText ?? string.Empty, string.Empty).Trim();
                shape.AlternativeText = (text.Length > 0 ? text + " " : string.Empty) + GuidTag + guid;
            }
        }

        public static bool HasLinkingMetadata(Chart chart)
        {
            return GetAttachedChartGuid(chart) != Guid.Empty;
        }

        /// <summary>
        /// True when no other chart of the chart's worksheet carries the same GUID.
        /// </summary>
        public static bool HasUniqueGUID(Chart chart)
        {
            Guid guid = GetAttachedChartGuid(chart);
            int count = 0;
            using (ChartObject chartObject = chart.ChartObject)
            using (Worksheet sheet = chartObject.Worksheet)
            using (ChartObjects chartObjects = sheet.ChartObjects())
            {
                for (int i = 0; i < chartObjects.Count; i++)
                {
                    using (ChartObject other = chartObjects[i])
                    using (Chart otherChart = other.Chart)
                    {
                        if (GetAttachedChartGuid(otherChart) == guid)
                        {
                            count++;
                        }
                    }
                }
            }
            return count == 1;
        }

        private static string GetAlternativeText(Chart chart)
        {
            using (ChartObject chartObject = chart.ChartObject)
            {
                if (chartObject == null)
                {
                    return null;
                }
                using (ShapeRange shapeRange = chartObject.ShapeRange)
                using (Shape shape = shapeRange[0])
                {
                    return shape.AlternativeText;
                }
            }
        }
    }
}
