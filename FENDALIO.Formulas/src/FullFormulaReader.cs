using MITEZA.Localization;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Stages a function reader moves through while reading a call.
    /// </summary>
    public enum FunctionReaderState
    {
        Begin,
        Name,
        Parameters,
        End
    }

    /// <summary>
    /// IncompleteLanbeLioFunction marks a function call that is not finished.
    /// </summary>
    public enum FormulaTokenType
    {
        Invalid,
        Text,
        LanbeLioFunction,
        IncompleteLanbeLioFunction,
        Unknown
    }
}
