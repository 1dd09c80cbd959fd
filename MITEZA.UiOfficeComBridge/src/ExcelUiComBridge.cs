/*
 * Wraps the Excel add-in's COM object in a .NET class: the constructor finds the add-in by ProgId
 * in the host's COMAddIns collection, casts its Object to ISNLOfficeExcel and keeps it in one
 * field. Nearly every member then forwards its arguments unchanged to that object, so the real
 * behaviour lives in the add-in. SendSessionDataToOpenUiWindow adds one step of its own, turning
 * data into JSON before storing it. Dispose releases the COM object and clears the field, and
 * after that only UpdateHostVisibility and Dispose check for the null.
 */
using System;
using FENDALIO.Utilities;
using FENDALIO.Interfaces;

namespace MITEZA.UiOfficeComBridge
{
    public class ExcelUiComBridge : IUiOfficeComBridge, ISNLOfficeExcel, IDisposable
    {
        /// <summary>
        /// Set once in the constructor and cleared by Dispose; forwarding calls made after Dispose
        /// throw NullReferenceException.
        /// </summary>
        private ISNLOfficeExcel _comBridge;
        /// <summary>
        /// ProgId read from the shared constants when the type is initialized, so every instance
        /// looks up the same add-in.
        /// </summary>
        private static readonly string MITEZA_OFFICE_ADDIN = FENDALIO.Utilities.Helper.Constants.ExcelAddinName;

        public ExcelUiComBridge(FENDALIO.ExcelWrappers.Application app)
        {
            // Throws InvalidCastException if the add-in's Object does not implement
            // ISNLOfficeExcel.
            _comBridge = GetUserInterfaceAddIn(app);
        }

        public void SendSessionDataToOpenUiWindow(string dataId, object data)
        {
            // The object is serialized here so the add-in only receives a string; dataId becomes
            // the item name inside the office\state folder (the literal escapes the backslash).
            string output = JsonUtilities.ToJson(data, true, false);
            SetSessionStoreItemValue("office\\state", dataId, output);
        }

        private ISNLOfficeExcel GetUserInterfaceAddIn(FENDALIO.ExcelWrappers.Application app)
        {
            // Both using blocks dispose their wrappers once the cast result is returned, while the
            // add-in object itself stays in the field until Dispose releases it.
            using (FENDALIO.ExcelWrappers.COMAddIns comAddins = app.COMAddIns)
            using (FENDALIO.ExcelWrappers.COMAddIn comAddIn = comAddins.GetByProgId(MITEZA_OFFICE_ADDIN))
                return (ISNLOfficeExcel)comAddIn.Object;
        }

        public void RefreshActiveCells()
        {
            _comBridge.RefreshActiveCells();
        }

        public void RefreshSheet()
        {
            _comBridge.RefreshSheet();
        }

        public void RefreshWorkbook()
        {
            _comBridge.RefreshWorkbook();
        }

        public object AutomationAddIn
        {
            get { return _comBridge.AutomationAddIn; }
        }

        public void InvokeAction(string action)
        {
            // An empty string, not null, is passed as the parameter JSON when none is given.
            InvokeAction(action, string.Empty);
        }

        public void InvokeAction(string action, string parameterJson)
        {
            _comBridge.InvokeAction(action, parameterJson);
        }

        public void InvokeAsyncAction(string action, string closeIpcEventName)
        {
            _comBridge.InvokeAsyncAction(action, closeIpcEventName);
        }

        public object GetSetting(string key)
        {
            return _comBridge.GetSetting(key);
        }

        public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value)
        {
            _comBridge.SetSessionStoreItemValue(storageFolderName, storageItemId, value);
        }

        public void RefreshActiveCells2(string eventName)
        {
            _comBridge.RefreshActiveCells2(eventName);
        }

        public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow)
        {
            return _comBridge.IsUiWindowOpen(uiAction, includeHibernatedWindow);
        }
        public void CloseUiWindow(string uiAction)
        {
            _comBridge.CloseUiWindow(uiAction);
        }

        public void FocusOnTraceUi()
        {
            _comBridge.FocusOnTraceUi();
        }

        public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson)
        {
            _comBridge.InvokeViewAction(uiAction,actionName,actionParametersJson);
        }

        public void Dispose()
        {
            if (_comBridge != null)
            {
                // The field is cleared after release, so a second Dispose skips this block.
                FENDALIO.ComWrappers.ComWrapperHelperFunctions.SafeComRelease(_comBridge);
                _comBridge = null;
            }
        }

        public object OfficeApiSettings()
        {
            return _comBridge.OfficeApiSettings();
        }

        public void UpdateHostVisibility(string actionaName, bool visibility, string metaData)
        {
            // Guarded so a visibility update that arrives after Dispose is ignored instead of
            // throwing.
            if (_comBridge != null)
            {
                _comBridge.UpdateHostVisibility(actionaName, visibility, metaData);
            }
        }
    }
}
