/*
 * Declares the settings surface for quick keys: listing, searching, assigning and unassigning key
 * combinations, step sizes for font, zoom and shape changes, auto-color and wrap options, and
 * import, export, backup and sharing of settings. Three events announce rebinding, imports and
 * cycle changes. Most structured data crosses as strings, several of them named as JSON. The
 * interface extends IDisposable, so whoever holds an instance must dispose of it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENDALIO.Interfaces
{
    // note: It is unnecessary to add the [ServiceContract] attribute to an interface for a class to implement it.
    public interface IOfficeToolsManagerAdapter : IDisposable
    {
        #region Quick Key/Setting Related Methods
        string QuickKeys { get; }

        /// <summary>
        /// Follows the Try pattern: use quickKey only when the call returns true.
        /// </summary>
        bool TryGetStaticQuickKeyByName(string name, out string quickKey);

        /// <summary>
        /// Windows Forms Keys values carry modifier bits, so Keys.Control | Keys.A is a different
        /// set member from Keys.A.
        /// </summary>
        HashSet<Keys> InvalidKeys { get; }

        void SetFavorite(string quickKeyJson);

        int OfficeApplicationType { get; }

        string SearchQuickKeys(string listOfQuickKeysToSearchJson, string searchTerm, int keyCode, string excludedKeysJson);

        string GetRecommendedKeyCombinations(string commandName, int maxResultsToReturn);

        bool EnableQuickKeys { get; set; }

        string SearchKeyCombination(int keyCode);

        string AssignQuickKey(int quickKeyId, string keyMask);

        /// <summary>
        /// Keyed by quick key id, so one call cannot carry two key masks for the same id.
        /// </summary>
        string MultiAssignQuickKey(Dictionary<int, string> newAssignments);

        string ToUnicode(int keyCode);

        string GetDefaultKeyBinding(int QuickKeyId);

        void UnAssignQuickKey(int commandId);

        /// <summary>
        /// Font and zoom steps are int, while the shape steps below are float.
        /// </summary>
        int IncreaseFontSizeBy { get; set; }

        int DecreaseFontSizeBy { get; set; }

        int IncreaseZoomBy { get; set; }

        int DecreaseZoomBy { get; set; }

        void ExportToExcel();

        float IncreaseShapeSizeBy { get; set; }

        float DecreaseShapeSizeBy { get; set; }

        bool UnAssignQuickKeys();

        event VoidEventHandler KeyBindingsUpdated;

        event VoidEventHandler SettingsImported;

        event EventHandler CustomCyclesUpdated;

        string GetAutoBackupFiles();

        string GetMySharingGroups();

        bool PublishGroupSettings(Guid keyOnlineSharingGroup, string sharedSettingsJson);

        bool PublishCompanySettings(string sharedSettingsJson);

        bool CanPublishToGroup();

        bool CanPublishToCompany();

        string GetMySharedItems();

        string GetServerSettingsConfigDetails(string oid);

        string QuickKeySettings { get; }

        string GetFormatCycleByCommandName(string commandName);

        void UpdateFormatCycleByCommandName(string commandName, string formatCycleSteps);

        void ImportSettingsFile(string IEInfoJson);

        void UpdateAutoColorSettings(string cyclesJson);

        bool ExportSettingsFile();

        /// <summary>
        /// fullFilePath is meaningful only when the call returns true.
        /// </summary>
        bool OpenImporExportDialog(bool isImport, out string fullFilePath);

        /// <summary>
        /// As OpenImporExportDialog, opened in the auto-backup folder.
        /// </summary>
        bool OpenImporExportDialogFromAutoBackupDir(bool isImport, out string fullFilePath);

        string FilterCategories { get; }

		List<int> RecentlyUsedQuickKeys { get; }

		bool ValidateCustomNumberFormat(string customNumberFormat);

        event EventHandler QuickKeyFavoriteStatusChanged;

        string RecommendedTools { get; }

        void InvokeAutoBackUpAction();

        string GetThemeColors();

        bool DontAutoColorDates { get; set; }

        bool DontAutoColorText { get; set; }

        bool AutoColorOnEntryEnabled { get; set; }

        bool EnableF1Key { get; set; }

        string GetLaunchWebsiteSettingByCommandId(int commandId);

        void SetLaunchWebsiteSettingByCommandId(int commandId, string url);

        /// <summary>
        /// These three wrap options are stored as strings rather than flags.
        /// </summary>
        string WrapIfIsZero { get; set; }

        string WrapIfIsError { get; set; }

        string WrapIfError { get; set; }


        #endregion
    }
}
