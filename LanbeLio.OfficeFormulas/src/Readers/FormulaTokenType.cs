/*
 * Kinds of formula token; Invalid comes first, so it is the default zero value.
 */
namespace LanbeLio.OfficeFormulas.Readers
{
    public enum FormulaTokenType
    {
        Invalid,
        Text,
        LanbeLioFunction,
        IncompleteLanbeLioFunction,
    }
}
