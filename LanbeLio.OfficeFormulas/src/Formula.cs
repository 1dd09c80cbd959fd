/*
 * Parses a formula string into an ordered list of tokens, which are literal text and LanbeLio
 * function objects, or builds one directly from tokens, a single function, a signature or a
 * metric. It can also map a character offset back to the formula element at that position.
 * TryParse wraps a FormulaReader in the private parsing constructor, which reads tokens in order.
 * It fails when the first token lacks a leading '=' (unless told to ignore that) or when any token
 * is invalid. Function tokens go to BuildFunction, which parses them with a FunctionReader and
 * FunctionFactory and reports failure through the shared _parsedSuccessfully field. FindElementAt
 * walks the tokens and adds up their text lengths, descending into functions and nested formula
 * parameters through TryMatchFunction. A metric-backed formula holds only an "=" literal and takes
 * its text and clones from its Metric.
 */
namespace LanbeLio.OfficeFormulas
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using LanbeLio.OfficeFormulas.Functions;
	using LanbeLio.OfficeFormulas.Metrics;
	using LanbeLio.OfficeFormulas.Parameters;
	using LanbeLio.OfficeFormulas.Readers;

    public class Formula : IFormula, ICloneable
	{
        /// <summary>
        /// Tries to parse the given string into an IFormula.  Returns true
        /// if possible, else false.  Note, that try parse only supports complete formulas 
        /// and returns false if a formula is incomplete.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="formulaObject"></param>
        /// <returns></returns>
        public static bool TryParse(string formula, out IFormula formulaObject)
		{
            // A fresh options object leaves AllowPartialFormula, IgnoreMissingEquals and
            // PreserveWhitespace false, so this overload accepts only complete formulas that start
            // with '='.
            FormulaParsingOptions opts = new FormulaParsingOptions();
            return TryParse(formula, opts, out formulaObject);
		}

        public static bool TryParse(string formula, FormulaParsingOptions options, out IFormula formulaObject)
        {
            // Public callers start at offset 0; the internal overload hands sourceOffset to the
            // FormulaReader, which supplies the CurrentPosition stored on each token.
            return TryParse(formula, options, out formulaObject, 0);
        }

        internal static bool TryParse(string formula, FormulaParsingOptions options, out IFormula formulaObject, int sourceOffset)
        {
            // The whole Formula is built while the reader is open, and the reader is disposed on
            // both the success and the failure path.
            using (FormulaReader reader = new FormulaReader(formula, options.AllowPartialFormula, options.PreserveWhitespace, sourceOffset))
            {
                // On failure the partly built Formula is discarded and the out value is null.
                Formula obj = new Formula(reader, options.IgnoreMissingEquals);
                if (obj.ParsedSuccesfully)
                {
                    formulaObject = obj;
                    return true;
                }

                formulaObject = null;
                return false;
            }
        }

        private Formula(FormulaReader reader)
            : this(reader, false)
        {
        }

        private readonly List<BaseFunction> _functions = new List<BaseFunction>();
        private readonly List<IFormulaToken> _tokens = new List<IFormulaToken>();

        // Exceptions thrown from nested Formula objects propagate up to Formula.TryParse unhandled
        // because we do not catch anywhere in this call stack
        private Formula(FormulaReader reader, bool ignoreMissingEquals)
        {
            // True only until the first token has been read, so only the first token must start
            // with '='. An Invalid token fails the parse wherever it appears.
            bool missingEqualsImpliesMetric = true;
            _parsedSuccessfully = true;

            // An empty string yields no tokens and still counts as parsed; ToString then gives
            // "<empty>".
            while (reader.Read())
            {
                // Must start with '='
                if ((missingEqualsImpliesMetric && !reader.CurrentToken.StartsWith("=") && !ignoreMissingEquals) ||
                    (reader.CurrentTokenType == FormulaTokenType.Invalid))
                {
                    _parsedSuccessfully = false;
                    return;
                }
                missingEqualsImpliesMetric = false;

                // Token types other than Text and the two function types are skipped without being
                // stored.
                switch (reader.CurrentTokenType)
                {
                    case FormulaTokenType.Text:
                        _tokens.Add(new LiteralToken(reader.CurrentToken, reader.CurrentPosition));
                        break;
                    case FormulaTokenType.LanbeLioFunction:
                    case FormulaTokenType.IncompleteLanbeLioFunction:
                        // BuildFunction may clear _parsedSuccessfully and still return a function
                        // or null. Parsing then stops without adding the result.
                        BaseFunction func = BuildFunction(reader);
                        if (!_parsedSuccessfully)
                        {
                            return;
                        }
                        // The function goes into _functions (top-level functions only) and into
                        // _tokens (text order), so ToString and FindElementAt meet it in place.
                        _functions.Add(func);
                        _tokens.Add(func);
                        break;
                }
            }
        }

        /// <summary>
        /// No parsing or '=' check happens here, so the result always reports success. _functions
        /// is re-derived from whichever tokens are BaseFunction instances.
        /// </summary>
        public Formula(IEnumerable<IFormulaToken> tokens)
        {
            _tokens = new List<IFormulaToken>(tokens);
            _functions = _tokens.OfType<BaseFunction>().ToList();
            _parsedSuccessfully = true;
        }

        /// <summary>
        /// The token list is "=" followed by the function.
        /// </summary>
        public Formula(BaseFunction function)
            : this(new List<IFormulaToken>{(LiteralToken)"=", function})
        {
        }

        public Formula(IFunctionSignature functionSignature)
            : this(functionSignature, ArrayLayout.Down)
        {
        }

        public Formula(IFunctionSignature functionSignature, ArrayLayout currentSheetLayout)
            : this(FunctionFactory.CreateFunctionFromSignature(functionSignature, currentSheetLayout))
        {
        }

        /// <summary>
        /// The token list holds only "=", so Functions is empty; ToString and Clone use the Metric
        /// instead.
        /// </summary>
        public Formula(Metric m) : this(new List<IFormulaToken> { (LiteralToken)"=" })
        {
            _metric = m;
        }

        public BaseFunction[] Functions
        {
            get
            {
                // A new array on each call, so callers cannot change the stored list.
                return _functions.ToArray();
            }
        }

        /// <summary>
        /// Depth-first order: each function comes before the functions nested in its formula
        /// parameters, and nested ones come before the next top-level function.
        /// </summary>
        public List<BaseFunction> AllFunctions
        {
            get
            {
                List<BaseFunction> list = new List<BaseFunction>();
                this.GetAllFunctionsImpl(list, this);
                return list;
            }
        }

        public Metric Metric
        {
            get { return _metric; }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Address is not carried over. Each token's own Clone decides how deep the copy goes.
        /// </summary>
        public IFormula Clone()
		{
		    if (Metric != null)
		        return new Formula(Metric.Clone());
			return new Formula(_tokens.Select(t => t.Clone()));
		}

        public LanbeLioFunction GetLanbeLioFunction()
        {
            // Throws unless the first top-level function is a LanbeLioFunction. Any functions
            // after the first are ignored.
            if (this.Functions == null || this.Functions.Any() == false || this.Functions[0] is LanbeLioFunction == false)
            {
                throw new InvalidOperationException("Expected IFormula with a single LanbeLioFunction.");
            }

            return (LanbeLioFunction)this.Functions[0];
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// useEnglishCulture is passed to each token's ToString. A non-empty token list is needed
        /// even on the metric path, since an empty list returns "&lt;empty&gt;" first.
        /// </summary>
        public string ToString(bool useEnglishCulture)
        {
            if (_tokens.Count == 0)
                return "<empty>";

            if (Metric == null)
                return string.Join("", _tokens.Select(x => x.ToString(useEnglishCulture)));
            return string.Format("={0}", Metric);
        }

        /// <summary>
        /// Walks one function's text as "Name(" followed by each parameter and one delimiter,
        /// comparing the running length with targetOffset (counted from the function's start). It
        /// returns the element covering the offset, or null with charsRead set to the function's
        /// length. Example: name "AB" with parameters of display length 3 and 2. Offsets 0-1 give
        /// the name, and offset 2 (the '(') through 5 give parameter 0. Offsets 6 (the comma)
        /// through 8 give parameter 1, and charsRead ends as 10.
        /// </summary>
        private FormulaElement TryMatchFunction(BaseFunction func, int targetOffset, bool returnLastTokenOnFailure, out int charsRead)
        {
            // Function name + '('
            int tokenLength = func.Name.Length;
            if (tokenLength > targetOffset)
            {
                charsRead = -1;
                return new FunctionNameElement(func);
            }
            // Counts the opening '('.
            tokenLength++;

            for (int i = 0; i < func.Parameters.Count; i++)
            {
                bool isLastParam = (i == (func.Parameters.Count - 1));

                BaseParameter currentParam = func.Parameters.GetParameter(i);
                if (currentParam is FormulaParameter)
                {
                    int paramChars;
                    // The offset is made relative to the nested formula's start. The fallback
                    // request is passed on only for the last parameter, so earlier formula
                    // parameters return null when the offset lies beyond them.
                    FormulaElement inner = ((Formula)((FormulaParameter)currentParam).FormulaValue).FindElementAtImpl(targetOffset - tokenLength, out paramChars, returnLastTokenOnFailure && isLastParam);

                    // On null, paramChars holds the nested formula's full length, which is then
                    // skipped along with one delimiter.
                    if (inner != null)
                    {
                        charsRead = -1;
                        return inner;
                    }

                    // Include delimiter after a formula parameter as well.
                    tokenLength += paramChars + 1;
                }
                else
                {
                    // Plain parameters are measured by their DisplayValue, so whitespace not kept
                    // in DisplayValue is not counted.
                    tokenLength += currentParam.DisplayValue.Length;
                    if ((tokenLength > targetOffset) || (isLastParam && returnLastTokenOnFailure))
                    {
                        charsRead = -1;

                        return new FunctionParameterElement(func, i);
                    }
                    // Include delimiter
                    tokenLength++;
                }
            }
            charsRead = tokenLength;

            // With a fallback requested, an offset past the end maps to the last parameter, or to
            // the name when there are no parameters; this path never returns null.
            if (returnLastTokenOnFailure)
            {
                if (func.Parameters.Count == 0)
                    return new FunctionNameElement(func);
                return new FunctionParameterElement(func, func.Parameters.Count - 1);
            }

            return null;
        }

#region tokens

        /// <summary>
        /// Always asks for the fallback, so an offset past the end resolves to the last token; the
        /// result is null only when there are no tokens.
        /// </summary>
        public FormulaElement FindElementAt(int targetPosition)
        {
            if (targetPosition < 0)
                throw new ArgumentOutOfRangeException("targetPosition");

            int charsRead = 0;
            return FindElementAtImpl(targetPosition, out charsRead, true);
        }

        /// <summary>
        /// Adds up token lengths in order: literals by their ToString length, functions through
        /// TryMatchFunction with the offset made relative to the function's start. Example: tokens
        /// "=" and a function "AB". Offset 0 gives the literal (1 &gt; 0), and offset 1 becomes
        /// offset 0 in the function, giving its name. totalCharsRead is -1 when an element is
        /// found, otherwise the total length, which an enclosing TryMatchFunction uses to skip this
        /// formula.
        /// </summary>
        private FormulaElement FindElementAtImpl(int targetPosition, out int totalCharsRead, bool returnLastOnFailure)
        {
            int tokenIdx = 0;
            for (int i = 0; i < _tokens.Count; i++)
            {
                bool isLastToken = (i == (_tokens.Count - 1));

                IFormulaToken curToken = _tokens[i];
                if (curToken is LiteralToken)
                {
                    tokenIdx += curToken.ToString().Length;
                    if ((tokenIdx > targetPosition) || (isLastToken && returnLastOnFailure))
                    {
                        totalCharsRead = -1;
                        return new LiteralElement((LiteralToken)curToken);
                    }
                }
                else if (curToken is BaseFunction)
                {
                    int innerFuncChars;
                    FormulaElement inner = TryMatchFunction((BaseFunction)curToken, targetPosition - tokenIdx, returnLastOnFailure, out innerFuncChars);
                    if (inner != null)
                    {
                        totalCharsRead = -1;
                        return inner;
                    }
                    tokenIdx += innerFuncChars;
                }
            }
            totalCharsRead = tokenIdx;
            return null;
        }

#endregion

		#region private methods

		private bool ParsedSuccesfully
		{
			get
			{
				return _parsedSuccessfully;
			}
		}

		/// <summary>
		/// Recurses through the FormulaValue of each formula parameter, so functions at any nesting
		/// depth are collected.
		/// </summary>
		private void GetAllFunctionsImpl(List<BaseFunction> funcs, IFormula curr)
		{
			foreach (BaseFunction function in curr.Functions)
			{
				funcs.Add(function);
				foreach (FormulaParameter item in from x in function.Parameters
					where x is FormulaParameter
					select x)
				{
					GetAllFunctionsImpl(funcs, item.FormulaValue);
				}
			}
		}

		// Parses a function, including function name, nested formulas,
        // and function parameters.
		private BaseFunction BuildFunction(FormulaReader reader)
		{
            if (reader.CurrentTokenType != FormulaTokenType.LanbeLioFunction &&
                reader.CurrentTokenType != FormulaTokenType.IncompleteLanbeLioFunction)
            {
                throw new InvalidOperationException("reader is in an invalid state");
            }

            // Parameters are split on ','. The reader's partial-formula and whitespace flags and
            // the token's position carry over to the function reader.
            IFunctionReader functionReader = new FunctionReader(
                reader.CurrentToken, 
                ',', 
                reader.AllowPartialFormulas,
                reader.PreserveWhitespace,
                reader.CurrentPosition);

            BaseFunction result = FunctionFactory.CreateFunctionFromReader(functionReader);
            
            // If parsing succeeded, then the function reader must be at the end.
            if (result == null || functionReader.CurrentState != FunctionReaderState.End)
            {
                // A null result, or a reader left short of its End state, both fail the whole
                // formula.
                _parsedSuccessfully = false;
            }

            return result;
		}

        #endregion

        /// <summary>
        /// Set only by the Metric constructor; when non-null, ToString and Clone use the metric
        /// instead of the tokens.
        /// </summary>
        private Metric _metric;
        /// <summary>
        /// Shared by the parsing constructor and BuildFunction. The constructor sets it true before
        /// reading, and BuildFunction only ever clears it.
        /// </summary>
        private bool _parsedSuccessfully;

        /// <summary>
        /// No constructor here sets it, and Clone does not copy it.
        /// </summary>
        public string Address { get; set; }

        public ICollection<IFormulaToken> Tokens
        {
            get
            {
                // A read-only view over the live token list, not a copy.
                return new ReadOnlyCollection<IFormulaToken>(_tokens);
            }
        }
    }
}
