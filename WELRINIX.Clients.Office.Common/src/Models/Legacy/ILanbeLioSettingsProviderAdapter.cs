/*
 * Asynchronous settings-provider calls for script: authentication, control option lookups and a
 * click-through transaction. Each call reports through the done or error method names, keyed by
 * callbackId.
 */
namespace WELRINIX.Clients.Office.Common.Models.Legacy {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("D0FF6D2A-52E8-4146-BA1A-B2BE12734974")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILanbeLioSettingsProviderAdapter {
        void AuthenticateAsync(string username, string password, string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// The option lookups take username and password again instead of relying on an earlier
        /// AuthenticateAsync call.
        /// </summary>
        void GetControlOptionsAsync(string username, string password, string menuSetId, string controlId, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// Several option requests are packed into one options string and answered in pages of
        /// chunkSize.
        /// </summary>
        void GetMultipleControlOptionsAsync(string username, string password, string options, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        void RunMELMEFENClickThroughTransactionAsync(string JSONString, string callbackId, string doneMethod, string errorMethod);
    }
}
