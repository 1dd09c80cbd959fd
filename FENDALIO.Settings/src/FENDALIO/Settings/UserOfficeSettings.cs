using System;
using System.Drawing;
using System.Linq;
using FENDALIO.Utilities.Helper;
using System.Xml;
using MITEZA.Localization;
using FENDALIO.Collections;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// The settings pertaining to a specifc user
    /// </summary>
    [Serializable]
    public class UserOfficeSettings : OfficeSettings
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UserOfficeSettings"/> class.
        /// </summary>
        public UserOfficeSettings()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserOfficeSettings"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public UserOfficeSettings(IEnumerable<UnparsedSetting> settings)
            : base(settings)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserOfficeSettings"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected UserOfficeSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Create setting for a specific user and their group.
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the user group</param>
        /// <param name="userId">Id of the user for whom we are retrieving the settings</param>
        /// <param name="groupId">Id of the group for whom we are retrieving the settings</param>
        /// <param name="releaseId">Release id</param>
        /// <param name="userSavedSettingsId">The id for the specific user saved settings</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserOfficeSettings GetSettingsForUser(IOfficeUserSettings manager, int userId, int groupId, int releaseId, int userSavedSettingsId)
        {
            // The saved settings id comes first in the manager call, ahead of the group and user
            // ids.
            var returnValue = manager.GetSettingsForUser(userSavedSettingsId, groupId, userId, releaseId);
            returnValue.DataManager = manager;
            returnValue.UserId = userId;
            returnValue.OfficeUserGroupId = groupId;
            return returnValue;
        }

        /// <summary>
        /// Create setting for a specific user and their group.
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the user group</param>
        /// <param name="userId">Id of the user for whom we are retrieving the settings</param>
        /// <param name="groupId">Id of the group for whom we are retrieving the settings</param>
        /// <param name="releaseId">Release id</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserOfficeSettings GetSettingsForUser(IOfficeUserSettings manager, int userId, int groupId, int releaseId)
        {
            var returnValue = manager.GetSettingsForUser(userId, groupId, releaseId);
            returnValue.DataManager = manager;
            returnValue.UserId = userId;
            returnValue.OfficeUserGroupId = groupId;
            return returnValue;
        }

        /// <summary>
        /// Create setting for a specific user and group using a merge of the settings in currentSettings
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the user group</param>
        /// <param name="currentSettings">Existing settings to merger with what we retrieve from the database.</param>
        /// <param name="groupId">Id of the group for whom we are retrieving the settings</param>
        /// <param name="releaseId">Release id</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserOfficeSettings GetSettingsForUserWithMerge(IOfficeUserSettings manager, UserOfficeSettings currentSettings, int groupId, int releaseId)
        {
            var returnValue = manager.GetSettingsForUser(currentSettings, groupId, releaseId);
            returnValue.DataManager = manager;
            // With no current settings the user id keeps its default of 0.
            if (currentSettings != null)
            {
                returnValue.UserId = currentSettings.UserId;
            }
            returnValue.OfficeUserGroupId = groupId;
            return returnValue;
        }

        /// <summary>
        /// Create setting for a specific user and group using a merge of the settings in currentSettings
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the user group</param>
        /// <param name="currentSettings">Existing settings to merger with what we retrieve from the database.</param>
        /// <param name="groupId">Id of the group for whom we are retrieving the settings</param>
        /// <param name="releaseId">Release id</param>
        /// <param name="requestedSections">The requested setting sections</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserOfficeSettings GetPublishedSettingsWithMerge(IOfficeUserSettings manager, UserOfficeSettings currentSettings, int groupId, int releaseId, List<int> requestedSections)
        {
            var returnValue = manager.GetPublishedSettingsForUser(currentSettings, groupId, releaseId, requestedSections);
            returnValue.DataManager = manager;
            if (currentSettings != null)
            {
                returnValue.UserId = currentSettings.UserId;
            }
            returnValue.OfficeUserGroupId = groupId;
            return returnValue;
        }

        /// <summary>
        /// The user id
        /// </summary>
        public int UserId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Backs up the current setting for this user to the database.
        /// </summary>
        public void Backup(string settingsName)
        {
            // A named backup is always written, even when nothing is dirty.
            Save(false, settingsName);
        }

        /// <summary>
        /// Saves the current values sets the un-dirty all setting in the collection
        /// </summary>
        public override void Save()
        {
            // A plain save is an auto backup named by the current local date and time.
            Save(true, GetAutoBackupName());
        }
        #region Helper Methods

        /// <summary>
        /// Saves the current value to the database and sets the un-dirty all setting in the collection
        /// </summary>
        /// <param name="isAutoBackup">Save as an auto backup instead of a backup</param>
        /// <param name="settingsName">The name of the saved settings if we are backing up.</param>
        private void Save(bool isAutoBackup, string settingsName)
        {
            // Get the current values
            var dirtyValues =  this.Values.Where(t => t.IsDirty);

            // If we are backing up we have to save the setting so a setting will dirty the user if no setting are dirty
            // but we are trying to save for a backup. If we do not check for this the save of a setting that is set 
            // the same as the default value will cause a setting to exist for that user that is equal to the default value
            // and this could cause a store to be out of sync with the main store if changes are made to the defaults.
            if (DataManager != null && (dirtyValues.Any() || !isAutoBackup))
            {
                // Each dirty value may expand into several rows, as list settings do, so rows are
                // flattened before writing.
                DataManager.SaveSettingsForUser(dirtyValues.SelectMany(t => t.GetInputForDatabase()).ToList(), OfficeUserGroupId, isAutoBackup, settingsName);

                // Reset the state of the settings that we saved
                foreach (var value in dirtyValues)
                {
                    value.Saved();
                }
            }
        }

        /// <summary>
        /// Gets the name of the auto backup.
        /// </summary>
        private string GetAutoBackupName()
        {
            // The name follows the current culture's date and time format.
            return DateTime.Now.ToString();

        }
        #endregion

        #region IXmlSerializable Interface

        /// <summary>
        /// Adds the UserId to the xml
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"></see> stream to which the object is serialized.</param>
        public override void WriteXml(XmlWriter writer)
        {
            // UserId is written after the base content, so ReadXml must read it in the same place.
            base.WriteXml(writer);
            writer.WriteStartElement("UserId");
            writer.WriteValue(UserId);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets the user id from the xml
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> stream from which the object is deserialized.</param>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // UserId is optional in the XML; when it is absent the user id stays 0.
            if (reader.IsStartElement("UserId"))
            {
                reader.ReadStartElement("UserId");
                UserId = reader.ReadContentAsInt();
                reader.ReadEndElement();

                // Consumes the closing tag of the enclosing element if it follows UserId.
                if(reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }

        #endregion

        #region Static Helper Methods

        /// <summary>
        /// Gets the default settings.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="releaseId">The release id.</param>
        /// <returns></returns>
        public static UserOfficeSettings GetDefaults(IOfficeUserSettings manager, int releaseId)
        {
            // Each setting in the reference data for the release gets its default value.
            SerializableDictionary<SettingId, OfficeSetting> setting = manager.GetSettingsRefData(releaseId);
            var settings = new UserOfficeSettings();
            foreach (var id in setting.Keys)
            {
                settings.Add(id, BaseOfficeSettingValue.CreateSetting(id, setting[id].DefaultValue));
            }
            return settings;
        }

        #endregion


        #region Specialized Method For Default Excel Settings Form
        /// <summary>
        /// Reset the defaults for a list of group setting.
        /// </summary>
        /// <param name="groupIds">The group id.</param>
        /// <param name="releaseId">The release id.</param>
        public void ResetDefaults(List<int> groupIds, int releaseId)
        {
            var defaults = UserOfficeSettings.GetDefaults(this.DataManager, releaseId);
            var settings = OfficeSetting.GetAllSettings(releaseId);

            // With no groups nothing is reset or saved, though defaults have already been loaded.
            if (groupIds == null) return;
            foreach(var id in groupIds)
            {
                // The ids in groupIds are matched against each setting's tab id.
                foreach(var setting in settings.Where(setting => setting.Value.SettingTabId == id))
                {
                    this[setting.Key] = defaults[setting.Key];
                    // The value is marked dirty so the save below writes it even when it was
                    // already equal to the default.
                    this[setting.Key].IsDirty = true;
                }
            }
            // Save here is the auto backup save, so the reset is stored as one.
            Save(); // need to save since this functionality was broken out from the save function
        }

        /// <summary>
        /// Reset the defaults for the Settings form only
        /// </summary>
        public void ResetExcelDefaults()
        {
            IsTableTextFormattingEnabled = true;
            IsTableTextExceptionColorEnabled = true;
            IsTableGridlinesFormattingEnabled = true;
            TableTextColor = Color.Black;
            TableTextColorException = Color.White;
            TableGridlinesOn = true;
            ExcelDefaultTemplatePath = string.Empty;
        }

        /// <summary>
        /// Reset the defaults for the few UI related settings not defined in the Settings form
        /// </summary>
        public void ResetDefaultsUINotInSettingsForm()
        {
            HighNamedRangesNumberWarning = true;
            PowerPointTableCorruptedPromptEnbled = true;
        }

        #endregion

        #endregion

        #region Singleton Pattern
        private static UserOfficeSettings _default;
        /// <summary>
        /// Gets the Default OfficeSetting object.
        /// </summary>
        /// <value>The Default OfficeSetting object.</value>
        public static UserOfficeSettings Default
        {
            get
            {
                // The first read creates an empty settings object, holding no values, manager or
                // ids.
                if (_default == null)
                {
                    _default = new UserOfficeSettings();
                    return _default;
                }
                return _default;
            }
        }

        #endregion
    }
}
