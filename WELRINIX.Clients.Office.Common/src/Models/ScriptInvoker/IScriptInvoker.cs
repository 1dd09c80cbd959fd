/*
 * Returns a script invocation object, whose arguments the caller reads before settling it.
 */
namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker {
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("EDE29E6A-DA1C-48F3-A96D-02723BFAF684")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IScriptInvoker {
        IScriptInvocation GetInvocation();
    }
}
