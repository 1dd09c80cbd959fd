/*
 * Dual COM interface that invokes a service action with JSON parameters; InvokeAsync returns
 * nothing, and instead takes a chunk size, a callback id, and done and error method names.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.IPC
{
    [ComVisible(true)]
    [Guid("6A1A2D05-28CA-49E2-9A5E-134870E30734")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeToolsApiServiceAdapter
    {
        void InvokeAsync(string serviceName, string action, string parametersJson, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        bool TryInitialize();
    }
}
