/*
 * Keeps one string and renders it either without surrounding double quotes or wrapped in exactly
 * one pair, caching each rendering on first use; the format given at construction is the one
 * ToString() uses.
 */
using System;
using MITEZA.Localization;


namespace FENDALIO.Formulas
{
    [Serializable]
    public class StringWrapper
    {
        /// <summary>
        /// Set only in the constructor, so the cached renderings never go stale.
        /// </summary>
        private string _inputString;
        private string _quotedString;
        private string _unquotedString;
        private readonly StringDisplayFormat _format;

        public StringWrapper(string wrappedString)
            : this(wrappedString, StringDisplayFormat.Unquoted)
        {
        }

        public StringWrapper(string wrappedString, StringDisplayFormat format)
        {
            _format = format;

            // Null is stored as the empty string, so later members never see null.
            if (wrappedString == null)
            {
                _inputString = String.Empty;
                return;
            }

            _inputString = wrappedString;
        }

        public bool IsEmpty
        {
            get { return String.IsNullOrEmpty(_inputString); }
        }

        public bool IsDoubleQuoted
        {
            get
            {
                int length = _inputString.Length;
                // A lone '"' is too short to count as quoted.
                if (length < 2)
                {
                    return false;
                }

                return _inputString[0] == '"' && _inputString[length - 1] == '"';
            }
        }

        public override string ToString()
        {
            return ToString(_format);
        }

        public string ToString(StringDisplayFormat format)
        {
            switch (format)
            {
                case StringDisplayFormat.Unquoted:
                    if (_unquotedString == null)
                    {
                        // Trim strips every leading and trailing '"', so the input ""ab" renders
                        // as ab.
                        _unquotedString = _inputString.Trim(new char[] { '"' });
                    }
                    return _unquotedString;

                case StringDisplayFormat.DoubleQuoted:

                    if (_quotedString == null)
                    {
                        if (_unquotedString == null)
                        {
                            _unquotedString = _inputString.Trim(new char[] { '"' });
                        }

                        // Text that is empty once unquoted stays empty rather than becoming a pair
                        // of quotes; an input of two quote characters renders as the empty string.
                        if (String.IsNullOrEmpty(_unquotedString))
                        {
                            _quotedString = String.Empty;
                        }
                        else
                        {
                            _quotedString = '"' + _unquotedString + '"';
                        }
                    }
                    return _quotedString;

                default:
                    // Reached only for a format value other than the two handled above.
                    throw new ArgumentException(_format + ResourceStrings.Formulas_UnRecognizedFormat);
            }
        }
    }
}
