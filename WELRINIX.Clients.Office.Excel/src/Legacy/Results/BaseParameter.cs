using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    // Any object that gets serialized into the XML document has to be included in the ProtoInclude statement
    // at the top of the class definion.
    /// <summary>
    /// Lists all allowable parameters allowed to set in a LanbeLio function
    /// </summary>
    /// <remarks>
    /// Parameters values are a "clean" string, as opposed to an AppFX literal which is 
    /// a "dirty" string that has been normalized to meet AppFX formatting acceptance.
    /// </remarks>
    [
    DataContract, Serializable,
    ProtoInclude(30, typeof (Parameter)), 
    ]
    public abstract class BaseParameter : IParameter, IFormulaToken, ICloneable
    {
        private readonly int _tokenStart;

        /// <summary>
        /// Leaves the token start at zero.
        /// </summary>
        protected BaseParameter()
        {
        }

        protected BaseParameter(int tokenStart)
        {
            _tokenStart = tokenStart;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is value set.
        /// </summary>
        /// <value><c>true</c> if this instance is value set; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public abstract bool IsValueSet { get; set; }

        [XmlAttribute("evaluated")]
        public virtual string EvaluatedValue { get; set; }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public abstract void ClearValue();

        /// <summary>
        /// Gets the value from the parameter.
        /// </summary>
        [XmlAttribute("display")]
        public abstract string DisplayValue { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public abstract BaseParameter Clone();

        #region IFormulaToken Members

        /// <summary>
        /// Both explicit Clone members route to the abstract Clone so every token clone comes back
        /// as a BaseParameter.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        IFormulaToken IFormulaToken.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The culture flag is ignored here; the display text is returned unchanged whatever
        /// culture is asked for.
        /// </summary>
        string IFormulaToken.ToString(bool useEnglishCulture)
        {
            return DisplayValue;
        }
        
        /// <summary>
        /// A parameter never reports a numeric value, so callers must treat it as text.
        /// </summary>
        bool IFormulaToken.TryGetNumericValue(out double val)
        {
            val = 0;
            return false;
        }

        int IFormulaToken.TokenStart
        {
            get { return _tokenStart; }
        }

        #endregion
    }
}
