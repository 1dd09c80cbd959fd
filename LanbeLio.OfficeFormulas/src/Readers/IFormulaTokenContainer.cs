/*
 * Anything that exposes a sequence of formula tokens.
 */
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Readers
{
    public interface IFormulaTokenContainer
    {
        IEnumerable<IFormulaToken> Tokens { get; }
    }
}
