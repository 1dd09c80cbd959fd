namespace MITEZA.Trace.Models
{
    public enum TraceObjectType
    {
        Literal,
        DependentRootCell,
        ConstantCell,
        FormulaCell,
        TableRange,
        ListRange,
        /// <summary>
        /// Set to 7 so values stay fixed; 6 is unused and the next member is 8.
        /// </summary>
        Function = 7,
        ArithmeticExpression,
        /// <summary>
        /// A constant in a formula, which the parser builds as a Literal.
        /// </summary>
        Constant = Literal
    }

}
