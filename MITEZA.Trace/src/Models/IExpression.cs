/*
 * Defines the members every trace model node shares: its kind, identity, value, source text and
 * start position.
 */
using System;

namespace MITEZA.Trace.Models
{
    //Contains the expression interface

    public interface IExpression
    {
        TraceObjectType TraceType { get; }
        Guid Id { get; }
        string Value { get; }
        string OriginalExpressionString { get; }
        int IndexStart { get; }
    }
}
