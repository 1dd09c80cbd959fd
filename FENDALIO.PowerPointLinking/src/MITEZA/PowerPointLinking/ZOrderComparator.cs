/*
 * Orders PowerPoint link destinations by ascending ZOrderPosition. Destinations with equal
 * positions compare as 0, so their relative order depends on the sort that uses this comparer.
 */
using System.Collections.Generic;
using FENDALIO.PowerPointLinking;

namespace MITEZA.PowerPointLinking
{
    public class ZOrderComparator : IComparer<BasePowerPointLinkDestination>
    {
        #region IComparer Members

        public int Compare(BasePowerPointLinkDestination x, BasePowerPointLinkDestination y)
        {
            int result = 0;

            if (x.ZOrderPosition < y.ZOrderPosition)
            {
                result = -1;
            }
            else if (x.ZOrderPosition > y.ZOrderPosition)
            {
                result = 1;
            }
            return result;
        }
        #endregion
    }
}
