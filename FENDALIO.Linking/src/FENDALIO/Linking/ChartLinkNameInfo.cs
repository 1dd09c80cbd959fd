/*
 * Splits a chart link name into its parts and joins them back. The parts are the chart name,
 * top-left cell, bottom-right cell and chart type, separated by "_". One constructor parses a
 * combined string, and the other reads the parts from a live chart and its chart object. ToString
 * joins the parts that are not blank, so a name with only a Name part gives back just that name.
 */
using FENDALIO.ExcelWrappers;
using System;
using System.Linq;
using System.Collections.Generic;

namespace FENDALIO.Linking
{
    public class ChartLinkNameInfo
    {
        #region Private
        private string _combinedName;
        #endregion
        #region Public

        public string Name { get; set; }

        public string Type { get; set; }

        public string TopLeftCell { get; set; }

        public string BottomRightCell { get; set; }

        /// <summary>
        /// Counts the parts that are not blank; for example, a chart with no chart object gives 1,
        /// and a fully parsed name gives 4.
        /// </summary>
        public int NamePartsCount
        {
            get
            {
                return new[] { Name, TopLeftCell, BottomRightCell, Type }.Count(x => !string.IsNullOrWhiteSpace(x));
            }
        }

        public const string NamePartsSeparator = "_";
        #endregion

        /// <summary>
        /// Null or blank input leaves all four properties null.
        /// </summary>
        public ChartLinkNameInfo(string combinedName)
        {
            _combinedName = combinedName;
            if (string.IsNullOrWhiteSpace(_combinedName))
                return;

            // Empty pieces are dropped, so "A__B" gives two parts, not three.
            var nameParts = _combinedName.Split(new[] { NamePartsSeparator }, StringSplitOptions.RemoveEmptyEntries);

            if (nameParts.Length > 0)
                Name = nameParts[0];

            // The cell and type parts are read only when at least four pieces exist; with two or
            // three pieces, only Name is kept, and the other pieces are ignored and set to empty.
            if (nameParts.Length >= 4)
            {
                TopLeftCell = nameParts[1];
                BottomRightCell = nameParts[2];
                Type = nameParts[3];
            }
            else
            {
                TopLeftCell = string.Empty;
                BottomRightCell = string.Empty;
                Type = string.Empty;
            }
        }

        public ChartLinkNameInfo(Chart chart)
        {
            // A chart with no chart object takes its name from the chart itself and has no cell or
            // type parts.
            using (var chartObject = chart.ChartObject)
                if (chartObject != null)
                {
                    Name = chartObject.Name;
                    using (var range = chartObject.TopLeftCell)
                        TopLeftCell = range.ToString();

                    using (var range = chartObject.BottomRightCell)
                        BottomRightCell = range.ToString();

                    Type = chart.ChartType.ToString();
                }
                else
                {
                    Name = chart.Name;
                    TopLeftCell = string.Empty;
                    BottomRightCell = string.Empty;
                    Type = string.Empty;
                }
        }


        public override string ToString()
        {
            return new[] { Name, TopLeftCell, BottomRightCell, Type }.Where(x => !string.IsNullOrWhiteSpace(x)).Join(NamePartsSeparator);
        }

    }
}
