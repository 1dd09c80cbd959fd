/*
 * Script-facing form of document links. Results arrive in chunks through callbacks, selection keys
 * come as one JSON string, and updating the links reports back asynchronously.
 */
namespace WELRINIX.Clients.Office.Common.Models.Modeling {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("431E576F-726D-4D14-B8DC-F89A6F7048CB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentLinksAdapter {
        int Count { get; }
        void GetLinksAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        void ChangeSelections(string keysJson, bool select);
        void UpdateLinksAsync(string callbackId, string doneMethod, string errorMethod);
    }
}
