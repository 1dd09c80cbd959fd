/*
 * Sends a message to a host and gets the reply through callbacks. Reply posts a message back
 * against a callbackId.
 */
namespace WELRINIX.Clients.Office.Common.Models.Messages {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("3C6907B2-A05C-4569-9117-3A4E1B5B9270")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMessageProvider {
        void SendReceiveAsync(string message, string hostId, string callbackId, string doneMethod, string errorMethod);
        void Reply(string message, string callbackId);
    }
}
