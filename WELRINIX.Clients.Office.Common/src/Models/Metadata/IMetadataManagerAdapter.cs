/*
 * Metadata access by type and key. UpdateAsync reports through callbacks, while GetObject returns
 * a string at once.
 */
namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("08D9A261-AFE6-4E7B-841A-DE9D01CF21BA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetadataManagerAdapter {
        void UpdateAsync(string type, string key, string callbackId, string doneMethod, string errorMethod);
        string GetObject(string type, string key);
    }
}
