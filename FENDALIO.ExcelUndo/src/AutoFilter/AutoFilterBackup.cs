/*
 * Captures a worksheet's AutoFilter state (range address, per-column filter settings and sort
 * settings) so it can be reapplied later. Create reads everything up front through Store, keeping
 * addresses and plain values rather than the filter or range wrappers, which are disposed once
 * read. Restore clears filtering, re-applies each column's filter over the stored range, rebuilds
 * the sort, then reapplies the filter.
 */
using System.Collections.Generic;

using FENDALIO.ExcelWrappers;

namespace FENDALIO.ExcelUndo.AutoFilter
{
    public class AutoFilterBackup
    {
        private string _autoFilterAddress;
        private List<FilterData> _autoFilterData;
        private SortData _sortData;

        private AutoFilterBackup()
        {
        }

        public static AutoFilterBackup Create(Worksheet ws)
        {
            var backup = new AutoFilterBackup();
            backup.Store(ws);
            return backup;
        }

        public void Restore(Worksheet ws)
        {
            // Turning AutoFilter mode off first removes any current filtering, so the per-column
            // calls below start from an unfiltered sheet.
            ws.AutoFilterMode = false;
            using (var autoFilterRange = ws.GetRange(_autoFilterAddress))
            {
                for (var i = 0; i < _autoFilterData.Count; ++i)
                {
                    // Field numbers passed on are one-based, so list entry 0 becomes field 1,
                    // entry 1 becomes field 2, and so on.
                    _autoFilterData[i].Restore(autoFilterRange, i + 1);
                }
            }
            _sortData.Restore(ws);

            using (var af = ws.AutoFilter)
            {
                af.ApplyFilter();
            }
        }

        private void Store(Worksheet ws)
        {
            using (var af = ws.AutoFilter)
            {
                using (var autoFilterRange = af.Range)
                {
                    _autoFilterAddress = ExcelHelper.GetRangeAddress(autoFilterRange);
                }
                using (var filters = af.Filters)
                {
                    _autoFilterData = new List<FilterData>();
                    for (var i = 0; i < filters.Count; ++i)
                    {
                        using (var filter = filters[i])
                        {
                            _autoFilterData.Add(FilterData.Create(filter));
                        }
                    }
                }
                using (var sort = af.Sort)
                {
                    _sortData = SortData.Create(sort);
                }
            }
        }
    }
}
