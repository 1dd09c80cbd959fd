/*
 * Treats sheet objects as equal when their FullAddress strings match exactly, with case counted.
 * Two nulls are equal, and one null against a value is unequal. Sets and Distinct using it
 * therefore keep one model per address.
 */
using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    internal class RangeAddressComparer<TModel> : IEqualityComparer<TModel> where TModel : ExcelSheetObject
    {
        public bool Equals(TModel x, TModel y)
        {
            if (ReferenceEquals(x, null))
                return ReferenceEquals(y, null);
            else if (ReferenceEquals(y, null))
                return false;
            return x.FullAddress == y.FullAddress;
        }

        public int GetHashCode(TModel obj)
            => obj.FullAddress.GetHashCode();
    }
}
