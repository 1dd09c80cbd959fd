using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    [DataContract, Serializable]
    public class FunctionSignature : IFunctionSignature
    {
        /// <summary>
        /// Items are joined with comma plus space in display strings.
        /// </summary>
        private static readonly string _paddedListSeparator = ", ";

        #region IFunctionSignature Members

        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public string DisplayName { get; set; }

        [DataMember(Order = 3)]
        public FunctionName Name { get; set; }

        [DataMember(Order = 4)]
        public Dictionary<int, ParameterAttributes> ParametersAttributes { get; set; }

        /// <summary>
        /// Checks if the required parameters are set.
        /// </summary>
        /// <param name="f">The function.</param>
        /// <returns>True if required parameters set, false otherwise</returns>
        public bool AreRequiredParametersSet(LanbeLioFunction f)
        {
            //Loop through all the parameter attributes checking if all the required
            //are set already in function 'f'.
            foreach (var kvPair in ParametersAttributes)
            {
                if (kvPair.Value.IsRequired)
                {
                    // A required position missing from the function's set counts as not set, so
                    // the check returns false instead of throwing.
                    if (!f.Parameters.IsParameterSet(kvPair.Key)) //Check if parameter is set already and fail if not
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the string to be used as the parameter's list in the 
        /// function as it will be shown in each cell in the Function
        /// Result column. The format will be 
        ///     =&lt;FunctionName&gt;(&lt;padded list of parameter attributes&gt;)
        /// Each parameter in the list is verified to decide if it will
        /// be shown as it is, as the default associated value in this
        /// class or "".
        /// </summary>
        /// <param name="f">The function to get the string from.</param>
        /// <returns>The parameter list as string.</returns>
        public string GetDisplayString(LanbeLioFunction f)
        {
            //Get the maximum index in the list to show, based either on
            //what is set in the parameter list of the function or the
            //attributes available.
            int definedMaxParameterIndex = f.Parameters.MaxIndexSet;
            // Throws InvalidOperationException when ParametersAttributes is empty, because Max has
            // no elements.
            int signatureMaxParameterIndex = MaxRequiredIndex;
            // The list runs to whichever is larger, the last set position or the last required
            // one. Example: set up to 1 and required up to 3 gives positions 0 to 3, four items.
            int maxParameterIndex = (definedMaxParameterIndex >= signatureMaxParameterIndex) ? definedMaxParameterIndex : signatureMaxParameterIndex;

            // Get an array of all the parameters to later format as a string
            string[] displayStrings =
                Enumerable.Range(0, maxParameterIndex + 1).Select(
                    delegate(int x)
                        {

                            // there is a string representation already
                            // we must be in band
                            if (f.Parameters.IsParameterSet(x))
                            {
                                return f.Parameters.GetParameter(x).DisplayValue;
                            }

                            
                            // Get the string representing the parameter attribute. If the
                            // parameter attribute not found, return empty.
                            if (ParametersAttributes.ContainsKey(x) == false) return string.Empty;
                            // An unset required position shows its placeholder; an unset optional
                            // one stays blank, so its separators remain, as in "=F(A, , <p>)".
                            if (ParametersAttributes[x].IsRequired)
                            {
                                return ParametersAttributes[x].Placeholder;
                            }
                            return string.Empty;
                        })
                    .ToArray();

            //Join all the string to show asn one
            var parameters = string.Join(_paddedListSeparator, displayStrings);

            //Form the the function plus the parameters in a single string.
            string result = "=" + f.FunctionName.ToString() + "(" + parameters + ")";

            return result;
        }

        public IParameter GetParameter(LanbeLioFunction function, int parameterId)
        {
            if (function == null)
                throw new ArgumentNullException("function");

            // Throws ArgumentOutOfRangeException when no attribute carries this parameter id.
            var kvp = GetAttributes(parameterId); // Takes out the attributes for the parameter id we need

            // The dictionary key is the position in the parameter set, which can differ from the
            // parameter id.
            var position = kvp.Key;
            return function.Parameters.GetParameter(position);
        }

        public bool TryGetParameter(LanbeLioFunction function, int parameterId, out IParameter result)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            KeyValuePair<int, ParameterAttributes> attribute;
            if (TryGetAttributes(parameterId, out attribute))
            {
                BaseParameter value = null;
                if (function.Parameters.TryGetParameter(attribute.Key, out value))
                {
                    result = value;
                    return true;
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Only the signature is consulted; the function argument is not used.
        /// </summary>
        public bool ParameterExists(LanbeLioFunction function, int parameterId)
        {
            KeyValuePair<int, ParameterAttributes> ret;
            return TryGetAttributes(parameterId, out ret);
        }

        public bool IsRequired(int parameterId)
        {
            bool ret = false;
            KeyValuePair<int, ParameterAttributes> attribute;
            if (TryGetAttributes(parameterId, out attribute))
            {
                ret = attribute.Value.IsRequired;
            }
            return ret;
        }

        public void SetParameterValue(
            LanbeLioFunction function, int parameterId, string displayValue)
        {
            if (function == null)
                throw new ArgumentNullException("function");

            if (displayValue == null)
                throw new ArgumentNullException("displayValue");

            // Empty is rejected so clearing goes through ClearParameterValue instead.
            if (displayValue == string.Empty)
                throw new ArgumentException("displayValue cannot be empty.  Use ClearParameterValue() instead.");

            var kvp = GetAttributes(parameterId); // Takes out the attributes for the parameter id we need

            var position = kvp.Key;
            function.Parameters.SetParameterValue(position, displayValue);
        }

        public void ClearParameterValue(LanbeLioFunction function, int parameterId)
        {
            if (function == null)
                throw new ArgumentNullException("function");

            var kvp = GetAttributes(parameterId); // Takes out the attributes for the parameter id we need

            var position = kvp.Key;
            function.Parameters.ClearParameterValue(position);
        }

        #endregion

        #region FunctionSignature Members

        private int MaxRequiredIndex
        {
            get
            {
                return // Get the maximum index required by the parameter attributes
                    ParametersAttributes.Max(x => x.Value.IsRequired ? x.Key : 0);
            }
        }

        /// <summary>
        /// Gets the parameter attributes by the parameter ID.
        /// </summary>
        /// <param name="parameterId">The parameter Id.</param>
        /// <returns>A KeyValuePair containing in the key the parameter's 
        /// position and in the value the parameter's attributes</returns>
        /// <exception cref="ArgumentOutOfRangeException">If there is no 
        /// parameter with the ID provided.</exception>
        private KeyValuePair<int, ParameterAttributes> GetAttributes(int parameterId)
        {
            KeyValuePair<int, ParameterAttributes> kvPair;

            if (TryGetAttributes(parameterId, out kvPair))
            {
                return kvPair;
            }

            // Something is wrong with the function since it got to this point already
            throw new ArgumentOutOfRangeException("No parameter with parameterId = " +
                parameterId + " found in the FunctionSignature with ID = " + Id);
        }

        private bool TryGetAttributes(int parameterId, out KeyValuePair<int, ParameterAttributes> ret)
        {
            // Takes the first match in dictionary order; when ids repeat, only that first entry is
            // ever used.
            var kvPair = ParametersAttributes.FirstOrDefault(kvp => kvp.Value.ParameterId == parameterId);

            // A match is told from no match by comparing with the default pair, whose key is 0 and
            // value null.
            if (!kvPair.Equals(default(KeyValuePair<int, ParameterAttributes>)))
            {
                ret = kvPair;
                return true;
            }
            ret = default(KeyValuePair<int, ParameterAttributes>);
            return false;
        }
        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        public IFunctionSignature Clone()
        {
            // MemberwiseClone shares the dictionary, so it is replaced below with copies of each
            // attribute.
            var clone = MemberwiseClone() as FunctionSignature;

            var clonedParameterAttributes = new Dictionary<int, ParameterAttributes>();
            foreach (var origParameterAttribute in ParametersAttributes)
            {
                clonedParameterAttributes.Add(origParameterAttribute.Key, origParameterAttribute.Value.Clone());
            }
            if (clone != null) clone.ParametersAttributes = clonedParameterAttributes;
            return clone;
        }

        #endregion
    }
}
