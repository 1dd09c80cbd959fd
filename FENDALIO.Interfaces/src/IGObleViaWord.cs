using System;
using System.Runtime.InteropServices;

namespace FENDALIO.Interfaces
{
	//These are required for C# instanciate the class through a call to ProgID on a marshaled item to obtain the
	//guid from the class
	[ComImport]
	[Guid("5BE4A37D-FB15-4ADF-9328-432597031D09")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IGObleViaWord
	{
		/// <summary>
		/// DispIds are part of the COM contract with late-bound callers; changing or reusing one
		/// breaks existing automation clients.
		/// </summary>
		[DispId(1)]
		void InvokeAsyncAction(string action, string closeIpcEventName);

		[DispId(2)]
		object GetSetting(string key);

		/// <summary>
		/// Parameters travel as a JSON string so the dispatch signature stays fixed for every
		/// action.
		/// </summary>
		[DispId(3)]
		void InvokeAction(string action, string parametersJson);

		[DispId(4)]
		void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value);

		/// <summary>
		/// The flag decides whether a hibernated window counts as open.
		/// </summary>
		[DispId(5)]
		bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow);

		[DispId(6)]
		void CloseUiWindow(string uiAction);

		[DispId(7)]
		void InvokeViewAction(string uiAction, string actionName, string actionParametersJson);

		[DispId(8)]
		object OfficeApiSettings();

		/// <summary>
		/// The parameter name is kept as declared because COM callers may pass it by name.
		/// </summary>
		[DispId(9)]
		void UpdateHostVisibility(string actionaName, bool visibility, string metaData);
	}
}
