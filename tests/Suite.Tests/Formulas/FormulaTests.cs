/*
 * Tests the formula model. It covers parsing cell text into functions and parameters, building a
 * formula from a function and writing it back, the choice of function class by name, an array
 * function's name following its layout, clearing an argument and reading a screen id.
 * ToString(true) separates parameters with a comma and a space, as the expected strings show.
 */
using System.Collections.Generic;
using System.Linq;
using LanbeLio.OfficeFormulas;
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Screening;
using Xunit;

namespace Suite.Tests.Formulas
{
    // The formula model as MITEZA.ExcelAutomation reads a cell's formula and the builder writes one back.
    public class FormulaTests
    {
        [Fact]
        public void ACellFormulaParsesIntoItsFunctionsAndParameters()
        {
            IFormula formula;
            // The CIQRANGE call counts three parameters and SUM counts one, whatever each
            // parameter holds.
            Assert.True(Formula.TryParse("=CIQRANGE(A1,\"IQ_CLOSEPRICE\",\"1/1/2020\")+SUM(B1:B3)", out formula));

            Assert.Equal(new[] { "ArrayFunction CIQRANGE 3", "NativeExcelFunction SUM 1" },
                formula.Functions.Select(f => f.GetType().Name + " " + f.Name + " " + f.Parameters.Count).ToArray());
            // GetParameter takes a zero-based position, so 1 is the second argument, and its
            // DisplayValue keeps the quotes.
            Assert.Equal("\"IQ_CLOSEPRICE\"", formula.Functions[0].Parameters.GetParameter(1).DisplayValue);
            Assert.IsType<ArrayFunction>(formula.GetLanbeLioFunction());
            Assert.Equal("=CIQRANGE(A1, \"IQ_CLOSEPRICE\", \"1/1/2020\")+SUM(B1:B3)", formula.ToString(true));
        }

        [Fact]
        public void AFunctionAndItsArgumentsWriteAFormula()
        {
            // Keys 0 and 1 give each parameter's position in the call.
            var arguments = new ParameterSet(new Dictionary<int, BaseParameter> { { 0, new Parameter("\"IBM\"") }, { 1, new Parameter("\"IQ_TOTAL_REV\"") } });

            var formula = new Formula(new ScalarFunction(FunctionName.MELMEFEN, arguments));

            Assert.Equal("=MELMEFEN(\"IBM\", \"IQ_TOTAL_REV\")", formula.ToString(true));
        }

        [Fact]
        public void FunctionNamesPickTheKindOfFunction()
        {
            IFormula formula;
            // The lower-case ciqrt is recognised and comes back in upper case.
            Assert.True(Formula.TryParse("=ciqrt(\"IBM\",\"IQ_LASTSALEPRICE\")+CIQUPLOAD(A1)+MELMEFEN(\"IBM\",MELMEFEN(\"MSFT\",\"IQ_TOTAL_REV\"))", out formula));

            // nested functions come after the function whose parameter holds them
            Assert.Equal(new[] { "RealTimeFunction CIQRT", "UploadFunction CIQUPLOAD", "ScalarFunction MELMEFEN", "ScalarFunction MELMEFEN" },
                formula.AllFunctions.Select(f => f.GetType().Name + " " + f.Name).ToArray());
            // The second argument of the third top-level function is the nested MELMEFEN call,
            // held as a FormulaParameter.
            Assert.IsType<FormulaParameter>(formula.Functions[2].Parameters.GetParameter(1));
        }

        [Fact]
        public void AnArrayFunctionLaidOutTheOtherWayTakesItsPartnersName()
        {
            var range = new ArrayFunction(FunctionName.CIQRANGE, new ParameterSet(new Dictionary<int, BaseParameter>()));

            // Across switches the name to CIQRANGEA while IsMatchingName still accepts CIQRANGE,
            // and Down switches it back.
            range.Layout = ArrayLayout.Across;
            Assert.Equal(FunctionName.CIQRANGEA, range.FunctionName);
            Assert.True(range.IsMatchingName(FunctionName.CIQRANGE));
            range.Layout = ArrayLayout.Down;
            Assert.Equal(FunctionName.CIQRANGE, range.FunctionName);
        }

        [Fact]
        public void ClearingANestedFormulaArgumentLeavesAnEmptySlot()
        {
            IFormula formula;
            Assert.True(Formula.TryParse("=MELMEFEN(MELMEFEN(\"MSFT\",\"IQ_TOTAL_REV\"),\"IQ_FY\")", out formula));

            formula.Functions[0].Parameters.ClearParameterValue(0);

            // The cleared slot stays, so the call keeps two arguments and the first is left empty.
            Assert.Equal("=MELMEFEN(, \"IQ_FY\")", formula.ToString(true));
        }

        [Fact]
        public void TextWithoutTheLeadingEqualsIsNoFormula()
        {
            IFormula formula;
            Assert.False(Formula.TryParse("MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")", out formula));
            Assert.Null(formula);

            Assert.True(Formula.TryParse("=SUM(A1:A3)", out formula));
            // A formula with only SUM parses, yet GetLanbeLioFunction throws for it.
            Assert.Throws<System.InvalidOperationException>(() => formula.GetLanbeLioFunction());
        }

        [Fact]
        public void TheScreenIdOfAScreenFormula()
        {
            // Both "IQS1234" and the number 77 give an id, while a formula with no CIQSCREEN call
            // gives 0.
            Assert.Equal(1234, new ScreenFormula("=CIQSCREEN(\"IQS1234\",\"IQ_COMPANY_NAME\",5)").ScreenId);
            Assert.Equal(77, new ScreenFormula("=CIQSCREEN(77,\"IQ_COMPANY_NAME\",5)").ScreenId);
            Assert.Equal(0, new ScreenFormula("=MELMEFEN(\"IBM\",\"IQ_TOTAL_REV\")").ScreenId);
        }
    }
}
