/*
 * Describes one parameter slot of a function signature: its id, name, whether it is required, and
 * the placeholder text shown for it. FunctionSignature keeps these keyed by position and looks
 * them up by ParameterId.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    [DataContract, Serializable]
    public class ParameterAttributes : ICloneable
    {
        public ParameterAttributes(int parameterId, string parameterName, bool isRequired, string placeHolder)
        {
            ParameterId = parameterId;
            ParameterName = parameterName;
            IsRequired = isRequired;
            Placeholder = placeHolder;
        }

        public ParameterAttributes()
        {}

        [DataMember(Order = 1)]
        public int ParameterId { get; set; }

        [DataMember(Order = 2)]
        public string ParameterName { get; set; }

        [DataMember(Order = 3)]
        public bool IsRequired { get; set; }

        [DataMember(Order = 4)]
        public string Placeholder { get; set; }

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// A memberwise copy is independent here because every member is an int, bool or string.
        /// </summary>
        public ParameterAttributes Clone()
        {
            return MemberwiseClone() as ParameterAttributes;
        }

        #endregion
    }
}
