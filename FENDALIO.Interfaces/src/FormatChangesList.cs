/*
 * Wraps an ordered list of format changes so a step can hold them and compare them as one unit.
 */
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    public class FormatChangesList
    {
        public List<FormatChange> FormatChanges;

        public FormatChangesList()
        {
            FormatChanges = new List<FormatChange>();
        }

        /// <summary>
        /// Keeps the given list itself rather than a copy, so edits made through either reference
        /// are seen by both.
        /// </summary>
        public FormatChangesList(List<FormatChange> formatChanges)
        {
            FormatChanges = formatChanges;
        }

        /// <summary>
        /// Order-sensitive: two lists are equal only when their counts match and each position
        /// holds equal changes, so the same changes in a different order are unequal. Two empty
        /// lists are equal, because areEqual is set to true and the loop never runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            var areEqual = false;

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var formatChanges = (FormatChangesList)obj;

            if (FormatChanges.Count == formatChanges.FormatChanges.Count)
            {
                areEqual = true;

                for (var index = 0; index < FormatChanges.Count; ++index)
                {
                    if (!FormatChanges[index].Equals(formatChanges.FormatChanges[index]))
                    {
                        areEqual = false;
                        break;
                    }

                    areEqual = true;
                }
            }

            return areEqual;
        }
    }
}
