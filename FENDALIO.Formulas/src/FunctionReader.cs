/*
 * Splits one function call such as "SUM(A1,B2)" into its name and its parameters, read one at a
 * time. A caller calls ReadFunctionName once, then calls ReadParameter until it returns false and
 * the state becomes End. Both methods advance the shared cursor _currentPosition, which is never
 * reset. A separator or ) inside quotes or nested parentheses does not end a parameter. In partial
 * mode, text with no closing ) is still returned, and an open double quote is closed.
 */
using System;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Default implementation of IFunctionReader.
    /// </summary>
    public class FunctionReader : IFunctionReader, IDisposable
    {
        #region Data
        readonly Char _listSeparator;
        readonly string _function;
        readonly Char[] _functionChars;
        readonly bool _allowPartialFunctions;
        readonly bool _preserveWhitespace;
        /// <summary>
        /// Added to every position this reader reports, so positions fall in the outer formula
        /// text.
        /// </summary>
        readonly int _sourceOffset;

        int _currentPosition;
        string _functionName;
        string _currentParam;
        /// <summary>
        /// Lets a trailing separator give one more empty parameter. For "F(a," the reads return
        /// "a", then "", then false.
        /// </summary>
        bool _lastReadEndedOnListSeperator = false;
        FunctionReaderState _state;
        #endregion

        #region Constructor and Destructors
        public FunctionReader(string function) 
            : this(function, ',', false, false, 0)
        {
        }

        public FunctionReader(string function, Char listSeparator, bool allowPartialFunctions, bool preserveWhitespace, int sourceOffset)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            _preserveWhitespace = preserveWhitespace;
            _allowPartialFunctions = allowPartialFunctions;
            _function = function;
            _functionChars = _function.ToCharArray();
            _listSeparator = listSeparator;
            _sourceOffset = sourceOffset;
            
        }
        #endregion

        #region IFunctionReader Members
        /// <summary>
        /// Can only be called in the Begin state. The name is everything before the first (, and
        /// reading then moves to Parameters.
        /// </summary>
        public bool ReadFunctionName()
        {
            if (_state != FunctionReaderState.Begin)
            {
                throw new InvalidOperationException("invalid state to read name");
            }
            // If there is no (, the cursor ends at the end of the text, false is returned and the
            // state does not change.
            while (_currentPosition < _functionChars.Length)
            {
                if (_functionChars[_currentPosition] == '(')
                {
                    // For "SUM(A1)", the name is "SUM" and the cursor moves to 4, just past the (.
                    _functionName = new string(_functionChars, 0, _currentPosition);
                    _currentPosition++;
                    _state = FunctionReaderState.Parameters;
                    return true;
                }
                _currentPosition++;
            }
            return false;
        }

        /// <summary>
        /// Reported with the source offset added, so callers get positions in the outer formula.
        /// </summary>
        public int CurrentPosition
        {
            get
            {
                return _currentPosition + _sourceOffset;
            }
        }

        public int SourceOffset
        {
            get
            {
                return _sourceOffset;
            }
        }


        /// <summary>
        /// Reads up to the next separator or ) at nesting depth 0, ignoring anything inside quotes.
        /// It returns false and moves to End once nothing is left.
        /// </summary>
        public bool ReadParameter()
        {

            if (_state != FunctionReaderState.Parameters)
            {
                throw new System.InvalidOperationException("invalid state");
            }

            // Counts the parentheses opened inside this parameter. A ) only ends the parameter
            // once this count is back at 0.
            int nestedFunctionCount = 0;
            bool WithinDoubleQuotes = false;
            bool WithinSingleQuotes = false;
            // The parameter text is taken from here up to the character that ends it.
            int start = _currentPosition;
            

            // handle unclosed formula.
            if (_lastReadEndedOnListSeperator && _currentPosition >= _functionChars.Length)
            {
                _currentParam = "";
                _lastReadEndedOnListSeperator = false;
                return true;
            }

            while (_currentPosition < _functionChars.Length)
            {
                Char currChar = _functionChars[_currentPosition];

                // This toggles on every quote character outside the other kind of quotes, so doubled
                // quotes that escape one another just toggle twice.
                if (currChar == '"' && !WithinSingleQuotes)
                {
                    WithinDoubleQuotes = !WithinDoubleQuotes;
                }
                else if (currChar == '\'' && !WithinDoubleQuotes)
                {
                    WithinSingleQuotes = !WithinSingleQuotes;
                }
                if (!WithinDoubleQuotes && !WithinSingleQuotes)
                {
                    if (currChar == '(')
                    {
                        nestedFunctionCount++;
                    }
                    else if (nestedFunctionCount > 0 && currChar == ')')
                    {
                        nestedFunctionCount--;
                    }
                    else if (nestedFunctionCount == 0)
                    {
                        // At depth 0, for "F(a,(b,c))", the second parameter is "(b,c)", because
                        // the inner comma is at depth 1. A ) ends the last parameter and the
                        // separator ends the others.
                        if (currChar == _listSeparator || currChar == ')')
                        {
                            _lastReadEndedOnListSeperator = currChar == _listSeparator;
                            var rawParam = new string(_functionChars, start, _currentPosition - start);
                            // Steps past the separator or ), so the next call starts at the next
                            // parameter. After the final ), the next call finds nothing left and
                            // ends.
                            _currentPosition++;
                            if (_preserveWhitespace)
                            {
                                _currentParam = rawParam;
                            }
                            else
                            {
                                _currentParam = rawParam.Trim();
                            }
                            return true;
                        }
                    }
                }
                _currentPosition++;
            }

            // handle partial formula parsing. if the end of the string is hit with out
            // an end parenthesis, consider the formula an incomplete formula.
            if (start < _functionChars.Length && _allowPartialFunctions)
            {
                // Trimmed whatever the whitespace setting, so leading spaces do not hide the
                // opening quote from the check below.
                var trimmedParamValue = new string(_functionChars, start, _currentPosition - start).Trim();
                
                _currentParam = new string(_functionChars, start, _currentPosition - start);
                if ( ! _preserveWhitespace)
                {
                    _currentParam = _currentParam.Trim();
                }

                // Closes a string left open at the end of partial input. For example, "F(\"ab"
                // gives the parameter "\"ab\"".
                if (trimmedParamValue.StartsWith("\"") && !trimmedParamValue.EndsWith("\""))
                {
                    _currentParam += '"';
                }
                // This moves past the end, so the next call finds start at or beyond Length and
                // ends.
                _currentPosition++;
                // Cleared so the next call does not return an extra empty parameter for text that
                // has already been used up.
                _lastReadEndedOnListSeperator = false;
                return true;
            }
            else
            {
                // Reached when no text is left, or when partial input is not allowed. In that
                // second case, a parameter with no closing ) is dropped.
                _currentParam = null;
                // Once in End, any further ReadParameter call throws, because the state check at
                // the top only allows Parameters.
                _state = FunctionReaderState.End;
                _lastReadEndedOnListSeperator = false;
                return false;
            }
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
            get
            {
                return _preserveWhitespace;
            }
        }


        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Holds nothing to release, so both Dispose methods do nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
