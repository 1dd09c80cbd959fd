using System.Linq;
using FENDALIO.Formulas;
using Xunit;

namespace Suite.Tests.Core
{
    public class FormulaTokenizerTests
    {
        // as MITEZA.Trace TracePrecedentsHelper parses a cell formula
        private static IFormula Parse(string formula)
        {
            IFormula parsed;
            // PreserveWhitespace keeps leading spaces inside tokens. That is why " @11" and "
            // D4@20" show up below.
            Assert.True(Formula.TryParse(formula, new FormulaParsingOptions() { PreserveWhitespace = true }, out parsed));
            return parsed;
        }

        private static string[] Show(IFormulaToken[] tokens)
        {
            // Each token is shown as its ToString(false) text plus "@" and its start offset, e.g.
            // "E5@29", so positions are checked along with text.
            return tokens.Select(t => t.ToString(false) + "@" + t.TokenStart).ToArray();
        }

        [Fact]
        public void FormulaSplitsIntoTheTokensTraceWalks()
        {
            IFormula formula = Parse("=SUM(A1:B2, IF(C3>0, D4, 5))+E5*2");

            IFormulaToken[] top = formula.Tokens.ToArray().SplitTokens(true);
            // Offsets count from the start of the whole formula. The SUM call covers characters 1
            // to 27, so "+" is at 28.
            Assert.Equal(new[] { "=@0", "SUM(A1:B2, IF(C3>0, D4, 5))@1", "+@28", "E5@29", "*@31", "2@32" }, Show(top));

            BaseFunction sum = Assert.IsAssignableFrom<BaseFunction>(top[1]);
            Assert.Equal("SUM", sum.Name);
            BaseParameter[] sumArgs = sum.Parameters.ToArray();
            Assert.Equal(2, sumArgs.Length);
            Assert.IsType<Parameter>(sumArgs[0]);
            Assert.Equal("A1:B2@5", ((IFormulaToken)sumArgs[0]).ToString(false) + "@" + ((IFormulaToken)sumArgs[0]).TokenStart);

            FormulaParameter ifArg = Assert.IsType<FormulaParameter>(sumArgs[1]);
            IFormulaToken[] ifTokens = ifArg.FormulaValue.Tokens.ToArray().SplitTokens(true);
            // Offsets inside the argument still count from the start of the whole formula. The
            // space after the comma is a token of its own at 11, and IF starts at 12.
            Assert.Equal(new[] { " @11", "IF(C3>0, D4, 5)@12" }, Show(ifTokens));

            BaseFunction iff = Assert.IsAssignableFrom<BaseFunction>(ifTokens[1]);
            Assert.Equal("IF", iff.Name);
            IFormulaToken[] ifArgs = iff.Parameters.Cast<IFormulaToken>().ToArray();
            // IF arguments keep their leading space. " D4" starts at 20, the space after the comma
            // at 19.
            Assert.Equal(new[] { "C3>0@15", " D4@20", " 5@24" }, Show(ifArgs));
            // A single argument can be split again into operand, operator and operand.
            Assert.Equal(new[] { "C3@15", ">@17", "0@18" }, Show(ifArgs.Take(1).ToArray().SplitTokens(true)));
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void FormulaWithoutLeadingEqualsParsesOnlyWhenAllowed(bool ignoreMissingEquals, bool expected)
        {
            IFormula parsed;
            bool ok = Formula.TryParse("A1+SUM(B1,2)", new FormulaParsingOptions() { IgnoreMissingEquals = ignoreMissingEquals }, out parsed);
            Assert.Equal(expected, ok);
            // A failed parse leaves parsed null.
            Assert.Equal(expected, parsed != null);
        }

        [Fact]
        public void QuotedTextIsNeverSplitOnParensCommasOrOperators()
        {
            IFormula formula = Parse("=\"a+(b\"&SUM(A1,\"x,y)\")");
            // Quoted text is a single token: "a+(b" is 6 characters from offset 1, so "&" is at 7.
            // The ")" and "," inside "x,y)" do not close SUM or split its arguments.
            Assert.Equal(new[] { "=@0", "\"a+(b\"@1", "&@7", "SUM(A1,\"x,y)\")@8" }, Show(formula.Tokens.ToArray().SplitTokens(true)));
            BaseFunction sum = formula.Functions.Single();
            Assert.Equal(new[] { "A1@12", "\"x,y)\"@15" }, Show(sum.Parameters.Cast<IFormulaToken>().ToArray()));
        }

        [Fact]
        public void AnApostropheInsideQuotedTextKeepsTheArgumentsApart()
        {
            BaseFunction sum = Parse("=SUM(\"it's\",A1)").Functions.Single();
            // An apostrophe inside double quotes must not open a quote of its own. Otherwise the
            // comma before A1 would stop separating the arguments.
            Assert.Equal(new[] { "\"it's\"@5", "A1@12" }, Show(sum.Parameters.Cast<IFormulaToken>().ToArray()));
        }

        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void UnclosedFunctionIsAFunctionOnlyForPartialFormulas(bool allowPartial, int functions)
        {
            IFormula parsed;
            // Both modes accept the unclosed text. Only AllowPartialFormula makes the open SUM a
            // function, with the arguments "A1" and "B".
            Assert.True(Formula.TryParse("=SUM(A1, B", new FormulaParsingOptions() { AllowPartialFormula = allowPartial }, out parsed));
            Assert.Equal(functions, parsed.Functions.Length);
            if (allowPartial)
            {
                Assert.Equal(new[] { "A1", "B" }, parsed.Functions[0].Parameters.Select(p => p.DisplayValue).ToArray());
            }
        }

        [Fact]
        public void SplittingWithoutWhitespaceDropsBlankPiecesAndTrailingColon()
        {
            var tokens = new IFormulaToken[] { new LiteralToken("A1 + B:", 3) };
            // Offsets add to the token's start of 3. "+" sits at index 3 of "A1 + B:", giving 6,
            // and "B" at index 5, giving 8. The spaces and the trailing ":" produce no pieces.
            Assert.Equal(new[] { "A1@3", "+@6", "B@8" }, Show(tokens.SplitTokens(false)));
        }
    }
}
