/*
 * Implements a scalar parameter that stores a display string and an optional evaluated string. It
 * reports the raw display string both as its text form and as its literal token. The token start
 * passed to the two-argument constructor goes to the base class and is read through IFormulaToken.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Encapsulates a simple scalar function parameter
    /// </summary>
    [DataContract, Serializable]
    public class Parameter : BaseParameter, ILiteralToken
    {
        private bool _isValueSet;
        private string _displayValue;
        private string _evaluatedValue;

        public Parameter()
        {
        }

        public Parameter(string displayValue)
        {
            DisplayValue = displayValue;
        }
        public Parameter(string displayValue, int tokenStart) : base(tokenStart)
        {
            DisplayValue = displayValue;
        }

        [XmlIgnore]
        public override bool IsValueSet
        {
            get { return _isValueSet; }
            set { }
        }

        /// <summary>
        /// Only the display value is cleared; EvaluatedValue keeps any earlier value.
        /// </summary>
        public override void ClearValue()
        {
            DisplayValue = null;
        }

        [DataMember(Order = 1)]
        [XmlAttribute("display")]
        public override string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }
        
        [DataMember(Order = 2)]
        [XmlAttribute("evaluated")]

        public override string EvaluatedValue
        {
            get
            {
                return _evaluatedValue != null ? _evaluatedValue : null;
            }
            set
            {
                _evaluatedValue = value;
            }
        }
        
        /// <summary>
        /// The copy is built with the one-argument constructor, so its token start is zero whatever
        /// this instance holds; the display and evaluated strings are carried over.
        /// </summary>
        public override BaseParameter Clone()
        {
            var clone = new Parameter(DisplayValue);
            if (_evaluatedValue != null)
            {
                clone._evaluatedValue = _evaluatedValue;
            }
            return clone;
        }

        public override string ToString()
        {
            return DisplayValue;
        }

        #region Implementation of ILiteralToken

        string ILiteralToken.Literal
        {
            get
            {
                // Returns the RAW display value. Dirtying the value later to pass through AppFX
                return DisplayValue;
            }
        }

        #endregion
    }
}
