/*
 * Hides a stored range again and then disposes it, so each instance can re-hide only once.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ComWrappers;
using System;

namespace MITEZA.Trace
{
    public class RangeReHideInfo : IReHideInfo
    {
        private readonly Range _row;
        public RangeReHideInfo(Range row)
        {
            _row = row;
        }

        public void RehideRowsAndColumns()
        {
            if (_row != null)
            {
                _row.Hidden = true;
                _row.Dispose();
            }
        }
    }
}
