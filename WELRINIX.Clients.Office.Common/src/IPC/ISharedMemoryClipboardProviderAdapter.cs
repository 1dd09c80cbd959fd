/*
 * Dual COM interface that registers named shared-memory clipboards as local or global, unregisters
 * them with a success flag, and fetches data through named done and error callbacks.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.IPC
{
    [ComVisible(true)]
    [Guid("3F118470-A90A-42E7-8F11-46B424CED89C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISharedMemoryClipboardProviderAdapter : System.IDisposable
    {
        void RegisterClipboard(string name, bool isGlobal);
        bool UnregisterClipboard(string name);
        void GetDataAsync(string name, int chunkSize, string callbackId, string doneMethod, string errorMethod);
    }
}
