/*
 * Gives PowerPoint code typed access to the PowerPoint add-in's COM object, which the constructor
 * looks up by a fixed ProgId and casts to IGObleViaPowerPoint. Each member then passes its
 * arguments straight to that object. SendSessionDataToOpenUiWindow serializes data to JSON and
 * writes it through SetSessionStoreItemValue. Dispose releases the COM object once and nulls the
 * field. After that, every member except UpdateHostVisibility and Dispose fails with
 * NullReferenceException.
 */
using System;
using FENDALIO.Utilities;
using FENDALIO.Interfaces;

namespace MITEZA.UiOfficeComBridge
{
    public class PowerPointUiComBridge : IUiOfficeComBridge, IGObleViaPowerPoint, IDisposable
    {
        /// <summary>
        /// Holds the only reference this class keeps to the add-in; its lifetime ends with Dispose.
        /// </summary>
        private IGObleViaPowerPoint _comBridge;
        private static readonly string MITEZA_OFFICE_ADDIN = "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn";

        public PowerPointUiComBridge(FENDALIO.PowerPointWrappers.ApplicationWrapper app)
        {
            // A failed cast here surfaces as InvalidCastException from the constructor.
            _comBridge = GetUserInterfaceAddIn(app);
        }

        public void SendSessionDataToOpenUiWindow(string dataId, object data)
        {
            // The data is stored as a JSON string in the office\state folder under dataId, the
            // same folder the other host bridges write to.
            string output = JsonUtilities.ToJson(data, true, false);
            SetSessionStoreItemValue("office\\state", dataId, output);
        }
        IGObleViaPowerPoint GetUserInterfaceAddIn(FENDALIO.PowerPointWrappers.ApplicationWrapper app)
        {
            // The collection and add-in wrappers are disposed when the method returns, while the
            // extracted Object is kept and released later by Dispose.
            using (FENDALIO.PowerPointWrappers.COMAddIns comAddins = app.COMAddIns)
            using (FENDALIO.PowerPointWrappers.COMAddIn comAddIn = comAddins.GetByProgId(MITEZA_OFFICE_ADDIN))
                return (IGObleViaPowerPoint)comAddIn.Object;
        }

        public void InvokeAsyncAction(string action, string closeIpcEventName)
        {
            _comBridge.InvokeAsyncAction(action, closeIpcEventName);
        }

        public object GetSetting(string key)
        {
            return _comBridge.GetSetting(key);
        }

        public void InvokeAction(string action)
        {
            // An empty string stands in for absent parameters, so the add-in never receives null
            // here.
            InvokeAction(action, string.Empty);
        }

        public void InvokeAction(string action, string parametersJson)
        {
            _comBridge.InvokeAction(action, parametersJson);
        }

        public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value)
        {
            _comBridge.SetSessionStoreItemValue(storageFolderName, storageItemId, value);
        }

        #region IUiComBridge Wrapper
        public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow)
        {
            return _comBridge.IsUiWindowOpen(uiAction, includeHibernatedWindow);
        }
        public void CloseUiWindow(string uiAction)
        {
            _comBridge.CloseUiWindow(uiAction);
        }

        public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson)
        {
            _comBridge.InvokeViewAction(uiAction, actionName, actionParametersJson);
        }

        public void Dispose()
        {
            if (_comBridge != null)
            {
                // Nulling the field right after release stops a repeated Dispose from releasing
                // the same object twice.
                FENDALIO.ComWrappers.ComWrapperHelperFunctions.SafeComRelease(_comBridge);
                _comBridge = null;
            }
        }

        #endregion

        public object OfficeApiSettings()
        {
            return _comBridge.OfficeApiSettings();
        }

        public void UpdateHostVisibility(string actionaName, bool visibility, string metaData)
        {
            // This null check lets visibility updates after Dispose pass without error.
            if (_comBridge != null)
            {
                _comBridge.UpdateHostVisibility(actionaName, visibility, metaData);
            }
        }
    }
}
