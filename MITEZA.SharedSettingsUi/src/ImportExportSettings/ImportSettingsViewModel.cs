using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Validation;
using System;
using MITEZA.OfficeUi.Commands;
using System.Linq;
using System.Windows.Input;
using MITEZA.SharedSettingsUi.SharedViewModels;
using MITEZA.SharedSettingsUi.Validators;
using MITEZA.Localization;
using FENDALIO.Utilities;
using FENDALIO.Settings;
using FENDALIO.Interfaces;
using Newtonsoft.Json;
using System.IO;


namespace MITEZA.SharedSettingsUi.ImportExportSettings
{
    public class ImportSettingsViewModel : SettingsScopeViewModel, IDisposable
    {
        /// <summary>
        /// Designer-only placeholder whose share type is neither company nor group, so it takes the
        /// non-shared path and never calls the adapter.
        /// </summary>
        static readonly SettingsBackupFileViewModel DONOTUSETHISVARIABLE = new SettingsBackupFileViewModel() { ShareType = "auto backup" };
        readonly string COMPANY_SHARE_TYPE = "company";
        readonly string GROUP_SHARE_TYPE = "group";
        /// <summary>
        /// A field to keep track of if we should dispose of the adapter when disposing of this view model.
        /// We will only dispose of an adapter if it is new to this instance.
        /// </summary>
        private bool _disposeAdapter = false;

        private bool _isSharedSettings = false;
        private bool _enableImport = false;

        #region Only For Designer
        /// <summary>
        /// Used only by the designer.
        /// </summary>
        public ImportSettingsViewModel() : this(DONOTUSETHISVARIABLE, new MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter()) { }
        #endregion

        #region Constructors & Initialization

        public SettingsBackupFileViewModel _file;

        public ImportSettingsViewModel(SettingsBackupFileViewModel file, IOfficeToolsManagerAdapter adapter) : base()
        {
            Adapter = adapter;
            _file = file;
            InitializeImportDetails();

            Validator = new SettingsScopeValidator();

            CloseCommand = new RelayCommand<BaseOfficeWPFHost>(Close);
            ImportCommand = new RelayCommand<BaseOfficeWPFHost>(Import);

            ReselectExportPathCommand = new RelayCommand<Object>(ReselectExportPath);
        }

        /// <summary>
        /// This view model creates the adapter itself, so it is marked for release in Dispose.
        /// </summary>
        public ImportSettingsViewModel(IAdapterFactory<IOfficeToolsManagerAdapter> adapterFactory, String fileInfoJson) : base() // Used when Accessing through VSTO
        {
            _disposeAdapter = true;
            Adapter = adapterFactory.CreateAdapter();
            //fileInfoJson has all the info we need to get the JSON from the MOT file.
            var vm = JsonUtilities.ParseJson<SettingsBackupFileViewModel>(fileInfoJson);
                       
            _file = vm;
            InitializeImportDetails();

            Validator = new SettingsScopeValidator();

            CloseCommand = new RelayCommand<BaseOfficeWPFHost>(Close);
            ImportCommand = new RelayCommand<BaseOfficeWPFHost>(Import);

            ReselectExportPathCommand = new RelayCommand<Object>(ReselectExportPath);
        }

        /// <summary>
        /// Must run after Adapter and _file are set, since shared settings are looked up by the
        /// file's Oid.
        /// </summary>
        private void InitializeImportDetails() // can only call adapter from VSTO Dll
        {
            if (_file.ShareType == COMPANY_SHARE_TYPE || _file.ShareType == GROUP_SHARE_TYPE)
            {
                IsSharedSettings = true;
            }
            else
            {
                IsSharedSettings = false;
            }
            if (IsSharedSettings)
            {
                //call adapter with corresponding File's ID.  If no settings found, disable everything and block the import.
                //filter ApplicationDtatable to not include settings if appropriate.
                //filter Settings(Categories) Datatable to not include settings as appropriate.

                var settingsString = Adapter.GetServerSettingsConfigDetails(_file.Oid);
                // A null response means the shared set holds no settings: every application and
                // category is disabled and import is blocked.
                if (settingsString == null)
                {
                    //then there were no settings in the file, nothing should be imported.
                    DisableAllApplications();
                    DisableAllCategories();
                    EnableImport = false;
                    
                    return;

                }
                // The shared set's own applications and categories narrow what the user can pick
                // to import.
                ImportingJsonInformation jsinfo = JsonConvert.DeserializeObject<ImportingJsonInformation>(settingsString);
                
                //Filter Applications
               FilterApplication(jsinfo.OfficeApplications);
                //FilterCategories
               FIlterCategories(jsinfo.ImportConfigurations);

                EnableImport = true;



            }
            else
            {
                EnableImport = true;
            }
        }
        #endregion

