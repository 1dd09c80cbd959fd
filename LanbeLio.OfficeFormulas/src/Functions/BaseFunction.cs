using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Readers;
using LanbeLio.OfficeFormulas.Results;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Functions
{
    /// <summary>
    /// Base function.
    /// </summary>
    [Serializable, DataContract, ProtoInclude(40, typeof(LanbeLioFunction))]
    public abstract class BaseFunction : BaseArrayResultItem, IFormulaToken, ICloneable, IFormulaTokenContainer
    {
        protected ParameterSet _parameters;
        public abstract BaseFunction Clone();

        string _name;
        readonly bool _preserveWhitespace;

        public virtual string Name { get { return _name; } }

        protected BaseFunction(ParameterSet parameters)
        {
            _parameters = parameters;
        }

        public virtual ParameterSet Parameters
        {
            get { return _parameters; }
            // The setter does nothing here; only derived classes that override it can replace the
            // parameters.
            set { }
        }

        //constructor to support deserialization only
        protected BaseFunction()
        {
        }

        readonly int _start;
        /// <summary>
        /// Constructs a function from a function reader.  The reader must be current
        /// to the function name token and only function parameters will be read from
        /// the reader.
        /// </summary>
        /// <param name="reader">
        /// An IFormulaReader object that is current to a function name token and from which
        /// function parameter data can be read.
        /// </param>
        protected BaseFunction(IFunctionReader reader)
        {
            _name = reader.FunctionName;
            _preserveWhitespace = reader.PreserveWhitespace;
            _start = reader.SourceOffset;
            // Must run after _preserveWhitespace is set, because every parsed parameter copies
            // that option.
            SetParameters( reader);
        }

        protected void SetParameters(IFunctionReader reader)
        {
            Dictionary<int, BaseParameter> parameters = new Dictionary<int, BaseParameter>();
            int pos = 0;
            // Each parameter records where it starts in the source, taken as the reader position
            // before that parameter is read.
            int parameterOffset = reader.CurrentPosition;
            while (reader.ReadParameter())
            {
                FormulaParsingOptions options = new FormulaParsingOptions();
                options.AllowPartialFormula = false;
                options.IgnoreMissingEquals = true;
                options.PreserveWhitespace = _preserveWhitespace;
                string parameterValue = reader.CurrentParameter;
                IFormula paramFormula = null;

                if (Formula.TryParse(parameterValue, options, out paramFormula, parameterOffset))
                {
                    // Parameters holding nested function calls keep the parsed formula, so those
                    // calls can be reached as tokens; plain values keep their raw text.
                    if (paramFormula.Functions.Any())
                    {
                        parameters.Add(pos++, new FormulaParameter(paramFormula, parameterOffset));
                    }
                    else
                    {
                        parameters.Add(pos++, new Parameter(parameterValue, parameterOffset));
                    }
                }
                else
                {
                    // A parameter that fails to parse still takes its position, so the positions
                    // of later parameters do not shift.
                    parameters.Add(pos++, new Parameter("<parse failure>"));
                }
                parameterOffset = reader.CurrentPosition;
            }
            _parameters = new ParameterSet(parameters);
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
            return this.ToString(true);
        }


        /// <summary>
        /// When whitespace is preserved, the original spacing is already inside each value, so no
        /// padding is added after separators.
        /// </summary>
        public string ToString(bool useEnglishCulture)
        {
            //parameters are serialized as padded if we're preserving whitespace then we don't want to pad them out.
            return Name + "(" + this.Parameters.ToString(!_preserveWhitespace, useEnglishCulture) + ")";
        }

        #region IFormulaToken Members
        bool IFormulaToken.TryGetNumericValue(out double val)
        {
            val = 0;
            return false;
        }

        int IFormulaToken.TokenStart
        {
            get { return _start; }
        }

        IEnumerable<IFormulaToken> IFormulaTokenContainer.Tokens
        {
            // Exposes the parameters, including any FormulaParameter, so callers can walk into
            // nested functions.
            get { return _parameters; }
        }

        #endregion
    }
}
