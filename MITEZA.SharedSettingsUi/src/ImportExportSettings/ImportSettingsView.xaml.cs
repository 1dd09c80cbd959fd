/*
 * Hosts the import dialog in a borderless 750 by 585 frame and binds it to an
 * ImportSettingsViewModel created in its constructor. One constructor takes a chosen file and an
 * existing adapter, the other an adapter factory and JSON describing the file, and each sets its
 * own title; the parameterless one feeds the designer an empty file and a mock adapter.
 */
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using FENDALIO.Interfaces;
using Newtonsoft.Json;
using FENDALIO.Utilities;
using MITEZA.Localization;

namespace MITEZA.SharedSettingsUi.ImportExportSettings
{
    /// <summary>
    /// Interaction logic for ImportSettingsView.xaml
    /// </summary>
    public partial class ImportSettingsView : BaseOfficeWPFHost
    {
        #region Member Variables
        //The viewModel for this form
        private ImportSettingsViewModel _viewModel;

        //The size of this form
        private const int _width = 750;
        private const int _height = 585;

        #endregion
        #region Constructors
        /// <summary>
        /// Used to support the designer, with an empty file and a mock adapter.
        /// </summary>
        public ImportSettingsView() : this(new SettingsBackupFileViewModel(), new MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter()) { }  //Used to support the Designer

        public ImportSettingsView(SettingsBackupFileViewModel file, IOfficeToolsManagerAdapter adapter) :base(ResourceStrings.OTM_ImportExportSettings_ImportTabTitle)
        {
            // InitializeComponent runs first so the XAML elements exist before the frame settings
            // and the DataContext are applied.
            InitializeComponent();
            FormStyle = FormBorderStyle.None;
            FormSize = new System.Windows.Size(_width, _height);

            _viewModel = new ImportSettingsViewModel(file, adapter);
            DataContext = _viewModel;
        }

        /// <summary>
        /// Here the view model builds its own adapter from the factory and parses the file details
        /// from the JSON.
        /// </summary>
        public ImportSettingsView(IAdapterFactory<IOfficeToolsManagerAdapter> adapterFactory, String fileInfoJson) : base(ResourceStrings.SharedSettings_NewConfigTitle)
        {
            InitializeComponent();
            FormStyle = FormBorderStyle.None;
            FormSize = new System.Windows.Size(_width, _height);

            _viewModel = new ImportSettingsViewModel(adapterFactory, fileInfoJson);
            DataContext = _viewModel;
        }

        #endregion
    }
}
