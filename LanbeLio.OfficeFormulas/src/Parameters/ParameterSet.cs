using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ProtoBuf;
using System.Collections;

namespace LanbeLio.OfficeFormulas.Parameters
{
    /// <summary>
    /// Positions are the dictionary keys, so a set can have gaps; joining fills a missing position
    /// with an empty string so later parameters keep their place.
    /// </summary>
    [Serializable, DataContract, ProtoContract(IgnoreListHandling=true)]
    public class ParameterSet : IEnumerable<BaseParameter>, ICloneable
    {
        /// <summary>
        /// Stays null after the parameterless constructor until the serializer assigns Parameters;
        /// most members would throw until then.
        /// </summary>
        Dictionary<int, BaseParameter> _parameters = null;
        const string _englishListSeparator = ",";
        const string _paddedEnglishListSeparator = ", ";
        static readonly string _listSeparator = ",";
        static readonly string _paddedListSeparator = ", ";

        public ParameterSet()
        {
        }

        public ParameterSet(IFunctionSignature functionSignature)
        {
            if (functionSignature == null)
                throw new ArgumentNullException( "functionSignature" );
            _parameters = new Dictionary<int, BaseParameter>();
            // Every position declared by the signature starts as an empty Parameter, so
            // IsParameterSet is false until a value arrives.
            foreach ( var pair in functionSignature.ParametersAttributes )
            {
                _parameters.Add( pair.Key, new Parameter() );
            }
        }

        public ParameterSet(Dictionary<int, BaseParameter> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            // The dictionary is kept, not copied, so later changes by the caller show up here.
            _parameters = parameters;
        }

        [DataMember(Order = 1)]
        public Dictionary<int, BaseParameter> Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
            }
        }        

        /// <summary>
        /// Gets the parameter at the specifed position.
        /// </summary>
        /// <param name="position">A 0-based index of the parameter to retrieve.</param>
        /// <returns>The parameter at the specified index.</returns>
        public BaseParameter GetParameter(int position)
        {
            return _parameters[position];
        }

        /// <summary>
        /// Provides the ability to know of a position exists and if so get the value in a single operation.
        /// </summary>
        /// <param name="position">The position to check for.</param>
        /// <param name="parameter">The parameter if found.</param>
        /// <returns>True if the value exists otherwise false.</returns>
        public bool TryGetParameter(int position, out BaseParameter parameter)
        {
            return _parameters.TryGetValue(position, out parameter);
        }

        /// <summary>
        /// Sets the value of the parameter at the specifed position.
        /// </summary>
        public void SetParameter(int position, BaseParameter value)
        {
            // A value that has no display text, no evaluated text and is not a formula is dropped,
            // and the existing parameter at that position stays.
            if (!String.IsNullOrEmpty(value.DisplayValue) ||
                value is FormulaParameter ||
                !String.IsNullOrEmpty(value.EvaluatedValue))
            {
                _parameters[position] = value;
            }
        }

        public void SetParameterValue(int position, string displayValue)
        {
            // Throws for an empty string as well as null.
            if (String.IsNullOrEmpty(displayValue))
                throw new ArgumentNullException("displayValue");

            if (_parameters.ContainsKey(position))
            {
                _parameters[position].DisplayValue = displayValue;
            }
            else
            {
                // Only positions already present can be set here; SetParameter is the one that
                // adds new positions.
                throw new ArgumentOutOfRangeException("No parameter in position " + position + " exists.");
            }
        }

        public void ClearParameterValue(int position)
        {
            // An unknown position is ignored rather than reported.
            if (_parameters.ContainsKey(position))
            {
                _parameters[position].ClearValue();
            }
        }

        /// <summary>
        /// This function returns true if the parameter in the position given has had a valid or invalid value set.
        /// </summary>
        /// <param name="position">The zero based index of the parameter to access the IsValueset property for.</param>
        /// <returns>True if the indicated parameter has it's IsValueSet property set.</returns>
        public bool IsParameterSet( int position )
        {
            return _parameters.ContainsKey( position ) && _parameters[position].IsValueSet;
        }

        /// <summary>
        /// Returns the position (based at 0) of the last parameter actually set to a value.
        /// </summary>
        public int MaxIndexSet
        {
            get
            {
                if (_parameters.Count == 0)
                {
                    return 0;
                }
                // Unset entries count as 0, so with nothing set the result is 0, the same as when
                // only position 0 is set. For example, if keys 0..4 exist and only 0 and 2 are
                // set, the result is 2.
                return _parameters.Max( x => x.Value.IsValueSet ? x.Key : 0 );
            }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public ParameterSet Clone()
        {
            var newParameters = new Dictionary<int, BaseParameter>();
            foreach (var p in Parameters)
            {
                newParameters.Add(p.Key, p.Value.Clone());
            }
            return new ParameterSet(newParameters);
        }

        public override string ToString()
        {
            return ToString(/*padParameters:*/true);
        }

        public string ToString(bool padParameters)
        {
            return ToString(padParameters, false);
        }

        public string ToString(bool padParameters, bool useEnglishCulture)
        {
            string seperator = null;
            if (padParameters)
            {
                if (useEnglishCulture)
                {
                    seperator = _paddedEnglishListSeparator;
                }
                else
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
            // Parameters after the last set one are left out, so no trailing separators appear; a
            // gap inside the list becomes an empty slot, as in "a, , c".
            return JoinParameters(seperator, x => x.IsValueSet ? x.DisplayValue : string.Empty);
        }

        public string ToCacheKeyString()
        {
            // Uses evaluated values with spaces and double quotes trimmed, so "\"IQ_TOTAL_REV\""
            // and IQ_TOTAL_REV give the same key. For example, a, (missing) and b give "a..b".
            return JoinParameters(".", x => (x.EvaluatedValue ?? "").Trim(' ', '"'));
        }

        string JoinParameters(string seperator, Func<BaseParameter, string> parameterProjection)
        {
            // Covers positions 0 through MaxIndexSet, so there is always at least one slot, even
            // when the set is empty.
            string[] strings = Enumerable.Range(0, MaxIndexSet + 1).Select(x =>
            {
                BaseParameter p;
                if (_parameters.TryGetValue(x, out p))
                {
                    return parameterProjection(p);
                }
                return string.Empty;

            }).ToArray();
            return string.Join(seperator, strings);
        }

        public int Count
        {
            get { return _parameters.Count; }
        }

        public IEnumerator<BaseParameter> GetEnumerator()
        {
            return _parameters.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _parameters.Values.GetEnumerator();
        }

        /// <summary>
        /// Does nothing; it is there so the class can be treated as a collection with an Add
        /// method.
        /// </summary>
        public void Add(BaseParameter bp)
        {
        }
    }
}