        public bool IsSharedSettings
        {
            get { return _isSharedSettings; }
            // ImportHeader and the other getter-only texts derive from this value but raise no
            // change notification of their own.
            set { _isSharedSettings = value; OnPropertyChanged("IsSharedSettings"); }
        }
        public bool EnableImport
        {
            get { return _enableImport; }
            set { _enableImport = value; OnPropertyChanged("EnableImport"); }
        }
        #region Commands

        #region Close Command
        public ICommand CloseCommand { get; private set; }
        private void Close(BaseOfficeWPFHost wpfView)
        {
            wpfView.Close(System.Windows.Forms.DialogResult.Cancel);
        }
        #endregion
        #region Adapter 
        /// <summary>
        /// The interface to the Office Tools Manager
        /// </summary>
        public IOfficeToolsManagerAdapter Adapter { get; private set; }
        #endregion

        #region Import Data
        /// <summary>
        /// Gets the header for the form depending on what the shared status is.  
        /// Getter only properties are automatically updated in WPF Forms as long as they notify through OnPropertyChanged when underlying IsSharedSettings property changes.
        /// </summary>
        public string ImportHeader
        {
            get
            {
                if (IsSharedSettings)
                {
                    return ResourceStrings.SharedSettings_NewConfigurationHeader; ;
                }
                else
                {
                    return ResourceStrings.OTM_ImportExportSettings_ImportTabTitle;
                }
            }
        }
        /// <summary>
        /// Gets the Description for the form depending on what the sharedStatus is.
        /// *See ImportHeader
        /// </summary>
        public string ImportDescription
        {
            get
            {
                if (IsSharedSettings)
                {
                    return ResourceStrings.SharedSettings_NewConfigDescription;
                }
                else
                {
                    return ResourceStrings.OTM_ImportExportSettings_ImportDefaultSubtitle;
                }
            }
        }
        /// <summary>
        /// Gets the subheader for the ImportHeader Item. *See ImportHeader
        /// </summary>
        public string ImportSubheader
        {
            get
            {
                if (IsSharedSettings)
                {
                    if (_file.ShareType == COMPANY_SHARE_TYPE)
                    {
                        return ResourceStrings.SharedSettings_ImportPublishedBy + " " + ResourceStrings.SharedSettings_ImportCompany;
                    }
                    else
                    {
                        // Removing the tooltip caption from the group Type text leaves the group
                        // name and a trailing space, which is then upper-cased.
                        var groupname = _file.Type.Replace(ResourceStrings.OfficeToolsManager_Grid_SettingsTooltip, "");
                        return ResourceStrings.SharedSettings_ImportPublishedBy + " " + groupname.ToUpper();
                    }

                }
                else
                {
                    return ResourceStrings.OTM_ImportExportSettings_ImportedFile;
                }
            }
        }
        //ImportTypeHeader, ImportTimeHeader, FileName, FileTypeOrLocation, FileTimestamp
        public string ImportTypeHeader
        {
            get
            {
                if (IsSharedSettings)
                {
                    return ResourceStrings.SharedSettings_ImportType;
                }
                else
                {
                    return ResourceStrings.OTM_ImportExportSettings_location;
                }
            }
        }
        public string ImportTimeHeader
        {
            get
            {
                if (IsSharedSettings)
                {
                    return ResourceStrings.SharedSettings_ImportTime;
                }
                else
                {
                    return ResourceStrings.OTM_ImportExportSettings_lastModified;
                }
            }
        }
        public string FileName
        {
            get
            {
                return _file.Name;
            }
        }
        public string FileTypeOrLocation
        {
            get
            {
                if (IsSharedSettings)
                {
                    return _file.Type;
                }
                else
                {
                    // Non-shared imports show the folder of the file instead of a share type.
                    return System.IO.Path.GetDirectoryName(_file.FullFilePath);
                }
            }
        }
        public string FileTimeStamp
        {
            get
            {
                return _file.LastModifiedDate.ToString();
            }
        }
        #endregion
        #region Export Before Import
        /// <summary>
        /// Gets or Sets a bool that informs whether to Export peer export before importing.
        /// </summary>
        private bool _saveBeforeImport = false;
       
