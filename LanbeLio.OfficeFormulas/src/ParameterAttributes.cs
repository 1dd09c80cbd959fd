/*
 * A data object for one function parameter: the identifier FunctionSignature searches by, a name,
 * whether the parameter must be set, and the placeholder text shown while it is unset. The four
 * properties are data-contract members in fixed order, and the parameterless constructor leaves
 * them at their default values. Clone is a memberwise copy, and since every field is an int, bool
 * or string, the copy shares no mutable state with the original.
 */
using System;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas
{
    #region IParamterAttributes

    /// <summary>
    /// Plain government-issue data object [DTO/ViewModel] for attributes of IParamter objects
    /// </summary>
    [DataContract, Serializable]
    public class ParameterAttributes : ICloneable
    {
        public ParameterAttributes(int parameterId, string parameterName, bool isRequired, string placeHolder)
        {
            this.ParameterId = parameterId;
            this.ParameterName = parameterName;
            this.IsRequired = isRequired;
            this.Placeholder = placeHolder;
        }

        public ParameterAttributes() { }

        #region IParameterAttributes impl

        [DataMember(Order = 1)]
        public int ParameterId { get; set; }

        [DataMember(Order = 2)]
        public string ParameterName { get; set; }

        [DataMember(Order = 3)]
        public bool IsRequired { get; set; }

        [DataMember(Order = 4)]
        public string Placeholder { get; set; }

        #endregion

        #region ICloneable impl

        object ICloneable.Clone()
        {
            return Clone();
        }

        public ParameterAttributes Clone()
        {
            return (this.MemberwiseClone()) as ParameterAttributes;
        }

        #endregion
    }
    #endregion
}
