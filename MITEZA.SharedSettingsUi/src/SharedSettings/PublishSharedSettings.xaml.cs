/*
 * Hosts the publish-shared-settings screen in a borderless 700 by 600 form, binding it to a
 * PublishSharedSettingsViewModel built from the adapter, the group-or-company flag and the
 * sharing-groups JSON, and forwards Dispose to that view model.
 */
using System.Windows;
using FENDALIO.Interfaces;
using Newtonsoft.Json;
using MITEZA.OfficeToolsManagerBaseUi.Designer;

namespace MITEZA.SharedSettingsUi.SharedSettings
{
    /// <summary>
    /// Interaction logic for PublishSharedSettings.xaml
    /// </summary>
    public partial class PublishSharedSettings : OfficeUi.Core.BaseOfficeWPFHost
    {
        #region Variables
        private PublishSharedSettingsViewModel _viewModel;
        #endregion

        #region Constructors
        /// <summary>
        /// Uses a MockOfficeToolsManagerAdapter, group mode and null JSON, so the view model starts
        /// with an empty group list and no selected group.
        /// </summary>
        public PublishSharedSettings() : this(new MockOfficeToolsManagerAdapter(), true, null)
        {
        }

        /// <summary>
        /// sharingGroups is a JSON array of groups; it is read only when isGroupSetting is true.
        /// </summary>
        public PublishSharedSettings(IOfficeToolsManagerAdapter adapter, bool isGroupSetting, string sharingGroups)
        {
            InitializeComponent();
            this.FormSize = new Size(700, 600);
            this.FormStyle = System.Windows.Forms.FormBorderStyle.None;
            _viewModel = new PublishSharedSettingsViewModel(adapter, isGroupSetting, sharingGroups);
            this.DataContext = _viewModel;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Releases the view model created in the constructor.
        /// </summary>
        public override void Dispose()
        {
            _viewModel.Dispose();
        }
        #endregion
    }
}
