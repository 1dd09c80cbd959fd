/*
 * Holds the data published as shared settings: a Name plus the inherited application and category
 * flags, along with the group list and selected group used only by the dialog. The group
 * properties are excluded from JSON, so they are not part of the published payload. GroupModel
 * describes one sharing group as deserialized from the group JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.SharedSettingsUi.SharedViewModels;

namespace MITEZA.SharedSettingsUi.SharedSettings
{
    public class SharedSettingsViewModel: SettingsScopeViewModel
    {
        #region Variables

        /// <summary>
        /// Validated by SharedSettingsValidator: required, at most 40 characters, no &lt; or &gt;.
        /// </summary>
        private string _name;
        
        private GroupModel _selectedSharingGroup;

        private List<GroupModel> _sharingGroups;

        #endregion

        #region Properties

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Excluded from serialization; Publish reads its key and passes it to the adapter
        /// separately.
        /// </summary>
        [JsonIgnore]
        public GroupModel SelectedSharingGroup
        {
            get
            {
                return _selectedSharingGroup;
            }
            set
            {
                if (_selectedSharingGroup != value)
                {
                    _selectedSharingGroup = value;
                    OnPropertyChanged(nameof(SelectedSharingGroup));
                }
            }
        }

        /// <summary>
        /// Excluded from serialization; PublishSharedSettingsViewModel fills it from JSON in group
        /// mode.
        /// </summary>
        [JsonIgnore]
        public List <GroupModel> SharingGroups
        {
            get
            {
                return _sharingGroups;
            }
            // Raises change notification on every assignment, even of the same list; changing the
            // list's contents raises nothing.
            set
            {
                _sharingGroups = value;
                OnPropertyChanged(nameof(SharingGroups));
            }
        }
        
        #endregion
    }

    public class GroupModel
    {
        /// <summary>
        /// Identifier passed to PublishGroupSettings; filled from the JSON key with its own name
        /// under Newtonsoft's default case-insensitive matching.
        /// </summary>
        public System.Guid KeyOnlineSharingGroup { get; set; }

        /// <summary>
        /// Read from and written to the JSON key onlineSharingGroup rather than GroupName.
        /// </summary>
        [JsonProperty("onlineSharingGroup")]
        public string GroupName { get; set; }
    }
}
