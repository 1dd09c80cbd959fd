/*
 * Captures an AutoFilter's sort settings and its list of sort fields, and writes them back onto a
 * worksheet's AutoFilter sort. Store copies the four scalar settings and builds one SortFieldData
 * per field. Restore re-adds the fields first, then sets the scalar settings.
 */
using System.Collections.Generic;
using System.Linq;

using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelUndo.AutoFilter
{
    internal class SortData
    {
        private readonly List<SortFieldData> _sortFieldsData = new List<SortFieldData>();
        private ExcelYesNoGuess _header;
        private bool _matchCase;
        private ExcelSortOrientation _orientation;
        private ExcelSortMethod _sortMethod;

        private SortData()
        {
        }

        public static SortData Create(Sort sort)
        {
            var backup = new SortData();
            backup.Store(sort);
            return backup;
        }

        public void Restore(Worksheet ws)
        {
            // Fields are re-added in ascending stored priority, so adding them one after another
            // rebuilds the same precedence whatever order they were read in.
            foreach (var sortFieldData in _sortFieldsData.OrderBy(s => s.Priority))
            {
                sortFieldData.Restore(ws);
            }

            using (var af = ws.AutoFilter)
            {
                // With no AutoFilter on the sheet, the scalar settings are not written back.
                if (af != null)
                {
                    using (var sort = af.Sort)
                    {
                        sort.Header = _header;
                        sort.MatchCase = _matchCase;
                        sort.Orientation = _orientation;
                        sort.SortMethod = _sortMethod;
                    }
                }
            }
        }

        private void Store(Sort sort)
        {
            _header = sort.Header;
            _matchCase = sort.MatchCase;
            _orientation = sort.Orientation;
            _sortMethod = sort.SortMethod;

            using (var sortFields = sort.SortFields)
            {
                for (int n = 0; n < sortFields.Count; ++n)
                {
                    _sortFieldsData.Add(SortFieldData.Create(sortFields[n]));
                }
            }
        }
    }
}