        public bool SaveBeforeImport
        {
            get { return _saveBeforeImport; }
            set
            {
                if (this._saveBeforeImport != value)
                {
                    string openSuccess;
                    // Turning the option on asks for a target file first; cancelling the dialog
                    // leaves the option off with an empty path.
                    if (value == true && Adapter.OpenImporExportDialog(false, out openSuccess))
                    {
                        ExportPath = openSuccess;
                        _saveBeforeImport = true;
                    }
                    else
                    {
                        // Turning the option off also clears the path, so a stale path is never
                        // exported to.
                        ExportPath = String.Empty;
                        _saveBeforeImport = false;
                    }

                    OnPropertyChanged("SaveBeforeImport");
                }
            }
        }
        #endregion
        #region Export Path
        /// <summary>
        /// Gets or Sets the path to export the peer export settings file to before importing.
        /// </summary>
        private string _exportPath = string.Empty;
        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; OnPropertyChanged("ExportPath");}
        }
        #endregion
        #region Select Backup location Button
        /// <summary>
        /// Command used to Re-select the ExportBackup Location when the user clicks the browse button on the Export-Before-Import pane.
        /// </summary>
        public ICommand ReselectExportPathCommand { get; private set; }
        /// <summary>
        /// Keeps the old path if the user cancels the dialog.
        /// </summary>
        public void ReselectExportPath(Object dummy)
        {
            string openSuccess;
            if (Adapter.OpenImporExportDialog(false, out openSuccess))
            {
                ExportPath = openSuccess;
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Command that will import the settings when used.
        /// </summary>
        public ICommand ImportCommand { get; private set; }
        private void Import(BaseOfficeWPFHost wpfView)
        {
            //Show Validation Errors
            ShowValidationErrors = true;

            // Setting ShowValidationErrors first makes any errors visible when the import is
            // refused.
            if (!HasErrors)
            {
                ImportingJsonInformation jinfo = new ImportingJsonInformation();
                jinfo.ImportFilePath = _file.FullFilePath;
                jinfo.ImportConfigurations = GetCategories();
                jinfo.OfficeApplications = GetApplications();
                // For shared settings the Oid identifies the set; for files the path above is
                // used.
                jinfo.SharedSettingIdentifier = _file.Oid;//OID of Shared Setting
                jinfo.Name = _file.Name;
                
                // The export path is sent only when export-before-import is on, so a leftover path
                // is not used.
                if (SaveBeforeImport)
                {
                    jinfo.ExportFilePath = ExportPath;
                }

                // The settings go to the adapter as one JSON document; the form closes with OK
                // afterwards so the parent dialog closes too.
                Adapter.ImportSettingsFile(JsonUtilities.ToJson(jinfo, true, false));



                //Close the form 
                wpfView.Close(System.Windows.Forms.DialogResult.OK);

            }
        }

        #endregion



        #endregion
        #region IDispose

        public void Dispose()
        {
            // Only an adapter this instance created is released; an adapter passed in belongs to
            // the caller.
            if (_disposeAdapter)
                Adapter = null;
        }

        #endregion
    }
}
