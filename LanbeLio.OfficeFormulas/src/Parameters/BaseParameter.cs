using System;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormulas.Readers;
using ProtoBuf;

namespace LanbeLio.OfficeFormulas.Parameters
{
    /// <summary>
    /// Serializable base class for function parameters. Adds the ability to
    /// hold the evaluated value of a parameter.
    /// Also adds support for preserving the original display value name and
    /// the start index within the formula string.
    /// </summary>
    [DataContract, Serializable, ProtoInclude(30, typeof(Parameter))]
    public abstract class BaseParameter : IParameter, IFormulaToken, ICloneable
    {
        /// <summary>
        /// Readonly and set only by the constructor, so it defaults to 0 for the parameterless
        /// constructor used by deserializers.
        /// </summary>
        private readonly int _tokenStart;

        #region Abstract Methods
        /// <summary>
        /// Determines if the IsValueSet is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public abstract bool IsValueSet { get;  set;}

        /// <summary>
        /// Clear out the value of a parameter.
        /// </summary>
        public abstract void ClearValue();

        /// <summary>
        /// Gets and sets the display value string.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("display")]
        public abstract string DisplayValue { get; set; }

        /// <summary>
        /// Gets the parameter's evaluated value to be
        /// evaluated within particular contexts.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("evaluated")]
        public virtual string EvaluatedValue { get; set; }

        public abstract BaseParameter Clone();
        #endregion

        #region Object overrides
        object ICloneable.Clone()
        {
            return Clone();
        }

        IFormulaToken IFormulaToken.Clone()
        {
            return Clone();
        }
        #endregion

        #region BaseParameter constructors
        protected BaseParameter() { }

        protected BaseParameter(int tokenStart)
        {
            _tokenStart = tokenStart;
        }
        #endregion

        #region IFormulaToken methods and functions
        string IFormulaToken.ToString(bool useEnglishCulture)
        {
            return DisplayValue;
        }

        bool IFormulaToken.TryGetNumericValue(out double val)
        {
            // Parameters never report themselves as numbers, even when their display value is
            // numeric.
            val = 0;
            return false;
        }

        /// <summary>
        /// Returns the starting point of the parameter 
        /// string within the original formula string.
        /// </summary>
        int IFormulaToken.TokenStart
        {
            get { return _tokenStart; }
        }
        #endregion
    }

}
