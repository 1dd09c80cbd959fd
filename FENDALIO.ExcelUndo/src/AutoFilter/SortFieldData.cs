/*
 * Records one sort field as its key range address plus its sort options and priority, and re-adds
 * an equivalent field to a worksheet's AutoFilter sort. The key is kept as an address string so
 * that Restore can resolve it again on the worksheet it is given. Priority is exposed so that
 * SortData can order fields before re-adding them.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelUndo.AutoFilter
{
    internal class SortFieldData
    {
        private object _customOrder;
        private ExcelSortDataOption _dataOption;
        private string _keyRangeAddress;
        private ExcelSortOrder _order;
        private ExcelSortOn _sortOn;

        private SortFieldData()
        {
        }

        public int Priority { get; private set; }

        public static SortFieldData Create(SortField sortField)
        {
            var backup = new SortFieldData();
            backup.Store(sortField);
            return backup;
        }

        public void Restore(Worksheet ws)
        {
            using (var key = ws.GetRange(_keyRangeAddress))
            {
                using (var af = ws.AutoFilter)
                {
                    // Without an AutoFilter there is no sort collection to add to, so the field is
                    // skipped without any error.
                    if (af == null)
                    {
                        return;
                    }

                    using (var sort = af.Sort)
                    {
                        using (var sortFields = sort.SortFields)
                        {
                            // The sort field returned by Add is not kept, so it is disposed
                            // straight away.
                            sortFields.Add(key, _sortOn, _order, _customOrder, _dataOption).Dispose();
                        }
                    }
                }
            }
        }

        private void Store(SortField sortField)
        {
            using (var key = sortField.Key)
            {
                _keyRangeAddress = ExcelHelper.GetRangeAddress(key);
                _customOrder = sortField.CustomOrder;
                _dataOption = sortField.DataOption;
                _order = sortField.Order;
                _sortOn = sortField.SortOn;
                Priority = sortField.Priority;
            }
        }
    }
}
