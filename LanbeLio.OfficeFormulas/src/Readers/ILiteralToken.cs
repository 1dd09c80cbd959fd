/*
 * A formula token that carries its literal text.
 */
using System;

namespace LanbeLio.OfficeFormulas.Readers
{
    public interface ILiteralToken : IFormulaToken, ICloneable
    {
        string Literal { get; }
    }
}
