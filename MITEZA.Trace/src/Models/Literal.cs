using System;

namespace MITEZA.Trace.Models
{
    public class Literal : IExpression
    {
        public TraceObjectType TraceType => TraceObjectType.Literal;

        public string Value { get; private set; }       // string value (as presented in the constant value)

        public string OriginalExpressionString { get; private set; }

        // unique identifier for this model
        public Guid Id { get; private set; }

        public int IndexStart { get; private set; }

        /// <summary>
        /// Value and OriginalExpressionString start out the same, as the literal text from the
        /// formula.
        /// </summary>
        public Literal(string val, int index)
        {
            Value = val;        // string value (as presented in the constant value)
            OriginalExpressionString = val;
            IndexStart = index;
            Id = Guid.NewGuid();
        }
    }
}
