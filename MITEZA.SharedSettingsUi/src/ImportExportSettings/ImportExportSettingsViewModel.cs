/*
 * Builds the list of settings files offered for import and hands a chosen file to the import
 * dialog. The constructor wires the commands, then fills SettingFiles from the adapter. The five
 * newest auto-backup files come first in the build; the newest shared setting of each group is
 * placed above them, and the newest company setting above all of those. Import takes a two-element
 * array holding the host view and a SettingsBackupFileViewModel, shows ImportSettingsView modally,
 * and closes this host with OK when that dialog returns OK. Both browse commands get a path from
 * an adapter dialog and call Import with the same array shape, while the converter class maps each
 * shared-settings JSON entry to a SettingsBackupFileViewModel with a display label.
 */
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.SharedSettingsUi.ImportExportSettings;
using MITEZA.SharedSettingsUi.SharedViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace MITEZA.SharedSettingsUi.ImportExportSettings
{
    public class ImportExportSettingsViewModel : BaseViewModel
    {
        public ImportExportSettingsViewModel() : this(new MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter()) { }
        /// <summary>
        /// Field initializers run before the constructor body, so this starting value is replaced
        /// by the constructor's own assignment to ActiveConfiguration.
        /// </summary>
        private string _activeConfiguration = CoreSettings.Instance.LastActiveConfiguration;

        public ImportExportSettingsViewModel(IOfficeToolsManagerAdapter adapter)
        {
            Adapter = adapter;
            CloseCommand = new RelayCommand<BaseOfficeWPFHost>(Close);
            // Unlike the other commands, ImportCommand takes an object array whose index 0 is the
            // host view and index 1 the selected file; CanImportSettings keeps it disabled until
            // index 1 holds a SettingsBackupFileViewModel.
            ImportCommand = new RelayCommand<Object[]>(Import, CanImportSettings);
            BrowseAndImportCommand = new RelayCommand<BaseOfficeWPFHost>(BrowseAndImport);
            BrowseAutoBackupAndImportCommand = new RelayCommand<BaseOfficeWPFHost>(BrowseAutoBackupAndImport);

            // Adapter must already be set here, because building the list calls it for both the
            // backup JSON and the shared-settings JSON.
            BuildSettingsListToDisplay();
            
            // When the local-settings configuration is active, the shown name is prefixed with the
            // Windows user name and a space.
            if(CoreSettings.Instance.LastActiveConfiguration.Equals(ResourceStrings.Settings_LocalSettings))
                 ActiveConfiguration = Environment.UserName + " " + ResourceStrings.Settings_LocalSettings;
            else
                ActiveConfiguration = CoreSettings.Instance.LastActiveConfiguration;
        }
        
        //called in the constructor to setup the view model
        private void BuildSettingsListToDisplay()
        {
            var backedUpFiles = JsonUtilities.ParseJson<List<SettingsBackupFileViewModel>>(Adapter.GetAutoBackupFiles());
            SettingFiles = new List<SettingsBackupFileViewModel>();
            backedUpFiles.Sort(
                    delegate (SettingsBackupFileViewModel x, SettingsBackupFileViewModel y)
                    {
                        // Comparing y to x rather than x to y gives newest-first order.
                        return DateTime.Compare(y.LastModifiedDate, x.LastModifiedDate);
                    }
                );
            // Keeps at most the five newest backups; with eight backups, the three oldest are
            // dropped.
            SettingFiles.InsertRange(0, backedUpFiles.Take(5));
            
            // Must run after the backups are added, since shared entries are inserted at index 0
            // and so land above them.
            BuildSharedSettings();
        }
        private void BuildSharedSettings()
        {
            var JsonSharedFilesEntries = JsonConvert.DeserializeObject< List<SharedSettingsToSettingsBackupFileViewModelConverter>>(Adapter.GetMySharedItems());
            List<SettingsBackupFileViewModel> companyEntries = new List<SettingsBackupFileViewModel>();
            // SortedDictionary walks group names in ascending order, and each group's newest entry
            // is inserted at index 0, so groups end up reversed: groups A then B give B, A, then
            // the backups.
            SortedDictionary<string, List<SettingsBackupFileViewModel>> groupEntries = new SortedDictionary<string, List<SettingsBackupFileViewModel>>();

            foreach (SharedSettingsToSettingsBackupFileViewModelConverter backupFile in JsonSharedFilesEntries)
            {
                // Only "company" is kept apart; every other share type is grouped by GroupName.
                if(backupFile.ShareType == "company")
                {
                    companyEntries.Add(backupFile.CreateNewViewModel());
                }
                else
                {
                    if (groupEntries.ContainsKey(backupFile.GroupName))
                    {
                        groupEntries[backupFile.GroupName].Add(backupFile.CreateNewViewModel());

                    }
                    else
                    {
                        var viewModelList = new List<SettingsBackupFileViewModel>();
                        viewModelList.Add(backupFile.CreateNewViewModel());
                        groupEntries.Add(backupFile.GroupName, viewModelList);
                    }
                }
            }
            foreach (var backupFilesForGroup in groupEntries)
            {
                backupFilesForGroup.Value.Sort(
                    delegate (SettingsBackupFileViewModel x, SettingsBackupFileViewModel y)
                    {
                        return DateTime.Compare(y.LastModifiedDate, x.LastModifiedDate);
                    }
                );
                // Each group contributes only its newest file; the list is never empty because a
                // group is created together with its first entry.
                SettingFiles.Insert(0,backupFilesForGroup.Value.FirstOrDefault());
            }
            if(companyEntries.Count > 0)
            {
                companyEntries.Sort(
                    delegate (SettingsBackupFileViewModel x, SettingsBackupFileViewModel y)
                    {
                        return DateTime.Compare(y.LastModifiedDate, x.LastModifiedDate);
                    }
                );
                // Only the newest company setting is shown, placed first above every group entry
                // and backup.
                SettingFiles.Insert(0, companyEntries.FirstOrDefault());
            }

        }
                
        //Public View Props
        public List<SettingsBackupFileViewModel> SettingFiles { get; set; }
        public string ActiveConfiguration { 
            get{ return _activeConfiguration; }
            set { _activeConfiguration = value; }
        }

        /// <summary>
        /// Gets or sets a boolean of whether to automatically generate backup files of the user settings on regulary intervals.
        /// </summary>
        public bool AutoBackupEnabled
        {
            get { return CoreSettings.Instance.EnableAutoBackupOfSettings; }
            set
            {
                // Writes straight to the shared CoreSettings instance and raises change
                // notification only when the value actually changes.
                if (CoreSettings.Instance.EnableAutoBackupOfSettings != value)
                {
                    CoreSettings.Instance.EnableAutoBackupOfSettings = value;
                    OnPropertyChanged("AutoBackupEnabled");
                }
            }
        }

        #region Commands
        public ICommand CloseCommand { get; private set; }
        private void Close(BaseOfficeWPFHost wpfView)
        {
            wpfView.Close(System.Windows.Forms.DialogResult.OK);
        }
        public ICommand BrowseAndImportCommand { get; private set; }
        private void BrowseAndImport(BaseOfficeWPFHost wpfView)
        {
            string openSuccess;
            // The chosen path comes back through the out parameter and is wrapped into a view
            // model, so Import gets the same two-element array as ImportCommand.
            if (Adapter.OpenImporExportDialog(true, out openSuccess))
            {
                Import(new object[] { wpfView, SettingsBackupFileViewModel.GetViewModelFromPath(openSuccess) });
            }
        }
        public ICommand BrowseAutoBackupAndImportCommand { get; private set; }
        private void BrowseAutoBackupAndImport(BaseOfficeWPFHost wpfView)
        {
            string openSuccess;
            // Same flow as BrowseAndImport, but the dialog is opened from the auto-backup
            // directory.
            if (Adapter.OpenImporExportDialogFromAutoBackupDir(true, out openSuccess))
            {
                Import(new object[] { wpfView, SettingsBackupFileViewModel.GetViewModelFromPath(openSuccess) });
            }
        }
        public ICommand ImportCommand { get; set; }
        private void Import(Object[] parameters)
        {
            //parameters[0] is the wpfview for this control
            var parentView = parameters[0] as System.Windows.Media.Visual;

            //parameters[1] is a SettingsBackupFileViewModel with which to create
            var backupFile = parameters[1] as SettingsBackupFileViewModel;

            //get parent form
            var parentForm = UIHelper.GetParentHostForm(parentView);

            //launch import dialog
            var view = new ImportSettingsView(backupFile, Adapter);

            //set parent form style
            UIHelper.SetParentStyle(parentForm, false);

            // Shown modally; the parent style is switched off before this call and back on after
            // it.
            var dlgResult = view.ShowOfficeDialog(parentForm);

            //close parentform style
            UIHelper.SetParentStyle(parentForm, true);

            // Only an OK result closes this window too; a cancelled import leaves the list open.
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
                Close(parameters[0] as BaseOfficeWPFHost);
        }
        private bool CanImportSettings(Object[] parameters)
        {
            // Index 1 is read directly, so the command parameter must hold at least two elements.
            var backupFileInf = parameters[1] as SettingsBackupFileViewModel;
            return (backupFileInf != null);
        }

        public IOfficeToolsManagerAdapter Adapter { get; private set; }
    }

    #endregion




    #region Setting Files Converter
    /// <summary>
    /// This class maps the json of settings files saved on the network to SettingsBackupFileViewModel, since combining objects can cause unexpected effects on the viewmodel
    /// </summary>
    public class SharedSettingsToSettingsBackupFileViewModelConverter
    {
        public SharedSettingsToSettingsBackupFileViewModelConverter() { }
        public string Oid { get; set; }
        public string OnlineSharedItemDateModified { get; set; }
        public string ShareType { get; set; }
        public string ProductCaption { get; set; }
        public string GroupName { get; set;}
        public SettingsBackupFileViewModel CreateNewViewModel()
        {
            var typeString  = "";
            // Builds the Type label: a localized company label, the group name followed by a
            // localized suffix, or a fixed text for any other share type.
            if (ShareType == "company")
                typeString = ResourceStrings.OfficeToolsManager_SharedSettings_CompanySetting;
            else if (ShareType == "group")
                typeString = GroupName + " " + ResourceStrings.OfficeToolsManager_Grid_SettingsTooltip;
            else
                typeString = "Shared Setting";

            return new SettingsBackupFileViewModel()
            {
                Oid = Oid,
                LastModifiedDate = DateTime.Parse(OnlineSharedItemDateModified),
                Name = ProductCaption,
                Type = typeString,
                ShareType = ShareType


            };
        }
    }
    #endregion
}
