using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Logger = Microsoft.Practices.EnterpriseLibrary.Logging.Logger;
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.Legacy
{
    /// <summary>
    /// LanbeLio settings provider adapter.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(ILanbeLioSettingsProviderWebviewAdapter))]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class LanbeLioSettingsProviderWebviewAdapter : ILanbeLioSettingsProviderWebviewAdapter
    {
        /// <summary>
        /// The security session folder.
        /// </summary>
        [Dependency("security\\session")]
        private StorageFolder SecuritySessionFolder { get; set; }

        /// <summary>
        /// The browser
        /// </summary>
        private readonly IBrowser browser;

        /// <summary>
        /// The lanbeLio settings provider.
        /// </summary>
        private readonly LanbeLioSettingsProvider lanbeLioSettingsProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="LanbeLioSettingsProviderWebviewAdapter"/> class.
        /// </summary>
        /// <param name="lanbeLioSettingsProvider">The lanbeLio settings provider.</param>
        /// <param name="browser">The browser.</param>
        public LanbeLioSettingsProviderWebviewAdapter(LanbeLioSettingsProvider lanbeLioSettingsProvider, IBrowser browser)
        {
            this.browser = browser;
            this.lanbeLioSettingsProvider = lanbeLioSettingsProvider;
        }

        /// <summary>
        /// Authenticates the specified username.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>The authentication result.</returns>
        public bool Authenticate(string username, string password)
        {
            return lanbeLioSettingsProvider.Authenticate(username, password);
        }

        /// <summary>
        /// Gets the control options.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="menuSetId">The menu set id.</param>
        /// <param name="controlId">The control id.</param>
        /// <returns>The control options.</returns>
        public string GetControlOptions(string username, string password, string menuSetId, string controlId)
        {
            var settings = lanbeLioSettingsProvider.GetSettings(username, password);
            // Throws if the settings cannot be loaded and no cached copy exists.
            return settings.GetControlOptions(menuSetId, controlId).ToJson();
        }

        /// <summary>
        /// Gets the multiple control options.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="optionsJson">The options json.</param>
        /// <returns>The control options.</returns>
        /// <exception cref="Exception">
        /// GetMultipleControlOptionsArguments.ControlIds not provided
        /// </exception>
        public string GetMultipleControlOptions(string username, string password, string optionsJson)
        {
            var arguments = JsonUtilities.ParseJson<GetMultipleControlOptionsArguments>(optionsJson);

            // There must be at least one control id. An empty or missing list throws before any
            // settings are requested.
            if (arguments.ControlIds == null || arguments.ControlIds.Length == 0)
            {
                throw new Exception();
            }

            LanbeLioSettingsResponse settings = this.lanbeLioSettingsProvider.GetSettings(username, password);

            IList<Control> controls = new List<Control>();
            foreach (var controlText in arguments.ControlIds)
            {
                Control control = settings.GetControlOptions(controlText.MenuSetId, controlText.ControlId);
                controls.Add(control);
            }

            return controls.ToJson();
        }

        /// <summary>
        /// Arguments for getting multiple control options.
        /// </summary>
        public class GetMultipleControlOptionsArguments
        {
            /// <summary>
            /// Gets or sets the controls to retrieve from the settings.
            /// </summary>
            /// <value>
            /// The controls to be retrieved from the settings.
            /// </value>
            public ControlIdentifier[] ControlIds { get; set; }
        }

        /// <summary>
        /// A representation of a unique control within the settings.
        /// </summary>
        public class ControlIdentifier
        {
            /// <summary>Gets or sets the menu set identifier.</summary>
            /// <value>The menu set identifier.</value>
            public string MenuSetId { get; set; }

            /// <summary>Gets or sets the control identifier.</summary>
            /// <value>The control identifier.</value>
            public string ControlId { get; set; }
        }

        /// <summary>Runs the lanbelio click through asynchronous.</summary>
        /// <param name="activeCell">The active cell.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void RunMELMEFENClickThroughTransactionAsync(string activeCell, string callbackId, string doneMethod, string errorMethod)
        {
           
            browser.InvokeAsync(callbackId, doneMethod, errorMethod, () =>
            {
                string result = string.Empty;
                string melmefenClickThroughParameters = string.Empty;
                MELMEFENClickThroughDataRequest melmefenClickThroughDataRequestObj = null;
                OfficeLegacyRequestManager legacyRequestManager = null;
                try
                {

                    legacyRequestManager = lanbeLioSettingsProvider.LegacyRequestManager;
                    // The container is disposed once the request finishes, so the resolved request
                    // object must not be used after this block.
                    using (var container = legacyRequestManager.Container)
                    {
                        melmefenClickThroughDataRequestObj = container.Resolve<MELMEFENClickThroughDataRequest>();
                        melmefenClickThroughParameters = legacyRequestManager.SecuritySessionFolder.GetStoreItemValue<string>("LanbeLioClickThroughParameters", null);

                        // Blocks on .Result inside the InvokeAsync delegate. Any failure is turned
                        // into a JSON {"error": message} result rather than reaching the error
                        // callback.
                        result = melmefenClickThroughDataRequestObj.RunMELMEFENClickThroughTransaction(melmefenClickThroughParameters).Result;
                    }
                }
                catch (Exception ex)
                {
                    var errorResult = new { error = ex.Message };
                    result = JsonConvert.SerializeObject(errorResult);                    
                    Logger.Writer.WriteErrorMessage("In Catch::RunMELMEFENClickThroughTransactionAsync::{0}", ex.Message);
                }
                finally
                {
                    // The stored click-through parameters are removed after every attempt, pass or
                    // fail, so each set of parameters is used at most once.
                    bool isRemoved = legacyRequestManager.SecuritySessionFolder.RemoveStoreItemValue("LanbeLioClickThroughParameters");
                    melmefenClickThroughDataRequestObj = null;
                    legacyRequestManager = null;
                }
                return result;
            });

        }

        /// <summary>Runs the lanbelio click through.</summary>
        /// <param name="activeCell">The active cell.</param>        
        public string RunMELMEFENClickThroughTransaction(string activeCell)
        {

            
                string result = string.Empty;
                string melmefenClickThroughParameters = string.Empty;
                MELMEFENClickThroughDataRequest melmefenClickThroughDataRequestObj = null;
                OfficeLegacyRequestManager legacyRequestManager = null;
                try
                {

                    legacyRequestManager = lanbeLioSettingsProvider.LegacyRequestManager;
                    // Does the same work as the async version, but blocks the caller and returns
                    // the JSON result or error directly.
                    using (var container = legacyRequestManager.Container)
                    {
                        melmefenClickThroughDataRequestObj = container.Resolve<MELMEFENClickThroughDataRequest>();
                        melmefenClickThroughParameters = legacyRequestManager.SecuritySessionFolder.GetStoreItemValue<string>("LanbeLioClickThroughParameters", null);

                        result = melmefenClickThroughDataRequestObj.RunMELMEFENClickThroughTransaction(melmefenClickThroughParameters).Result;
                    }
                }
                catch (Exception ex)
                {
                    var errorResult = new { error = ex.Message };
                    result = JsonConvert.SerializeObject(errorResult);
                    Logger.Writer.WriteErrorMessage("In Catch::RunMELMEFENClickThroughTransactionAsync::{0}", ex.Message);
                }
                finally
                {
                    // The parameters are removed whether or not the transaction succeeded.
                    bool isRemoved = legacyRequestManager.SecuritySessionFolder.RemoveStoreItemValue("LanbeLioClickThroughParameters");
                    melmefenClickThroughDataRequestObj = null;
                    legacyRequestManager = null;
                }
                return result;
            
        }
    }
}
