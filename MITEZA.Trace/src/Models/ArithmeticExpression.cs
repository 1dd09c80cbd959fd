/*
 * Represents one parenthesis-free stretch of a parsed formula as an ordered list of child
 * expressions. The list also counts as a single expression, so it can nest inside a function
 * parameter. Each instance gets a new Guid and records where it starts.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    public class ArithmeticExpression : List<IExpression>, IExpression
    {
        public TraceObjectType TraceType => TraceObjectType.ArithmeticExpression;

        public string Value { get; private set; }

        public Guid Id { get; private set; }

        public string OriginalExpressionString { get; private set; }

        public int IndexStart { get; private set;}

        public ArithmeticExpression(IEnumerable<IExpression> components, int position, string originalStr) : base(components)
        {
            this.Id = Guid.NewGuid();
            IndexStart = position;
            OriginalExpressionString = originalStr; 
        }

    }
}
