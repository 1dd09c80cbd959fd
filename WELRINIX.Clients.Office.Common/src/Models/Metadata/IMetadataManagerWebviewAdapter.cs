/*
 * Web view form of the metadata manager, IDispatch-only. Update runs synchronously and returns
 * nothing, and GetObject returns a string.
 */
namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMetadataManagerWebviewAdapter {
        void Update(string type, string key);
        string GetObject(string type, string key);
    }
}
