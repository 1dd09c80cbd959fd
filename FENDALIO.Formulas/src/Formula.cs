/*
 * Parses formula text into an ordered token list. A FormulaReader supplies text and call tokens;
 * text becomes LiteralToken, and each call is turned into a BaseFunction through FunctionReader
 * and FunctionFactory, with the top-level calls also kept in a separate list. A formula can also
 * be assembled from tokens or from a single function. ToString joins the tokens back together, and
 * AllFunctions walks nested FormulaParameter formulas to collect calls at every depth.
 */
using System.Collections.Generic;
using System.Linq;
using MITEZA.Localization;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Main formula class.
    /// </summary>
    public class Formula : IFormula
    {
        private bool _parsedSuccessfully;

        private Metric _metric;

        #region Public Methods
        /// <summary>
        /// Default options require a leading '=' and treat an unclosed call as text.
        /// </summary>
        public static bool TryParse(string formula, out IFormula formulaObject)
        {
            FormulaParsingOptions options = new FormulaParsingOptions();
            return TryParse(formula, options, out formulaObject);
        }

        public static bool TryParse(string formula, FormulaParsingOptions options, out IFormula formulaObject)
        {
            return TryParse(formula, options, out formulaObject, 0);
        }

        /// <summary>
        /// sourceOffset is added to every token position; BaseFunction passes a parameter's offset
        /// here so nested tokens keep their positions in the outer text.
        /// </summary>
        internal static bool TryParse(string formula, FormulaParsingOptions options, out IFormula formulaObject, int sourceOffset)
        {
            using (FormulaReader reader = new FormulaReader(formula, options.AllowPartialFormula, options.PreserveWhitespace, sourceOffset))
            {
                Formula f = new Formula(reader, options.IgnoreMissingEquals);
                if (f.ParsedSuccesfully)
                {
                    formulaObject = f;
                    return true;
                }
                else
                {
                    formulaObject = null;
                    return false;
                }
            }
        }
        #endregion

        #region Private (internal) Code

        private Formula(FormulaReader reader)
            : this(reader, false)
        {
        }

        private readonly List<BaseFunction> _functions = new List<BaseFunction>();
        private readonly List<IFormulaToken> _tokens = new List<IFormulaToken>();

        private Formula(FormulaReader reader, bool ignoreMissingEquals)
        {
            _parsedSuccessfully = true;
            bool first = true;
            while (reader.Read())
            {
                // Only the first token is checked: "=1+2" passes, while "SUM(A1)" fails because
                // its first token is the empty text before the call, unless ignoreMissingEquals is
                // set.
                if (first)
                {
                    // check for leading = sign. This is required by excel.
                    if ( !reader.CurrentToken.StartsWith("=") && !ignoreMissingEquals )
                    {
                        _parsedSuccessfully = false;
                        return;
                    }

                    first = false;
                }

                switch (reader.CurrentTokenType)
                {
                    case FormulaTokenType.Text:
                        _tokens.Add(new LiteralToken(reader.CurrentToken, reader.CurrentPosition));
                        break;

                    case FormulaTokenType.LanbeLioFunction:
                    case FormulaTokenType.IncompleteLanbeLioFunction:
                        {
                            // BuildFunction may return null or clear _parsedSuccessfully. Parsing
                            // then stops without adding the result.
                            BaseFunction tf = BuildFunction(reader);
                            if (!_parsedSuccessfully)
                            {
                                return;
                            }
                            // The function goes into both lists, so Functions holds the top-level
                            // calls and Tokens keeps them in text order.
                            _functions.Add(tf);
                            _tokens.Add(tf);
                            break;
                        }

                    case FormulaTokenType.Unknown:
                        // This results in a parse failure.
                        _parsedSuccessfully = false;
                        return;
                }
            }

            _parsedSuccessfully = true;
        }

        /// <summary>
        /// The function list is rebuilt from the tokens, so any BaseFunction among them counts as a
        /// top-level call.
        /// </summary>
        public Formula(IEnumerable<IFormulaToken> tokens)
        {
            _tokens = new List<IFormulaToken>(tokens);
            _functions = _tokens.OfType<BaseFunction>().ToList();
            _parsedSuccessfully = true;
        }

        /// <summary>
        /// Produces the two tokens "=" and the function, so ToString gives '=' followed by the
        /// function text.
        /// </summary>
        public Formula(BaseFunction function)
            : this(new List<IFormulaToken>() { (LiteralToken)"=", function })
        {
        }

        #endregion

        #region IFormula Members

        public string Address
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Returns a new array of the top-level calls only; nested calls are reached through
        /// AllFunctions.
        /// </summary>
        public BaseFunction[] Functions
        {
            get
            {
                return _functions.ToArray();
            }
        }

        /// <summary>
        /// Builds a new list on each read, depth first: each function is added before the calls
        /// found inside its formula parameters.
        /// </summary>
        public List<BaseFunction> AllFunctions
        {
            get
            {
                List<BaseFunction> funcs = new List<BaseFunction>();
                GetAllFunctionsImpl(funcs, this);
                return funcs;
            }
        }

        public Metric Metric
        {
            get
            {
                return _metric;
            }
        }

        /// <summary>
        /// Each token is cloned, so a cloned literal loses its source offset, and functions follow
        /// their own Clone.
        /// </summary>
        public IFormula Clone()
        {
            return new Formula(_tokens.Select(t => t.Clone()));
        }

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool useEnglishCulture)
        {
            // An empty token list, such as the one from an empty string, prints as "<empty>".
            if (_tokens.Count == 0)
                return "<empty>";

            if (Metric == null)
            {
                // Tokens are joined with no separator, rebuilding the text in token order.
                return string.Join("", _tokens.Select(x => x.ToString(useEnglishCulture)));
            }
            else
            {
                return string.Format(@"={0}", Metric.ToString());
            }
        }

        #endregion

        #region Internal data
        private bool ParsedSuccesfully
        {
            get
            {
                return _parsedSuccessfully;
            }
        }

        private void GetAllFunctionsImpl(List<BaseFunction> funcs, IFormula curr)
        {
            foreach (var func in curr.Functions)
            {
                funcs.Add(func);

                foreach (var f in func.Parameters.Where(x => x is FormulaParameter))
                {
                    GetAllFunctionsImpl(funcs, ((FormulaParameter)f).FormulaValue);
                }
            }
        }

        /// <summary>
        /// Wraps the current call token in a FunctionReader that splits parameters at ',' and keeps
        /// the token's position.
        /// </summary>
        private BaseFunction BuildFunction(FormulaReader reader)
        {
            if (reader.CurrentTokenType != FormulaTokenType.LanbeLioFunction && reader.CurrentTokenType != FormulaTokenType.IncompleteLanbeLioFunction)
            {
                throw new System.InvalidOperationException(ResourceStrings.Formula_ReaderInvalidState);
            }

            IFunctionReader functionReader = new FunctionReader(reader.CurrentToken, ',', reader.AllowPartialFormulas, reader.PreserveWhitespace, reader.CurrentPosition);
            BaseFunction function = FunctionFactory.CreateFunctionFromReader(functionReader);
            // Parsing fails when no name is read or the reader did not reach its end; the
            // function, possibly null, is still returned, and the caller stops before using it.
            if (function == null || functionReader.CurrentState != FunctionReaderState.End)
            {
                _parsedSuccessfully = false;
            }

            return function;
        }

        #endregion


        #region IFormula Members

        /// <summary>
        /// A read-only view over the live list, not a copy.
        /// </summary>
        public System.Collections.Generic.ICollection<IFormulaToken> Tokens
        {
            get { return _tokens.AsReadOnly(); }
        }

        #endregion
    }
}
