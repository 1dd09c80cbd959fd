/*
 * Writes a key group collection of an Excel results owner into the document through the owner's
 * ExportService. Selected groups are exported, or all groups when none are selected. Row key
 * groups go down a column and column key groups across a row, with one line per format option, and
 * each line is sent in chunks of at most 10000 cells. When statistics are requested, the first
 * format option also writes the owner's summary statistics next to the keys. Every partial result
 * is collected and merged into one result.
 */
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// A specialized keygroup collection for Office.
    /// </summary>
    public class ExportableKeyGroupCollection : KeyGroupCollection, IExportableKeyGroupCollection
    {
        /// <summary>
        /// Creates a new ExportableKeyGroupCollection from the Owner and indexes.
        /// </summary>
        /// <param name="owner">The owner (collection) that should contain the KeyGroups</param>
        /// <param name="keyIndexes">The key indexes that should be populated</param>
        public ExportableKeyGroupCollection(ExcelProductQueryResults owner, int[] keyIndexes)
            : base(owner, keyIndexes)
        {
        }

        /// <summary>
        /// Copy constructor. Creates a new ExportableKeyGroupCollection from the Owner and copies existing collection.
        /// </summary>
        /// <param name="owner">The owner (collection) that should contain the KeyGroups</param>
        /// <param name="copyCollection">The collection that should be copied</param>
        public ExportableKeyGroupCollection(ExcelProductQueryResults owner, KeyGroupCollection copyCollection)
            : base(owner, copyCollection)
        {
        }

        /// <summary>
        /// The OfficeDocumentExportService to use
        /// </summary>
        public IOfficeDocumentExportService ExportService => ((ExcelProductQueryResults)Owner).ExportService;

        /// <summary>
        /// Export the data 
        /// </summary>
        public IOfficeDocumentExportResults Export(KeyGroupCollectionExportOptions options)
        {
            // GuardDispose is called before the export touches any data.
            GuardDispose();

            var results = new List<IOfficeDocumentExportResults>();
            // The collection counts as a row export only when it is the owner's RowKeyGroups; any
            // other collection is laid out as a column export.
            bool isRowKeyGroupExport = Equals(Owner.RowKeyGroups, this);
            //get the KeyGroup list to export (user selected keys or all keys if none are selected manually as a convenience)
            var sourceKeyGroups = SelectedCount == 0 ? KeyGroups : this.Where(keyGroup => keyGroup.Selected).ToList();
            // This returns a message result instead of throwing when there is nothing to write.
            if (sourceKeyGroups.Count == 0) return new MessageExportResults("No keys selected for export.");//exit if there is nothing to export
            // A null owner list becomes an empty array, so the statistics condition below is
            // false.
            var rowStatisticsGroups = Owner.RowKeyStatisticsGroups == null ? new List<KeyGroup>().ToArray() : Owner.RowKeyStatisticsGroups.ToArray();

            //figure out the indicies of key groups that need to export col/row data
            var startGroupIndex = Math.Max(options.StartGroupIndex, 0);
            // A negative start index is clamped to 0 on the line above. For example, with 5
            // groups, StartGroupIndex 2 and GroupCount 10, the length is min(10, 3) = 3, which
            // covers groups 2 to 4. A start past the end gives a negative length, so no chunk is
            // written and statistics are skipped.
            var groupExportLength = Math.Min(options.GroupCount, sourceKeyGroups.Count - startGroupIndex);

            // These positions move by one after each format option, as set at the bottom of the
            // loop.
            var currentRowIndex = options.ExportRowIndex;
            var currentColumnIndex = options.ExportColumnIndex;

            //statistics breakouts
            var exportStatistics = options.ExportStatistics;

            // This counts format options; statistics are written only when it is 0.
            var iteration = 0;

            foreach (var formatOptions in options.FormatOptions)
            {
                // A row export fills groups × 1 cells and a column export fills 1 × groups cells,
                // so each format option fills a single column or a single row.
                var exportLength1 = isRowKeyGroupExport ? groupExportLength : 1;
                var exportLength2 = isRowKeyGroupExport ? 1 : groupExportLength;

                var exportDataItems2 = new List<IOfficeDocumentExportResults>();
                for (var i1 = 0; i1 < exportLength1;)
                {
                    // Long lines are split into chunks. For example, 25000 row groups become
                    // chunks of 10000, 10000 and 5000 rows at offsets 0, 10000 and 20000.
                    var maxChunk1 = Math.Min(exportLength1 - i1, 10000);//make the chunk for y no greater than 10000
                    for (var i2 = 0; i2 < exportLength2;)
                    {
                        var maxChunk2 = Math.Min(exportLength2 - i2, 10000);//make the chunk for x no greater than 10000
                        // A garbage collection is forced before each chunk's arrays are allocated.
                        GC.Collect();
                        var data = new object[maxChunk1][];
                        var numberFormat = new string[maxChunk1][];
                        for (var iChunk = 0; iChunk < maxChunk1; iChunk++)
                        {
                            data[iChunk] = new object[maxChunk2];
                            var row = data[iChunk];
                            numberFormat[iChunk] = new string[maxChunk2];
                            for (var jx = 0; jx < maxChunk2; jx++)
                            {
                                // The chunk position plus the chunk offset plus startGroupIndex
                                // selects the source group. For example, a row export with start 2
                                // maps chunk row 0 of the first chunk to group 2.
                                var keyGroup = sourceKeyGroups[(isRowKeyGroupExport ? iChunk + i1 : jx + i2) + startGroupIndex];
                                row[jx] = KeyGroupExportUtility.GetExportData(formatOptions, keyGroup);
                                // Plain strings, except formulas starting with "=", get the "@"
                                // text format; other cells keep a null format.
                                if (row[jx] is string s && !s.StartsWith("=")) numberFormat[iChunk][jx] = "@";
                            }
                        }

                        var exportDataItems = new ExportDataItems
                        {
                            ExportData = new[]
                            {
                                new ExportData
                                {
                                    // The chunk offsets i1 and i2 move each chunk's block along
                                    // the line it is writing.
                                    RowIndex = currentRowIndex + i1,
                                    ColumnIndex = currentColumnIndex + i2,
                                    AlignRows = !isRowKeyGroupExport,
                                    Data = data,
                                    NumberFormat = numberFormat,
                                    HorizontalAlignment = new []{KeyGroupExportUtility.GetHorizontalAlignment(formatOptions)}
                                }
                            }
                        };
                        // The chunk results for this format option are gathered here, then merged
                        // with true below; the overall results are merged with false at the end.
                        exportDataItems2.Add(ExportService.ExportData(exportDataItems));

                        i2 += maxChunk2;
                    }
                    i1 += maxChunk1;
                }
                results.Add(ExportService.MergeResults(exportDataItems2, true));
                // Statistics are written only if all of these hold: statistics groups exist,
                // ExportStatistics is set, this is the first format option, and at least one group
                // was exported.
                if (rowStatisticsGroups.Count() > 0 & exportStatistics && iteration == 0 && groupExportLength > 0)
                {
                    //write statistics
                    for (var innerGroupIndex = 0; innerGroupIndex < exportLength1;)
                    {
                        // innerGroupIndexL equals exportLength1, so the outer loop runs once.
                        var innerGroupIndexL = exportLength1;
                        var totalColumns = rowStatisticsGroups.Count();
                        // For a row export the bound is exportLength2 = 1, and for a column export
                        // it is exportLength1 = 1. Since maxChunk is at least 1, this loop also
                        // runs once.
                        for (var innerColumnIndex = 0; innerColumnIndex < (isRowKeyGroupExport ? exportLength2 : exportLength1);)
                        {
                            // Statistics are laid out across from the keys. A row export builds
                            // totalColumns rows of maxChunk (1) cells, while a column export
                            // builds one row of totalColumns cells.
                            var data = new object[isRowKeyGroupExport ? totalColumns : innerGroupIndexL][];//statistics are transposed  
                            var numberFormat = new string[isRowKeyGroupExport ? totalColumns : innerGroupIndexL][];
                            var maxChunk = Math.Min(exportLength2, 10000);//make the chunk for y no greater than 10000

                            for (var iColumn = 0; iColumn < (isRowKeyGroupExport ? totalColumns : innerGroupIndexL); iColumn++)
                            {
                                data[iColumn] = new object[isRowKeyGroupExport ? maxChunk : totalColumns];
                                var thisRow = data[iColumn];

                                numberFormat[iColumn] = new string[isRowKeyGroupExport ? maxChunk : totalColumns];
                                if (isRowKeyGroupExport)
                                {
                                    for (var statisticIndexY = 0; statisticIndexY < exportLength2; statisticIndexY++)
                                    {
                                        // Only cell 0 gets the ENTITY_ID_INDEX entry, and only
                                        // when that statistics entry has at least two elements;
                                        // otherwise the cell is an empty string.
                                        thisRow[statisticIndexY] = statisticIndexY == 0 && Owner.SummaryStatistics[iColumn].Length >= 2
                                            ? Owner.SummaryStatistics[iColumn][ExcelProductQueryResults.ENTITY_ID_INDEX]
                                            : string.Empty;
                                    }
                                }
                                else
                                {
                                    for (var statisticIndexX = 0; statisticIndexX < totalColumns; statisticIndexX++)
                                    {
                                        // A column export takes element 1 of each summary
                                        // statistics entry.
                                        thisRow[statisticIndexX] = Owner.SummaryStatistics[statisticIndexX][1];
                                    }
                                }
                            }

                            var exportDataItems = new ExportDataItems
                            {
                                ExportData = new[]
                            {
                                new ExportData
                                {
                                    // Row statistics start below the exported groups. For example,
                                    // 100 groups starting at row 5 put them at row 105 +
                                    // STATISTICS_OFFSET. Column statistics start to the right of
                                    // the maxChunk exported groups.
                                    RowIndex = isRowKeyGroupExport //write statistiics transposed for col and rows
                                        ? currentRowIndex + innerGroupIndex + innerGroupIndexL + ExcelProductQueryResults.STATISTICS_OFFSET
                                        : (currentRowIndex + innerGroupIndex),
                                    ColumnIndex = isRowKeyGroupExport 
                                        ? currentColumnIndex + innerColumnIndex 
                                        : (currentColumnIndex + innerColumnIndex + maxChunk + ExcelProductQueryResults.STATISTICS_OFFSET),
                                    Data = data,
                                    AlignRows = false,
                                    AutoSize = false
                                }
                            }
                            };
                            // Statistics results go straight into the overall list rather than
                            // into this format option's merged chunk list.
                            results.Add(ExportService.ExportData(exportDataItems));
                            innerColumnIndex += maxChunk;

                        }
                        innerGroupIndex += innerGroupIndexL;
                    }
                }
                // step the formatting columns by the number of columns exported for that format option
                if (isRowKeyGroupExport)
                {
                    // The next format option is written one column to the right for a row export,
                    // or one row lower for a column export.
                    currentColumnIndex++;
                }
                else
                {
                    currentRowIndex++;
                }
                iteration++;
            }//export formatOptions

            // CommonUtilities.CompactMemory runs once, after every format option has been written.
            CommonUtilities.CompactMemory();

            // The per-format merges, any statistics writes and their order are merged into the
            // single returned result.
            return ExportService.MergeResults(results, false);
        }
    }
}
