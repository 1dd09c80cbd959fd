/*
 * Splits a formula string into a stream of text and function-call tokens using a lazy scanner. The
 * constructor creates the iterator, and each Read advances it by one token, after which
 * CurrentToken, CurrentTokenType and CurrentPosition describe that token. Quoted text is skipped.
 * A call runs from its name to the matching closing parenthesis, with nested calls kept inside the
 * outer token. Positions are offset by sourceOffset so that nested readers report places in the
 * outermost string.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.Formulas
{
    public class FormulaReader : IDisposable
    {
        /// <summary>
        /// One emitted token; StartPosition already includes the source offset.
        /// </summary>
        private struct FormulaToken
        {
            #region Data

            public readonly string Text;
            public readonly int StartPosition;
            public readonly FormulaTokenType Type;

            #endregion

            public FormulaToken(string text, FormulaTokenType type, int start)
            {
                this.Text = text;
                this.Type = type;
                this.StartPosition = start;
            }
        }

        private const Char SINGLE_QUOTE = '\'';
        private const Char DOUBLE_QUOTE = '"';
        private const Char PAREN_OPEN = '(';
        private const Char PAREN_CLOSE = ')';
        private const Char DOT = '.';

        #region Private Data

        /// <summary>
        /// The quote states hide parentheses and separators inside string literals and quoted names
        /// from the scanner.
        /// </summary>
        private enum TokenReaderState { InSingleQuote, NotInQuote, InDoubleQuote };

        readonly Char[] _formulaChars;
        readonly bool _allowPartialFormula;
        readonly bool _preserveWhitespace;
        readonly int _sourceOffset;

        /// <summary>
        /// Iterator from GetTokenReader; nothing is scanned until the first Read.
        /// </summary>
        readonly IEnumerator<FormulaToken> _tokenReader;

        #endregion

        #region Public API
        public FormulaTokenType CurrentTokenType
        {
            get
            {
                return _tokenReader.Current.Type;
            }
        }

        public string CurrentToken
        {
            get
            {
                return _tokenReader.Current.Text;
            }
        }

        public int CurrentPosition
        {
            get
            {
                return _tokenReader.Current.StartPosition;
            }
        }

        public bool AllowPartialFormulas
        {
            get
            {
                return _allowPartialFormula;
            }
        }

        public bool PreserveWhitespace
        {
            get
            {
                return _preserveWhitespace;
            }
        }

        #endregion

        #region Constructor and Destructors

        public FormulaReader(string formula)
            : this(formula, false, false, 0)
        {
        }
        /// <summary>
        /// Cleared once the iterator is exhausted, so Read keeps returning false without moving the
        /// iterator again.
        /// </summary>
        private bool _more = true;
        public FormulaReader(string formula, bool allowPartialFormula, bool preserveWhitespace, int sourceOffset)
        {
            if (formula == null)
            {
                throw new ArgumentNullException("formula");
            }
            _preserveWhitespace = preserveWhitespace;
            _allowPartialFormula = allowPartialFormula;
            _formulaChars = formula.ToCharArray();
            _sourceOffset = sourceOffset;
            _tokenReader = GetTokenReader();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// For an empty formula the first call already returns false, since the scanner yields
        /// nothing when there are no characters.
        /// </summary>
        public bool Read()
        {
            if (!_more)
            {
                return false;
            }

            return ReadNextToken();
        }

        #endregion

        #region Private Functions

        private bool ReadNextToken()
        {
            _more = _tokenReader.MoveNext();
            return _more;
        }

        private static bool IsValidFormulaNameChar(Char c)
        {
            return (Char.IsLetterOrDigit(c) || c == DOT);
        }

        private IEnumerator<FormulaToken> GetTokenReader()
        {
            TokenReaderState state = TokenReaderState.NotInQuote;
            // Index just after the last character that cannot belong to a name, that is, where a
            // possible function name starts.
            int functionNameStart = 0;
            int tokenStart = 0;
            int parenCount = 0;
            // True while inside a call; parenCount then tracks open parentheses, so the call ends
            // only at the ')' that brings the count back to 0.
            bool inIqFunc = false;

            for (int i = 0; i < _formulaChars.Length; i++)
            {
                Char c = _formulaChars[i];

                switch (state)
                {
                    case TokenReaderState.NotInQuote:
                        if (c == SINGLE_QUOTE)
                        {
                            state = TokenReaderState.InSingleQuote;
                        }
                        else if (c == DOUBLE_QUOTE)
                        {
                            state = TokenReaderState.InDoubleQuote;
                        }
                        else
                        {
                            if (inIqFunc)
                            {
                                if (c == PAREN_OPEN)
                                {
                                    parenCount++;
                                }
                                else if (c == PAREN_CLOSE)
                                {
                                    parenCount--;
                                }
                            }

                            // A '(' opens a call only when at least two name characters precede
                            // it: for "=SUM(A1)" functionNameStart is 1 and i is 4, while "=F(1)"
                            // or "=(1+2)" stays text.
                            if (c == PAREN_OPEN && functionNameStart < i - 1)
                            {
                                if (!inIqFunc)
                                {
                                    // Text before the name is emitted first, even when it is
                                    // empty: "SUM(A1)" with no '=' yields an empty text token at
                                    // 0.
                                    string literal = new string(_formulaChars, tokenStart, functionNameStart - tokenStart);
                                    yield return new FormulaToken(literal, FormulaTokenType.Text, tokenStart + _sourceOffset);

                                    tokenStart = functionNameStart;

                                    inIqFunc = true;
                                    parenCount++;
                                }
                                else
                                {
                                    // A nested call stays inside the outer token; only the name
                                    // start is reset.
                                    functionNameStart = i + 1;
                                }
                            }
                            else if (c == PAREN_CLOSE & inIqFunc && parenCount == 0)
                            {
                                // i is moved past ')' so the slice includes it; for "=SUM(A1)+1"
                                // this emits "SUM(A1)" at 1, and the next token starts at 8.
                                i = i + 1;

                                string literal = new string(_formulaChars, tokenStart, i - tokenStart);
                                yield return new FormulaToken(literal, FormulaTokenType.LanbeLioFunction, tokenStart + _sourceOffset);

                                tokenStart = i;
                                functionNameStart = i + 1;

                                inIqFunc = false;
                            }
                            else if (!IsValidFormulaNameChar(c))
                            {
                                // Any separator such as '=', ',' or ')' resets the name start to
                                // the next character.
                                functionNameStart = i + 1;
                            }
                        }
                        break;

                    case TokenReaderState.InSingleQuote:
                        if (c == SINGLE_QUOTE)
                        {
                            // end of single quote
                            state = TokenReaderState.NotInQuote;
                        }
                        break;

                    case TokenReaderState.InDoubleQuote:
                        if (c == DOUBLE_QUOTE)
                        {
                            // end of double quote
                            state = TokenReaderState.NotInQuote;
                        }
                        break;
                }
            }

            // Characters left after the last token; for "=SUM(A1)+1" this is "+1" at 8.
            if (tokenStart != _formulaChars.Length)
            {
                // An unclosed call is reported as incomplete only when partial formulas are
                // allowed; otherwise it becomes text, so "=SUM(A1" ends with the text token
                // "SUM(A1".
                FormulaTokenType t = (inIqFunc && this._allowPartialFormula) ? FormulaTokenType.IncompleteLanbeLioFunction : FormulaTokenType.Text;

                string literal = new string(_formulaChars, tokenStart, _formulaChars.Length - tokenStart);
                yield return new FormulaToken(literal, t, tokenStart + _sourceOffset);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
