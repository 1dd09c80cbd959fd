/*
 * Wraps a piece of formula text as a literal token with an optional start position, which defaults
 * to 0; strings convert to it implicitly and back explicitly.
 */
using System;

namespace LanbeLio.OfficeFormulas.Readers
{
    public class LiteralToken : ILiteralToken
    {
        private readonly string _literal;
        
        private readonly int _start;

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
            get { return _literal; }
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
        /// The culture flag is not used; the stored text is returned as is.
        /// </summary>
        public string ToString(bool useEnglishCulture)
        {
            return _literal;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public IFormulaToken Clone()
        {
            return new LiteralToken(this._literal);
        }

        public bool TryGetNumericValue(out double val)
        {
            // Parsing follows double.TryParse's default rules, which use the current culture, so
            // the accepted decimal separator can differ between machines.
            return double.TryParse(_literal, out val);
        }

        public int TokenStart
        {
            get { return _start; }
        }
    }
}
