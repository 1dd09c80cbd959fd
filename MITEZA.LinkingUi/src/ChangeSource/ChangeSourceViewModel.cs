/*
 * Drives the change-source dialog. It shows the current sources and three groups of candidate
 * Excel files: open files, files in the destination's folder and files in the source's folder. A
 * browsed file can be added. Every file view model shares the PubSubManager; selecting one
 * publishes "LIM:ChangeSource:NewSourceSelected", which sets SelectedNewFile and so enables
 * Update. In version-detection mode Update calls NewVersionValidateAndUpdate, otherwise
 * ChangeSourceValidatePathAndUpdate. ProcessChangeSourceResponse then closes the host, hands off
 * to validation or shows the error. An adapter built from the factory is cleaned up on Dispose.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Automators;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.Notification;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Message = MITEZA.PubSub.Message;

namespace MITEZA.LinkingUi.ChangeSource
{
    class ChangeSourceViewModel : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// This flag chooses the update method and the preselected file. It is also passed to every
        /// file view model this class creates.
        /// </summary>
        private bool _isVersionDetection;

        private ApiChangeSourceInitializeModel _model;
        private PubSubManager _pubSub;
        private ILinkingAdapter _adapter;
        /// <summary>
        /// True only when the factory constructor created the adapter, so Dispose cleans up only
        /// adapters this class owns.
        /// </summary>
        private bool _disposeAdapter;
        private OfficeApplicationType _appType;

        private string _lastError;

        private string _selectedNewFile;
        private IList<SourceFileInformationViewModel> _oldSourceFiles;
        private NewSourceFileSelectorViewModel _openFiles;
        private NewSourceFileSelectorViewModel _newDestinationFiles;
        private NewSourceFileSelectorViewModel _newSourceFolderFiles;
        /// <summary>
        /// Assigning this public field directly bypasses BrowsedFile and raises no change
        /// notifications.
        /// </summary>
        public SourceFileInformationViewModel _browsedFile;
        private bool _disableNewVersionDetection;

        public ChangeSourceViewModel(ApiChangeSourceInitializeModel model, PubSubManager pubsub, ILinkingAdapter adapter, OfficeApplicationType appType, bool isVersionDetected)
        {           
            _model = model;
            _pubSub = pubsub;
            _adapter = adapter;
            _appType = appType;
            _isVersionDetection = isVersionDetected;
            _disposeAdapter = false;

            Initialize();
        }

        /// <summary>
        /// Builds its own adapter. GetInitializeLimInformation is called first, then the selected
        /// ids are sent as JSON to ChangeSourceInitialize, and the reply is parsed into the model.
        /// </summary>
        public ChangeSourceViewModel(List<string> selectedIds, PubSubManager pubsub, IAdapterFactory<ILinkingAdapter> adapterFactory,
            OfficeApplicationType appType, bool isVersionDetected)
        {
            _pubSub = pubsub;

            _adapter = adapterFactory.CreateAdapter();
            _adapter.GetInitializeLimInformation();
            _appType = appType;

            var apiChangeSourceModelResult = _adapter.ChangeSourceInitialize(JsonUtilities.ToJson(selectedIds, true, false));
            ApiChangeSourceInitializeModel modelResult = JsonUtilities.ParseJson<ApiChangeSourceInitializeModel>(apiChangeSourceModelResult);
            _model = modelResult;
            _isVersionDetection = isVersionDetected;
            _disposeAdapter = true;

            // Initialize comes last in both constructors because it reads _model, _pubSub,
            // _appType and _isVersionDetection.
            DisableNewVersionDetection = false;

            Initialize();
        }
        private void Initialize()
        {
            CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
            if (_isVersionDetection)
                UpdateCommand = new RelayCommand<BaseOfficeWPFHost>(UpdateNewVersionDetection, UpdateEnabled);
            else
                UpdateCommand = new RelayCommand<BaseOfficeWPFHost>(UpdateChangeSource, UpdateEnabled);
            BrowseCommand = new RelayCommand<object>(Browse);

            // The subscription must exist before SelectMostRecent sets IsSelected. Otherwise the
            // initial selection would never reach SelectedNewFile and Update would stay disabled.
            _pubSub.Subscribe("LIM:ChangeSource:NewSourceSelected", UpdateSelectedSourceFile);

            OldSourceFiles = _model.UniqueFiles.Select(i => new SourceFileInformationViewModel(i, _pubSub, _isVersionDetection)).ToList();
            // Filtering must run before OpenFiles is built, because the selector copies
            // NewExcelFiles when it is constructed.
            FilterOpenFileList();

            var title = _appType == OfficeApplicationType.PowerPoint ? ResourceStrings.LIM_ChangeSource_OpenSourceTitle_Ppt : ResourceStrings.LIM_ChangeSource_OpenSourceTitle_Word;
            OpenFiles = new NewSourceFileSelectorViewModel(_model.OpenFiles, title, _pubSub, false);

            string sameDestFolderTitle = _appType == OfficeApplicationType.PowerPoint ? ResourceStrings.LIM_ChangeSource_SameDestFolderTitle_Ppt : ResourceStrings.LIM_ChangeSource_SameDestFolderTitle_Word;
            NewDestinationFiles = new NewSourceFileSelectorViewModel(_model.NewDestinationFiles, sameDestFolderTitle, _pubSub, true);
            NewSourceFolderFiles = new NewSourceFileSelectorViewModel(_model.NewSourceFolderFiles, ResourceStrings.LIM_ChangeSource_SameSourceFolderTitle, _pubSub, true);

            SelectMostRecent();
        }

        private void UpdateSelectedSourceFile(object sender, Message message)
        {
            // Expects the sender to be the file view model whose IsSelected was just set to true.
            var file = sender as SourceFileInformationViewModel;
            SelectedNewFile = file.FullFileName;
        }

        public bool IsVersionDetection
        {
            get { return _isVersionDetection; }
            set
            {
                _isVersionDetection = value;
                OnPropertyChanged("IsVersionDetection");
            }

        }

        /// <summary>
        /// Returns null for anything the Uri constructor rejects, such as null or a relative path
        /// like "Reports\a.xlsx". Otherwise the local path is made absolute, trailing separators
        /// are trimmed and it is upper-cased. For example, "C:\Data\Reports\" and "c:/data/reports"
        /// both become "C:\DATA\REPORTS".
        /// </summary>
        public static string NormalizePath(string path)
        {
            Uri uri = null;
            try
            {
                uri = new Uri(path);
            }
            catch { }
            return uri == null ? null : Path.GetFullPath(uri.LocalPath)
                                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                                    .ToUpperInvariant();
        }

        /// <summary>
        /// Two paths that both fail to parse give null and compare equal.
        /// </summary>
        public static bool IsSamePath(string p1, string p2)
        {
            return NormalizePath(p1) == NormalizePath(p2);
        }

        private void FilterOpenFileList()
        {
            // Drops open files that sit in the folder of the first old source, then those in the
            // destination's current folder. OpenFiles therefore lists only files outside those
            // folders.
            if (_model.UniqueFiles.Count > 0)
            {
                _model.OpenFiles.NewExcelFiles =
                    _model.OpenFiles.NewExcelFiles.Where(i => !IsSamePath(i.FileFolder, _model.UniqueFiles.First().FileFolder)).ToList();
            }
            if(_model.NewDestinationFiles != null)
            {
                _model.OpenFiles.NewExcelFiles =
                    _model.OpenFiles.NewExcelFiles.Where(i => !IsSamePath(i.FileFolder, _model.NewDestinationFiles.CurrentFolder)).ToList();
            }
        }

        private void SelectMostRecent()
        {
            // Version detection preselects the first old source. This requires UniqueFiles to hold
            // at least one file.
            if (IsVersionDetection)
            {
                OldSourceFiles[0].IsSelected = true;
                return;
            }

            // Only the first file of each group competes, and a tie keeps the earlier group
            // because the comparison is strict. For example, with ticks 100, 100 and 200, the
            // source-folder file wins. If all three are 100, the open file stays.
            SourceFileInformationViewModel mostRecent = null;

            GetMostRecent(OpenFiles, ref mostRecent);
            GetMostRecent(NewDestinationFiles, ref mostRecent);
            GetMostRecent(NewSourceFolderFiles, ref mostRecent);
            if (mostRecent != null)
            {
                mostRecent.IsSelected = true;
            }
        }

        private static void GetMostRecent(NewSourceFileSelectorViewModel currentList, ref SourceFileInformationViewModel previousMostRecent)
        {
            // HasFiles reads the model's list, which Files was built from, so index 0 exists here.
            if (currentList == null || !currentList.HasFiles) return;
            var current = currentList.Files[0];
            if (previousMostRecent == null || current.LastWriteDateTicks > previousMostRecent.LastWriteDateTicks)
            {
                previousMostRecent = current;
            }
        }

        /// <summary>
        /// Setting this notifies HasLastError and Message, because both are derived from
        /// _lastError.
        /// </summary>
        private string LastError
        {
            get
            {
                return _lastError;
            }
            set
            {
                _lastError = value;
                OnPropertyChanged("HasLastError");
                OnPropertyChanged("Message");
            }
        }

        public string Message
        {
            get
            {
                return HasLastError ? _lastError : ResourceStrings.LIM_ChangeSource_DefaultMessage;
            }
        }

        public bool HasLastError
        {
            get
            {
                return !string.IsNullOrEmpty(_lastError);
            }
        }

        public string SelectedNewFile
        {
            get
            {
                return _selectedNewFile;
            }
            set
            {
                _selectedNewFile = value;
                // CanUpdate and ShowDoNotAskAgainPrompt are computed from this value, so both are
                // re-announced.
                OnPropertyChanged("SelectedNewFile");
                OnPropertyChanged("CanUpdate");
                OnPropertyChanged("ShowDoNotAskAgainPrompt");
            }
        }

        /// <summary>
        /// Serves as UpdateCommand's CanExecute, so a null, empty or whitespace-only path disables
        /// Update.
        /// </summary>
        private bool UpdateEnabled(BaseOfficeWPFHost param)
        {
            return CanUpdate;
        }

        public bool CanUpdate
        {
            get
            {
                return !string.IsNullOrWhiteSpace(SelectedNewFile);
            }
        }

        public bool ShowDoNotAskAgainPrompt
        {
            get
            {
                return CanUpdate && _isVersionDetection;
            }
        }



        public IList<SourceFileInformationViewModel> OldSourceFiles
        {
            get
            {
                return _oldSourceFiles;
            }
            set
            {
                _oldSourceFiles = value;
                OnPropertyChanged("OldSourceFiles");
            }
        }

        public NewSourceFileSelectorViewModel OpenFiles
        {
            get
            {
                return _openFiles;
            }
            set
            {
                _openFiles = value;
                OnPropertyChanged("OpenFiles");
            }
        }

        public NewSourceFileSelectorViewModel NewDestinationFiles
        {
            get
            {
                return _newDestinationFiles;
            }
            set
            {
                _newDestinationFiles = value;
                OnPropertyChanged("OpenFiles");
            }
        }

        public NewSourceFileSelectorViewModel NewSourceFolderFiles
        {
            get
            {
                return _newSourceFolderFiles;
            }
            set
            {
                _newSourceFolderFiles = value;
                OnPropertyChanged("NewSourceFolderFiles");
            }
        }

        public SourceFileInformationViewModel BrowsedFile
        {
            get
            {
                return _browsedFile;
            }
            set
            {
                _browsedFile = value;
                OnPropertyChanged("BrowsedFile");
                OnPropertyChanged("HasUserBrowsedFile");
                OnPropertyChanged("NoUserBrowsedFile");
            }
        }

        public bool HasUserBrowsedFile
        {
            get { return BrowsedFile != null; }
        }

        public ICommand BrowseCommand { get; private set; }

        /// <summary>
        /// Uses the classic dialog, starting in GetDefaultBrowseDirectory. The filter prefixes
        /// every extension with "*" and joins them with ";". For extensions ".xlsx" and ".xlsm" it
        /// reads "Excel Files |*.xlsx;*.xlsm".
        /// </summary>
        private void Browse(object parameter)
        {
            var openFileDialog = new OpenFileDialog();

            openFileDialog.AutoUpgradeEnabled = false;
            openFileDialog.InitialDirectory = GetDefaultBrowseDirectory();
            var filter = "Excel Files |*" + string.Join(";*", MITEZA.Automators.OfficeAutomator._excelFileExtensions);
            openFileDialog.Filter = filter;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                //callthe Command's to get the file information regardless of if the file exists etc.
                var apiFile = _adapter.GetFileDetails(openFileDialog.FileName);
                SourceFileInformation browsedFile = JsonUtilities.ParseJson<SourceFileInformation>(apiFile);
                this.BrowsedFile = new SourceFileInformationViewModel(browsedFile, _pubSub, _isVersionDetection);
                // Selecting the browsed file publishes it, so SelectedNewFile becomes the browsed
                // path.
                BrowsedFile.IsSelected = true;
            }
        }

        /// <summary>
        /// Adding another chained if here, this time we're moving up from the file folder 
        /// to the more general file folder, and then the user desktop.  We also don't need to check to see if
        /// the file exists.
        /// </summary>
        /// <returns></returns>
        private string GetDefaultBrowseDirectory()
        {
            //check to see if the file folder from old sources is set.
            if (OldSourceFiles != null && OldSourceFiles.Count() > 0)
            {
                // Only the first old source's folder is checked. Directory.Exists returns false
                // for a null or missing folder, so such cases fall through.
                var first = OldSourceFiles.First();
                if (Directory.Exists(first.FileFolder))
                    return first.FileFolder;
            }

            if (Directory.Exists(_model.CurrentFolder))
                return _model.CurrentFolder;

            return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        public ICommand UpdateCommand { get; private set; }
        private void UpdateChangeSource(BaseOfficeWPFHost wpfView)
        {
            // Sends the ids from IdExistsInFile as a JSON list together with the chosen path.
            var apiModelList = _model.IdExistsInFile.Keys.ToList();
            var apiChangeSourceResult = _adapter.ChangeSourceValidatePathAndUpdate(JsonUtilities.ToJson(apiModelList, true, false), SelectedNewFile);
            ApiChangeSourceResult result = JsonUtilities.ParseJson<ApiChangeSourceResult>(apiChangeSourceResult);
            ProcessChangeSourceResponse(result, wpfView);
        }

        private void ProcessChangeSourceResponse(ApiChangeSourceResult result, BaseOfficeWPFHost wpfView)
        {
            var valResult = result.ValidationResult;

            // None closes with success. Partial hands off to the validation view. FatalError keeps the
            // dialog open and shows the message.
            switch (result.ErrorSeverity)
            {
                case ErrorSeverity.None:
                    wpfView.Close(DialogResult.Yes);
                    break;
                case ErrorSeverity.Partial:
                    var partialMessage = new Message(JsonUtilities.ToJson(valResult, true, false));
                    PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, this, partialMessage);
                    wpfView.Close(DialogResult.No);
                    break;
                case ErrorSeverity.FatalError:
                    LastError = result.Message;
                    break;
                default:
                    {
                        // Reached for severities other than None, Partial and FatalError. A
                        // mismatch, such as LinkErrorCount 5 with only 3 rows in LinkErrors, opens
                        // the partial-validation dialog. Matching counts broadcast straight to the
                        // validation view.
                        var numberOfLinkFailures = valResult.LinkErrorCount;
                        if (valResult.LinkErrors.Count != numberOfLinkFailures)
                        {
                            //This becomes a bit of a crap shoot here. We don't have the entire source id/value pairs which
                            //failed when updating the links, but we have enough to show a valuable list to the end user.  We could
                            //store them in the host, but that's a whole state thing I don't want to go into right now...so we're just going
                            //to try to display what we can.
                            var ownerForm = UIHelper.GetParentHostForm(wpfView);
                            // The dialog is modal over the host form, and the using block disposes
                            // it once it closes.
                            using (var winForm = new ChangeSourcePartialValidationView(_model, result, _adapter))
                            {
                                winForm.FormStyle = FormBorderStyle.None;
                                // The parent's style is turned off while the dialog shows and
                                // turned back on after the result has been handled.
                                UIHelper.SetParentStyle(ownerForm, false);
                                var formResult = winForm.ShowOfficeDialog(ownerForm, null);
                                if (formResult == DialogResult.Yes)
                                {
                                    wpfView.Close(DialogResult.Yes);
                                }
                                else
                                {
                                    var valMessage = new Message(JsonUtilities.ToJson(valResult, true, false));
                                    PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, this, valMessage);
                                    wpfView.Close(DialogResult.No);
                                }
                                UIHelper.SetParentStyle(ownerForm, true);
                            }
                        }
                        else
                        {
                            var valMessage = new Message(JsonUtilities.ToJson(valResult, true, false));
                            PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.LaunchValidation, this, valMessage);
                            wpfView.Close(DialogResult.No);
                        }
                    }
                    break;
            }
        }

        public bool DisableNewVersionDetection
        {
            get { return _disableNewVersionDetection; }
            set
            {
                _disableNewVersionDetection = value;
                OnPropertyChanged("DisableNewVersionDetection");
            }

        }
        private void UpdateNewVersionDetection(BaseOfficeWPFHost wpfView)
        {
            if (DisableNewVersionDetection)
            {
                _adapter.DisableNewVersionDetectionForFile();
            }
            var firstOld = OldSourceFiles.FirstOrDefault();
            // Exact, case-sensitive string comparison with the first old source. For example, a
            // path differing only in letter case still counts as a new file. This requires at
            // least one old source.
            var newFileSelected = SelectedNewFile != firstOld.FullFileName;
            var apiModelList = _model.IdExistsInFile.Keys.ToList();
            var apiResult = _adapter.NewVersionValidateAndUpdate(JsonUtilities.ToJson(apiModelList, true, false), SelectedNewFile, newFileSelected);
            ApiChangeSourceResult result = JsonUtilities.ParseJson<ApiChangeSourceResult>(apiResult);
            ProcessChangeSourceResponse(result, wpfView);
            // RefreshLinks is broadcast after every outcome, including FatalError, where the
            // dialog stays open.
            PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, this, null);
        }

        public ICommand CancelCommand { get; private set; }

        private void Cancel(BaseOfficeWPFHost wpfView)
        {
            wpfView.Close(DialogResult.No);
        }

        public void Dispose()
        {
            // Only a factory-created adapter is cleaned up; an adapter given to the first
            // constructor is left to its caller.
            if (_disposeAdapter)
            {
                _adapter.Cleanup();
                _adapter = null;
            }
        }
    }

   
}
