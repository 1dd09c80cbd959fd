/*
 * Hosts the import/export settings screen in a borderless 550 by 400 form whose data context is an
 * ImportExportSettingsViewModel built from the supplied adapter. It also defines
 * SettingsBackupFileViewModel, a record for one backup file on disk. GetViewModelFromPath builds
 * such a record only when the file exists, filling name, path and a timestamp, and returns null
 * otherwise, so callers must check the result.
 */
using System;
using System.Windows;
using FENDALIO.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.SharedSettingsUi.SharedViewModels;
using ResourceStrings = MITEZA.Localization.ResourceStrings;

namespace MITEZA.SharedSettingsUi.ImportExportSettings
{
    /// <summary>
    /// Interaction logic for ImportExportSettingsView.xaml
    /// </summary>
    public partial class ImportExportSettingsView : OfficeUi.Core.BaseOfficeWPFHost
    {
        #region Variables
        /// <summary>
        /// Created once in the constructor and bound as DataContext, so XAML bindings resolve
        /// against it.
        /// </summary>
        private ImportExportSettingsViewModel _viewModel;

        /// <summary>
        /// Dimensions applied through FormSize in the constructor.
        /// </summary>
        private const int _width = 550;
        private const int _height = 400;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor chains to the adapter overload with a
        /// MockOfficeToolsManagerAdapter, so the view can be instantiated with no arguments.
        /// </summary>
        public ImportExportSettingsView() : this(new MockOfficeToolsManagerAdapter())
        {
        }

        /// <summary>
        /// Passes the localized settings title to the base host; InitializeComponent runs first so
        /// the XAML tree exists before form style, size and data context are applied.
        /// </summary>
        public ImportExportSettingsView(IOfficeToolsManagerAdapter adapter) : base(ResourceStrings.Settings_Title)
        {
            InitializeComponent();
            this.FormStyle = System.Windows.Forms.FormBorderStyle.None;
            this.FormSize = new Size(_width, _height);
            // DataContext is assigned last, after the view model has been fully constructed from
            // the adapter.
            _viewModel = new ImportExportSettingsViewModel(adapter);
            this.DataContext = _viewModel;
        }
        #endregion
    }

    /// <summary>
    /// Property bag for one settings backup file; its auto-properties raise no change
    /// notifications, so bound views see the values present when they bind.
    /// </summary>
    public class SettingsBackupFileViewModel : OfficeUi.BaseViewModel
    {
        #region Constructors
        public SettingsBackupFileViewModel()
        {
        }

        /// <summary>
        /// Returns null for a path that does not exist instead of throwing. Example: a path ending
        /// in team.json yields Name "team" and keeps the full path in FullFilePath; Type, ShareType
        /// and Oid stay null here.
        /// </summary>
        public static SettingsBackupFileViewModel GetViewModelFromPath(string fullPath)
        {
            if (System.IO.File.Exists(fullPath))
            {
                return new SettingsBackupFileViewModel()
                {
                    Name = System.IO.Path.GetFileNameWithoutExtension(fullPath),
                    FullFilePath = fullPath,
                    LastModifiedDate = System.IO.File.GetLastAccessTime(fullPath),
                };
            }
            // Missing file: the caller receives null and must check before use.
            return null;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        public string FullFilePath { get; set; }

        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Type, ShareType and Oid are not set by GetViewModelFromPath; they stay null unless the
        /// caller assigns them.
        /// </summary>
        public string Type { get; set; }

        public string ShareType { get; set; }

        public string Oid { get; set; }

        #endregion
    }
}
