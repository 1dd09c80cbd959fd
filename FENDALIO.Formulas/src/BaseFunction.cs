/*
 * Base for parsed function-call tokens. The reader constructor records the function name,
 * whitespace mode and source offset, then SetParameters drains the reader. Each parameter's text
 * is parsed with Formula.TryParse: text that contains calls becomes a nested FormulaParameter
 * tree, and the rest stays Parameter text. ToString rebuilds Name(params). Through
 * IFormulaTokenContainer the parameters are exposed as child tokens, which is how
 * Formula.AllFunctions recurses into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Formulas
{
    [Serializable]
    public abstract class BaseFunction : IFormulaToken, ICloneable, IFormulaTokenContainer
    {
        protected ParameterSet _parameters;
        /// <summary>
        /// Offset of the function text in the outermost source; stays 0 when the function is built
        /// without a reader.
        /// </summary>
        readonly int _start;

        string _name = null;
        bool _preserveWhitespace = false;

        public abstract BaseFunction Clone();

        public virtual string Name { get { return _name; } }

        protected BaseFunction(ParameterSet parameters)
        {
            _parameters = parameters;
        }

        public virtual ParameterSet Parameters
        {
            get { return _parameters; }
            // Assignments are ignored; the set comes only from the ParameterSet constructor or
            // from SetParameters.
            set { }
        }

        protected BaseFunction()
        {
        }

        protected BaseFunction(IFunctionReader reader)
        {
            _name = reader.FunctionName;
            // Stored before SetParameters runs because the nested parse options read it.
            _preserveWhitespace = reader.PreserveWhitespace;
            _start = reader.SourceOffset;
            SetParameters(reader);
        }

        protected void SetParameters(IFunctionReader reader)
        {
            // Loop through all of the parameters in the reader
            Dictionary<int, BaseParameter> dict = new Dictionary<int, BaseParameter>();

            int count = 0;
            // Position before the first parameter; it moves on after each read, so every parameter
            // is tagged with the position held before it was read.
            int start = reader.CurrentPosition;
            while (reader.ReadParameter())
            {
                string param = reader.CurrentParameter;

                // parse the parameter
                // if the parameter contains a function, it is stored as a FormulaParameter
                // if not, it is stored as a string
                IFormula formula = null;
                // IgnoreMissingEquals is needed because parameter text has no leading '='; with
                // AllowPartialFormula off, an unclosed nested call is read as plain text.
                FormulaParsingOptions options = new FormulaParsingOptions
                    {
                        AllowPartialFormula = false,
                        IgnoreMissingEquals = true,
                        PreserveWhitespace = _preserveWhitespace
                    };
                
                if (Formula.TryParse(param, options, out formula, start))
                {
                    if (formula.Functions.Any() )
                    {
                        dict.Add(count++, new FormulaParameter(formula, start));
                    }
                    else
                    {
                        dict.Add(count++, new Parameter(param, start));
                    }
                }
                else
                {
                    // A parameter that fails to parse still takes the next key, holding
                    // placeholder text and token start 0.
                    dict.Add(count++, new Parameter("<parse failure>"));
                }

                start = reader.CurrentPosition;
            }

            _parameters = new ParameterSet(dict);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        IFormulaToken IFormulaToken.Clone()
        {
            return Clone();
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool useEnglishCulture)
        {
            return Name + "(" + Parameters.ToString(!_preserveWhitespace, useEnglishCulture) + ")";
        }

        #region IFormulaToken Members

        /// <summary>
        /// A function call is never treated as a number.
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
                return _start;
            }
        }

        #endregion


        #region IFormulaTokenContainer Members

        IEnumerable<IFormulaToken> IFormulaTokenContainer.Tokens
        {
            get
            {
                return _parameters;
            }
        }

        #endregion
    }
}
