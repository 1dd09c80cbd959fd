/*
 * Lets Word code call into the Word add-in through IGObleViaWord. The constructor finds the add-in
 * by its fixed ProgId and keeps the cast COM object, and the methods hand their arguments to it
 * unchanged. SendSessionDataToOpenUiWindow first converts data to JSON and then stores it in the
 * office\state folder. Dispose releases the object a single time, and any later call other than
 * UpdateHostVisibility or Dispose throws NullReferenceException.
 */
using System;
using FENDALIO.Utilities;
using FENDALIO.Interfaces;

namespace MITEZA.UiOfficeComBridge
{
    public class WordUiComBridge : IUiOfficeComBridge, IGObleViaWord, IDisposable
    {
        /// <summary>
        /// Assigned only in the constructor and cleared in Dispose.
        /// </summary>
        private IGObleViaWord _comBridge;
        private static readonly string MITEZA_OFFICE_ADDIN = "WELRINIX.Clients.Office.Word.WordAddIn";

        public WordUiComBridge(FENDALIO.WordWrappers.ApplicationWrapper app)
        {
            // Throws from the constructor if the add-in object cannot be cast to IGObleViaWord.
            _comBridge = GetUserInterfaceAddIn(app);
        }

        public void SendSessionDataToOpenUiWindow(string dataId, object data)
        {
            // Serializing here means callers can pass any object, and the add-in only receives
            // text stored under dataId.
            string output = JsonUtilities.ToJson(data, true, false);
            SetSessionStoreItemValue("office\\state", dataId, output);
        }
        IGObleViaWord GetUserInterfaceAddIn(FENDALIO.WordWrappers.ApplicationWrapper app)
        {
            // Casting through object lets the compiler accept the cast whatever the static type of
            // Object is; the type is checked at runtime. The wrappers are disposed once the result
            // is returned.
            using (FENDALIO.WordWrappers.COMAddIns comAddins = app.COMAddIns)
            using (FENDALIO.WordWrappers.COMAddIn comAddIn = comAddins.GetByProgId(MITEZA_OFFICE_ADDIN))
                return (IGObleViaWord)(object)comAddIn.Object;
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
            // Passes an empty string, not null, when no parameters are supplied.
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
                // The field is cleared straight after release, so Dispose can be called more than
                // once.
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
            // Skips the call once Dispose has cleared the field.
            if (_comBridge != null)
            {
                _comBridge.UpdateHostVisibility(actionaName, visibility, metaData);
            }
        }
    }
}
