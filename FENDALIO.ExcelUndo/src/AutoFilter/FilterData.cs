/*
 * Holds one AutoFilter column's on flag, operator and criteria, and reapplies them to a range by
 * field number. Store records criteria only when the filter is on, and keeps an operator only when
 * it differs from the enum's default value. Restore then picks the AutoFilter overload that
 * matches what was stored.
 */
using System.Globalization;
using System.Text.RegularExpressions;

using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelUndo.AutoFilter
{
    internal class FilterData
    {
        private object _criteria1;
        private object _criteria2;
        private bool _on;
        private ExcelAutoFilterOperator? _operator;

        public static FilterData Create(Filter f)
        {
            var backup = new FilterData();
            backup.Store(f);
            return backup;
        }

        public void Restore(Range range, int fieldIndex)
        {
            if (_operator.HasValue && _operator.Value != default(ExcelAutoFilterOperator))
            {
                if (_operator.Value == ExcelAutoFilterOperator.xlAnd
                    || _operator.Value == ExcelAutoFilterOperator.xlOr)
                {
                    // Only the and/or operators take a second criterion, so only this branch
                    // passes _criteria2.
                    range.AutoFilter(fieldIndex, _criteria1, _operator.Value, _criteria2);
                    return;
                }

                range.AutoFilter(fieldIndex, _criteria1, _operator.Value);
                return;
            }

            range.AutoFilter(fieldIndex, _criteria1);
        }

        private void Store(Filter filter)
        {
            _on = filter.On;

            if (_on)
            {
                _criteria1 = FixNumberSeparator(filter.Criteria1);

                // A default operator leaves both _operator and _criteria2 unset, so Restore falls
                // through to the single-criterion call.
                if (filter.Operator != default(ExcelAutoFilterOperator))
                {
                    _operator = filter.Operator;
                    // For value-list and dynamic filters Criteria2 is not read and _criteria2
                    // stays null.
                    if (_operator != ExcelAutoFilterOperator.xlFilterValues
                        && _operator != ExcelAutoFilterOperator.xlFilterDynamic)
                    {
                        _criteria2 = FixNumberSeparator(filter.Criteria2);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the current culture's decimal separator into the invariant one wherever it sits
        /// between two digits. For example, with a comma separator, "&gt;1,5" becomes "&gt;1.5".
        /// Non-string criteria are returned unchanged.
        /// </summary>
        private static object FixNumberSeparator(object criteria)
        {
            if (criteria is string strCriteria)
            {
                return Regex.Replace(
                    strCriteria,
                    $@"(\d){Regex.Escape(NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)}(\d)",
                    $"$1{NumberFormatInfo.InvariantInfo.CurrencyDecimalSeparator}$2");
            }

            return criteria;
        }
    }
}
