/*
 * Groups integer indices into runs of consecutive values, each reported as a (low, high) pair. The
 * input is deduplicated and sorted first, so order and repeats in the input do not matter. The
 * pairs come out ascending or descending, as the flag asks. An empty input yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Extension methods that benefit this project
    /// </summary>
    static class HelperExtensions
    {
        /// <summary>
        /// Collates all indices into ordered list of non-overlapping pairs with ascending sequentially maximized groups
        /// </summary>
        /// <param name="indices">indices to be collated</param>
        /// <returns>collated indices</returns>
        internal static IEnumerable<System.Tuple<int, int>> Collate(this IEnumerable<int> indices, bool orderDescending)
        {
            var collatedIndices = new List<System.Tuple<int, int>>();

            bool firstItem = true;
            int lastMin = 0;
            int lastSeq = 0;
            // Distinct matters here: with unique sorted values, each check below only has to ask
            // whether the value is next to the current run.
            foreach (int i in (orderDescending ? indices.Distinct().OrderByDescending(x => x) : indices.Distinct().OrderBy(x => x)))
            {
                if (firstItem)
                {
                    lastMin = i;
                    lastSeq = i;
                    firstItem = false;
                }
                else
                {
                    // Descending runs grow downward, so only the low end moves; for example 3, 2,
                    // 1 become one pair (1, 3).
                    if (orderDescending && i >= (lastMin - 1))
                    {
                        lastMin = i;
                    }
                    else if (!orderDescending && i <= (lastSeq + 1))
                    {
                        lastSeq = i;
                    }
                    else
                    {
                        collatedIndices.Add(new Tuple<int, int>(lastMin, lastSeq));
                        lastMin = i;
                        lastSeq = i;
                    }
                }
            }
            // The last open run is flushed here, because the loop only adds a pair when a gap
            // starts a new run.
            if (!firstItem)
                collatedIndices.Add(new Tuple<int, int>(lastMin, lastSeq));

            return collatedIndices;
        }
    }
}
