using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using MITEZA.Localization;

namespace FENDALIO.Settings
{
    /// <summary>
    /// The settings for a company
    /// </summary>
    [Serializable]
    public class UserCompanyOfficeSettings : OfficeSettings
    {
        /// <summary>
        /// The user company id.
        /// </summary>
        public int UserCompanyId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCompanyOfficeSettings"/> class.
        /// </summary>
        public UserCompanyOfficeSettings() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCompanyOfficeSettings"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public UserCompanyOfficeSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCompanyOfficeSettings"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public UserCompanyOfficeSettings(IEnumerable<UnparsedSetting> settings) : base(settings)
        {
        }

        /// <summary>
        /// Creates a set of setting for this company
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the company</param>
        /// <param name="userCompanyId">Id of the company</param>
        /// <param name="isPublished">Will the published setting or the saved setting be loaded</param>
        /// <param name="releaseId">Release id</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserCompanyOfficeSettings GetAllSettingsForCompany(IOfficeUserSettings manager, int userCompanyId, bool isPublished, int releaseId)
        {
            // Defaults are included when the caller does not say otherwise.
            return GetAllSettingsForCompany(manager, userCompanyId, isPublished, releaseId, true);
        }

        /// <summary>
        /// Creates a set of setting for this company
        /// </summary>
        /// <param name="manager">Manager object with which to retrieve the setting for the company</param>
        /// <param name="userCompanyId">Id of the company</param>
        /// <param name="isPublished">Will the published setting or the saved setting be loaded</param>
        /// <param name="releaseId">Release id</param>
        /// <param name="includeDefaults">Include Default Values</param>
        /// <returns>An enumeration of the setting that was loaded</returns>
        public static UserCompanyOfficeSettings GetAllSettingsForCompany(IOfficeUserSettings manager, int userCompanyId, bool isPublished, int releaseId, bool includeDefaults)
        {
            // The manager builds the object; the manager and company id are then attached so later
            // Save, Publish and Reset calls can reach the store.
            var returnValue = manager.GetSettingsForCompany(userCompanyId, isPublished, releaseId, includeDefaults);
            returnValue.DataManager = manager;
            returnValue.UserCompanyId = userCompanyId;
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
        /// Publishes the current values as an company wide office setting
        /// </summary>
        /// <param name="pageIds">List of page ids that need to be published (only valid if Publish is true)</param>
        public override void Publish(List<OfficeSettingPageId> pageIds)
        {
            Save(true, pageIds);
        }

        /// <summary>
        /// Publishes the current values as an company wide office setting and can be used to save settings locally.
        /// </summary>
        /// <param name="isPublish">True if we are publishing and not just saving</param>
        /// <param name="pageIds">List of page ids that need to be published (only valid if isPublish is true)</param>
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
                DataManager.PublishSettingsForCompany(cleanValues, UserCompanyId, pageIds.Cast<int>().ToList());
            }
            else
            {
                DataManager.SaveSettingsForCompany(dirtyValues, UserCompanyId, isPublish, null);
            }

            // Reset the state of the settings that we saved
            foreach (var value in isPublish ? dirtyValues.Where(t => pageIds.Contains(t.Setting.SettingPageId)) : dirtyValues)
            {
                // Only dirty values that were sent are marked saved, even after a publish that
                // sent clean values too.
                value.Saved();
            }
        }

        /// <summary>
        /// Resets the defaults for a user company.
        /// </summary>
        /// <param name="settingPage">The setting page.</param>
        public override void ResetDefaults(OfficeSettingPageId settingPage)
        {
            // Company defaults are reset in the store first, then Refresh reloads them so this
            // object matches it.
            DataManager.ResetCompanyDefaults(UserCompanyId, settingPage);
            Refresh();
        }
    }
}
