/*
 * Declares a read-only sequence of formula tokens for types that hold them.
 */
using System.Collections.Generic;

namespace FENDALIO.Formulas
{
    public interface IFormulaTokenContainer
    {
        IEnumerable<IFormulaToken> Tokens
        {
            get;
        }
    }
}
