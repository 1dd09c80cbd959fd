using System.Collections.Generic;

namespace MITEZA.Trace.Models
{
    // Interface used to mark expressions that can have children
    public interface IExpandable : IExpression
    {
        string FullAddress { get; }
        ISet<string> TraversalPath { get; }
    }
}
