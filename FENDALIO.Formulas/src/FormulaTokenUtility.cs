/*
 * Breaks literal tokens into smaller tokens at operator and separator characters outside quotes,
 * recording each piece's source offset; non-literal tokens such as functions pass through
 * unchanged and in order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FENDALIO.Formulas
{
    public static class FormulaTokenUtility
    {
        static readonly HashSet<Char> s_splitTokens = new HashSet<char> { '=', '+', '-', '*', '/', ')', '(', '^', '&', '<', '>', '%', ',' };

        public static IFormulaToken[] SplitTokens(this IFormulaToken[] toSplit, bool preserveWhitespace)
        {
            List<IFormulaToken> l = new List<IFormulaToken>();
            
            foreach (IFormulaToken type in toSplit)
            {
                ILiteralToken lt = type as ILiteralToken;
                if (lt != null)
                {
                    SplitToken(lt, l, preserveWhitespace);
                }
                else
                {
                    l.Add(type);
                }
            }
            return l.ToArray();
        }

        private static void AddIfNotEmpty(string t, List<IFormulaToken> l, int start, bool preserveWhitespace)
        {
            if (String.IsNullOrEmpty(t)) { return; }

            if (!preserveWhitespace)
            {
                // Without preserveWhitespace, blank pieces are dropped and the rest are trimmed,
                // with the start shifted past leading spaces: "  A1 " at 5 becomes "A1" at 7.
                if (!String.IsNullOrWhiteSpace(t)) l.Add(new LiteralToken(t.Trim(), start + t.Length - t.TrimStart().Length));
            }
            else
            {
                l.Add(new LiteralToken(t, start));
            }
        }

        public static void SplitToken(ILiteralToken ltoken, List<IFormulaToken> tokens, bool preserveWhitespace)
        {
            int start = 0;
            bool withinDoubleQuotes = false;
            bool withinSingleQuotes = false;
            // Trailing ':' characters are removed before splitting.
            string literal = ltoken.Literal.TrimEnd(':');

            for (int i = 0; i < literal.Length; i++)
            {
                // A quote of one kind inside the other kind is ordinary text, so 'a"b' stays a
                // single piece.
                if (literal[i] == '"' && !withinSingleQuotes)
                {
                    withinDoubleQuotes = !withinDoubleQuotes;
                }
                if (literal[i] == '\'' && !withinDoubleQuotes)
                {
                    withinSingleQuotes = !withinSingleQuotes;
                }

                if (!withinDoubleQuotes && !withinSingleQuotes && s_splitTokens.Contains((literal[i])))
                {
                    AddIfNotEmpty(literal.Substring(start, i - start), tokens, ltoken.TokenStart + start, preserveWhitespace);
                    // The split character becomes its own token: "A1+ B2" at 10 yields "A1" at 10,
                    // "+" at 12 and "B2" at 14 when whitespace is not preserved.
                    AddIfNotEmpty(literal[i].ToString(System.Globalization.CultureInfo.InvariantCulture), tokens, ltoken.TokenStart + i, preserveWhitespace);

                    start = i + 1;
                }
            }

            // Text after the last split character, if any.
            AddIfNotEmpty(literal.Substring(start, literal.Length - start), tokens, ltoken.TokenStart + start, preserveWhitespace);
        }
    }
}
