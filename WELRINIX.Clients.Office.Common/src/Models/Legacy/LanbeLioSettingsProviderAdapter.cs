/*
 * Exposes LanbeLio settings and a legacy click-through transaction to browser script through COM.
 * Every method runs its work through AsyncUtilities.InvokeAsync, which takes the caller's callback
 * id and method names. The settings calls authenticate and fetch the parsed settings, then look up
 * the control options for one or more menu-set and control id pairs. They send the JSON back
 * through ViewUtilities.TransferContent in chunks. The click-through call reads parameters saved
 * in the session folder, runs the transaction and always removes those parameters afterwards.
 */
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.Legacy
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("16333773-D3D5-4936-9DCC-6FD31016637C")]
    [ComDefaultInterface(typeof(ILanbeLioSettingsProviderAdapter))]
    public class LanbeLioSettingsProviderAdapter
        : ILanbeLioSettingsProviderAdapter
    {
        private readonly IBrowser browser;
        private readonly LanbeLioSettingsProvider lanbeLioSettingsProvider;



        [Dependency("security\\session")]
        private StorageFolder SecuritySessionFolder { get; set; }

        public LanbeLioSettingsProviderAdapter(LanbeLioSettingsProvider lanbeLioSettingsProvider, IBrowser browser)
        {
            this.browser = browser;
            this.lanbeLioSettingsProvider = lanbeLioSettingsProvider;
        }

        /// <summary>
        /// The result of Authenticate is passed directly to InvokeAsync as the async result.
        /// </summary>
        public void AuthenticateAsync(string username, string password, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod,
                () => lanbeLioSettingsProvider.Authenticate(username, password));
        }

        /// <summary>
        /// GetControlOptions throws ArgumentOutOfRangeException when the menu set or control is
        /// unknown, and that exception is left to InvokeAsync.
        /// </summary>
        public void GetControlOptionsAsync(string username, string password, string menuSetId, string controlId, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                var settings = lanbeLioSettingsProvider.GetSettings(username, password);
                var controlOptions = settings.GetControlOptions(menuSetId, controlId);
                return ViewUtilities.TransferContent(browser, chunkSize, callbackId, JsonUtilities.ToJson(controlOptions));
            });
        }

        /// <summary>
        /// optionsJson must hold a ControlIds array of MenuSetId and ControlId pairs. The settings
        /// are fetched once for the whole batch, and the results keep the order of the request. A
        /// single unknown id throws and fails the whole call.
        /// </summary>
        public void GetMultipleControlOptionsAsync(string username, string password, string optionsJson, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                var arguments = JsonUtilities.ParseJson<GetMultipleControlOptionsArguments>(optionsJson);
                if (arguments.ControlIds != null && arguments.ControlIds.Length > 0)
                {
                    var settings = lanbeLioSettingsProvider.GetSettings(username, password);
                    var allControlOptions = new List<Control>();
                    foreach (var controlId in arguments.ControlIds)
                    {
                        var controlOptions = settings.GetControlOptions(controlId.MenuSetId, controlId.ControlId);
                        allControlOptions.Add(controlOptions);
                    }
                    return ViewUtilities.TransferContent(browser, chunkSize, callbackId, JsonUtilities.ToJson(allControlOptions));
                }
                // An absent or empty ControlIds list is rejected with an exception that has no
                // message.
                throw new Exception();
            });
        }

        /// <summary>
        /// activeCell is not used in this body.
        /// </summary>
        public void RunMELMEFENClickThroughTransactionAsync(string activeCell,string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                string asyncResponse = string.Empty;
                string savedPostData = string.Empty;
                MELMEFENClickThroughDataRequest clickThrougMgr = null;
                OfficeLegacyRequestManager requestMgr = null;
                try
                {
                    requestMgr = lanbeLioSettingsProvider.LegacyRequestManager;
                    // The using block disposes the request manager's container once the
                    // transaction has run.
                    using (var container = requestMgr.Container)
                    {
                        clickThrougMgr = container.Resolve<MELMEFENClickThroughDataRequest>();
                        // Reads the post data saved under the session key
                        // "LanbeLioClickThroughParameters". The Result call blocks this worker
                        // until the transaction finishes.
                        savedPostData = StorageFolderUtilities.GetStoreItemValue<string>(requestMgr.SecuritySessionFolder, "LanbeLioClickThroughParameters");
                        asyncResponse = clickThrougMgr.RunMELMEFENClickThroughTransaction(savedPostData).Result;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are not raised to InvokeAsync. They come back as a normal result of
                    // JSON shaped like {"Message":"..."}, so the done callback must check for that
                    // shape.
                    var errorMsg = new { ex.Message };
                    asyncResponse = JsonConvert.SerializeObject(errorMsg);
                    Logger.Writer.WriteErrorMessage("In Catch::RunMELMEFENClickThroughTransactionAsync::{0}", ex.Message);
                }
                finally
                {
                    // Removes the saved parameters whether or not the call succeeded, so each
                    // saved set is used at most once.
                    var isRemoveSaved = StorageFolderUtilities.RemoveStoreItemValue(requestMgr.SecuritySessionFolder, "LanbeLioClickThroughParameters");
                    clickThrougMgr = null;
                    requestMgr = null;
                }

                return asyncResponse;
            });
        }

        public class GetMultipleControlOptionsArguments
        {
            public ControlIdentifier[] ControlIds { get; set; }
        }

        public class ControlIdentifier
        {
            public string MenuSetId { get; set; }
            public string ControlId { get; set; }
        }
    }
}
