/*
 * Declares a formula token that also carries its literal text.
 */
using System;

namespace FENDALIO.Formulas
{
    public interface ILiteralToken : IFormulaToken, ICloneable
    {
        string Literal { get; }
    }
}
