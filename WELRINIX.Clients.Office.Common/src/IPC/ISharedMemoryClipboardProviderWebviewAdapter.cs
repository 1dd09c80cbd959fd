/*
 * Registration matches the other clipboard adapter, but GetData returns the clipboard content
 * directly as a string instead of through callbacks.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.IPC
{
    [ComVisible(true)]
    [Guid("294D552E-8C9B-4AE9-AAA8-DC9F3A7DFA41")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISharedMemoryClipboardProviderWebviewAdapter : System.IDisposable
    {
        void RegisterClipboard(string name, bool isGlobal);
        bool UnregisterClipboard(string name);
        string GetData(string name);
    }
}
