/*
 * Describes a function's parameters as a map from slot index to ParameterAttributes, and applies
 * that description to a LanbeLioFunction. It checks required parameters, builds a display string
 * with placeholders, and reads, sets or clears parameter values. Lookups by parameterId find the
 * map entry whose attributes carry that ParameterId and then use the entry's key as the slot on
 * the function. Clone gives the copy a new map of cloned attributes, so changing the copy's
 * attributes leaves the original unchanged.
 */
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas
{
    #region IFunctionSignature

    /// <summary>
    /// FunctionSignatures abstract the unique identity of a function [type,name]
    /// from the concreteness of functions used in formulae.
    /// 
    /// FunctionSignature is the concrete implementation.
    /// </summary>
    [DataContract, Serializable]
    public class FunctionSignature : IFunctionSignature, ICloneable
    {
        #region IFunctionSignature impl

        /// <summary>
        /// Id must be unique
        /// </summary>
        [DataMember(Order = 1)]
        public int Id { get; set; }

         /// <summary>
         /// name displayed
         /// </summary>
        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        /// <summary>
        /// MELMEFEN Function Name
        /// </summary>
        [DataMember(Order = 3)]
        public FunctionName Name { get; set; }
        
        /// <summary>
        /// The key is the parameter's slot on the function; each value's ParameterId is a separate
        /// identifier that the lookup methods search by.
        /// </summary>
        [DataMember(Order = 4)]
        public Dictionary<int, ParameterAttributes> ParametersAttributes { get; set; }

        /// <summary>
        /// Checks slots by key directly, not through ParameterId. An empty map gives true.
        /// </summary>
        public bool AreRequiredParametersSet(LanbeLioFunction f)
        {
            return ParametersAttributes.All(kvPair =>
                !(kvPair.Value.IsRequired && !f.Parameters.IsParameterSet(kvPair.Key)));
        }

        /// <summary>
        /// Lists slots 0 through the larger of the highest set slot and the highest required slot.
        /// Set slots show their DisplayValue, unset required slots show their Placeholder, and all
        /// others are empty. Example: slot 1 set to "X" (the highest set), slot 2 required with
        /// placeholder "&lt;p&gt;", and slot 0 unset and optional. The result is "=", the function
        /// name, then "(, X, &lt;p&gt;)".
        /// </summary>
        public string GetDisplayString(LanbeLioFunction f)
        {
            int maxSet = f.Parameters.MaxIndexSet;
            int maxRequired = MaxRequiredIndex;
            int upperBound = maxSet >= maxRequired
                                 ? maxSet
                                 : maxRequired;

            var displayValues = Enumerable.Range(0, upperBound + 1)
                .Select(x => (f.Parameters.IsParameterSet(x))
                                 ? f.Parameters.GetParameter(x).DisplayValue
                                 : (ParametersAttributes.ContainsKey(x) && ParametersAttributes[x].IsRequired)
                                       ? ParametersAttributes[x].Placeholder
                                       : string.Empty)
                .ToArray();

            var joined = string.Join(_paddedListSeparator, displayValues);

            return string.Concat("=", f.FunctionName, "(", joined, ")");
        }

        public IParameter GetParameter(LanbeLioFunction function, int parameterId)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }

            // An unknown parameterId throws ArgumentOutOfRangeException here, via GetAttributes.
            var kvPair = GetAttributes(parameterId);
            var actualParameterId = kvPair.Key;

            return function.Parameters.GetParameter(actualParameterId);
        }

        /// <summary>
        /// Returns false both for an unknown id and for a slot the function does not hold; a null
        /// function still throws.
        /// </summary>
        public bool TryGetParameter(LanbeLioFunction function, int parameterId, out IParameter result)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }

            KeyValuePair<int, ParameterAttributes> kvPair;
            if (TryGetAttributes(parameterId, out kvPair))
            {
                BaseParameter parameter = null;
                var actualParameterId = kvPair.Key;
                if (function.Parameters.TryGetParameter(actualParameterId, out parameter))
                {
                    result = parameter;
                    return true;
                }
            }

            result = null;
            return false;
        }

        /// <summary>
        /// The function argument is not consulted; only the signature's own attributes decide the
        /// result.
        /// </summary>
        public bool ParameterExists(LanbeLioFunction function, int parameterId)
        {
            KeyValuePair<int, ParameterAttributes> kvPair;
            return TryGetAttributes(parameterId, out kvPair);
        }

        /// <summary>
        /// An unknown id gives false rather than an exception.
        /// </summary>
        public bool IsRequired(int parameterId)
        {
            var result = false;

            KeyValuePair<int, ParameterAttributes> kvPair;
            if (TryGetAttributes(parameterId, out kvPair))
            {
                result = kvPair.Value.IsRequired;
            }

            return result;
        }

        /// <summary>
		/// Sets the value of the parameter specified by <paramref name="parameterId"/> to the 
		/// value specified by <paramref name="displayValue"/>.  If parameterId
		/// does not reference a valid parameter, throws an exception.  
		/// </summary>
		/// <param name="function"></param>
		/// <param name="parameterId"></param>
		/// <param name="displayValue"></param>
        public void SetParameterValue(LanbeLioFunction function, int parameterId, string displayValue)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }

            if (displayValue == null)
            {
                throw new ArgumentNullException("displayValue");
            }

            if (displayValue == string.Empty)
            {
                throw new ArgumentException(
                    "displayValue cannot be empty.  Use ClearParameterValue() instead.");
            }

            // An unknown id throws here, before the function is changed.
            var kvPair = GetAttributes(parameterId);
            var actualParameterId = kvPair.Key;
            
            function.Parameters.SetParameterValue(actualParameterId, displayValue);
        }
       
        /// <summary>
		/// Removes the value of the paramter specified by <paramref name="parameterId"/>
		/// </summary>
		/// <param name="function"></param>
		/// <param name="parameterId"></param>
        public void ClearParameterValue(LanbeLioFunction function, int parameterId)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }

            var kvPair = GetAttributes(parameterId);
            var actualParameterId = kvPair.Key;

            function.Parameters.ClearParameterValue(actualParameterId);
        }

        #endregion

        #region ICloneable impl

        object ICloneable.Clone()
        {
            return Clone();
        }

        public IFunctionSignature Clone()
        {
            // MemberwiseClone copies Id, DisplayName and Name as they are; only the attribute map
            // is then replaced.
            var result = this.MemberwiseClone() as FunctionSignature;
            var attributes = new Dictionary<int, ParameterAttributes>();
            foreach (var kvPair in ParametersAttributes)
            {
                attributes.Add(kvPair.Key, kvPair.Value.Clone());
            }

            result.ParametersAttributes = attributes;
            return result;
        }

        #endregion

        #region private helpers

        private int MaxRequiredIndex
        {
            get
            {
                // Optional entries count as 0, so when nothing is required the result is 0 and
                // slot 0 is always shown. An empty map also gives 0.
                return ParametersAttributes.Select(x => x.Value.IsRequired ? x.Key : 0).DefaultIfEmpty(0).Max();
            }
        }

        private KeyValuePair<int, ParameterAttributes> GetAttributes(int parameterId)
        {
            KeyValuePair<int, ParameterAttributes> result;

            if (TryGetAttributes(parameterId, out result))
            {
                return result;
            }

            throw new ArgumentOutOfRangeException(
                "No parameter with parameterId = " + parameterId + " found in the FunctionSignature with ID = " +
                Id);
        }

        private bool TryGetAttributes(int parameterId, out KeyValuePair<int, ParameterAttributes> ret)
        {
            // A linear search; when several entries share a ParameterId, the first one enumerated
            // wins.
            var result = ParametersAttributes.FirstOrDefault(kvp => kvp.Value.ParameterId == parameterId);
            // A matched entry always has a non-null Value, since the predicate dereferences it, so
            // it never equals the default pair of key 0 and null value.
            if (!result.Equals(default(KeyValuePair<int, ParameterAttributes>)))
            {
                ret = result;

                return true;
            }
            ret = default(KeyValuePair<int, ParameterAttributes>);
            return false;
        }
        
        #endregion

        /// <summary>
        /// Separator between displayed parameter values, giving output such as "X, Y".
        /// </summary>
        private static readonly string _paddedListSeparator = ", ";
    }
    #endregion
}
