/*
 * One pending call from script: its method name and indexed arguments. Resolve finishes it with a
 * result, Reject with a message, and Cancel drops it.
 */
namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker {
    #pragma warning disable 1591
    using System.Runtime.InteropServices;


    [ComVisible(true)]
    [Guid("39F0EB14-1CD6-4358-B1C1-DA507601AE62")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IScriptInvocation {
        string MethodName { get; }
        int ArgumentCount { get; }
        object GetArgument(int index);
        void Resolve(object result);
        void Reject(string message);
        void Cancel();
    }
    #pragma warning restore 1591
}
