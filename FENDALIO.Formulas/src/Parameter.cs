/*
 * A plain-text function parameter. Setting DisplayValue also decides IsValueSet and clears the
 * evaluated text when the value is emptied. EvaluatedValue returns an explicitly set value before
 * any lazy one. The literal interface exposes the display text so the token splitter can break it
 * up.
 */
using System;
using System.Xml.Serialization;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Parent class for individual function parameters.
    /// </summary>
    public class Parameter : BaseParameter, ILiteralToken
    {
        #region Data
        bool _isValueSet;
        string _displayValue;

        string _evaluatedValue;
        Lazy<string> _lazyEvaluatedValue;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves the value unset, with null display text.
        /// </summary>
        public Parameter() { }
        public Parameter(string displayValue)
        {
            DisplayValue = displayValue;
        }

        public Parameter(string displayValue, int tokenStart)
            : base(tokenStart)
        {
            DisplayValue = displayValue;
        }
        #endregion

        [XmlIgnore]
        public override bool IsValueSet
        {
            get
            {
                return _isValueSet;
            }
            set
            {
                //do nothing
            }
        }

        public override void ClearValue()
        {
            DisplayValue = null;
        }

        public override string DisplayValue
        {
            get
            {
                return _displayValue;
            }
            set
            {
                _displayValue = value;
				// Only non-empty text counts as set; null or "" also drops the stored evaluated
				// text, while new non-empty text keeps it.
				if (string.IsNullOrEmpty(_displayValue) == false)
				{
					_isValueSet = true;
				}
				else
				{
					_evaluatedValue = null;
					_isValueSet = false;
				}
                
            }
        }

        /// <summary>
        /// Numbers and fully quoted strings need no evaluation: 12 and "abc" give false, while A1
        /// gives true.
        /// </summary>
        private bool ParameterNeedsEvaluation()
        {
            double x;

            return (!double.TryParse(_displayValue, out x) && !ParameterIsPureString());
        }

        private bool ParameterIsPureString()
        {
            if (_displayValue.Length == 0)
                return true;

            bool withinQuotes = false;
            for (int i = 0; i < _displayValue.Length; i++)
            {
                // Each '"' toggles the quoted state; any character outside quotes means the text
                // is not a pure string, so "a"&"b" returns false.
                if (_displayValue[i] == '"')
                    withinQuotes = !withinQuotes;

                else if (!withinQuotes)
                    return false;
            }

            return true;
        }

        public override string EvaluatedValue
        {
            get
            {
                // An explicitly set value wins; otherwise the lazy value is used, and failing
                // that, null.
                if (_evaluatedValue != null)
                {
                    return _evaluatedValue;
                }
                else if (_lazyEvaluatedValue != null)
                {
                    return _lazyEvaluatedValue.Value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                _evaluatedValue = value;
            }
        }

        public override BaseParameter Clone()
        {
            // Built from the display text only, so the copy's TokenStart is 0 and any lazy value
            // is not carried over.
            Parameter p = new Parameter(DisplayValue);
            if (_evaluatedValue != null)
            {
                p._evaluatedValue = _evaluatedValue;
            }
            return p;
        }

        public override string ToString()
        {
            return DisplayValue;
        }

        #region ILiteralToken Members

        string ILiteralToken.Literal
        {
            // Lets FormulaTokenUtility.SplitTokens treat a parameter like any other literal and
            // split its text.
            get { return DisplayValue; }
        }

        #endregion
    }
}
