using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// What an export wrote: per data item the range it filled, or the caption of why it could not.
    /// Results of several exports can be merged, their ranges joined into one.
    /// </summary>
    public class ExcelDocumentExportResults : RemoteObject, IOfficeDocumentExportResults
    {
        /// <summary>
        /// One entry per data item, in export order: a Range for what was written, any other object
        /// for why nothing was.
        /// </summary>
        private readonly List<object> results;

        /// <summary>
        /// The array is copied, so later changes to it do not reach these results.
        /// </summary>
        public ExcelDocumentExportResults(object[] results) : base(true)
        {
            this.results = new List<object>(results);
        }

        /// <summary>
        /// Entries keep their input order. With joinRanges, all ranges become one union that takes
        /// the place of the first range. For example, [R1, "a", R2, "b"] gives [R1∪R2, "a", "b"].
        /// </summary>
        public ExcelDocumentExportResults(IEnumerable<ExcelDocumentExportResults> results, bool joinRanges) : base(true)
        {
            this.results = results.SelectMany(r => r.results).ToList();
            if (joinRanges)
            {
                var ranges = this.results.OfType<Range>().ToList();
                // Zero or one range leaves the list as it is.
                if (ranges.Count > 1)
                {
                    Range union = ranges[0];
                    foreach (var range in ranges.Skip(1))
                    {
                        // Excel's Union needs every range on one worksheet.
                        union = union.Application.Union(union, range);
                    }
                    // The position is taken before RemoveAll. Nothing ahead of the first range is
                    // removed, so the index still holds afterwards.
                    int first = this.results.IndexOf(ranges[0]);
                    this.results.RemoveAll(r => r is Range);
                    this.results.Insert(first, union);
                }
            }
        }

        public int Count
        {
            get { return this.results.Count; }
        }

        public bool IsRange(int index)
        {
            return this.results[index] is Range;
        }

        /// <summary>
        /// Each call wraps a range in a new cell. Other results come back as stored.
        /// </summary>
        public object GetResult(int index)
        {
            var range = this.results[index] as Range;
            return range != null ? new ExcelDocumentCell(range) : this.results[index];
        }

        /// <summary>
        /// Null when no result is a range.
        /// </summary>
        public IOfficeDocumentCell MergeRangeResults()
        {
            Range merged = null;
            foreach (var range in this.results.OfType<Range>())
            {
                merged = merged == null ? range : merged.Application.Union(merged, range);
            }
            return merged != null ? new ExcelDocumentCell(merged) : null;
        }

        public override void DisposeUnmanaged()
        {
            // Only the Range entries hold COM objects, so only they are released.
            foreach (var range in this.results.OfType<Range>())
            {
                CommonUtilities.SafeReleaseComObject(range);
            }
            this.results.Clear();
            base.DisposeUnmanaged();
        }
    }
}
