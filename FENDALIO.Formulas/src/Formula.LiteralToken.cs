/*
 * Holds a piece of formula text with an optional source offset; strings convert to it implicitly
 * with offset 0, and it reports a numeric value when the text parses as a double.
 */
using System;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Token represents a piece of text in a formula. Can be used to build a formula without functions.
    /// </summary>
    public class LiteralToken : ILiteralToken
	{
		private readonly string _literal; 
        private readonly int _start;

		/// <summary>
		/// TokenStart stays 0 with this constructor.
		/// </summary>
		public LiteralToken(string literal)
		{
			_literal = literal;
		}

        public LiteralToken(string literal, int start)
        {
            _literal = literal;
            _start = start;
        }

		public string Literal
		{
			get
			{
				return _literal;
			}
		}

		public static explicit operator string(LiteralToken token) 
		{ 
			return token._literal; 
		} 

		public static implicit operator LiteralToken(string literal)
		{
			return new LiteralToken(literal);
		}

		public override string ToString()
		{
			return _literal;
		}

        /// <summary>
        /// The culture flag is ignored; the text is returned as stored.
        /// </summary>
        public string ToString(bool useEnglishCulture)
        {
            return _literal;
        }


        #region IFormulaToken Members
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The copy is built from the text only, so its TokenStart is 0.
        /// </summary>
        public IFormulaToken Clone()
        {
            return new LiteralToken(_literal);
        }

        public int TokenStart
        {
            get { return _start; }
        }

        /// <summary>
        /// Parses with the current culture, so "1.5" is numeric only where '.' is the decimal
        /// separator.
        /// </summary>
        public bool TryGetNumericValue(out double val)
        {
            return double.TryParse(_literal, out val);
        }

        #endregion
    }
}
