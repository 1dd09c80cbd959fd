/*
 * Copies CustomFormatCycle collections by passing each element through
 * StylesAndCyclesExtender.Clone. The dictionary overload keeps every key as is and pairs it with
 * the cloned value. The collection overload returns a new list in enumeration order.
 */
using MITEZA.Settings;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Utilities;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;

namespace FENDALIO.Settings
{
    public static class CycleCloneHelper
    {
        public static Dictionary<TKey, CustomFormatCycle> Clone<TKey>(this IDictionary<TKey, CustomFormatCycle> target)
        {
            var deepCopy = new Dictionary<TKey, CustomFormatCycle>();

            foreach (var KeyValuepair in target)
            {
                deepCopy.Add(KeyValuepair.Key, StylesAndCyclesExtender.Clone(KeyValuepair.Value));
            }
            return deepCopy;
         }

        public static List<CustomFormatCycle> Clone(this ICollection<CustomFormatCycle> target)
        {
            return target.Select(cycle => StylesAndCyclesExtender.Clone(cycle)).ToList();
        }
    }
}
