/*
 * Holds formula parameters in a dictionary keyed by zero-based position and renders them as joined
 * text. Getters and setters look entries up by position. Rendering walks positions 0 through
 * MaxIndexSet and fills gaps and unset entries with empty strings, so each value stays in its
 * slot. ToString picks a comma separator by padding and culture, while ToCacheKeyString joins
 * trimmed evaluated values with dots. Clone rebuilds the map with a clone of each parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MITEZA.Localization;

namespace FENDALIO.Formulas
{
    public class ParameterSet : IEnumerable<BaseParameter>, ICloneable
    {
        /// <summary>
        /// Both the constructor and the Parameters setter store the given dictionary reference
        /// itself, so later changes the caller makes to that dictionary show up in this set.
        /// </summary>
        private Dictionary<int, BaseParameter> _parameters;
        private const string _englishListSeparator = ",";
        private const string _paddedEnglishListSeparator = ", ";

        public ParameterSet(Dictionary<int, BaseParameter> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(ResourceStrings.Formulas_Parameters);
            }

            _parameters = parameters;
        }

        public Dictionary<int, BaseParameter> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                _parameters = value;
            }
        }

        public BaseParameter GetParameter(int position)
        {
            // Throws KeyNotFoundException when nothing is stored at the position; TryGetParameter
            // is the form that does not throw.
            return _parameters[position];
        }

        public bool TryGetParameter(int position, out BaseParameter parameter)
        {
            return _parameters.TryGetValue(position, out parameter);
        }

        public void SetParameter(int position, BaseParameter value)
        {
            // Stores the value only when it has a display value, has an evaluated value, or is a
            // FormulaParameter; otherwise the call does nothing and any existing entry stays.
            if (!string.IsNullOrEmpty(value.DisplayValue) || (value is FormulaParameter) || !string.IsNullOrEmpty(value.EvaluatedValue))
            {
                _parameters[position] = value;
            }
        }

        public void SetParameterValue(int position, string displayValue)
        {
            // Null and empty strings both raise ArgumentNullException, so a value cannot be
            // blanked this way; ClearParameterValue does that.
            if (string.IsNullOrEmpty(displayValue))
            {
                throw new ArgumentNullException(ResourceStrings.Formulas_DisplayValue);
            }

            // Only updates an existing entry and never adds one, so an unknown position throws.
            if (_parameters.ContainsKey(position))
            {
                _parameters[position].DisplayValue = displayValue;
            }
            else
            {
                throw new ArgumentOutOfRangeException(string.Format(ResourceStrings.Formulas_NoParameterInPosition, position));
            }
        }

        public void ClearParameterValue(int position)
        {
            // A missing position is ignored rather than reported.
            if (_parameters.ContainsKey(position))
            {
                _parameters[position].ClearValue();
            }
        }

        public bool IsParameterSet(int position)
        {
            return (_parameters.ContainsKey(position) && _parameters[position].IsValueSet);
        }

        public int MaxIndexSet
        {
            get
            {
                // Gives the highest key whose parameter is set, or 0. For example, keys 0, 1 and 3
                // with only 1 set give 1. An empty map is handled first because Max throws on an
                // empty sequence.
                return _parameters.Count == 0
                    ? 0
                    : _parameters.Max(x => x.Value.IsValueSet ? x.Key : 0);
            }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public ParameterSet Clone()
        {
            // The copy gets its own dictionary, so adding or replacing entries in it leaves this
            // set unchanged.
            Dictionary<int, BaseParameter> clonedParameters = new Dictionary<int, BaseParameter>();
            foreach (var pair in Parameters)
            {
                clonedParameters.Add(pair.Key, pair.Value.Clone());
            }

            return new ParameterSet(clonedParameters);
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool padParameters)
        {
            return ToString(padParameters, false);
        }

        public string ToString(bool padParameters, bool useEnglishCulture)
        {
            var seperator = (String)null;

            // The padded forms add a space after the comma, and both the English and non-English
            // separators are commas.
            if (padParameters)
            {
                if (useEnglishCulture == false)
                {
                    seperator = _paddedListSeparator;
                }
                else
                {
                    seperator = _paddedEnglishListSeparator;
                }
            }
            else
            {
                if (useEnglishCulture == false)
                {
                    seperator = _listSeparator;
                }
                else
                {
                    seperator = _englishListSeparator;
                }
            }

            // Unset parameters become empty slots. For example, position 0 set to a, 1 unset and 2
            // set to b gives "a, , b" with padding.
            return JoinParameters(seperator, x => x.IsValueSet ? x.DisplayValue : string.Empty);
        }

        public string ToCacheKeyString()
        {
            // Joins evaluated values with dots after trimming spaces and double quotes from both
            // ends, with null taken as empty. The set flag is not checked per value, but positions
            // past MaxIndexSet are still left out.
            return JoinParameters(".", x => (x.EvaluatedValue ?? "").Trim(' ', '\"'));
        }

        private string JoinParameters(string seperator, Func<BaseParameter, string> parameterProjection)
        {
            // Covers 0 through MaxIndexSet inclusive, so position 0 is output even when nothing is
            // set, and a missing key yields an empty string.
            var parameters = Enumerable.Range(0, MaxIndexSet + 1).Select(x =>
            {
                BaseParameter param = null;
                return _parameters.TryGetValue(x, out param) ? parameterProjection(param) : string.Empty;
            }).ToArray();

            return String.Join(seperator, parameters);
        }

        private static readonly string _listSeparator = ",";
        private static readonly string _paddedListSeparator = ", ";

        #region IEnumerable<BaseParameter> Members
        public int Count
        {
            get { return _parameters.Count; }
        }

        public IEnumerator<BaseParameter> GetEnumerator()
        {
            // Yields values in the dictionary's own enumeration order, which is not necessarily
            // sorted by position.
            return _parameters.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _parameters.Values.GetEnumerator();
        }

        public void Add(BaseParameter bp)
        {
        }

        #endregion
    }
}
