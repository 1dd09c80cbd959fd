using System;

namespace LanbeLio.OfficeFormulas 
{
    /// <summary>
	/// Describes how to display a string
	/// </summary>
	[Serializable]
	public class StringWrapper
	{
        /// <summary>
        /// Constructs a StringWrapper wrapping <paramref name="wrappedString"/>,
        /// using StringDisplayFormat.Unquoted
        /// </summary>
        /// <param name="wrappedString"></param>
        public StringWrapper( string wrappedString ) : this( wrappedString, StringDisplayFormat.Unquoted ) {}

        /// <summary>
        /// Constructs a StringWrapper wrapping <paramref name="wrappedString"/>
        /// with the format specified by <paramref name="format"/>
        /// </summary>
        /// <param name="wrappedString"></param>
        /// <param name="format"></param>
        public StringWrapper( string wrappedString, StringDisplayFormat format )
		{
			// null input is stored as an empty string, so every member can read _inputString
			// without a null check.
			_format = format;
		    if (wrappedString == null)
            {
                _inputString = string.Empty;    
            }
            else
		    {
                _inputString = wrappedString;                               
		    }
		}

        /// <summary>
		/// specifies whether or not the string represens an empty string (other than
        /// the enclosing double quotes (if applicable) )
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return string.IsNullOrEmpty( _inputString );
			}
		}

        /// <summary>
        /// does the inputString hold double quotes around it?
        /// we don't want to be allowing something like:
        /// "XYZ
        /// XYZ"
        /// and considering it properly quoted
        /// </summary>
	    public bool IsDoubleQuoted
	    {
	        get
	        {
	            // Needs at least two characters, so a lone '"' never counts as quoted.
	            int maxIndex = _inputString.Length;
	            if ( maxIndex < 2 )
	            {
	                return false;
	            }
	            return _inputString[ 0 ] == '\"' && _inputString[ maxIndex - 1 ] == '\"';
	        }
	    }

        public override string ToString()
        {
            return this.ToString( _format );
        }

        public string ToString( StringDisplayFormat format )
        {
            switch (format)
            {
                case StringDisplayFormat.Unquoted:
                    if (_unquotedString == null)
                    {
                        // Trim removes every leading and trailing '"', not just one pair. The
                        // result is cached on first use.
                        _unquotedString = _inputString.Trim( new [] { '\"' } );
                    }
                    return _unquotedString;

                case StringDisplayFormat.DoubleQuoted:
                    if (_quotedString == null)
                    {
                        if (_unquotedString == null)
                        {
                            _unquotedString = _inputString.Trim( new [] { '\"' } );
                        }

                        // An empty or all-quote input gives an empty string rather than two quote
                        // characters.
                        if (string.IsNullOrEmpty( _unquotedString ))
                        {
                            _quotedString = string.Empty;
                        }
                        else
                        {
                            _quotedString = String.Concat( '\"', _unquotedString, '\"' );
                        }
                    }
                    return _quotedString;

                default:
                    // The message reports the stored _format, not the format argument that was
                    // rejected.
                    throw new ArgumentException(_format + " is an unrecognized format.");
            }
        }

        private string _inputString;

        private string _quotedString;
        private string _unquotedString;

        private StringDisplayFormat _format;
	}
}
