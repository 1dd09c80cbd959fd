/*
 * Describes an existing dual COM interface, identified by its Guid, with members for refreshing
 * cells, sheet or workbook, invoking actions, reading settings and managing UI windows. Each
 * member has a fixed DispId from 1 to 15. Late-bound callers reach members by these numbers, so
 * renumbering or reusing one breaks them.
 */
using System.Runtime.InteropServices;

namespace FENDALIO.Interfaces
{
    //These are required for C# instanciate the class through a call to ProgID on a marshaled item to obtain the
    //guid from the class
    [ComImport]
    [Guid("411CE537-EE02-45E0-8F85-2BA8B929F862")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISNLOfficeExcel
    {
        [DispId(1)]
        void RefreshActiveCells();

        [DispId(2)]
        void RefreshSheet();

        [DispId(3)]
        void RefreshWorkbook();

        [DispId(4)]
        object AutomationAddIn
        {
            // The getter result is marshaled as IDispatch, so late-bound callers can invoke
            // members on it.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// DispIds are not shared with IGObleViaWord and IGObleViaPowerPoint: InvokeAction is 5
        /// here but 3 there.
        /// </summary>
        [DispId(5)]
        void InvokeAction(string action, string parametersJson);

        [DispId(6)]
        void InvokeAsyncAction(string action, string closeIpcEventName);

        [DispId(7)]
        object GetSetting(string key);

        [DispId(8)]
        void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value);

        /// <summary>
        /// The variant that takes an event name has its own DispId, 9, while RefreshActiveCells
        /// keeps 1.
        /// </summary>
        [DispId(9)]
        void RefreshActiveCells2(string eventName);

        [DispId(10)]
        bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow);

        [DispId(11)]
        void CloseUiWindow(string uiAction);

        [DispId(12)]
        void FocusOnTraceUi();

        [DispId(13)]
        void InvokeViewAction(string uiAction, string actionName, string actionParametersJson);

        [DispId(14)]
        object OfficeApiSettings();

        [DispId(15)]
        void UpdateHostVisibility(string actionaName, bool visibility, string metaData);
    }
}
