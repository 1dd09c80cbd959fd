/*
 * Stores function parameters in a dictionary keyed by position, and turns them into the argument
 * list of a formula or into a cache key. The signature constructor creates one empty Parameter per
 * attribute position, while the dictionary constructor adopts the caller's dictionary as it is.
 * Values are set, cleared and queried by position. Every string form walks positions 0 through
 * MaxIndexSet and fills gaps with empty strings. The parameterless constructor leaves the
 * dictionary null until the Parameters property is assigned, for example by deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;
using WELRINIX.Services.Common.Client;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Encapsulates a result containing a set of key/value pairs for
    /// wire function parameters and the keys that correspond to those values
    /// </summary>
    [DataContract, Serializable, ProtoContract(IgnoreListHandling = true)]
    public class ParameterSet : IEnumerable<BaseParameter>, ICloneable
    {
        /// <summary>
        /// The culture-specific and English separators have identical values, so useEnglishCulture
        /// does not change the output.
        /// </summary>
        private static readonly string _listSeparator = ",";
        private static readonly string _paddedListSeparator = ", ";
        
        private const string _englishListSeparator = ",";
        private const string _paddedEnglishListSeparator = ", ";

        private Dictionary<int, BaseParameter> _parameters;

        public ParameterSet()
        {
        }

        public ParameterSet(IFunctionSignature functionSignature)
        {
            if (functionSignature == null)
            {
                throw new ArgumentNullException("functionSignature");
            }
            _parameters = new Dictionary<int, BaseParameter>();
            foreach (var kvp in functionSignature.ParametersAttributes)
            {
                _parameters.Add(kvp.Key, new Parameter());
            }
        }
        /// <summary>
        /// The dictionary is stored, not copied, so later changes by the caller show up in this
        /// set.
        /// </summary>
        public ParameterSet(Dictionary<int, BaseParameter> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            _parameters = parameters;
        }

        [DataMember(Order = 1)]
        public Dictionary<int, BaseParameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public BaseParameter GetParameter(int position)
        {
            return _parameters[position];
        }

        public bool TryGetParameter(int position, out BaseParameter parameter)
        {
            return _parameters.TryGetValue(position, out parameter);
        }

        public void SetParameterValue(int position, string displayValue)
        {
            // An empty string is also rejected with ArgumentNullException; clearing goes through
            // ClearParameterValue.
            if (String.IsNullOrEmpty(displayValue))
                throw new ArgumentNullException("displayValue");

            if (_parameters.ContainsKey(position))
            {
                _parameters[position].DisplayValue = displayValue;
            }
            else
            {
                throw new ArgumentOutOfRangeException("No parameter in position " + position + " exists.");
            }
        }
        
        /// <summary>
        /// An unknown position is ignored here, whereas SetParameterValue throws for it.
        /// </summary>
        public void ClearParameterValue(int position)
        {
            if (_parameters.ContainsKey(position))
            {
                _parameters[position].ClearValue();
            }
        }

        public bool IsParameterSet(int position)
        {
            return _parameters.ContainsKey(position) && _parameters[position].IsValueSet;
        }
        
        /// <summary>
        /// Gives the highest position whose display value is non-empty, or 0 when there is none.
        /// For example, {0:"A", 1:"", 3:"B"} gives 3, and an all-empty set gives 0.
        /// </summary>
        public int MaxIndexSet
        {
            get
            {
                if (_parameters.Count == 0)
                    return 0;

                return _parameters.Max(
                    x => String.IsNullOrEmpty(x.Value.DisplayValue) ? 0 : x.Key);
            }
        }

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Each parameter is cloned through BaseParameter.Clone, so the copy can be edited without
        /// touching the original's parameter objects.
        /// </summary>
        public ParameterSet Clone()
        {
            var clonedParameters = new Dictionary<int, BaseParameter>();

            foreach (var origParameter in Parameters)
            {
                clonedParameters.Add(origParameter.Key, origParameter.Value.Clone());
            }

            return new ParameterSet(clonedParameters);
        }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool padParameters)
        {
            return ToString(padParameters, false);
        }

        /// <summary>
        /// With padding, the separator is ", " rather than ","; the display values themselves are
        /// joined as they are, with no trimming or quoting.
        /// </summary>
        public string ToString(bool padParameters, bool useEnglishCulture)
        {
            string seperator = null;

            if (padParameters)
            {
                if (useEnglishCulture)
                {
                    seperator = _paddedEnglishListSeparator;
                } else
                {
                    seperator = _paddedListSeparator;
                }
            }
            else
            {
                if (useEnglishCulture)
                {
                    seperator = _englishListSeparator;
                }
                else
                {
                    seperator = _listSeparator;
                }
            }
            return JoinParameters(seperator, x => x.DisplayValue);
        }

        /// <summary>
        /// Returns a list of un-dirtied parameters with separators between for the purposes of caching.
        /// This method is essentially the same as the ToLiteralString method in terms of functionality
        /// except the list seperator is appropriate for a cache key: i.e: '.', and the padded items
        /// are the evaluated values.
        /// </summary>
        public string ToCacheKeyString()
        {
            // Uses evaluated values instead of display values: a null becomes empty, then
            // surrounding spaces and double quotes are trimmed. For example, evaluated "\"IBM\""
            // at position 0 and " 5 " at position 1 give "IBM.5". The range still ends at
            // MaxIndexSet, which is based on display values.
            return JoinParameters(".", 
                x => (x.EvaluatedValue ?? "").Trim(new[]{' ', '"'}));
        }

        /// <summary>
        /// Positions missing from the dictionary become empty strings, so {0:"A", 2:"B"} joined
        /// with ", " gives "A, , B".
        /// </summary>
        private string JoinParameters(string seperator, Func<BaseParameter, string> parameterProjection)
        {
            var strings = Enumerable.Range(0, MaxIndexSet + 1)
                .Select(x =>
                            {
                                BaseParameter parameter = null;
                                if (_parameters.TryGetValue(x, out parameter))
                                {
                                    return parameterProjection(parameter);
                                }
                                return string.Empty;
                            })
                .ToArray();
            return string.Join(seperator, strings);
        }

        #endregion

        public int Count
        {
            get { return _parameters.Count; }
        }

        /// <summary>
        /// Yields parameters in the dictionary's enumeration order, which is not guaranteed to
        /// match position order.
        /// </summary>
        public IEnumerator<BaseParameter> GetEnumerator()
        {
            return _parameters.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _parameters.Values.GetEnumerator();
        }

        public void Add(BaseParameter bp)
        {
            
        }
    }
}
