/*
 * Declares an invoker holding a link collection; the generic form adds an Execute that takes a
 * callback for a class-typed result.
 */
using System;

namespace FENDALIO.Linking.Interfaces
{
    public interface ILinkActionInvoker
    {
        ILinkCollection Links { get; }
        void Execute();
    }

    public interface ILinkActionInvoker<TLinkActionResult> : ILinkActionInvoker where TLinkActionResult : class
    {
        void Execute(Action<TLinkActionResult> onLinkActionCompleteCallback);
    }
}
