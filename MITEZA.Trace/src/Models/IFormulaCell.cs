namespace MITEZA.Trace.Models
{
    // mainly used for discoverty of these type of models
    public interface IFormulaCell
    {
        /// <summary>
        /// The formula's parsed pieces, kept as one arithmetic expression.
        /// </summary>
        ArithmeticExpression Children { get; }
        string Value { get; }
    }
}
