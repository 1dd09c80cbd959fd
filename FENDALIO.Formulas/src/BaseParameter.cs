/*
 * Common base for function parameters: subclasses supply the value, display text and cloning,
 * while this class keeps the source offset and routes the IFormulaToken and ICloneable members to
 * them, so a parameter prints as its DisplayValue.
 */
using System;
using System.Xml.Serialization;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Parent class for individual function parameters.
    /// </summary>
    public abstract class BaseParameter : IParameter, IFormulaToken
    {
        /// <summary>
        /// Source offset of the parameter; 0 when the parameterless constructor is used.
        /// </summary>
        readonly int _tokenStart;

        [XmlIgnore]
        public abstract bool IsValueSet { get; set; }

        public abstract void ClearValue();

        [XmlAttribute("display")]
        public abstract string DisplayValue { get; set; }

        public abstract BaseParameter Clone();

        protected BaseParameter() { }

        protected BaseParameter(int tokenStart)
        {
            _tokenStart = tokenStart;
        }

        [XmlAttribute("evaluated")]
        public virtual string EvaluatedValue { get; set; }

        /// <summary>
        /// Clones the current object. See also Clone()
        /// </summary>
        /// <returns>
        /// A copy of the current object.
        /// </returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        IFormulaToken IFormulaToken.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The culture flag is ignored; the display text is returned as stored.
        /// </summary>
        string IFormulaToken.ToString(bool useEnglishCulture)
        {
            return DisplayValue;
        }

        /// <summary>
        /// Parameters never report a numeric value here, even when their text is a number.
        /// </summary>
        bool IFormulaToken.TryGetNumericValue(out double val)
        {
            val = 0.0;
            return false;
        }

        int IFormulaToken.TokenStart
        {
            get
            {
                return _tokenStart;
            }
        }
    }
}
