/*
 * Splits a formula string into a lazily produced sequence of tokens, each either plain text or one
 * complete function call with its arguments and any nested calls. The constructor only creates the
 * iterator; Read advances it, and the Current properties describe the token reached, with
 * positions shifted by the source offset. Characters inside single or double quotes are skipped
 * while scanning.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Utilities;

namespace LanbeLio.OfficeFormulas.Readers
{
	public class FormulaReader : IDisposable
	{
		private struct FormulaToken
		{
			public readonly string Text;
			public readonly int StartPosition;
			public readonly FormulaTokenType Type;

			public FormulaToken(string text, FormulaTokenType type, int start)
			{
				this.Text = text;
				this.Type = type;
				this.StartPosition = start;
			}
		}

		private readonly char[] _formulaChars;
		private readonly bool _allowPartialFormula;
		private readonly bool _preserveWhitespace;
		private readonly int _sourceOffset;

		private readonly IEnumerator<FormulaToken> _tokenReader;

		public FormulaTokenType CurrentTokenType
		{
			get { return _tokenReader.Current.Type; }
		}

		public string CurrentToken
		{
			get { return _tokenReader.Current.Text; }
		}

		public int CurrentPosition
		{
			get { return _tokenReader.Current.StartPosition; }
		}

		public bool AllowPartialFormulas
		{
			get { return _allowPartialFormula; }
		}

		public bool PreserveWhitespace
		{
			get { return _preserveWhitespace; }
		}

		public FormulaReader(string formula)
			: this(formula, false, false, 0)
		{ }

		public FormulaReader(string formula, bool allowPartialFormula, bool preserveWhitespace, int sourceOffset)
		{
			if (formula == null) { throw new ArgumentNullException("formula"); }

			_preserveWhitespace = preserveWhitespace;
			_allowPartialFormula = allowPartialFormula;
			_formulaChars = formula.ToCharArray();
			_sourceOffset = sourceOffset;
			_tokenReader = GetTokenReader();
		}

		private bool _more = true;
		public bool Read()
		{
			// Once the sequence is exhausted, further calls return false without touching the
			// iterator; the Current properties are only meaningful after a Read that returned
			// true.
			if (!_more) { return false; }
			return ReadNextToken();
		}

		private bool ReadNextToken()
		{
			_more = _tokenReader.MoveNext();
			return _more;
		}

		private IEnumerator<FormulaToken> GetTokenReader()
		{
			const char SINGLE_QUOTE = '\'';
			const char DOUBLE_QUOTE = '"';
			const char PAREN_OPEN = '(';
			const char PAREN_CLOSE = ')';
			const char DOT = '.';
			var state = TokenReaderState.NotInQuote;
			// lastNonLetter is the index just past the last character that is not a letter or dot,
			// so the run from it up to '(' is the candidate function name.
			int lastNonLetter = 0;
			int start = 0;
			int parenCount = 0;
			bool insideFunction = false;
			for (int i = 0; i < _formulaChars.Length; i++)
			{
				char ch = _formulaChars[i];
				switch (state)
				{
				case TokenReaderState.NotInQuote:
					if (ch == SINGLE_QUOTE) { state = TokenReaderState.InSingleQuote; }
					else if (ch == DOUBLE_QUOTE) { state = TokenReaderState.InDoubleQuote; }
					else
					{
						// Depth counting only runs inside a call; the '(' that opens the call is
						// counted in the branch below.
						if (insideFunction && ch == PAREN_OPEN) { parenCount++; }
						else if (insideFunction && ch == PAREN_CLOSE) { parenCount--; }

						if(ch == PAREN_OPEN)
						{
	                        if(i > 0)
	                        {
	                            if(char.IsLetterOrDigit(_formulaChars[i-1]) || _formulaChars[i-1] == DOT)
	                            {
	                                // A name needs two or more letters or dots right before '(' (a
	                                // trailing digit moves lastNonLetter up to the '('), and a '('
	                                // inside a call never starts a new one, so nested calls stay
	                                // in the outer token.
	                                if (i > 0 && lastNonLetter < (i - 1) && !insideFunction)
	                                {
	                                    // The text before the name is emitted first and may be
	                                    // empty. Example: for "=1+ABC(2)" this yields "=1+" at 0,
	                                    // and "ABC(2)" follows as one function token at 3.
	                                    string text = new string(_formulaChars, start, lastNonLetter - start);
	                                    yield return new FormulaToken(text, FormulaTokenType.Text, start + _sourceOffset);
	                                    start = lastNonLetter;
	                                    insideFunction = true;
	                                    parenCount++;
	                                } else
	                                {
	                                    lastNonLetter = i + 1;
	                                }
	                            }
	                        }
						}
						
						if (ch == PAREN_CLOSE && insideFunction && parenCount == 0)
						{
							// Stepping i past ')' makes the token include the closing parenthesis.
							++i;
							string text = new string(_formulaChars, start, i - start);
							yield return new FormulaToken(text, FormulaTokenType.LanbeLioFunction, start + _sourceOffset);
							start = i;
							lastNonLetter = i + 1;
							insideFunction = false;
						}
						else if (!Char.IsLetter(ch) && ch != DOT)
						{
							lastNonLetter = i + 1;
						}
					}
					break;
				case TokenReaderState.InSingleQuote:
					if (ch == SINGLE_QUOTE) { state = TokenReaderState.NotInQuote; }
					break;
				case TokenReaderState.InDoubleQuote:
					if (ch == DOUBLE_QUOTE) { state = TokenReaderState.NotInQuote; }
					break;
				}
			}
			if (start != _formulaChars.Length)
			{
				// Whatever follows the last token is emitted; an open call counts as incomplete
				// only with partial formulas allowed, otherwise it is plain text.
				var type = insideFunction && _allowPartialFormula ? FormulaTokenType.IncompleteLanbeLioFunction : FormulaTokenType.Text;
				string text = new string(_formulaChars, start, _formulaChars.Length - start);
				yield return new FormulaToken(text, type, start + _sourceOffset);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
		}
		#endregion

		private enum TokenReaderState
		{
			InSingleQuote,
			NotInQuote,
			InDoubleQuote,
		}

	}

}
