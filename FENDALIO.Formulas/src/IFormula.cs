/*
 * Declares a formula contract with its functions, tokens, cloning and culture-selectable text
 * output.
 */
using System.Collections.Generic;

namespace FENDALIO.Formulas
{
    public interface IFormula
    {
        BaseFunction[] Functions { get; }
        IFormula Clone();
        ICollection<IFormulaToken> Tokens { get; }

        string ToString(bool useEnglishCulture);
    }
}
