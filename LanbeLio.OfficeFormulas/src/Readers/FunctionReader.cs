/*
 * Reads a single function call text in two stages: ReadFunctionName takes everything before the
 * first '(', then each ReadParameter call returns the next top-level argument until it returns
 * false. The state moves from Name to Parameters to End, and calling a reader method in the wrong
 * state throws InvalidOperationException. Arguments end at the list separator or a closing
 * parenthesis only at paren depth zero and outside quotes. Reported positions add the source
 * offset to the index in the function text.
 */
using System;

namespace LanbeLio.OfficeFormulas.Readers
{
    public class FunctionReader : IFunctionReader
    {
        private readonly char _listSeparator;
        private readonly string _function;
        private readonly char[] _functionChars;
        private readonly bool _allowPartialFunctions;
        private readonly bool _preserveWhitespace;
        private readonly int _sourceOffset;

        /// <summary>
        /// Index of the next unread character; it only moves forward and is shared between the name
        /// and parameter reads.
        /// </summary>
        private int _currentPosition = 0;
        private string _functionName;
        private string _currentParam;
        /// <summary>
        /// Set when the last parameter ended on the separator, so that a separator at the very end
        /// yields one more, empty parameter.
        /// </summary>
        private bool _lastReadEndedOnListSeperator;
        private FunctionReaderState _state = FunctionReaderState.Name;


        public FunctionReader(string function)
            : this(function, ',', false, false, 0)
        { }

        public FunctionReader(string function, char listSeparator, bool allowPartialFunctions, bool preserveWhitespace, int sourceOffset)
        {
            if (function == null) { throw new ArgumentNullException("function"); }

            _preserveWhitespace = preserveWhitespace;
            _allowPartialFunctions = allowPartialFunctions;
            _function = function;
            _functionChars = _function.ToCharArray();
            _listSeparator = listSeparator;
            _sourceOffset = sourceOffset;
        }

        public bool ReadFunctionName()
        {
            if (_state != FunctionReaderState.Name) { throw new InvalidOperationException("invalid state to read name"); }
            while (_currentPosition < _functionChars.Length)
            {
                if (_functionChars[_currentPosition] == '(')
                {
                    // Everything before the first '(' is the name, untrimmed, and the position
                    // moves past '('. If there is no '(', it returns false and the state stays
                    // Name.
                    _functionName = new string(_functionChars, 0, _currentPosition);
                    _currentPosition = _currentPosition + 1;
                    _state = FunctionReaderState.Parameters;
                    return true;
                }
                ++_currentPosition;
            }
            return false;
        }

        public int CurrentPosition
        {
            get { return _currentPosition + _sourceOffset; }
        }

        public int SourceOffset
        {
            get { return _sourceOffset; }
        }

        public bool ReadParameter()
        {
            if (_state != FunctionReaderState.Parameters) { throw new InvalidOperationException("invalid state"); }
            int insideParens = 0;
            bool insideDoubleQuote = false;
            bool insideSingleQuote = false;
            var start = _currentPosition;
            // Example: for "F(a," the first read returns "a" and this branch then returns an empty
            // parameter; the next call finds the flag cleared and ends.
            if (_lastReadEndedOnListSeperator && _currentPosition >= _functionChars.Length)
            {
                _currentParam = "";
                _lastReadEndedOnListSeperator = false;
                return true;
            }
            // Example: "SUM(1, B(2,3))" returns "1", then "B(2,3)", because the inner comma and
            // ')' sit at depth one, then false.
            while (_currentPosition < _functionChars.Length)
            {
                char ch = _functionChars[_currentPosition];
                // As in the token splitter, a quote toggles only outside the other kind.
                if (ch == '\"' && !insideSingleQuote)
                {
                    insideDoubleQuote = !insideDoubleQuote;
                }
                else if (ch == '\'' && !insideDoubleQuote)
                {
                    insideSingleQuote = !insideSingleQuote;
                }
                if (!insideDoubleQuote && !insideSingleQuote)
                {
                    if (ch == '(')
                    {
                        ++insideParens;
                    }
                    else if ((insideParens > 0) && (ch == ')'))
                    {
                        --insideParens;
                    }
                    else if (insideParens == 0)
                    {
                        if (ch == _listSeparator || ch == ')')
                        {
                            // The separator or ')' is consumed but left out of the text, which is
                            // trimmed unless whitespace is preserved.
                            _lastReadEndedOnListSeperator = ch == _listSeparator;
                            var text = new string(_functionChars, start, _currentPosition - start);
                            ++_currentPosition;
                            _currentParam = _preserveWhitespace ? text : text.Trim();
                            return true;
                        }
                    }
                }
                ++_currentPosition;
            }
            // With partial functions allowed, unterminated text is still returned, and a value
            // opened with a double quote but not closed gets a closing quote appended; for example
            // the text F("ab yields the parameter "ab" with its closing quote added.
            if (start < _functionChars.Length && _allowPartialFunctions)
            {
                var text = new string(_functionChars, start, (_currentPosition - start)).Trim();
                _currentParam = new string(_functionChars, start, _currentPosition - start);
                if (!_preserveWhitespace) { _currentParam = _currentParam.Trim(); }
                if (text.StartsWith("\"") && !text.EndsWith("\""))
                {
                    _currentParam += "\"";
                }
                // Moving past the end makes the next call start beyond the text, so it reports the
                // end.
                _currentPosition++;
                _lastReadEndedOnListSeperator = false;
                return true;
            }
            // Reaching the end without a terminator outside partial mode ends reading; later calls
            // throw because the state is End.
            _currentParam = null;
            _state = FunctionReaderState.End;
            _lastReadEndedOnListSeperator = false;
            return false;
        }
        
        public string FunctionName
        {
            get { return _functionName; }
        }
        
        public string ListSeparator
        {
            get { return _listSeparator.ToString(); }
        }
        
        public FunctionReaderState CurrentState
        {
            get { return _state; }
        }
        
        public string CurrentParameter
        {
            get { return _currentParam; }
        }
        
        public bool PreserveWhitespace
        {
            get { return _preserveWhitespace; }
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
    }

}
