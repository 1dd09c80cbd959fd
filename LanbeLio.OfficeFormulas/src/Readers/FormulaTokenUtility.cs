/*
 * Breaks literal tokens into smaller literal tokens at operator, parenthesis and comma characters,
 * leaving every other kind of token as it is. Each split character becomes its own token, quoted
 * text is never split, and each new token's start is the source token's start plus its offset
 * inside the literal.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LanbeLio.OfficeFormulas.Readers
{
    public static class FormulaTokenUtility
    {
        private static readonly HashSet<char> s_splitTokens = new HashSet<char>(new[] { '=', '+', '-', '*', '/', ')', '(', '^', '&', '<', '>', '%', ',' });


        public static IFormulaToken[] SplitTokens(IFormulaToken[] toSplit, bool preserveWhitespace)
        {
            var tokens = new List<IFormulaToken>();
            foreach (var token in toSplit)
            {
                var literal = token as ILiteralToken;
                if (literal != null)
                {
                    SplitToken(literal, tokens, preserveWhitespace);
                }
                else
                {
                    tokens.Add(token);
                }
            }
            return tokens.ToArray();
        }
        
        private static void AddIfNotEmpty(string t, List<IFormulaToken> l, int start, bool preserveWhitespace)
        {
            // Empty pieces, such as the gap between two adjacent operators, add nothing.
            if (string.IsNullOrEmpty(t)) { return; }
            if (!preserveWhitespace)
            {
                if (!string.IsNullOrWhiteSpace(t))
                {
                    // Without preserveWhitespace, pieces that are only whitespace are dropped and
                    // the rest are trimmed; the start position moves past the leading whitespace.
                    l.Add(new LiteralToken(t.Trim(), start + t.Length - t.TrimStart().Length));
                }
            } else
            {
                l.Add(new LiteralToken(t, start));
            }
        }

        private static void SplitToken(ILiteralToken ltoken, List<IFormulaToken> tokens, bool preserveWhitespace)
        {
            int startIndex = 0;
            bool insideDoubleQuote = false;
            bool insideSingleQuote = false;
            // Trailing colons are removed before scanning, so "A1:" yields just "A1".
            var split_literal = ltoken.Literal.TrimEnd(':');

            for (int i = 0; i < split_literal.Length; ++i)
            {
                // A double quote toggles only outside single quotes and vice versa, so an
                // apostrophe inside a string leaves the quoting unchanged.
                if (split_literal[i] == '"' && !insideSingleQuote)
                {
                    insideDoubleQuote = !insideDoubleQuote;
                }
                if (split_literal[i] == '\'' && !insideDoubleQuote)
                {
                    insideSingleQuote = !insideSingleQuote;
                }
                if (!insideDoubleQuote && !insideSingleQuote && s_splitTokens.Contains(split_literal[i]))
                {
                    // Example: the literal "A1 + 2" starting at 10, without whitespace
                    // preservation, gives "A1" at 10, "+" at 13 and "2" at 15.
                    AddIfNotEmpty(split_literal.Substring(startIndex, i - startIndex), tokens, ltoken.TokenStart + startIndex, preserveWhitespace);
                    AddIfNotEmpty(split_literal[i].ToString(CultureInfo.InvariantCulture), tokens, ltoken.TokenStart + i, preserveWhitespace);
                    startIndex = i + 1;
                }
            }
            // The text after the last split character, or the whole literal when none occurs, is
            // added last.
            AddIfNotEmpty(split_literal.Substring(startIndex, split_literal.Length - startIndex), tokens, ltoken.TokenStart + startIndex, preserveWhitespace);
        }

    }
}
