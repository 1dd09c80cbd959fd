/*
 * Holds one lazily created synchronizer that, once bound to an Excel application, refreshes the
 * window named by UiActionConstants.OfficeToolsManager after settings import.
 * InitializeSynchronizer must run before OnSettingsHaveImported or RefreshOtm, because it creates
 * the bridge they use.
 */
using System;
using FENDALIO.ExcelWrappers;
using MITEZA.Settings;
using MITEZA.UiOfficeComBridge;

namespace MITEZA.Excel
{
	public class ExcelSettingsSynchronizer : SettingsSynchronizer
	{
		private static readonly Lazy<ExcelSettingsSynchronizer> _instance = new Lazy<ExcelSettingsSynchronizer>(() => new ExcelSettingsSynchronizer());

		public static ExcelSettingsSynchronizer Instance => _instance.Value;

		private Application _application;

		private ExcelUiComBridge bridge;

		public void InitializeSynchronizer(Application application)
		{
			this._application = application;
			this.bridge = new ExcelUiComBridge(this._application);
			base.Initialize();
		}

		public override void OnSettingsHaveImported()
		{
			base.OnSettingsHaveImported();
			// Refreshes only when the base import handling has set this flag.
			if (this.hasSettingsBeenImportedAndUpdated)
			{
				this.RefreshOtm();
			}
		}

		public void RefreshOtm()
		{
			string openComponentId = FENDALIO.Interfaces.UiActionConstants.OfficeToolsManager;

			bool otmIsOpen = bridge.IsUiWindowOpen(openComponentId, true);

			if (otmIsOpen)
			{
				string idToUse = StorageItemIds.OtmRefresh;
				// The payload carries no data; the message is identified by the OtmRefresh id.
				object dataToImport = new object();

				bridge.SendSessionDataToOpenUiWindow(idToUse, dataToImport);
			}
		}
	}
}
