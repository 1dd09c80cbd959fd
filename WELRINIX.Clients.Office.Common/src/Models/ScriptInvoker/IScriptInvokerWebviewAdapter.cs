/*
 * Web view form of the invoker. The invocation comes as an object or as JSON, and the current one
 * is resolved or rejected directly; there is no cancel method.
 */
namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker {
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("E45FDBBB-680D-4BA1-BDB1-579660A4E9EB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IScriptInvokerWebviewAdapter {
        IScriptInvocation GetInvocation();
        string GetInvocationJson();
        void ResolveCurrentInvocation(object result);
        void RejectCurrentInvocation(string errorMessage);
    }
}
