using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using MITEZA.Localization;

namespace FENDALIO.Settings
{
    /// <summary>
    /// The settings for a specific user group
    /// </summary>
    [Serializable]
    public class UserGroupOfficeSettings : OfficeSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroupOfficeSettings"/> class.
        /// </summary>
        public UserGroupOfficeSettings() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroupOfficeSettings"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public UserGroupOfficeSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroupOfficeSettings"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public UserGroupOfficeSettings(IEnumerable<UnparsedSetting> settings) : base(settings)
        {
        }

        /// <summary>
        /// Creates a set of setting that is appropriate for the specified user group id
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the user group</param>
        /// <param name="groupId">Id of the user group for setting will apply</param>
        /// <param name="isPublished">Will the published setting or the saved setting be loaded</param>
        /// <param name="releaseId">Release id</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserGroupOfficeSettings GetSettingsForUserGroup(IOfficeUserSettings manager, int groupId, bool isPublished, int releaseId)
        {
            // Defaults are included when the caller does not say otherwise.
            return GetSettingsForUserGroup(manager, groupId, isPublished, releaseId, true);
        }

        /// <summary>
        /// Creates a set of setting that is appropriate for the specified user group id
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the user group</param>
        /// <param name="groupId">Id of the user group for setting will apply</param>
        /// <param name="isPublished">Will the published setting or the saved setting be loaded</param>
        /// <param name="releaseId">Release id</param>
        /// <param name="includeDefaults">Include defaults or only overriden setting</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserGroupOfficeSettings GetSettingsForUserGroup(IOfficeUserSettings manager, int groupId, bool isPublished, int releaseId, bool includeDefaults)
        {
            // The manager builds the object; the manager and group id are then attached so later
            // Save, Publish and Reset calls can reach the store.
            var returnValue = manager.GetSettingsForUserGroup(groupId, isPublished, releaseId, includeDefaults);
            returnValue.DataManager = manager;
            returnValue.OfficeUserGroupId = groupId;
            return returnValue;
        }

        /// <summary>
        /// Gets to settings for user group.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="isPublished">if set to <c>true</c> [is published].</param>
        /// <param name="releaseId">The release id.</param>
        /// <param name="pageId">The page id.</param>
        /// <returns></returns>
        public static UserGroupOfficeSettings GetSettingsForUserGroup(IOfficeUserSettings manager, int groupId, bool isPublished, int releaseId, OfficeSettingPageId pageId)
        {
            var returnValue = manager.GetSettingsForUserGroup(groupId, isPublished, releaseId, (int) pageId);
            returnValue.DataManager = manager;
            returnValue.OfficeUserGroupId = groupId;
            return returnValue;
        }

        /// <summary>
        /// Saves the current values sets the un-dirty all setting in the collection
        /// </summary>
        public override void Save()
        {
            // A plain save passes no pages, so only dirty values are written and no page is
            // published.
            Save(false, new List<OfficeSettingPageId>());
        }

        /// <summary>
        /// Resets the defaults for a user group.
        /// </summary>
        /// <param name="settingPage">The setting page.</param>
        public override void ResetDefaults(OfficeSettingPageId settingPage)
        {
            // Defaults are reset in the store first, then Refresh reloads them so this object
            // matches it.
            DataManager.ResetDefaults(OfficeUserGroupId, settingPage);
            Refresh();
        }

        /// <summary>
        /// Revert to last published settings.
        /// </summary>
        public override void Revert()
        {
            // Only the store is reverted; this object keeps its values until it is loaded again.
            DataManager.Revert(OfficeUserGroupId);
        }

        /// <summary>
        /// Publishes the current value as an audit or a company wide audit.
        /// </summary>
        /// <param name="pageIds">List of page ids to publish</param>
        public override void Publish(List<OfficeSettingPageId> pageIds)
        {
            Save(true, pageIds);
        }

        /// <summary>
        /// Publishes the current values as an audit and also can be used to publish a new company wide office setting
        /// </summary>
        /// <param name="isPublish">True if we are publishing and not just saving</param>
        /// <param name="pageIds">List of page ids that the save should apply to. Only valid if IsPublish is true</param>
        private void Save(bool isPublish, List<OfficeSettingPageId> pageIds)
        {
            // Get the current values
            var dirtyValues = this.Values.Where(t => t.IsDirty).ToList();
            // Publishing sends every value on the requested pages, dirty or not, so a page is
            // published whole.
            var cleanValues = this.Values.Where(t => pageIds.Contains(t.Setting.SettingPageId)).ToList();

            if (isPublish)
            {
                // The page ids go to the store as their integer values.
                DataManager.PublishSettingsForUserGroup(cleanValues, OfficeUserGroupId, pageIds.Cast<int>().ToList());
            }
            else
            {
                DataManager.SaveSettingsForUserGroup(dirtyValues, OfficeUserGroupId, isPublish, null);
            }

            // Reset the state of the settings that we saved
            foreach (var value in isPublish ? dirtyValues.Where(t => pageIds.Contains(t.Setting.SettingPageId)) : dirtyValues)
            {
                // Only dirty values that were sent are marked saved, even after a publish that
                // sent clean values too.
                value.Saved();
            }
        }
    }
}
