using LanbeLio.OfficeFormulas.Readers;
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using System.Threading;

namespace LanbeLio.OfficeFormulas.Parameters
{
    /// <summary>
    /// A parameter for a formula.
    /// </summary>
    [DataContract, Serializable]
    public class Parameter : BaseParameter, ILiteralToken
    {
        /// <summary>
        /// Whether a display value is set.
        /// </summary>
        private bool _isValueSet;

        /// <summary>
        /// The display value of the parameter.
        /// </summary>
        private string _displayValue;

        /// <summary>
        /// The evaluated display value of the parameter.
        /// </summary>
        private string _evaluatedValue;

        /// <summary>
        /// Created on each set of a non-empty display value, so evaluation runs only when
        /// EvaluatedValue is first read.
        /// </summary>
        private Lazy<string> _lazyEvaluatedValue;

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Parameter() { }

        /// <summary>
        /// Constructor for creating a parameter.
        /// </summary>
        /// <param name="displayValue">
        /// The value of the function parameter that is displayed in the Formula
        /// Bar.
        /// </param>
        public Parameter(string displayValue)
        {
            this.DisplayValue = displayValue;
        }

        /// <summary>
        /// Constructor for creating a parameter.
        /// </summary>
        /// <param name="displayValue">
        /// The value of the function parameter that is displayed in the Formula
        /// Bar.
        /// </param>
        /// <param name="tokenStart">
        /// The starting point of the actual parameter, in regards to
        /// the Formula bar.
        /// </param>
        public Parameter(string displayValue, int tokenStart) : base(tokenStart)
        {
            // The start position goes to the base class; Clone does not pass it on, so clones
            // report 0.
            this.DisplayValue = displayValue;
        }
        #endregion

        #region Base class methods and properties
        [System.Xml.Serialization.XmlIgnore]
        public override bool IsValueSet
        {
            get { return _isValueSet; }
            set{}
        }

        /// <summary>
        /// Clear out the value of a parameter.
        /// </summary>
        public override void ClearValue()
        {
            // Routed through the setter so that IsValueSet becomes false and any explicit
            // evaluated value is cleared.
            this.DisplayValue = null;
        }
        #endregion

        /// <summary>
        /// The actual display value of the parameter.
        /// </summary>
        [DataMember(Order=1)]
        [System.Xml.Serialization.XmlAttribute("display")]
        public override string DisplayValue
        {
            get
            {
                return _displayValue;
            }
            set
            {
                _displayValue = value;
                _evaluatedValue = null;

                // Mark the IsValueSet as true if the incoming value is valid.
                _isValueSet = !string.IsNullOrEmpty(_displayValue);
                if (_isValueSet)
                {
                    // we're trying to avoid evaluation when evaluation is really not required
                    _lazyEvaluatedValue = new Lazy<string>(() => EvaluationManager.Default.Evaluate(value), LazyThreadSafetyMode.None);
                }
                else
                {
                    // The old lazy evaluator is dropped so the getter returns null.
                    _lazyEvaluatedValue = null;
                }
            }
        }

        private bool ParameterNeedsEvaluation()
        {
            double val = 0.0;
            return (!double.TryParse(_displayValue, out val) && !ParameterIsPureString());
        }

        private bool ParameterIsPureString()
        {
            // An empty string counts as a pure string, so it needs no evaluation.
            if (_displayValue.Length == 0)
                return true;

            bool insideQuotes = false;
            for (int i = 0; i < _displayValue.Length; ++i)
            {
                if (_displayValue[i] == '"')
                {
                    insideQuotes = !insideQuotes;
                }
                else if (!insideQuotes)
                {
                    // Any character outside a quoted section, for example the A1 in "\"x\"&A1",
                    // means the value is not a pure string.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get and sets the parameter's evaluated value delimited by the function's parameter delimiter.
        /// Ex. If a parameter's range is A1:B5, then to get the parameter's
        /// evaluated value, A1:B5 will be replaced to use the std function date and it will be delimited
        /// by the function parameter delimiter.
        /// </summary>
        [DataMember(Order=2)]
        [System.Xml.Serialization.XmlAttribute("evaluated")]
        public override string EvaluatedValue
        {
            get
            {
                // An explicitly set or deserialized value takes priority over lazy evaluation.
                if (_evaluatedValue != null)
                    return _evaluatedValue;

                if (_lazyEvaluatedValue != null)
                    return _lazyEvaluatedValue.Value;

                return null;
            }
            set
            {
                _evaluatedValue = value;
            }
        }

        public override BaseParameter Clone()
        {
            // Copies only the display value and an explicit evaluated value; a pending lazy result
            // is evaluated again in the clone.
            var p = new Parameter(this.DisplayValue);
            // if the parameter has been evaluated copy it also
            if (_evaluatedValue != null)
            {
                p._evaluatedValue = this._evaluatedValue;
            }
            return p;
        }

        #region Object overrides
        public override string ToString()
        {
            return DisplayValue;
        }
        #endregion

        string ILiteralToken.Literal
        {
            get { return DisplayValue; }
        }
    }
}
