/*
 * Backs the recommendation pane by loading recommended quick keys from the adapter as JSON and
 * keeping that list in step with adapter events. Its commands open cycle, style, import/export,
 * unassign and publish windows, or call adapter exports. Favorite changes go out through
 * SetFavorite and come back through QuickKeyFavoriteStatusChanged, which updates the matching row,
 * while KeyBindingsUpdated reloads the whole list. Cycle and style editors are opened by page
 * navigation; the other windows are Office dialogs owned by the host form found from the command
 * parameter. Dispose detaches both adapter event handlers.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Enums;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerUi.UnassignQuickKeys;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.Settings.PerformanceLogger;
using MITEZA.SharedSettingsUi.ImportExportSettings;
using MITEZA.SharedSettingsUi.SharedSettings;
using System.Windows.Input;
using MITEZA.StylesAndCyclesUi.Cycles;
using MITEZA.StylesAndCyclesUi.ManageCycles;
using MITEZA.StylesAndCyclesUi.Styles;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace MITEZA.OfficeToolsManagerUi.RecommendationPane
{
    using UIHelper = MITEZA.OfficeUi.UIHelper;

    public class RecommendationPaneViewModel : OTMPageViewModel
    {
        private bool _canPublishCompanySettings;
        private bool _canPublishGroupSettings;
        private List<QuickKeyViewModel> _recommendedTools;

        /// <summary>
        /// Builds over a mock adapter with no styles-and-cycles adapter and no navigator, so no
        /// live Office host is needed.
        /// </summary>
        public RecommendationPaneViewModel()
            : this(new MockOfficeToolsManagerAdapter(), null, null)
        {
        }

        /// <summary>
        /// The adapter is read here for the application type, publish rights and recommended tools,
        /// and both of its events are subscribed, which Dispose undoes.
        /// </summary>
        public RecommendationPaneViewModel(IOfficeToolsManagerAdapter adapter, IStylesAndCyclesAdapter scAdapter, PubSubManager navigator)
            : base(navigator)
        {
            Adapter = adapter;
            ScAdapter = scAdapter;
            // A plain cast, so the adapter's numeric application type must line up with the values
            // of OfficeApplicationId.
            ApplicationId = (OfficeApplicationId)Adapter.OfficeApplicationType;
            CanPublishCompanySettings = Adapter.CanPublishToCompany();
            CanPublishGroupSettings = Adapter.CanPublishToGroup();
            RecommendedTools = GetRecommendedTools(Adapter);

            CreateNewCycleCommand = new RelayCommand<object>(CreateNewCycle);
            ManageCyclesCommand = new RelayCommand<object>(ManageCycles);
            ManageStylesCommand = new RelayCommand<object>(ManageStyles);
            ImportExportSettingsCommand = new RelayCommand<object>(ImportExportSettings);
            ExportToExcelCommand = new RelayCommand<object>(ExportToExcel);
            UnassignQuickkeysCommand = new RelayCommand<object>(UnassignQuickkeys);
            PublishCompanySettingsCommand = new RelayCommand<object>(PublishCompanySettings);
            PublishGroupSettingsCommand = new RelayCommand<object>(PublishGroupSettings);
            SetQuickKeyFavoriteCommand = new RelayCommand<QuickKeyViewModel>(SetQuickKeyFavorite);
            ExportSettingsCommand = new RelayCommand<object>(ExportSettings);

            Adapter.QuickKeyFavoriteStatusChanged += Adapter_QuickKeyFavoriteStatusChanged;
            Adapter.KeyBindingsUpdated += Adapter_KeyBindingsUpdated;
        }

        public OfficeApplicationId ApplicationId { get; set; }

        protected IOfficeToolsManagerAdapter Adapter { get; set; }

        public ICommand CreateNewCycleCommand { get; private set; }
        /// <summary>
        /// Cycle and style editors are shown by navigating the pane to them rather than as dialogs;
        /// they receive ScAdapter, which the parameterless constructor leaves null.
        /// </summary>
        private void CreateNewCycle(object parameter)
        {
            UIHelper.GetParentHostForm(parameter as UserControl);
            var customCycleEditor = new CustomCycleEditor(ScAdapter, ResourceStrings.CustomCycleEditor_CreateCycleUITitle);

            Navigate(customCycleEditor);
        }

        private IStylesAndCyclesAdapter ScAdapter { get; set; }

        public ICommand ManageCyclesCommand { get; private set; }
        private void ManageCycles(object parameter)
        {
            UIHelper.GetParentHostForm(parameter as UserControl);
            var customCycleEditor = new CycleManager(Adapter, ScAdapter);

            Navigate(customCycleEditor);
        }

        public ICommand ManageStylesCommand { get; private set; }
        private void ManageStyles(object parameter)
        {
            UIHelper.GetParentHostForm(parameter as UserControl);
            var styleManager = new StyleManager(ScAdapter);

            Navigate(styleManager);
        }

        public ICommand ImportExportSettingsCommand { get; private set; }
        private void ImportExportSettings(object parameter)
        {
            // The stopwatch covers only building the import/export window, because the entry is
            // logged before the dialog is shown and the user's time in it is not counted.
            BaseOfficeWinHost ownerHost = UIHelper.GetParentHostForm(parameter as UserControl);
            var logger = new PerformanceLogger();
            logger.Start();
            BaseOfficeWPFHost importExportSettingsHost = new ImportExportSettingsView(Adapter);
            logger.LogAndResetStopwatch("Launch Import Settings Window");
            importExportSettingsHost.FormStyle = System.Windows.Forms.FormBorderStyle.None;
            importExportSettingsHost.ShowOfficeDialog(ownerHost);
        }

        public ICommand ExportToExcelCommand { get; private set; }
        private void ExportToExcel(object parameter)
        {
            this.Adapter.ExportToExcel();
        }

        public ICommand UnassignQuickkeysCommand { get; set; }
        /// <summary>
        /// The command parameter is expected to be the UserControl hosting the pane and is used to
        /// find the owner host for the modal dialog.
        /// </summary>
        public void UnassignQuickkeys(object parameter)
        {
            BaseOfficeWinHost ownerHost = UIHelper.GetParentHostForm(parameter as UserControl);
            var unassignQuickKeysView = new UassignQuickKeysView(Adapter)
            {
                FormStyle = System.Windows.Forms.FormBorderStyle.None,
            };

            unassignQuickKeysView.ShowOfficeDialog(ownerHost);
        }

        public ICommand PublishCompanySettingsCommand { get; private set; }
        /// <summary>
        /// The stopwatch starts here so the logged launch time includes building the publish
        /// window. Passing null sharing groups is what labels this run as Company in the log.
        /// </summary>
        private void PublishCompanySettings(object parameter)
        {
            var performanceLogger = new PerformanceLogger();
            performanceLogger.Start();
            UserControl owner = parameter as UserControl;
            var isGroupSetting = false;
            LaunchSharedSettingsView(owner, isGroupSetting, null, performanceLogger);
        }

        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool CanPublishCompanySettings
        {
            get
            {
                return _canPublishCompanySettings;
            }
            set
            {
                _canPublishCompanySettings = value;
                OnPropertyChanged("CanPublishCompanySettings");
            }
        }

        public ICommand PublishGroupSettingsCommand { get; private set; }
        /// <summary>
        /// If the adapter returns null sharing groups, the command ends without opening any window.
        /// </summary>
        private void PublishGroupSettings(object parameter)
        {
            var performanceLogger = new PerformanceLogger();
            performanceLogger.Start();
            UserControl owner = parameter as UserControl;
            var isGroupSetting = true;
            string sharingGroups = Adapter.GetMySharingGroups();
            if(sharingGroups != null)
                LaunchSharedSettingsView(owner, isGroupSetting, sharingGroups, performanceLogger);
        }

        public ICommand SetQuickKeyFavoriteCommand { get; private set; }
        /// <summary>
        /// Only sends the request. The local IsFavorite changes later, when the adapter raises
        /// QuickKeyFavoriteStatusChanged and the handler below applies it.
        /// </summary>
        private void SetQuickKeyFavorite(QuickKeyViewModel quickKey)
        {
            string quickKeyJson = quickKey.ToJson(true);
            Adapter.SetFavorite(quickKeyJson);
        }

        public ICommand ExportSettingsCommand { get; private set; }
        
        private void ExportSettings(object notUsed)
        {
            Adapter.ExportSettingsFile();
        }

        public bool CanPublishGroupSettings
        {
            get
            {
                return _canPublishGroupSettings;
            }
            set
            {
                _canPublishGroupSettings = value;
                OnPropertyChanged("CanPublishGroupSettings");
            }
        }

        /// <summary>
        /// A notification is raised only when a different list instance is assigned.
        /// </summary>
        public List<QuickKeyViewModel> RecommendedTools
        {
            get
            {
                return _recommendedTools;
            }
            set
            {
                if (_recommendedTools != value)
                {
                    _recommendedTools = value;
                    OnPropertyChanged("RecommendedTools");
                }
            }
        }

        /// <summary>
        /// Passes straight through to the adapter and raises no change notification, so bindings do
        /// not see changes made elsewhere.
        /// </summary>
        public bool EnableF1Key
        {
            get { return Adapter.EnableF1Key; }
            set
            {
                Adapter.EnableF1Key = value;
            }
        }

        public override void Dispose()
        {
            if (this.Adapter != null)
            {
                this.Adapter.QuickKeyFavoriteStatusChanged -= Adapter_QuickKeyFavoriteStatusChanged;
                this.Adapter.KeyBindingsUpdated -= Adapter_KeyBindingsUpdated;
            }
        }

        private void LaunchSharedSettingsView(UserControl owner, bool isGroupSetting, string sharingGroups, PerformanceLogger performanceLogger)
        {
            BaseOfficeWinHost ownerHost = UIHelper.GetParentHostForm(owner);
            var publishSettingsView = new PublishSharedSettings(Adapter, isGroupSetting, sharingGroups);
            // The label follows sharingGroups rather than isGroupSetting: null gives "Company",
            // and any other value gives "Group".
            var logType = sharingGroups == null ? "Company" : "Group";
            performanceLogger.LogAndResetStopwatch("Launch Publish " + logType + " Settings Window");
            publishSettingsView.ShowOfficeDialog(ownerHost);
        }

        private List<QuickKeyViewModel> GetRecommendedTools(IOfficeToolsManagerAdapter adapter)
        {
            // The adapter supplies the recommendations as a JSON string, which is parsed into a
            // list on every call.
            return adapter.RecommendedTools.ParseJson<List<QuickKeyViewModel>>();
        }

        private void Adapter_QuickKeyFavoriteStatusChanged(object sender, EventArgs e)
        {
            // Events carrying other argument types are ignored. From the parsed quick key, only
            // CommandId and IsFavorite are used.
            if (e is JsonEventArgs jsonArgs)
            {
                QuickKeyViewModel mockChangedQuickKey = jsonArgs.Json.ParseJson<QuickKeyViewModel>();
                UpdateFavoriteStatus(mockChangedQuickKey, RecommendedTools);
            }
        }

        private void UpdateFavoriteStatus(QuickKeyViewModel mockChangedQuickKey, List<QuickKeyViewModel> allRecommendedQuickKeys)
        {
            var matchingQuickKey = FindMatchingQuickKey(mockChangedQuickKey.CommandId, allRecommendedQuickKeys);
            if (matchingQuickKey != null)
            {
                matchingQuickKey.IsFavorite = mockChangedQuickKey.IsFavorite;
            }
        }

        /// <summary>
        /// Scans by CommandId and returns the first match, or null when no recommended tool has
        /// that id; in that case the favorite update is dropped.
        /// </summary>
        private QuickKeyViewModel FindMatchingQuickKey(int commandId, List<QuickKeyViewModel> allRecommendedQuickKeys)
        {
            QuickKeyViewModel matchingQuickKey = null;
            foreach (var recommendedQuickKey in allRecommendedQuickKeys)
            {
                if (recommendedQuickKey.CommandId == commandId)
                {
                    matchingQuickKey = recommendedQuickKey;
                    break;
                }
            }
            return matchingQuickKey;
        }

        private void Adapter_KeyBindingsUpdated()
        {
            // Replaces the whole list rather than patching rows, so bindings pick up the change
            // through the RecommendedTools notification.
            RecommendedTools = GetRecommendedTools(Adapter);
        }
    }
}
