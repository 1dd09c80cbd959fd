/*
 * Extension helpers that keep format cycles pointing at the style instances StylesManager
 * currently holds. The JSON round trips in Clone and Duplicate make deep copies, and the Sync
 * methods then swap the copied steps for the live entries from the manager's Id and name maps.
 * Steps with no match are dropped. Also normalizes style names and duplicates a single step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;

namespace FENDALIO.Settings
{
    public static class StylesAndCyclesExtender
    {
        /// <summary>
        /// For as long as the name starts with either prefix, drops the first three characters and
        /// the leading whitespace, then collapses each whitespace run into one space. Example:
        /// "S&amp;P  Bold   Red" becomes "  Bold   Red", then "Bold   Red", then "Bold Red". A null
        /// name throws.
        /// </summary>
        public static string ToMIStyleName(this string oldName)
        {
            var newName = oldName;
            while (newName.StartsWith("S&P") || newName.StartsWith("MELMEFEN"))
            {
                newName = newName.Substring(3).TrimStart();
            }
            newName = Regex.Replace(newName, @"\s+", " ");

            return newName;
        }

        /// <summary>
        /// Tries the upper-cased key first, since StylesManager's name map is keyed by upper-case
        /// names, then falls back to the key as given. A null key throws.
        /// </summary>
        private static bool CaselessTryGetValue<T>(this Dictionary<string, T> lookup, string key, out T value)
        {
            if (lookup.TryGetValue(key.ToUpper(), out value)) return true;
            if (lookup.TryGetValue(key, out value)) return true;
            return false;
        }

        #region Custom Clone and Duplicate for CustomFormatCycle

        /// <summary>
        /// Keeps only steps that are custom or enabled and replaces each with the live instance
        /// found by Id, falling back to a caseless name lookup; unmatched steps are dropped.
        /// StyleIds is then rebuilt from the result, so the ids and steps stay in the same order.
        /// </summary>
        public static void SyncStylesAfterDuplicate(this CustomFormatCycle cycle)
        {
            var cycleSyncStyles = cycle.FormatCycleSteps;
            cycle.FormatCycleSteps = new List<FormatCycleStep>();
            foreach (var cycleStyle in cycleSyncStyles)
            {
                if (cycleStyle.IsCustom || cycleStyle.Enabled)
                {
                    FormatCycleStep matchingCyclestyle;
                    if (!string.IsNullOrEmpty(cycleStyle.Id) && StylesManager.Instance.ExcelCellStylesMap.TryGetValue(cycleStyle.Id, out matchingCyclestyle))
                    {
                        cycle.FormatCycleSteps.Add(matchingCyclestyle);
                    }
                    else if (StylesManager.Instance.ExcelCellStylesByNameMap.CaselessTryGetValue(cycleStyle.Name, out matchingCyclestyle))
                    {
                        cycle.FormatCycleSteps.Add(matchingCyclestyle);
                    }
                }
            }

            cycle.StyleIds = cycle.FormatCycleSteps.Select(i => i.Id).ToList();
        }

        /// <summary>
        /// Rebuilds the steps from StyleIds and skips ids the manager does not know. StyleIds
        /// itself is left alone, so it can keep ids that have no matching step.
        /// </summary>
        public static void SyncStylesAfterLoad(this CustomFormatCycle cycle)
        {
            cycle.FormatCycleSteps = new List<FormatCycleStep>();

            foreach (var id in cycle.StyleIds)
            {
                FormatCycleStep style;
                if (StylesManager.Instance.ExcelCellStylesMap.TryGetValue(id, out style))
                {
                    cycle.FormatCycleSteps.Add(style);
                }
            }
        }

        /// <summary>
        /// Replaces, in place and in the same order, each custom step whose Id is in the manager's
        /// map with the current instance from that map; other steps stay as they are.
        /// </summary>
        public static void RefreshCustomStyles(this CustomFormatCycle cycle)
        {
            for (int i = 0; i < cycle.FormatCycleSteps.Count; i++)
            {
                var style = cycle.FormatCycleSteps[i];
                FormatCycleStep latestStyle;
                if (style.IsCustom && StylesManager.Instance.ExcelCellStylesMap.TryGetValue(style.Id, out latestStyle))
                {
                    cycle.FormatCycleSteps[i] = latestStyle;
                }
            }
        }

        /// <summary>
        /// After the deep copy, SyncStylesAfterLoad rebuilds the steps from the cloned StyleIds, so
        /// the clone ends up holding the manager's shared step objects and not copies.
        /// </summary>
        public static CustomFormatCycle Clone(this CustomFormatCycle cycle)
        {
            var clone = JsonUtilities.JsonClone(cycle);
            clone.SyncStylesAfterLoad();
            return clone;
        }

        /// <summary>
        /// The adapter supplies the new name; the steps are deep-copied and then relinked by
        /// SyncStylesAfterDuplicate, which also fills StyleIds.
        /// </summary>
        public static CustomFormatCycle Duplicate(this IFormatCycle cycle, IStylesAndCyclesAdapter scAdapter)
        {
            CustomFormatCycle clone = new CustomFormatCycle();
            clone.Name = scAdapter.GetNameForDuplicateCycle(cycle.Name);
            clone.FormatCycleSteps = JsonUtilities.JsonClone(cycle.FormatCycleSteps);

            clone.SyncStylesAfterDuplicate();

            return clone;
        }

        /// <summary>
        /// Only FormatChanges is deep-copied; the new step keeps the name and gets two true flags
        /// from this constructor call.
        /// </summary>
        public static FormatCycleStep Duplicate(this FormatCycleStep style)
        {
            var formatChange = JsonUtilities.JsonClone(style.FormatChanges);
            return new FormatCycleStep(style.Name, formatChange, true, true);
        }

        #endregion
    }
}
