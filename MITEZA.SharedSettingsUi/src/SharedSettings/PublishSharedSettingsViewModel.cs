/*
 * Drives the publish dialog. It holds a SharedSettingsViewModel with a SharedSettingsValidator
 * attached, fills its sharing-group list from JSON in group mode, and exposes publish and close
 * commands that take the view's Visual. Publishing turns on error display; if the settings have no
 * errors, it serializes them to JSON and sends them to the adapter, either as group settings keyed
 * by the selected group's Guid or as company settings. The window closes only when the adapter
 * reports success, so validation errors, a missing group selection or a false result all leave the
 * dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using FENDALIO.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;


namespace MITEZA.SharedSettingsUi.SharedSettings
{
    public class PublishSharedSettingsViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Variables
        /// <summary>
        /// Backing field for IsGroupSetting, which selects group or company publishing and the
        /// header and description texts.
        /// </summary>
        private bool _isGroupSetting;
        private SharedSettingsViewModel _sharedSettings;
        /// <summary>
        /// Kept apart from the ShowValidationErrors flag on SharedSettings; Publish sets it to
        /// true, and nothing in this class sets it back to false.
        /// </summary>
        private bool _showValidationErrors;
        #endregion

        #region Constructors

        public PublishSharedSettingsViewModel() : this(new MockOfficeToolsManagerAdapter(), false, null)
        {
        }

        /// <summary>
        /// IsGroupSetting is set before the group check below, so the group list is loaded only in
        /// group mode; in company mode SharingGroups stays null.
        /// </summary>
        public PublishSharedSettingsViewModel(IOfficeToolsManagerAdapter adapter, bool isGroupSetting, string sharingGroups)
        {
            this.Adapter = adapter;
            this.IsGroupSetting = isGroupSetting;
            // Assigning through the property setter attaches a new SharedSettingsValidator, and
            // Publish depends on that validator through HasErrors.
            SharedSettings = new SharedSettingsViewModel();

            if (IsGroupSetting)
            {
                InitializeSharingGroups(sharingGroups);
            }

            // Both commands receive the Visual passed as command parameter, which CloseWindow uses
            // to find the hosting form.
            CloseWindowCommand = new RelayCommand<Visual>(CloseWindow);
            PublishCommand = new RelayCommand<Visual>(Publish);
        }

        /// <summary>
        /// Null or empty JSON gives an empty list. Example: a JSON array of two groups selects the
        /// first one. Malformed JSON makes the Newtonsoft deserializer throw, and the exception
        /// leaves the constructor.
        /// </summary>
        private void InitializeSharingGroups(string sharingGroupJson)
        {
            List<GroupModel> sharingGroupsData = string.IsNullOrEmpty(sharingGroupJson)
                ? new List<GroupModel>()
                : JsonConvert.DeserializeObject<List<GroupModel>>(sharingGroupJson);
            this.SharedSettings.SharingGroups = sharingGroupsData;

            //Set the 1st Group as the default selection
            if (sharingGroupsData != null && sharingGroupsData.Count > 0)
            {
                // The null check above also covers JSON whose content is the literal null, which
                // deserializes to a null list.
                this.SharedSettings.SelectedSharingGroup = this.SharedSettings.SharingGroups[0];
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set once by the constructor; Publish uses it to send the serialized settings.
        /// </summary>
        protected IOfficeToolsManagerAdapter Adapter { get; set; }
        public bool IsGroupSetting
        {
            get { return _isGroupSetting; }
            set
            {
                _isGroupSetting = value;
                OnPropertyChanged("IsGroupSetting");
            }
        }

        /// <summary>
        /// Computed from IsGroupSetting on each read; OnPropertyChanged is raised only under the
        /// name IsGroupSetting.
        /// </summary>
        public string PublishSettingsHeader
        {
            get
            {
                if (IsGroupSetting)
                    return ResourceStrings.SharedSettings_PublishGroupSettings;
                else
                    return ResourceStrings.SharedSettings_PublishCompanySettings;
            }
        }

        public string PublishSettingsDescription
        {
            get
            {
                if (IsGroupSetting)
                    return ResourceStrings.SharedSettings_PublishGroupSettingsDescription;
                else
                    return ResourceStrings.SharedSettings_PublishCompanySettingsDescription;
            }
        }

        /// <summary>
        /// Assigning the same instance again does nothing. Any new non-null instance gets a fresh
        /// SharedSettingsValidator, which replaces any validator it already had.
        /// </summary>
        public SharedSettingsViewModel SharedSettings
        {
            get { return _sharedSettings; }
            set
            {
                if (_sharedSettings != value)
                {
                    _sharedSettings = value;

                    if (_sharedSettings != null)
                    {
                        _sharedSettings.Validator = new SharedSettingsValidator();
                    }

                    OnPropertyChanged("SharedSettings");
                }
            }
        }

        public bool ShowValidationErrors
        {
            get => _showValidationErrors;
            set
            {
                if (_showValidationErrors != value)
                {
                    _showValidationErrors = value;
                    OnPropertyChanged(nameof(ShowValidationErrors));
                }
            }
        }
        #endregion

        #region Commands
        public ICommand PublishCommand { get; set; }
        /// <summary>
        /// ShowValidationErrors is set before the HasErrors check so the view can show errors even
        /// when publishing stops there. SelectedSharingGroup and SharingGroups carry JsonIgnore, so
        /// they are left out of the JSON, and the group reaches the adapter only as a Guid.
        /// </summary>
        protected void Publish(Visual wpfUserControl)
        {
            bool result = false;
            ShowValidationErrors = true;

            if (!this.SharedSettings.HasErrors)
            {
                string json = JsonConvert.SerializeObject(this.SharedSettings);

                if (IsGroupSetting)
                {
                    // In group mode with no selected group, for example after an empty group list,
                    // the method returns without publishing or closing.
                    if (this.SharedSettings.SelectedSharingGroup == null)
                    {
                        return;
                    }
                    Guid id = this.SharedSettings.SelectedSharingGroup.KeyOnlineSharingGroup;
                    result = Adapter.PublishGroupSettings(id, json);
                }
                else
                {
                    result = Adapter.PublishCompanySettings(json);
                }

                // When the adapter returns false, the dialog stays open with the user's input
                // intact.
                if (result)
                {
                    CloseWindow(wpfUserControl);
                }
            }
        }

        public ICommand CloseWindowCommand { get; set; }
        /// <summary>
        /// Closes the hosting form found from the given visual; when no parent host is found,
        /// nothing happens.
        /// </summary>
        protected void CloseWindow(Visual wpfUserControl)
        {
            BaseOfficeWinHost parentHost = UIHelper.GetParentHostForm(wpfUserControl);

            if (parentHost != null)
            {
                parentHost.Close();
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Empty body; it lets PublishSharedSettings.Dispose forward to this view model.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
