/*
 * Orders row key groups by one or more sort columns, each read through a value accessor and
 * compared in turn until one differs. Array-wrapped values are unwrapped first, and each column's
 * null marker and not-meaningful marker sort ahead of ordinary values before ascending or
 * descending order is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    public class SortComparer : IComparer<KeyGroup>
    {
        private readonly Func<KeyGroup, KeyGroup, object> valueAccessor;
        private readonly SortComponentWrapper[] components;
        private readonly IComparer<object> comparer;

        public SortComparer(Func<KeyGroup, KeyGroup, object> valueAccessor, IEnumerable<KeyValuePair<KeyGroup, bool>> components, string nullValue, IComparer<object> comparer = null)
        {
            this.valueAccessor = valueAccessor;
            this.components = components.Select(c => new SortComponentWrapper(c, nullValue)).ToArray();
            // With no comparer given, Comparer<object>.Default is used, which puts null before any
            // value and otherwise relies on IComparable.
            this.comparer = comparer ?? Comparer<object>.Default;
        }

        public int Compare(KeyGroup keyGroup1, KeyGroup keyGroup2)
        {
            foreach (var component in components)
            {
                object value1 = GetNestedValue(valueAccessor(keyGroup1, component.Component.Key));
                object value2 = GetNestedValue(valueAccessor(keyGroup2, component.Component.Key));

                int comparison;
                if (!component.TryCompareSpecial(value1, value2, out comparison))
                {
                    comparison = comparer.Compare(value1, value2);
                }

                // A zero result falls through to the next component; the flag is true for
                // ascending, and false negates the result. All components equal gives 0.
                if (comparison != 0)
                {
                    return component.Component.Value ? comparison : -comparison;
                }
            }

            return 0;
        }

        /// <summary>
        /// A non-array value passes through; an array yields the first element of its first inner
        /// array, so { { 5 } } gives 5, while an empty outer or inner array, or a first element
        /// that is not an array, gives null.
        /// </summary>
        private object GetNestedValue(object originalValue)
        {
            var returnValue = originalValue;

            if (originalValue is object[])
            {
                var asObjectArray = (object[])originalValue;
                if (!asObjectArray.Any())
                {
                    return null;
                }

                var subAsObjectArray = asObjectArray[0] as object[];
                returnValue = subAsObjectArray != null && subAsObjectArray.Any() ? subAsObjectArray[0] : null;
            }

            return returnValue;
        }

        private class SortComponentWrapper
        {
            public SortComponentWrapper(KeyValuePair<KeyGroup, bool> component, string nullValue)
            {
                Component = component;
                NullValue = CommonUtilities.SafeTrim(component.Key.GetNullValue(nullValue));
                NotMeaningfulValue = CommonUtilities.SafeTrim(component.Key.GetNotMeaningfulValue());
            }

            public KeyValuePair<KeyGroup, bool> Component { get; private set; }

            public string NullValue { get; private set; }

            public string NotMeaningfulValue { get; private set; }

            /// <summary>
            /// Only strings are matched against the markers, and a string equal to both counts as
            /// not meaningful, since that test comes first.
            /// </summary>
            private int GetSpecialSortPosition(object value)
            {
                var stringValue = value as string;
                if (stringValue != null)
                {
                    if (NotMeaningfulValue != null && stringValue == NotMeaningfulValue)
                    {
                        return -1;
                    }

                    if (NullValue != null && stringValue == NullValue)
                    {
                        return -2;
                    }
                }

                return 0;
            }

            public bool TryCompareSpecial(object value1, object value2, out int result)
            {
                int specialSortPosition1 = GetSpecialSortPosition(value1);
                int specialSortPosition2 = GetSpecialSortPosition(value2);

                if (specialSortPosition1 != 0 || specialSortPosition2 != 0)
                {
                    // Subtracting positions orders null markers (-2) before not-meaningful ones
                    // (-1) before ordinary values (0) when ascending: a null marker against "x"
                    // gives -2, and two null markers give 0 with true returned, so the normal
                    // comparer is skipped for them.
                    result = specialSortPosition1 - specialSortPosition2;
                    return true;
                }

                result = 0;
                return false;
            }
        }
    }
}
