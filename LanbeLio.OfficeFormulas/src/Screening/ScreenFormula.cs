using System;
using System.Linq;
using LanbeLio.OfficeFormulas.Functions;

namespace LanbeLio.OfficeFormulas.Screening
{
    /// <summary>
    /// A cell formula read as a screen: the id of the screen that its CIQSCREEN function runs
    /// (first parameter, written as 1234, "1234" or "IQS1234"). ScreenId is 0 when the formula
    /// has no CIQSCREEN function or its id is not a number.
    /// </summary>
    public class ScreenFormula
    {
        private const string ScreenIdPrefix = "IQS";

        public ScreenFormula(string formula)
        {
            IFormula parsed;
            if (!Formula.TryParse(formula, out parsed))
                return;

            BaseFunction screen = parsed.AllFunctions.FirstOrDefault(f => string.Equals(f.Name, FunctionName.CIQSCREEN.ToString(), StringComparison.OrdinalIgnoreCase));
            if (screen == null || screen.Parameters.Count == 0)
                return;

            string id = screen.Parameters.GetParameter(0).DisplayValue.Trim().Trim('"');
            if (id.StartsWith(ScreenIdPrefix, StringComparison.OrdinalIgnoreCase))
                id = id.Substring(ScreenIdPrefix.Length);

            int screenId;
            if (int.TryParse(id, out screenId))
                ScreenId = screenId;
        }

        public int ScreenId { get; private set; }
    }
}
