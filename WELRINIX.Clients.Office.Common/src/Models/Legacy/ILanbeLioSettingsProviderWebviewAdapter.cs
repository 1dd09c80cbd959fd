/*
 * Settings-provider calls for a web view, returning results directly. The interface is
 * IDispatch-only and has no Guid, so the runtime generates its interface id. The click-through
 * transaction is offered both in callback form and in direct form.
 */
namespace WELRINIX.Clients.Office.Common.Models.Legacy {
	using System.Runtime.InteropServices;
	
    [ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILanbeLioSettingsProviderWebviewAdapter
	{
        /// <summary>
        /// Returns the outcome as a bool only, so failure details do not reach the caller through
        /// this call.
        /// </summary>
        bool Authenticate(string username, string password);
        string GetControlOptions(string username, string password, string menuSetId, string controlId);
        string GetMultipleControlOptions(string username, string password, string options);
        void RunMELMEFENClickThroughTransactionAsync(string JSONString, string callbackId, string doneMethod, string errorMethod);
        string RunMELMEFENClickThroughTransaction(string JSONString);
    }
}
