/*
 * Represents a function call in a parsed formula. Value holds the function name, and the list
 * holds one arithmetic expression per parameter, in order. The position and source text place the
 * call within the formula.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    public class Function : List<ArithmeticExpression>, IExpression
    {
        public TraceObjectType TraceType => TraceObjectType.Function;

        public string Value { get; private set; }
        public Guid Id { get; private set; }

        public string OriginalExpressionString { get; private set; }
        public int IndexStart { get; private set; }

        public Function(string name, IEnumerable<ArithmeticExpression> parameters, int position, string originalStr) : base(parameters)
        {
            this.Value = name;
            this.Id = Guid.NewGuid();

            IndexStart = position;
            OriginalExpressionString = originalStr;
        }
    }
}
