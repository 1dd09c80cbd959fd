/*
 * Keeps settings as a dictionary from SettingId to setting objects and exposes each entry through
 * a typed property. A getter reads through a Get*Value helper with a coded fallback. A setter
 * calls SetValue on the existing entry or adds one built by BaseOfficeSettingValue.CreateSetting.
 * Host-specific properties choose their key from RegistryOfficeSettings.Default.PluginType on
 * every call. UpdateFrom copies values from another store through SetValue, flags the entries that
 * changed as dirty, then calls Save, which a subclass must supply; Merge overlays database values
 * and does not save. WriteXml and ReadXml persist the dictionary followed by OfficeUserGroupId,
 * and the static Serialize and Deserialize turn the color palette into an XML string and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using System.Drawing;
using FENDALIO.Utilities.Enums;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using System.Windows.Forms;
using System.ComponentModel;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;
using Microsoft.Win32;
using FENDALIO.Collections;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Typed settings store keyed by SettingId. Every typed property below is a view over one
    /// dictionary entry. A getter returns its coded default when the key is missing or holds a
    /// different setting type. A setter updates the entry in place, or adds a new one when the key
    /// is absent.
    /// </summary>
    [Serializable]
    public class OfficeSettings : SerializableDictionary<SettingId, BaseOfficeSettingValue>
    {
        /// <summary>
        /// Starts from an empty default list, so a new instance holds no entries until values are
        /// set, merged or refreshed.
        /// </summary>
        public OfficeSettings() : this(new List<UnparsedSetting>()) { }

        /// <summary>
        /// Deserialization constructor. It only forwards to the base dictionary and adds no
        /// defaults.
        /// </summary>
        protected OfficeSettings(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        /// <summary>
        /// Defaults arrive as flat rows. Rows that share a SettingId are merged into one setting,
        /// built from those rows in SortOrder. An empty sequence yields an empty store.
        /// </summary>
        protected OfficeSettings(IEnumerable<UnparsedSetting> defaultSettings)
        {
            // GroupBy puts each SettingId into exactly one group, so the Add calls below never see
            // the same key twice and cannot throw for a duplicate. Groups come out in the order
            // their key first appears in the input rows, and entries are added in that order.
            IEnumerable<IGrouping<SettingId, UnparsedSetting>> groups = defaultSettings.GroupBy(t => t.SettingId);

            // Each group becomes exactly one dictionary entry. For example, three rows sharing a
            // SettingId with SortOrder 2, 0 and 1 produce one entry, built from the rows in the
            // order 0, 1, 2.
            foreach (IGrouping<SettingId, UnparsedSetting> group in groups)
            {
                // OrderBy is a stable sort. Rows with equal SortOrder reach CreateSetting in their
                // original input order, so any tie-breaking that CreateSetting depends on comes
                // from the input sequence.
                Add(group.Key, BaseOfficeSettingValue.CreateSetting(group.OrderBy(t => t.SortOrder)));
            }
        }

        /// <summary>
        /// Not written by WriteXml, so it does not survive a save and load through XML.
        /// </summary>
        public IOfficeUserSettings DataManager { get; set; }

        /// <summary>
        /// Persisted as an extra element after the dictionary content; see WriteXml and ReadXml.
        /// </summary>
        public int OfficeUserGroupId { get; set; }

        /// <summary>
        /// The type check keeps a mismatched entry from throwing. For example, a StringSetting
        /// stored under an integer key yields defaultValue instead of an invalid cast.
        /// </summary>
        private int GetIntValue(SettingId key, int defaultValue)
        {
            // ContainsKey runs first so the indexer cannot throw KeyNotFoundException for a
            // missing key. The type test also fails for a null entry, so a key mapped to null
            // reads as defaultValue.
            if (ContainsKey(key) && this[key] is IntegerSetting)
            {
                // The entry is looked up a second time here. The 'as' cast cannot yield null
                // because the 'is' test on the same entry has just passed.
                return (this[key] as IntegerSetting).Value;
            }

            // Reached for a missing key, a null entry or any setting type other than
            // IntegerSetting.
            return defaultValue;
        }

        /// <summary>
        /// The result type T is inferred from defaultValue at each call site. Every caller in this
        /// class passes a member of one of the Presentation.Settings or OfficeWrapperEnums types,
        /// and the value goes through Enum.Parse.
        /// </summary>
        private T GetEnumValue<T>(SettingId key, T defaultValue)
        {
            // Only an IntegerSetting is accepted. An enum value kept as text in a StringSetting
            // returns defaultValue even when the text names a member.
            if (ContainsKey(key) && this[key] is IntegerSetting)
            {
                // The stored integer is turned back into the enum through its string form. A
                // numeric string parses even when no member has that value, so an out-of-range
                // integer comes back as an undefined enum value rather than the default.
                return (T)Enum.Parse(typeof(T), (this[key] as IntegerSetting).Value.ToString());
            }

            // Missing key, null entry or a non-integer setting: the caller's default member is
            // returned unchanged.
            return defaultValue;
        }

        /// <summary>
        /// Unlike the other helpers, this one reads through GetValue, which returns an object, and
        /// then casts with 'as'. If that object is not a string, the result is null, not
        /// defaultValue.
        /// </summary>
        private string GetStringValue(SettingId key, string defaultValue)
        {
            if (ContainsKey(key) && this[key] is StringSetting)
            {
                // A StringSetting that holds null yields null here. The fallback applies only when
                // the key is missing or the entry is not a StringSetting, so callers can still
                // receive null.
                return (this[key] as StringSetting).GetValue() as string;
            }

            return defaultValue;
        }

        /// <summary>
        /// Same pattern as GetIntValue, with BooleanSetting. A missing key, a null entry or any
        /// other setting type returns defaultValue.
        /// </summary>
        private bool GetBoolValue(SettingId key, bool defaultValue)
        {
            if (ContainsKey(key) && this[key] is BooleanSetting)
            {
                return (this[key] as BooleanSetting).Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Same pattern, with DateTimeSetting. LastPublishRequestDate passes DateTime.MinValue as
        /// the fallback.
        /// </summary>
        private DateTime GetDateTimeValue(SettingId key, DateTime defaultValue)
        {
            if (ContainsKey(key) && this[key] is DateTimeSetting)
            {
                return (this[key] as DateTimeSetting).Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Same pattern, with ColorSetting. TableTextColor and TableTextColorException pass
        /// Color.Black and Color.White as their fallbacks.
        /// </summary>
        private Color GetColorValue(SettingId key, Color defaultValue)
        {
            if (ContainsKey(key) && this[key] is ColorSetting)
            {
                return (this[key] as ColorSetting).Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns whatever the ListOfStringSetting's Value property yields. When the fallback is
        /// used, the caller gets the very list it passed in, and the list properties below create a
        /// new list on each read.
        /// </summary>
        private List<string> GetListOfStringsValue(SettingId key, List<string> defaultValue)
        {
            if (ContainsKey(key) && this[key] is ListOfStringSetting)
            {
                return (this[key] as ListOfStringSetting).Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// For an existing key, the result is whatever that setting's SetValue reports. A new key
        /// is created and added, and the call returns false. If no setting can be built for the
        /// key, it throws.
        /// </summary>
        public bool SetValue(SettingId key, object value)
        {
            // For an existing key, the entry itself decides whether the value counts as a change.
            // The setting object is kept, and only its value is updated.
            if (ContainsKey(key))
            {
                return this[key].SetValue(value);
            }

            // Unlike the typed property setters, this call passes no OfficeSettingTypeId. The
            // two-argument CreateSetting overload builds the setting from the key and the raw
            // value alone.
            BaseOfficeSettingValue setting = BaseOfficeSettingValue.CreateSetting(key, value);
            // A null result means no setting could be built from this key and value, and the
            // method falls through to the exception.
            if (setting != null)
            {
                // The entry goes under the new setting's own SettingId rather than the key
                // argument.
                Add(setting.SettingId, setting);
                // A newly created setting reports false here. SetSettingValue relies on this
                // result, so such a setting is not flagged dirty there.
                return false;
            }

            // Reached only when the key is absent and CreateSetting returned null. The message
            // embeds the key.
            throw new InvalidOperationException(string.Format("No setting {0} exists.", key));
        }

        /// <summary>
        /// The base store cannot persist itself. A subclass must override Save, or UpdateFrom will
        /// throw after it has already copied the values.
        /// </summary>
        public virtual void Save()
        {
            // Every call into UpdateFrom ends here in the base class. The values have already been
            // copied into the dictionary when this throws, so a caller that catches it is left
            // with an updated store that was not saved.
            throw new NotImplementedException("You must inherit this class and implement Save.");
        }

        /// <summary>
        /// Copies every key from otherSettings, whatever its section, and then saves once.
        /// </summary>
        public virtual void UpdateFrom(OfficeSettings otherSettings)
        {
            // The loop walks the source's key list and writes into this instance. SetValue only
            // updates existing entries or adds new keys here, and never removes one.
            foreach (SettingId settingId in otherSettings.Keys)
            {
                // Every source key is copied. There is no section filter here, unlike the overload
                // that takes requestedSectionIds.
                SetSettingValue(otherSettings, settingId);
            }

            // Save runs once, after all values are copied, even when no entry changed.
            Save();
        }

        /// <summary>
        /// Copies only settings whose section was requested, plus every UserOnly setting, and then
        /// saves once. An empty request list still copies the UserOnly settings.
        /// </summary>
        public virtual void UpdateFrom(OfficeSettings otherSettings, List<int> requestedSectionIds)
        {
            // The raw integers are cast to section ids first, so the filter below compares enum
            // values.
            List<OfficeSettingSectionId> sectionIds = ConvertRequestedSectionIdsToOfficeSettingSectionIds(requestedSectionIds);
            // Filtering and copying happen in one pass over the source keys. Save follows only
            // after the whole pass.
            UpdateSettingsForRequestedSectionIds(otherSettings, sectionIds);
            // One Save for the whole batch. In the base class this throws, after the filtered
            // values are already in place.
            Save();
        }

        private List<OfficeSettingSectionId> ConvertRequestedSectionIdsToOfficeSettingSectionIds(List<int> requestedSectionIds)
        {
            // The result keeps the input order and any duplicates. Both are harmless because the
            // list is only used for Contains.
            List<OfficeSettingSectionId> sectionIds = new List<OfficeSettingSectionId>();
            foreach (int requestedSectionId in requestedSectionIds)
            {
                // This cast does not check the value. An integer with no matching section is kept
                // and simply matches no setting.
                OfficeSettingSectionId sectionId = (OfficeSettingSectionId)requestedSectionId;
                // A null requestedSectionIds list makes the foreach above throw
                // NullReferenceException before anything is copied.
                sectionIds.Add(sectionId);
            }

            // An empty input gives an empty list, and only UserOnly settings pass the filter.
            return sectionIds;
        }

        /// <summary>
        /// Walks the source keys, so keys present only in this store are left untouched.
        /// </summary>
        private void UpdateSettingsForRequestedSectionIds(OfficeSettings otherSettings, List<OfficeSettingSectionId> sectionIdsRequestedByUser)
        {
            // Keys present only in the source are added through SetValue's create path. Keys
            // present only in this store are never visited.
            foreach (SettingId settingId in otherSettings.Keys)
            {
                // The filter decision is made per key, from the source setting's section.
                UpdateSettingIfRequestedByUser(otherSettings, sectionIdsRequestedByUser, settingId);
            }
        }

        private void UpdateSettingIfRequestedByUser(OfficeSettings otherSettings, List<OfficeSettingSectionId> sectionIdsRequestedByUser, SettingId settingId)
        {
            // The section id is taken from the source entry's Setting metadata, so a key whose
            // section differs between the two stores is judged by the source.
            OfficeSettingSectionId settingSectionId = GetOfficeSettingSectionIdFromSettingId(otherSettings, settingId);
            // Example: with requested sections [A], a setting in section A is copied, a setting in
            // section B is skipped, and a UserOnly setting is copied either way.
            if (IsSettingSectionIdRequestedOrMandatory(sectionIdsRequestedByUser, settingSectionId))
            {
                // Copied through the same path as the unfiltered UpdateFrom, so dirty flags follow
                // the same rule.
                SetSettingValue(otherSettings, settingId);
            }
        }

        private OfficeSettingSectionId GetOfficeSettingSectionIdFromSettingId(OfficeSettings otherSettings, SettingId settingId)
        {
            // The key comes from otherSettings' own key list, so this lookup finds an entry. The
            // section is read from the source setting, not from this store.
            return otherSettings[settingId].Setting.SettingSectionId;
        }

        private bool IsSettingSectionIdRequestedOrMandatory(List<OfficeSettingSectionId> sectionIdsRequestedByUser, OfficeSettingSectionId settingSectionId)
        {
            // A linear search over the requested list. Duplicates in that list do not change the
            // result.
            bool isRequested = sectionIdsRequestedByUser.Contains(settingSectionId);
            // UserOnly settings are always copied, whether or not their section was requested.
            bool isMandatory = settingSectionId == OfficeSettingSectionId.UserOnly;
            // Either condition alone is enough to copy the setting.
            return isRequested || isMandatory;
        }

        /// <summary>
        /// Reads the value through GetValue. Merge, by contrast, copies DatabaseValue.
        /// </summary>
        private void SetSettingValue(OfficeSettings otherSettings, SettingId settingId)
        {
            // The source's current value is read through GetValue, not its DatabaseValue. A value
            // edited in the source but not yet saved is therefore what gets copied.
            object value = otherSettings[settingId].GetValue();
            // The dirty flag is set only when the existing setting reports a change. That is the
            // flag a subclass can use to decide what Save writes.
            if (SetValue(settingId, value))
            {
                // For an existing key, SetValue returns the entry's own change report, and only a
                // reported change sets IsDirty. A key added here reports false and stays clean.
                // Entries that were already dirty keep their flag, because nothing here clears it.
                this[settingId].IsDirty = true;
            }
        }

        /// <summary>
        /// Overlays settings onto this store without saving and without setting dirty flags. For a
        /// shared key, the incoming DatabaseValue is written into the existing setting. A key not
        /// yet present is added using the incoming setting object itself.
        /// </summary>
        public void Merge(OfficeSettings settings)
        {
            // Enumerates the incoming store directly. Passing this same instance would add
            // nothing, because every key is already present and takes the SetValue branch.
            foreach (KeyValuePair<SettingId, BaseOfficeSettingValue> pair in settings)
            {
                if (ContainsKey(pair.Key))
                {
                    // The SetValue result is ignored and IsDirty is not touched, so merged values
                    // are not treated as pending changes.
                    this[pair.Key].SetValue(pair.Value.DatabaseValue);
                }
                else
                {
                    // The incoming setting object itself is stored, not a copy. Both stores then
                    // hold the same instance, so a later change through either store shows in the
                    // other.
                    Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Base stub that always throws. A subclass must override it before Revert can be called.
        /// </summary>
        public virtual void Revert()
        {
            throw new NotImplementedException("You msut inherit this class and implement Revert.");
        }

        /// <summary>
        /// Base stub that always throws. A subclass must override it to publish the given setting
        /// pages.
        /// </summary>
        public virtual void Publish(List<OfficeSettingPageId> pageIds)
        {
            throw new NotImplementedException("You must inherit this class and implement Publish.");
        }

        /// <summary>
        /// Base stub that always throws. A subclass must override it to reset the given page to its
        /// defaults.
        /// </summary>
        public virtual void ResetDefaults(OfficeSettingPageId settingPage)
        {
            throw new NotImplementedException("You must inherit this class and implement ResetDefaults.");
        }

        /// <summary>
        /// Clear runs first, so the Where filter excludes nothing. Every known setting is then
        /// re-created with its default, and any value set earlier is dropped.
        /// </summary>
        protected virtual void Refresh()
        {
            // Clear runs before the rebuild. Every entry, including values set by properties or
            // merged in, is discarded first.
            Clear();

            // The filter is evaluated lazily while items are added. Each key from GetAllSettings
            // is therefore checked against the store after the previous Add.
            foreach (KeyValuePair<SettingId, OfficeSetting> setting in OfficeSetting.GetAllSettings().Where(s => !ContainsKey(s.Key)))
            {
                // The one-argument CreateSetting builds each setting from its key alone. An
                // entry's value after Refresh is whatever that overload assigns, not any earlier
                // stored value.
                Add(setting.Key, BaseOfficeSettingValue.CreateSetting(setting.Key));
            }
        }

        #region Properties Based On SettingGroup

        #region QUD

        #endregion

        #region Shared Settings

        #region Revert Settings Only

        /// <summary>
        /// The typed properties are views over dictionary entries, and XmlIgnore keeps
        /// XmlSerializer from writing those values a second time. Only the dictionary and
        /// OfficeUserGroupId are written, through WriteXml.
        /// </summary>
        [XmlIgnoreAttribute]
        public Constants.RefreshScope DataRefreshScope
        {
            // A missing entry is read as 0 and cast to RefreshScope.
            get { return (Constants.RefreshScope)GetIntValue(SettingId.DataRefreshScope, 0); }
            // The enum is stored as an int so that GetIntValue can read it back. A new entry is
            // created with the Integer type explicitly, which matches that reader.
            set
            {
                if (ContainsKey(SettingId.DataRefreshScope))
                {
                    // The existing entry keeps its setting type. If that type is not
                    // IntegerSetting, the getter keeps returning 0 cast to RefreshScope.
                    this[SettingId.DataRefreshScope].SetValue((int)value);
                }
                else
                {
                    // Created with OfficeSettingTypeId.Integer so that the IntegerSetting type
                    // check in GetIntValue passes on the next read.
                    Add(SettingId.DataRefreshScope, BaseOfficeSettingValue.CreateSetting(SettingId.DataRefreshScope, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// The getter clamps the stored value to 0..7 and the setter writes any value unchanged.
        /// Storing 9 and reading it back therefore gives 7.
        /// </summary>
        [XmlIgnoreAttribute]
        public Constants.RefreshType DataRefreshType
        {
            get
            {
                // The fallback 7 is also the value used for out-of-range integers, so a missing
                // entry and a bad one read the same.
                int refreshType = GetIntValue(SettingId.DataRefreshType, 7);
                // Values outside 0..7 fall back to 7. For example, a stored 9 or -1 reads as 7,
                // the same as a missing entry.
                if (refreshType < 0 || refreshType > 7)
                    refreshType = 7;
                // Only values 0 through 7 reach this cast.
                return (Constants.RefreshType)refreshType;
            }
            // No range check is made on write, so an out-of-range enum value is stored as given
            // and reads back as 7.
            set
            {
                if (ContainsKey(SettingId.DataRefreshType))
                {
                    this[SettingId.DataRefreshType].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.DataRefreshType, BaseOfficeSettingValue.CreateSetting(SettingId.DataRefreshType, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }
        #endregion Revert Settings Only


        #region User Settings Only

        #region Ribbon
        /// <summary>
        /// The choice of key depends on RegistryOfficeSettings.Default.PluginType at every call.
        /// The same OfficeSettings instance can return different values if that setting changes.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool MenuVisible
        {
            get
            {
                // The host application comes from the registry settings. Each host has its own
                // visibility key. A host outside the four listed throws, for both get and set.
                switch (RegistryOfficeSettings.Default.PluginType)
                {
                    // Reads the same entry as the ExcelMenuVisibility property, with the same
                    // fallback of true.
                    case OfficeApplicationId.Excel:
                        return GetBoolValue(SettingId.ExcelMenuVisibility, true);                        
                    // Word host: the WordMenuVisibility entry, defaulting to true.
                    case OfficeApplicationId.Word:
                        return GetBoolValue(SettingId.WordMenuVisibility, true);
                    // PowerPoint host: the PowerPointMenuVisibility entry, defaulting to true.
                    case OfficeApplicationId.PowerPoint:
                        return GetBoolValue(SettingId.PowerPointMenuVisibility, true);
                    // Outlook host: the OutlookMenuVisibility entry, defaulting to true.
                    case OfficeApplicationId.Outlook:
                        return GetBoolValue(SettingId.OutlookMenuVisibility, true);
                    default:
                        // The message resource is formatted with the unexpected PluginType value.
                        throw new Exception(String.Format(ResourceStrings.Settings_RegistryOfficeSettingsNotSet, RegistryOfficeSettings.Default.PluginType));
                }
            }
            // Each case has the same update-or-add logic as the matching per-host property, for
            // example ExcelMenuVisibility under Excel.
            set
            {
                // The setter keys on the same host switch as the getter. A value set under one
                // host is invisible when running under another.
                switch (RegistryOfficeSettings.Default.PluginType)
                {
                    // Excel host: update the ExcelMenuVisibility entry in place, or add it as a
                    // Boolean setting.
                    case OfficeApplicationId.Excel:
                        if (ContainsKey(SettingId.ExcelMenuVisibility))
                        {
                            this[SettingId.ExcelMenuVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.ExcelMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.ExcelMenuVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        // The break stops after writing exactly one host's key.
                        break;
                    case OfficeApplicationId.Word:
                        if (ContainsKey(SettingId.WordMenuVisibility))
                        {
                            this[SettingId.WordMenuVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.WordMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.WordMenuVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    case OfficeApplicationId.PowerPoint:
                        if (ContainsKey(SettingId.PowerPointMenuVisibility))
                        {
                            this[SettingId.PowerPointMenuVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.PowerPointMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointMenuVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    case OfficeApplicationId.Outlook:
                        if (ContainsKey(SettingId.OutlookMenuVisibility))
                        {
                            this[SettingId.OutlookMenuVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.OutlookMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.OutlookMenuVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    default:
                        // The setter throws for an unknown host before anything is stored.
                        throw new Exception(String.Format(ResourceStrings.Settings_RegistryOfficeSettingsNotSet, RegistryOfficeSettings.Default.PluginType));
                }
            }
        }

        /// <summary>
        /// Same host switch as MenuVisible, over the four toolbar keys. Every known host defaults
        /// to true, and any other host throws on both get and set.
        /// </summary>
        [XmlIgnoreAttribute]                
        public bool ToolbarVisible
        {
            get
            {
                switch (RegistryOfficeSettings.Default.PluginType)
                {
                    case OfficeApplicationId.Excel:
                        // Reads the same entry as ExcelToolbarVisibility.
                        return GetBoolValue(SettingId.ExcelToolbarVisibility, true);
                    case OfficeApplicationId.Word:
                        return GetBoolValue(SettingId.WordToolbarVisibility, true);
                    case OfficeApplicationId.PowerPoint:
                        return GetBoolValue(SettingId.PowerPointToolbarVisibility, true);
                    case OfficeApplicationId.Outlook:
                        return GetBoolValue(SettingId.OutlookToolbarVisibility, true);
                    default:
                        throw new Exception(String.Format(ResourceStrings.Settings_RegistryOfficeSettingsNotSet, RegistryOfficeSettings.Default.PluginType));
                }
            }
            set
            {
                // Dispatches on the host at call time, so a value written here lands only under
                // the running host's toolbar key.
                switch (RegistryOfficeSettings.Default.PluginType)
                {
                    case OfficeApplicationId.Excel:
                        if (ContainsKey(SettingId.ExcelToolbarVisibility))
                        {
                            this[SettingId.ExcelToolbarVisibility].SetValue(value);
                        }
                        else
                        {
                            // Created with the Boolean type so that GetBoolValue accepts it on the
                            // next read.
                            Add(SettingId.ExcelToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.ExcelToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    case OfficeApplicationId.Word:
                        if (ContainsKey(SettingId.WordToolbarVisibility))
                        {
                            this[SettingId.WordToolbarVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.WordToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.WordToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    case OfficeApplicationId.PowerPoint:
                        if (ContainsKey(SettingId.PowerPointToolbarVisibility))
                        {
                            this[SettingId.PowerPointToolbarVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.PowerPointToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    case OfficeApplicationId.Outlook:
                        if (ContainsKey(SettingId.OutlookToolbarVisibility))
                        {
                            this[SettingId.OutlookToolbarVisibility].SetValue(value);
                        }
                        else
                        {
                            Add(SettingId.OutlookToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.OutlookToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                        }
                        break;
                    default:
                        // An unknown host throws here before any key is written.
                        throw new Exception(String.Format(ResourceStrings.Settings_RegistryOfficeSettingsNotSet, RegistryOfficeSettings.Default.PluginType));
                }
            }
        }
        #endregion

        #region Copy Picture Settings

        /// <summary>
        /// Read-only. To change it, set PowerPointMaintainAspectRatio or WordMaintainAspectRatio,
        /// which hold the entries read here.
        /// </summary>
        [XmlIgnore]
        public bool MaintainAspectRatio
        {
            get
            {
                // Every host other than PowerPoint, Excel included, reads the Word key.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    // Same entry and default as the PowerPointMaintainAspectRatio property.
                    return GetBoolValue(SettingId.PowerPointMaintainAspectRatio, true);
                }
                // Same entry and default as the WordMaintainAspectRatio property.
                return GetBoolValue(SettingId.WordMaintainAspectRatio, true);
            }
        }

        /// <summary>
        /// Read-only. It picks between the two integer-backed properties below according to the
        /// host.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.ImageSizingUpdateOption ImageSizingUpdateOption
        {
            get
            {
                // Same host split as MaintainAspectRatio. Every host other than PowerPoint gets
                // the Word option.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    // Goes through the property, so it gets that property's fallback for a missing
                    // or non-integer entry.
                    return PowerPointMaintainAspectRatio2;
                }
                return WordMaintainAspectRatio2;
            }
        }

        /// <summary>
        /// Stored as an int via the setter's cast and read back through GetEnumValue. A stored
        /// integer with no matching member comes back as that raw value.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.ImageSizingUpdateOption PowerPointMaintainAspectRatio2
        {
            get
            {
                // Stored as an integer. A missing entry reads as MaintainAspectRatio.
                return GetEnumValue(SettingId.PowerPointMaintainAspectRatio2, FENDALIO.Presentation.Settings.ImageSizingUpdateOption.MaintainAspectRatio);
            }
            // The cast to int is what makes the value readable by GetEnumValue, which accepts only
            // IntegerSetting.
            set
            {                
                if (ContainsKey(SettingId.PowerPointMaintainAspectRatio2))
                {
                    this[SettingId.PowerPointMaintainAspectRatio2].SetValue((int)value);
                }
                else
                {
                    // A new entry is created with the Integer type, matching the reader.
                    Add(SettingId.PowerPointMaintainAspectRatio2, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointMaintainAspectRatio2, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Word counterpart of PowerPointMaintainAspectRatio2, with the same MaintainAspectRatio
        /// fallback and the same int storage.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.ImageSizingUpdateOption WordMaintainAspectRatio2
        {
            get
            {
                return GetEnumValue(SettingId.WordMaintainAspectRatio2, FENDALIO.Presentation.Settings.ImageSizingUpdateOption.MaintainAspectRatio);
            }
            set
            {
                if (ContainsKey(SettingId.WordMaintainAspectRatio2))
                {
                    this[SettingId.WordMaintainAspectRatio2].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.WordMaintainAspectRatio2, BaseOfficeSettingValue.CreateSetting(SettingId.WordMaintainAspectRatio2, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        #endregion

        #region Excel

        #endregion

        #region Word

        /// <summary>
        /// Read-only. To change it, set PowerPointIsUpdateLinksOnOpenEnabled or
        /// WordIsUpdateLinksOnOpenEnabled.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool UpdateLinksOnOpen
        {
            get
            {
                // Every host other than PowerPoint reads the Word key. A missing entry reads as
                // false.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    return GetBoolValue(SettingId.PowerPointIsUpdateLinksOnOpenEnabled, false);
                }
                return GetBoolValue(SettingId.WordIsUpdateLinksOnOpenEnabled, false);
            }
        }

        /// <summary>
        /// Picks the PowerPoint or Word excluded-paths entry by host. Excel and Outlook both use
        /// the Word entry.
        /// </summary>
        [XmlIgnoreAttribute]
        public List<string> PathDetectionExcludedPaths
        {
            get
            {
                // When the entry is missing, each read returns a new empty list. Adding to that
                // list does not store anything; assign through the setter instead.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    return GetListOfStringsValue(SettingId.PowerPointPathDetectionExcludedPaths, new List<string>());
                }
                else
                {
                    return GetListOfStringsValue(SettingId.WordPathDetectionExcludedPaths, new List<string>());
                }
            }
            set
            {
                // Forwards to the host-specific property, so the new entry is created with that
                // property's rules.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    // Under PowerPoint, this goes through the PowerPoint property's setter,
                    // including its special handling when the entry is new.
                    PowerPointPathDetectionExcludedPaths = value;
                }
                else
                {
                    // Every host other than PowerPoint writes the Word entry.
                    WordPathDetectionExcludedPaths = value;
                }
            }
        }

        /// <summary>
        /// Same host split as PathDetectionExcludedPaths. Reads and writes go through the per-host
        /// entries, so a value set under Word is not seen under PowerPoint.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool IsDetectChangedPathsOnOpenEnabled
        {
            get
            {
                // Every host other than PowerPoint reads the Word key. A missing entry reads as
                // true.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    return GetBoolValue(SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled, true);
                }
                return GetBoolValue(SettingId.WordIsDetectChangedPathsOnOpenEnabled, true);
            }
            set
            {
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    // Delegates to the PowerPoint property, which updates or adds the
                    // PowerPointIsDetectChangedPathsOnOpenEnabled entry.
                    PowerPointIsDetectChangedPathsOnOpenEnabled = value;
                }
                else
                {
                    WordIsDetectChangedPathsOnOpenEnabled = value;
                }
            }
        }

        /// <summary>
        /// Same host split as IsDetectChangedPathsOnOpenEnabled. A missing entry reads as true
        /// under every host.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool IsDetectChangedPathsOnUpdateEnabled
        {
            get
            {
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    return GetBoolValue(SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled, true);
                }
                return GetBoolValue(SettingId.WordIsDetectChangedPathsOnUpdateEnabled, true);
            }
            set
            {
                // Forwards to the PowerPoint or Word property by host. Every host other than
                // PowerPoint writes the Word key.
                if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.PowerPoint)
                {
                    PowerPointIsDetectChangedPathsOnUpdateEnabled = value;
                }
                else
                {
                    WordIsDetectChangedPathsOnUpdateEnabled = value;
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
        
        #region Properties Not Based On SettingGroup

        /// <summary>
        /// Getter and setter do not match on a missing key: reading falls back to 3334, while
        /// writing throws KeyNotFoundException from the indexer.
        /// </summary>
        [XmlIgnoreAttribute]
        public int ExcelPluginVersion
        {
            get
            {
                // A missing entry reads as 3334.
                return GetIntValue(SettingId.ExcelPluginVersion, 3334);
            }

            // Unlike the other setters, this one does not add the key when it is absent. It writes
            // through the indexer, so the entry must already exist.
            set
            {
                // Works only when the entry is already present, for example one created by the
                // constructor's default rows or by Refresh.
                this[SettingId.ExcelPluginVersion].SetValue(value);
            }
        }

        /// <summary>
        /// Missing entry reads as false. The setter uses the same update-or-add pattern as the
        /// other Boolean properties.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool ForceUsersToAcceptQuickLinkSettings
        {
            get
            {
                return GetBoolValue(SettingId.ForceUsersToAcceptQuickLinkSettings, false);
            }

            set
            {
                if (ContainsKey(SettingId.ForceUsersToAcceptQuickLinkSettings))
                {
                    this[SettingId.ForceUsersToAcceptQuickLinkSettings].SetValue(value);
                }
                else
                {
                    Add(SettingId.ForceUsersToAcceptQuickLinkSettings, BaseOfficeSettingValue.CreateSetting(SettingId.ForceUsersToAcceptQuickLinkSettings, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Missing entry reads as false. A new entry is created with the Boolean type.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool AutoPublishQuickLinkSettingsOnSave
        {
            get
            {
                return GetBoolValue(SettingId.AutoPublishQuickLinkSettingsOnSave, false);
            }

            set
            {
                if (ContainsKey(SettingId.AutoPublishQuickLinkSettingsOnSave))
                {
                    this[SettingId.AutoPublishQuickLinkSettingsOnSave].SetValue(value);
                }
                else
                {
                    Add(SettingId.AutoPublishQuickLinkSettingsOnSave, BaseOfficeSettingValue.CreateSetting(SettingId.AutoPublishQuickLinkSettingsOnSave, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Per-host entry behind IsDetectChangedPathsOnOpenEnabled when the host is PowerPoint. A
        /// missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointIsDetectChangedPathsOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled))
                {
                    this[SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointIsDetectChangedPathsOnOpenEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Per-host entry behind IsDetectChangedPathsOnUpdateEnabled when the host is PowerPoint. A
        /// missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointIsDetectChangedPathsOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled))
                {
                    this[SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointIsDetectChangedPathsOnUpdateEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Entry behind IsDetectChangedPathsOnOpenEnabled for every host other than PowerPoint. A
        /// missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordIsDetectChangedPathsOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsDetectChangedPathsOnOpenEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.WordIsDetectChangedPathsOnOpenEnabled))
                {
                    this[SettingId.WordIsDetectChangedPathsOnOpenEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordIsDetectChangedPathsOnOpenEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.WordIsDetectChangedPathsOnOpenEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Entry behind IsDetectChangedPathsOnUpdateEnabled for every host other than PowerPoint. A
        /// missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordIsDetectChangedPathsOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsDetectChangedPathsOnUpdateEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.WordIsDetectChangedPathsOnUpdateEnabled))
                {
                    this[SettingId.WordIsDetectChangedPathsOnUpdateEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordIsDetectChangedPathsOnUpdateEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.WordIsDetectChangedPathsOnUpdateEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PromptWhenLoadingScenarios
        {
            get
            {
                return GetBoolValue(SettingId.PromptWhenLoadingScenarios, true);
            }

            set
            {
                if (ContainsKey(SettingId.PromptWhenLoadingScenarios))
                {
                    this[SettingId.PromptWhenLoadingScenarios].SetValue(value);
                }
                else
                {
                    Add(SettingId.PromptWhenLoadingScenarios, BaseOfficeSettingValue.CreateSetting(SettingId.PromptWhenLoadingScenarios, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Stored as a DateTime setting. The setter creates new entries with the DateTime type so
        /// that GetDateTimeValue accepts them.
        /// </summary>
        [XmlIgnoreAttribute]
        public DateTime LastPublishRequestDate
        {
            get
            {
                // A missing entry reads as DateTime.MinValue. Callers can treat that as "never
                // requested".
                return GetDateTimeValue(SettingId.LastPublishRequestDate, DateTime.MinValue);
            }

            set
            {
                if (ContainsKey(SettingId.LastPublishRequestDate))
                {
                    this[SettingId.LastPublishRequestDate].SetValue(value);
                }
                else
                {
                    Add(SettingId.LastPublishRequestDate, BaseOfficeSettingValue.CreateSetting(SettingId.LastPublishRequestDate, value, OfficeSettingTypeId.DateTime));
                }
            }
        }

        /// <summary>
        /// An existing entry receives the whole list through SetValue. A new entry is created with
        /// the ListOfString type.
        /// </summary>
        [XmlIgnoreAttribute]
        public List<string> ImageLibraryPaths
        {
            get
            {
                // When the entry is missing, each read returns a new empty list. Changing that
                // list stores nothing.
                return GetListOfStringsValue(SettingId.ImageLibraryPaths, new List<string>());
            }

            set
            {
                if (ContainsKey(SettingId.ImageLibraryPaths))
                {
                    this[SettingId.ImageLibraryPaths].SetValue(value);
                }
                else
                {
                    Add(SettingId.ImageLibraryPaths, BaseOfficeSettingValue.CreateSetting(SettingId.ImageLibraryPaths, value, OfficeSettingTypeId.ListOfString));
                }
            }
        }

        #region PowerPoint
                      
        /// <summary>
        /// Backing entry for PathDetectionExcludedPaths under PowerPoint. A missing entry reads as
        /// a new empty list on every call.
        /// </summary>
        [XmlIgnoreAttribute]
        public List<string> PowerPointPathDetectionExcludedPaths
        {
            get
            {
                return GetListOfStringsValue(SettingId.PowerPointPathDetectionExcludedPaths, new List<string>());
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointPathDetectionExcludedPaths))
                {
                    this[SettingId.PowerPointPathDetectionExcludedPaths].SetValue(value);
                }
                else
                {
                    // When the key is absent, the two branches differ. A non-empty list passes
                    // only its first element, value[0], to CreateSetting; an empty list passes the
                    // list itself. So adding ["a", "b"] creates the setting from "a" alone, while
                    // an existing entry receives the whole list. A null value throws
                    // NullReferenceException at value.Count.
                    Add(SettingId.PowerPointPathDetectionExcludedPaths, value.Count > 0 ? BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointPathDetectionExcludedPaths, value[0], OfficeSettingTypeId.ListOfString) : BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointPathDetectionExcludedPaths, value, OfficeSettingTypeId.ListOfString));
                }
            }
        }

        #endregion

        #region Word                

        /// <summary>
        /// Word counterpart used by PathDetectionExcludedPaths for every host other than
        /// PowerPoint.
        /// </summary>
        [XmlIgnoreAttribute]
        public List<string> WordPathDetectionExcludedPaths
        {
            get
            {
                return GetListOfStringsValue(SettingId.WordPathDetectionExcludedPaths, new List<string>());
            }

            set
            {
                if (ContainsKey(SettingId.WordPathDetectionExcludedPaths))
                {
                    this[SettingId.WordPathDetectionExcludedPaths].SetValue(value);
                }
                else
                {
                    // Unlike the PowerPoint version, a new entry receives the whole list
                    // regardless of its length.
                    Add(SettingId.WordPathDetectionExcludedPaths, BaseOfficeSettingValue.CreateSetting(SettingId.WordPathDetectionExcludedPaths, value, OfficeSettingTypeId.ListOfString));
                }
            }
        }       

        /// <summary>
        /// A missing entry reads as a new empty list. Write through the setter to store a change.
        /// </summary>
        [XmlIgnoreAttribute]
        public List<string> SlideLibraryPaths
        {
            get
            {
                return GetListOfStringsValue(SettingId.SlideLibraryPaths, new List<string>());
            }

            set
            {
                if (ContainsKey(SettingId.SlideLibraryPaths))
                {
                    this[SettingId.SlideLibraryPaths].SetValue(value);
                }
                else
                {
                    Add(SettingId.SlideLibraryPaths, BaseOfficeSettingValue.CreateSetting(SettingId.SlideLibraryPaths, value, OfficeSettingTypeId.ListOfString));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as a new empty list. Both update and add receive the whole list.
        /// </summary>
        [XmlIgnoreAttribute]
        public List<string> TemplateManagerTrackedItems
        {
            get
            {
                return GetListOfStringsValue(SettingId.TemplateManagerTrackedItems, new List<string>());
            }

            set
            {
                if (ContainsKey(SettingId.TemplateManagerTrackedItems))
                {
                    this[SettingId.TemplateManagerTrackedItems].SetValue(value);
                }
                else
                {
                    Add(SettingId.TemplateManagerTrackedItems, BaseOfficeSettingValue.CreateSetting(SettingId.TemplateManagerTrackedItems, value, OfficeSettingTypeId.ListOfString));
                }
            }
        }

        #endregion

        #region TableOfContents

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsTitleInclude
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsTitleInclude, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsTitleInclude))
                {
                    this[SettingId.TableOfContentsTitleInclude].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsTitleInclude, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsTitleInclude, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// The getter falls back to an empty string, but a StringSetting whose value is not a
        /// string reads as null through GetStringValue.
        /// </summary>
        [XmlIgnoreAttribute]
        public string TableOfContentsTitleCaption
        {
            get
            {
                // Reads the TableOfContentsTitle key, whose name differs from the property name. A
                // missing entry reads as an empty string.
                return GetStringValue(SettingId.TableOfContentsTitle, string.Empty);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsTitle))
                {
                    this[SettingId.TableOfContentsTitle].SetValue(value);
                }
                else
                {
                    // Created with the String type so that GetStringValue's StringSetting check
                    // passes.
                    Add(SettingId.TableOfContentsTitle, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsTitle, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsListStyleInclude
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsListStyleInclude, false);
            }

            set
            {                
                if (ContainsKey(SettingId.TableOfContentsListStyleInclude))
                {
                    this[SettingId.TableOfContentsListStyleInclude].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsListStyleInclude, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsListStyleInclude, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// The stored integer is cast straight to NumberingType with no check. Any integer, defined
        /// member or not, is returned as is.
        /// </summary>
        [XmlIgnoreAttribute]
        public NumberingType TableOfContentsMultilevelListStyle
        {
            get
            {
                // A missing entry is read as 0 and cast to NumberingType.
                return (NumberingType)GetIntValue(SettingId.TableOfContentsMultilevelListStyle, 0);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsMultilevelListStyle))
                {
                    this[SettingId.TableOfContentsMultilevelListStyle].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.TableOfContentsMultilevelListStyle, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsMultilevelListStyle, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Stored as a boolean, not as the enum.
        /// </summary>
        [XmlIgnoreAttribute]
        public NumberingStyle TableOfContentsDisplayFullListStyle
        {
            get
            {
                // A stored false maps to Partial. A stored true or a missing entry maps to Full.
                if (GetBoolValue(SettingId.TableOfContentsDisplayFullListStyle, true) == false)
                {
                    // Reached only when the entry exists as a BooleanSetting holding false.
                    return NumberingStyle.Partial;
                }
                else
                {
                    // Reached for true, for a missing key and for a non-Boolean entry, because
                    // GetBoolValue falls back to true.
                    return NumberingStyle.Full;
                }
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsDisplayFullListStyle))
                {
                    // Only Full is stored as true. Any other NumberingStyle is saved as false and
                    // reads back as Partial.
                    this[SettingId.TableOfContentsDisplayFullListStyle].SetValue((value == NumberingStyle.Full));
                }
                else
                {
                    // A new entry stores the same boolean mapping as the update branch above.
                    Add(SettingId.TableOfContentsDisplayFullListStyle, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsDisplayFullListStyle, (value == NumberingStyle.Full), OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// The property and key names differ; the key is TableOfContentsPageNumbering.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsPageNumberingInclude
        {
            get
            {
                // Reads the TableOfContentsPageNumbering key. A missing entry reads as false.
                return GetBoolValue(SettingId.TableOfContentsPageNumbering, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsPageNumbering))
                {
                    this[SettingId.TableOfContentsPageNumbering].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsPageNumbering, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsPageNumbering, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Cast from the stored integer with no range check. A missing entry reads as 0 cast to
        /// PageNumberFormat.
        /// </summary>
        [XmlIgnoreAttribute]
        public PageNumberFormat TableOfContentsPageNumberingDisplay
        {
            get
            {
                return (PageNumberFormat)GetIntValue(SettingId.TableOfContentsPageNumberingDisplay, 0);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsPageNumberingDisplay))
                {
                    this[SettingId.TableOfContentsPageNumberingDisplay].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.TableOfContentsPageNumberingDisplay, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsPageNumberingDisplay, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsPageNumberingLeaderDots
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsPageNumberingLeaderDots, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsPageNumberingLeaderDots))
                {
                    this[SettingId.TableOfContentsPageNumberingLeaderDots].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsPageNumberingLeaderDots, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsPageNumberingLeaderDots, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// The enum is stored as an int under the PageNumberingLayout key and cast back on read
        /// without validation.
        /// </summary>
        [XmlIgnoreAttribute]
        public OutlineLayout TableOfContentsLayoutType
        {
            get
            {
                // Backed by the TableOfContentsPageNumberingLayout key. A missing entry reads as
                // 0.
                return (OutlineLayout)GetIntValue(SettingId.TableOfContentsPageNumberingLayout, 0);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsPageNumberingLayout))
                {
                    this[SettingId.TableOfContentsPageNumberingLayout].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.TableOfContentsPageNumberingLayout, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsPageNumberingLayout, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Plain integer with no range check on write. Zero or negative values are stored as given.
        /// </summary>
        [XmlIgnoreAttribute]
        public int TableOfContentsOverviewSlidePosition
        {
            get
            {
                // A missing entry reads as 1.
                return GetIntValue(SettingId.TableOfContentsOverviewSlidePosition, 1);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsOverviewSlidePosition))
                {
                    this[SettingId.TableOfContentsOverviewSlidePosition].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsOverviewSlidePosition, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsOverviewSlidePosition, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Plain integer with no range check. A missing entry reads as 1.
        /// </summary>
        [XmlIgnoreAttribute]
        public int TableOfContentsStartPageNumbersFrom
        {
            get
            {
                // A missing entry reads as 1.
                return GetIntValue(SettingId.TableOfContentsStartPageNumbersFrom, 1);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsStartPageNumbersFrom))
                {
                    this[SettingId.TableOfContentsStartPageNumbersFrom].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsStartPageNumbersFrom, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsStartPageNumbersFrom, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsDisplaySectionNumber
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsDisplaySectionNumber, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsDisplaySectionNumber))
                {
                    this[SettingId.TableOfContentsDisplaySectionNumber].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsDisplaySectionNumber, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsDisplaySectionNumber, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsCountInNumbering
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsCountInNumbering, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsCountInNumbering))
                {
                    this[SettingId.TableOfContentsCountInNumbering].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsCountInNumbering, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsCountInNumbering, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableOfContentsDisplayNumber
        {
            get
            {
                return GetBoolValue(SettingId.TableOfContentsDisplayNumber, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableOfContentsDisplayNumber))
                {
                    this[SettingId.TableOfContentsDisplayNumber].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableOfContentsDisplayNumber, BaseOfficeSettingValue.CreateSetting(SettingId.TableOfContentsDisplayNumber, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        #endregion

        #region PowerPoint

        /// <summary>
        /// Stored as an int and parsed back with GetEnumValue. A missing or non-integer entry reads
        /// as Selected.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.PowerPointUpdateScope PowerPointUpdateButtonScope
        {
            get
            {
                return GetEnumValue(SettingId.PowerPointUpdateButtonScope, FENDALIO.Presentation.Settings.PowerPointUpdateScope.Selected);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointUpdateButtonScope))
                {
                    this[SettingId.PowerPointUpdateButtonScope].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.PowerPointUpdateButtonScope, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointUpdateButtonScope, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing or non-integer entry reads as UseExcelFormatting.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.PowerPointUpdateFormattingOption PowerPointUpdateTextFormatting
        {
            get
            {                
                return GetEnumValue(SettingId.PowerPointUpdateTextFormatting, FENDALIO.Presentation.Settings.PowerPointUpdateFormattingOption.UseExcelFormatting);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointUpdateTextFormatting))
                {
                    this[SettingId.PowerPointUpdateTextFormatting].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.PowerPointUpdateTextFormatting, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointUpdateTextFormatting, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// The property name lacks the 2k7up suffix that its key carries. Reads and writes both use
        /// the suffixed key.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.PowerPointPasteOptions PowerPointRangePasteButtonScope
        {
            get
            {
                // Backed by the key with the 2k7up suffix. A missing entry reads as AsPicture.
                return GetEnumValue(SettingId.PowerPointRangePasteButtonScope2k7up, FENDALIO.Presentation.Settings.PowerPointPasteOptions.AsPicture);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointRangePasteButtonScope2k7up))
                {
                    this[SettingId.PowerPointRangePasteButtonScope2k7up].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.PowerPointRangePasteButtonScope2k7up, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointRangePasteButtonScope2k7up, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Same storage as PowerPointRangePasteButtonScope, under its own suffixed key.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.PowerPointPasteOptions PowerPointSingleCellPasteButtonScope
        {
            get
            {
                // Backed by the key with the 2k7up suffix. A missing entry reads as AsPicture.
                return GetEnumValue(SettingId.PowerPointSingleCellPasteButtonScope2k7up, FENDALIO.Presentation.Settings.PowerPointPasteOptions.AsPicture);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointSingleCellPasteButtonScope2k7up))
                {
                    this[SettingId.PowerPointSingleCellPasteButtonScope2k7up].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.PowerPointSingleCellPasteButtonScope2k7up, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointSingleCellPasteButtonScope2k7up, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Per-host entry read by UpdateLinksOnOpen when the host is PowerPoint. A missing entry
        /// reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointIsUpdateLinksOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsUpdateLinksOnOpenEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointIsUpdateLinksOnOpenEnabled))
                {
                    this[SettingId.PowerPointIsUpdateLinksOnOpenEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointIsUpdateLinksOnOpenEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointIsUpdateLinksOnOpenEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointIsUpdateLibraryObjectsOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsUpdateLibraryObjectsOnOpenEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointIsUpdateLibraryObjectsOnOpenEnabled))
                {
                    this[SettingId.PowerPointIsUpdateLibraryObjectsOnOpenEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointIsUpdateLibraryObjectsOnOpenEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointIsUpdateLibraryObjectsOnOpenEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointIsCurrentDirectoryCheckOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled))
                {
                    this[SettingId.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointIsCurrentDirectoryCheckOnUpdateEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Per-host entry read by MaintainAspectRatio under PowerPoint. A missing entry reads as
        /// true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointMaintainAspectRatio
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointMaintainAspectRatio, true);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointMaintainAspectRatio))
                {
                    this[SettingId.PowerPointMaintainAspectRatio].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointMaintainAspectRatio, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointMaintainAspectRatio, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        #endregion

        #region Word

        /// <summary>
        /// Word counterpart of the PowerPoint paste scope, stored as an int under the 2k7up key.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.WordPasteOptions WordRangePasteButtonScope
        {
            get
            {
                // Backed by the key with the 2k7up suffix. A missing entry reads as AsPicture.
                return GetEnumValue(SettingId.WordRangePasteButtonScope2k7up, FENDALIO.Presentation.Settings.WordPasteOptions.AsPicture);
            }

            set
            {
                if (ContainsKey(SettingId.WordRangePasteButtonScope2k7up))
                {
                    this[SettingId.WordRangePasteButtonScope2k7up].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.WordRangePasteButtonScope2k7up, BaseOfficeSettingValue.CreateSetting(SettingId.WordRangePasteButtonScope2k7up, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.WordPasteOptions WordSingleCellPasteButtonScope
        {
            get
            {
                // Backed by the key with the 2k7up suffix. A missing entry reads as AsPicture.
                return GetEnumValue(SettingId.WordSingleCellPasteButtonScope2k7up, FENDALIO.Presentation.Settings.WordPasteOptions.AsPicture);
            }

            set
            {
                if (ContainsKey(SettingId.WordSingleCellPasteButtonScope2k7up))
                {
                    this[SettingId.WordSingleCellPasteButtonScope2k7up].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.WordSingleCellPasteButtonScope2k7up, BaseOfficeSettingValue.CreateSetting(SettingId.WordSingleCellPasteButtonScope2k7up, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing or non-integer entry reads as Selected.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.WordUpdateScope WordUpdateButtonScope
        {
            get
            {
                return GetEnumValue(SettingId.WordUpdateButtonScope, FENDALIO.Presentation.Settings.WordUpdateScope.Selected);
            }

            set
            {
                if (ContainsKey(SettingId.WordUpdateButtonScope))
                {
                    this[SettingId.WordUpdateButtonScope].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.WordUpdateButtonScope, BaseOfficeSettingValue.CreateSetting(SettingId.WordUpdateButtonScope, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Entry read by UpdateLinksOnOpen for every host other than PowerPoint. A missing entry
        /// reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordIsUpdateLinksOnOpenEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsUpdateLinksOnOpenEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.WordIsUpdateLinksOnOpenEnabled))
                {
                    this[SettingId.WordIsUpdateLinksOnOpenEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordIsUpdateLinksOnOpenEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.WordIsUpdateLinksOnOpenEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordIsCurrentDirectoryCheckOnUpdateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordIsCurrentDirectoryCheckOnUpdateEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.WordIsCurrentDirectoryCheckOnUpdateEnabled))
                {
                    this[SettingId.WordIsCurrentDirectoryCheckOnUpdateEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordIsCurrentDirectoryCheckOnUpdateEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.WordIsCurrentDirectoryCheckOnUpdateEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Entry read by MaintainAspectRatio for every host other than PowerPoint. A missing entry
        /// reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordMaintainAspectRatio
        {
            get
            {
                return GetBoolValue(SettingId.WordMaintainAspectRatio, true);
            }

            set
            {
                if (ContainsKey(SettingId.WordMaintainAspectRatio))
                {
                    this[SettingId.WordMaintainAspectRatio].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordMaintainAspectRatio, BaseOfficeSettingValue.CreateSetting(SettingId.WordMaintainAspectRatio, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordDefaultTemplateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.WordDefaultTemplateEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.WordDefaultTemplateEnabled))
                {
                    this[SettingId.WordDefaultTemplateEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordDefaultTemplateEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.WordDefaultTemplateEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// The getter returns the stored text only when the entry passes GetStringValue's
        /// StringSetting check. Otherwise it returns the empty string.
        /// </summary>
        [XmlIgnoreAttribute]
        public string WordDefaultTemplatePath
        {
            get
            {
                return GetStringValue(SettingId.WordDefaultTemplatePath, string.Empty);
            }

            set
            {
                if (ContainsKey(SettingId.WordDefaultTemplatePath))
                {
                    this[SettingId.WordDefaultTemplatePath].SetValue(value);
                }
                else
                {
                    // New entries are created as FilePathSetting rather than String.
                    Add(SettingId.WordDefaultTemplatePath, BaseOfficeSettingValue.CreateSetting(SettingId.WordDefaultTemplatePath, value, OfficeSettingTypeId.FilePathSetting));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool IsTableTextFormattingEnabled
        {
            get
            {
                return GetBoolValue(SettingId.IsTableTextFormattingEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.IsTableTextFormattingEnabled))
                {
                    this[SettingId.IsTableTextFormattingEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.IsTableTextFormattingEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.IsTableTextFormattingEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// The setter writes the Color itself, and a new entry is created with the Color type so
        /// that GetColorValue accepts it.
        /// </summary>
        [XmlIgnoreAttribute]
        public Color TableTextColor
        {
            get
            {
                // Backed by the TableTextColorIndex key. A missing entry reads as black.
                return GetColorValue(SettingId.TableTextColorIndex, Color.Black);
            }

            set
            {
                if (ContainsKey(SettingId.TableTextColorIndex))
                {
                    this[SettingId.TableTextColorIndex].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableTextColorIndex, BaseOfficeSettingValue.CreateSetting(SettingId.TableTextColorIndex, value, OfficeSettingTypeId.Color));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool IsTableTextExceptionColorEnabled
        {
            get
            {
                return GetBoolValue(SettingId.IsTableTextExceptionColorEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.IsTableTextExceptionColorEnabled))
                {
                    this[SettingId.IsTableTextExceptionColorEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.IsTableTextExceptionColorEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.IsTableTextExceptionColorEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same storage as TableTextColor, under the TableTextColorExceptionIndex key.
        /// </summary>
        [XmlIgnoreAttribute]
        public Color TableTextColorException
        {
            get
            {
                // A missing entry reads as white.
                return GetColorValue(SettingId.TableTextColorExceptionIndex, Color.White);
            }

            set
            {
                if (ContainsKey(SettingId.TableTextColorExceptionIndex))
                {
                    this[SettingId.TableTextColorExceptionIndex].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableTextColorExceptionIndex, BaseOfficeSettingValue.CreateSetting(SettingId.TableTextColorExceptionIndex, value, OfficeSettingTypeId.Color));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool IsTableGridlinesFormattingEnabled
        {
            get
            {
                return GetBoolValue(SettingId.IsTableGridlinesFormattingEnabled, true);
            }

            set
            {
                if (ContainsKey(SettingId.IsTableGridlinesFormattingEnabled))
                {
                    this[SettingId.IsTableGridlinesFormattingEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.IsTableGridlinesFormattingEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.IsTableGridlinesFormattingEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool TableGridlinesOn
        {
            get
            {
                return GetBoolValue(SettingId.TableGridlinesOn, false);
            }

            set
            {
                if (ContainsKey(SettingId.TableGridlinesOn))
                {
                    this[SettingId.TableGridlinesOn].SetValue(value);
                }
                else
                {
                    Add(SettingId.TableGridlinesOn, BaseOfficeSettingValue.CreateSetting(SettingId.TableGridlinesOn, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        #region Excel

        /// <summary>
        /// Marked Obsolete, so every use compiles with a warning, but it still reads and writes the
        /// CopyType entry as an int. A missing entry reads as Screen.
        /// </summary>
        [XmlIgnoreAttribute]
        [Obsolete("We use coresettings now.")]
        public OfficeWrapperEnums.ExcelPictureAppearance CopyType
        {
            get { return GetEnumValue(SettingId.CopyType, OfficeWrapperEnums.ExcelPictureAppearance.Screen); }
            set
            {
                if (ContainsKey(SettingId.CopyType))
                {
                    this[SettingId.CopyType].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.CopyType, BaseOfficeSettingValue.CreateSetting(SettingId.CopyType, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Stored as an int. A missing or non-integer entry reads as NotifyOfChanges.
        /// </summary>
        [XmlIgnoreAttribute]
        public FENDALIO.Presentation.Settings.TemplateManagerNotificationSettings TemplateManagerNotificationSetting
        {
            get
            {
                return GetEnumValue(SettingId.TemplateManagerNotificationSetting, FENDALIO.Presentation.Settings.TemplateManagerNotificationSettings.NotifyOfChanges);
            }

            set
            {
                if (ContainsKey(SettingId.TemplateManagerNotificationSetting))
                {
                    this[SettingId.TemplateManagerNotificationSetting].SetValue((int)value);
                }
                else
                {
                    Add(SettingId.TemplateManagerNotificationSetting, BaseOfficeSettingValue.CreateSetting(SettingId.TemplateManagerNotificationSetting, (int)value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as 0.
        /// </summary>
        [XmlIgnoreAttribute]
        public int TemplateManagerDefaultTemplateId
        {
            get
            {
                return GetIntValue(SettingId.TemplateManagerDefaultTemplateId, 0);
            }

            set
            {
                if (ContainsKey(SettingId.TemplateManagerDefaultTemplateId))
                {
                    this[SettingId.TemplateManagerDefaultTemplateId].SetValue(value);
                }
                else
                {
                    Add(SettingId.TemplateManagerDefaultTemplateId, BaseOfficeSettingValue.CreateSetting(SettingId.TemplateManagerDefaultTemplateId, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool ExcelDefaultTemplateEnabled
        {
            get
            {
                return GetBoolValue(SettingId.ExcelDefaultTemplateEnabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.ExcelDefaultTemplateEnabled))
                {
                    this[SettingId.ExcelDefaultTemplateEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.ExcelDefaultTemplateEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.ExcelDefaultTemplateEnabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Only the getter rewrites backslashes, and the setter stores the text exactly as given,
        /// so the stored string may differ from what is read back.
        /// </summary>
        [XmlIgnoreAttribute]
        public string ExcelDefaultTemplatePath
        {
            get
            {
                // Every doubled backslash is collapsed on read only; the stored value is
                // unchanged. For example, a stored C:\\Templates\\a.xltx reads as
                // C:\Templates\a.xltx. The leading \\ of a network share path stored undoubled
                // is kept.
                string path = GetStringValue(SettingId.ExcelDefaultTemplatePath, string.Empty);
                // Example: a stored \\\\srv\\share\\t.xltx starts with four backslashes, so no
                // prefix is added, and Replace gives \\srv\share\t.xltx. A stored
                // \\srv\share\t.xltx gets a \ prefix, then Replace turns the leading \\ into \,
                // giving \\srv\share\t.xltx again.
                return (path.StartsWith(@"\\") && !path.StartsWith(@"\\\\") ? @"\" : string.Empty) + path.Replace(@"\\", @"\");
            }

            set
            {
                if (ContainsKey(SettingId.ExcelDefaultTemplatePath))
                {
                    this[SettingId.ExcelDefaultTemplatePath].SetValue(value);
                }
                else
                {
                    Add(SettingId.ExcelDefaultTemplatePath, BaseOfficeSettingValue.CreateSetting(SettingId.ExcelDefaultTemplatePath, value, OfficeSettingTypeId.FilePathSetting));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as an empty string. A new entry is created with the String type.
        /// </summary>
        [XmlIgnoreAttribute]
        public string QuickKeysSettings
        {
            get
            {
                return GetStringValue(SettingId.QuickKeysSettings, string.Empty);    
            }

            set
            {
                if (ContainsKey(SettingId.QuickKeysSettings))
                {
                    this[SettingId.QuickKeysSettings].SetValue(value);
                }
                else
                {
                    Add(SettingId.QuickKeysSettings, BaseOfficeSettingValue.CreateSetting(SettingId.QuickKeysSettings, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// PowerPoint counterpart of QuickKeysSettings, stored as a separate String entry.
        /// </summary>
        [XmlIgnoreAttribute]
        public string PowerPointQuickKeysSettings
        {
            get
            {
                return GetStringValue(SettingId.PowerPointQuickKeysSettings, string.Empty);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointQuickKeysSettings))
                {
                    this[SettingId.PowerPointQuickKeysSettings].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointQuickKeysSettings, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointQuickKeysSettings, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as an empty string.
        /// </summary>
        [XmlIgnoreAttribute]
        public string SQLServerUserName
        {
            get
            {
                return GetStringValue(SettingId.SQLServerUserName, string.Empty);
            }

            set
            {
                if (ContainsKey(SettingId.SQLServerUserName))
                {
                    this[SettingId.SQLServerUserName].SetValue(value);
                }
                else
                {
                    Add(SettingId.SQLServerUserName, BaseOfficeSettingValue.CreateSetting(SettingId.SQLServerUserName, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// Stored with the String type, the same as the user name.
        /// </summary>
        [XmlIgnoreAttribute]
        public string SQLServerPassword
        {
            get
            {
                return GetStringValue(SettingId.SQLServerPassword, string.Empty);
            }

            set
            {
                if (ContainsKey(SettingId.SQLServerPassword))
                {
                    this[SettingId.SQLServerPassword].SetValue(value);
                }
                else
                {
                    Add(SettingId.SQLServerPassword, BaseOfficeSettingValue.CreateSetting(SettingId.SQLServerPassword, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as an empty string.
        /// </summary>
        [XmlIgnoreAttribute]
        public string SQLServerDataSource
        {
            get
            {
                return GetStringValue(SettingId.SQLServerDataSource, string.Empty);
            }

            set
            {
                if (ContainsKey(SettingId.SQLServerDataSource))
                {
                    this[SettingId.SQLServerDataSource].SetValue(value);
                }
                else
                {
                    Add(SettingId.SQLServerDataSource, BaseOfficeSettingValue.CreateSetting(SettingId.SQLServerDataSource, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// Not backed by any setting. It always returns true and cannot be set.
        /// </summary>
        public bool UseMTRequest
        {
            // The value is fixed, and no dictionary entry is read.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A null value returns null. The writer sits on a StringWriter, so the XML declaration
        /// names utf-16, which matches the form of s_defaultColorXML. Indent is off, so the output
        /// is a single line.
        /// </summary>
        public static string Serialize<T>(T value)
        {
            // For an unconstrained T, this comparison is false for non-nullable value types, so
            // only reference or nullable values can take the null branch.
            if (value == null)
            {
                return null;
            }

            // A new serializer is built for typeof(T) on every call. Serialize and Deserialize
            // must therefore use the same T for the XML to round-trip.
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // Encoding and declaration are configured so that the output starts with an XML
            // declaration. OmitXmlDeclaration = false keeps that declaration.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Encoding = new UnicodeEncoding(false, false), // no BOM in a .NET string
                Indent = false,
                OmitXmlDeclaration = false
            };

            // The StringWriter collects the whole document in memory; nothing is written to disk.
            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    // Writes the root element named after the type, together with the xsi and xsd
                    // namespace declarations that XmlSerializer adds by default.
                    serializer.Serialize(xmlWriter, value);
                }

                // Read only after the inner using block has disposed the XmlWriter. Disposing
                // flushes the writer, so the string is complete at this point.
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Null or empty input returns default(T), which is null for reference types such as
        /// ColorPalette. Malformed XML makes XmlSerializer throw.
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            // Covers both a missing value and an empty stored string. A whitespace-only string is
            // not caught here and goes to the parser.
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }

            // Must be the same T that was used to serialize. A document for another root element
            // makes Deserialize throw InvalidOperationException.
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // Default reader settings, so DTD processing and whitespace handling follow
            // XmlReaderSettings defaults.
            XmlReaderSettings settings = new XmlReaderSettings();

            using (StringReader textReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                {
                    // The cast cannot fail for a successful read, because the serializer was built
                    // for typeof(T).
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }
        
        /// <summary>
        /// Handlers receive only the new state, with no sender argument.
        /// RightClickHotKeyEnabledChanged uses this signature.
        /// </summary>
        public delegate void RightClickHotKeysEnabledEventHandler(bool newState);

        /// <summary>
        /// The base dictionary content is written first and OfficeUserGroupId last. ReadXml expects
        /// exactly this order.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            // The base writes the dictionary entries first. OfficeUserGroupId is then appended
            // inside the same enclosing element.
            base.WriteXml(writer);
            writer.WriteStartElement("OfficeUserGroupId");
            // Written as XML integer text, which ReadContentAsInt parses back on load.
            writer.WriteValue(OfficeUserGroupId);
            // Closes only the OfficeUserGroupId element. The enclosing element is closed by the
            // serializer that called WriteXml.
            writer.WriteEndElement();
        }

        /// <summary>
        /// The OfficeUserGroupId element is optional. If the base read does not stop on it, the
        /// property keeps its current value.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            // The base read consumes the dictionary content and leaves the reader positioned for
            // the optional id element.
            base.ReadXml(reader);
            // The element name must match the one WriteXml writes exactly, or the id is skipped
            // and keeps its current value.
            if (reader.IsStartElement("OfficeUserGroupId"))
            {
                // Moves inside the element, so the reader is on its text content.
                reader.ReadStartElement("OfficeUserGroupId");
                // ReadContentAsInt throws when the element text is not an integer.
                OfficeUserGroupId = reader.ReadContentAsInt();
                // Consumes the closing OfficeUserGroupId tag.
                reader.ReadEndElement();

                // After the id, the reader may be on the closing tag of the enclosing element.
                // That tag is consumed here so the caller continues past this object.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // Without this step, the caller would find the reader still on the enclosing
                    // end tag.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "A". A new entry is created with the String type.
        /// </summary>
        [XmlIgnoreAttribute]
        public string AttachCreate
        {
            get
            {
                // A missing entry reads as "A".
                return GetStringValue(SettingId.AttachCreate, "A");
            }

            set
            {
                if (ContainsKey(SettingId.AttachCreate))
                {
                    this[SettingId.AttachCreate].SetValue(value);
                }
                else
                {
                    Add(SettingId.AttachCreate, BaseOfficeSettingValue.CreateSetting(SettingId.AttachCreate, value, OfficeSettingTypeId.String));
                }
            }
        }


        /// <summary>
        /// Auto generate name ranges off of MELMEFEN formulas
        /// </summary>
        [XmlIgnoreAttribute]
        public bool AutoGenerateNamedRanges
        {
            // A missing entry reads as true.
            get
            {
                return GetBoolValue(SettingId.AutoGenerateNamedRanges, true);
            }

            set
            {
                if (ContainsKey(SettingId.AutoGenerateNamedRanges))
                {
                    this[SettingId.AutoGenerateNamedRanges].SetValue(value);
                }
                else
                {
                    Add(SettingId.AutoGenerateNamedRanges, BaseOfficeSettingValue.CreateSetting(SettingId.AutoGenerateNamedRanges, value, OfficeSettingTypeId.Boolean));
                }
            }
        }


        /// <summary>
        /// How frequently we archive off un-used named ranges
        /// </summary>
        [XmlIgnoreAttribute]
        public int NamedRangeExpirationDays
        {
            // No range check on write, so zero or negative day counts are stored as given.
            get
            {
                // A missing entry reads as 90 days.
                return GetIntValue(SettingId.NamedRangeExpirationDays, 90);
            }

            set
            {
                if (ContainsKey(SettingId.NamedRangeExpirationDays))
                {
                    this[SettingId.NamedRangeExpirationDays].SetValue(value);
                }
                else
                {
                    Add(SettingId.NamedRangeExpirationDays, BaseOfficeSettingValue.CreateSetting(SettingId.NamedRangeExpirationDays, value, OfficeSettingTypeId.Integer));
                }
            }
        }


        /// <summary>
        /// Warn user when there are high number of name ranges for a given named range expiration days.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool HighNamedRangesNumberWarning
        {
            // A missing entry reads as true.
            get
            {
                return GetBoolValue(SettingId.HighNamedRangesNumberWarning, true);
            }

            set
            {
                if (ContainsKey(SettingId.HighNamedRangesNumberWarning))
                {
                    this[SettingId.HighNamedRangesNumberWarning].SetValue(value);
                }
                else
                {
                    Add(SettingId.HighNamedRangesNumberWarning, BaseOfficeSettingValue.CreateSetting(SettingId.HighNamedRangesNumberWarning, value, OfficeSettingTypeId.Boolean));
                }
            }
        }        

        /// <summary>
        /// Plain integer with no range check on write.
        /// </summary>
        [XmlIgnoreAttribute]
        public int CacheTimeOut
        {
            get
            {
                // A missing entry reads as 1.
                return GetIntValue(SettingId.CacheTimeOut, 1);
            }

            set
            {
                if (ContainsKey(SettingId.CacheTimeOut))
                {
                    this[SettingId.CacheTimeOut].SetValue(value);
                }
                else
                {
                    Add(SettingId.CacheTimeOut, BaseOfficeSettingValue.CreateSetting(SettingId.CacheTimeOut, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "H".
        /// </summary>
        [XmlIgnoreAttribute]
        public string MELMEFENConversionMode
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENConversionMode, "H");
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENConversionMode))
                {
                    this[SettingId.MELMEFENConversionMode].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENConversionMode, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENConversionMode, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "LOCAL".
        /// </summary>
        [XmlIgnoreAttribute]
        public string MELMEFENCurrencyType
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENCurrencyType, "LOCAL");
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENCurrencyType))
                {
                    this[SettingId.MELMEFENCurrencyType].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENCurrencyType, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENCurrencyType, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as 0.
        /// </summary>
        [XmlIgnoreAttribute]
        public int MELMEFENDataUploadOp
        {
            get
            {
                return GetIntValue(SettingId.MELMEFENDataUploadOp, 0);
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENDataUploadOp))
                {
                    this[SettingId.MELMEFENDataUploadOp].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENDataUploadOp, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENDataUploadOp, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as 1.
        /// </summary>
        [XmlIgnoreAttribute]
        public int MELMEFENDateFormat
        {
            get
            {
                return GetIntValue(SettingId.MELMEFENDateFormat, 1);
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENDateFormat))
                {
                    this[SettingId.MELMEFENDateFormat].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENDateFormat, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENDateFormat, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "P".
        /// </summary>
        [XmlIgnoreAttribute]
        public string MELMEFENDateToggle
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENDateToggle, "P");
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENDateToggle))
                {
                    this[SettingId.MELMEFENDateToggle].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENDateToggle, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENDateToggle, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// The fallback is the string "0", not a number.
        /// </summary>
        [XmlIgnoreAttribute]
        public string MELMEFENDefault
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENDefault, "0");
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENDefault))
                {
                    this[SettingId.MELMEFENDefault].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENDefault, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENDefault, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// No range check on write.
        /// </summary>
        [XmlIgnoreAttribute]
        public int MELMEFENPrecision
        {
            get
            {
                // A missing entry reads as 5.
                return GetIntValue(SettingId.MELMEFENPrecision, 5);
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENPrecision))
                {
                    this[SettingId.MELMEFENPrecision].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENPrecision, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENPrecision, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "L".
        /// </summary>
        [XmlIgnoreAttribute]
        public string MELMEFENRestatedFlag
        {
            get
            {
                return GetStringValue(SettingId.MELMEFENRestatedFlag, "L");
            }

            set
            {
                if (ContainsKey(SettingId.MELMEFENRestatedFlag))
                {
                    this[SettingId.MELMEFENRestatedFlag].SetValue(value);
                }
                else
                {
                    Add(SettingId.MELMEFENRestatedFlag, BaseOfficeSettingValue.CreateSetting(SettingId.MELMEFENRestatedFlag, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool DataRefreshOn
        {
            get
            {
                return GetBoolValue(SettingId.DataRefreshOn, true);
            }

            set
            {
                if (ContainsKey(SettingId.DataRefreshOn))
                {
                    this[SettingId.DataRefreshOn].SetValue(value);
                }
                else
                {
                    Add(SettingId.DataRefreshOn, BaseOfficeSettingValue.CreateSetting(SettingId.DataRefreshOn, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Has no setter, so the entry can only be changed through SetValue, Merge, UpdateFrom or
        /// the constructor's defaults.
        /// </summary>
        [XmlIgnoreAttribute]
        public int DataRequestLimit
        {
            get
            {
                // Read-only here. A missing entry reads as 1000.
                return GetIntValue(SettingId.DataRequestLimit, 1000);
            }
        }

        /// <summary>
        /// In this class, only the EstimatesDataVendorId setter raises this event, and the property
        /// name is passed in the event args.
        /// </summary>
        public event PropertyChangedEventHandler MELMEFENDefaultsChanged;

        /// <summary>
        /// Raised with the changed property's name. Subscribers are read once per call through the
        /// field.
        /// </summary>
        private void OnMELMEFENDefaultsChanged(string propertyName)
        {
            // With no handlers attached, nothing is raised.
            if (MELMEFENDefaultsChanged != null)
            {
                // The store itself is the sender, and the args carry the property name passed in.
                MELMEFENDefaultsChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The fallback -1 lets callers tell that no vendor id was stored, since no entry reads as
        /// -1.
        /// </summary>
        [XmlIgnoreAttribute]
        public int EstimatesDataVendorId
        {
            get
            {
                // A missing entry reads as -1.
                return GetIntValue(SettingId.EstimatesDataVendorId, -1);
            }

            set
            {
                if (ContainsKey(SettingId.EstimatesDataVendorId))
                {
                    this[SettingId.EstimatesDataVendorId].SetValue(value);
                }
                else
                {
                    Add(SettingId.EstimatesDataVendorId, BaseOfficeSettingValue.CreateSetting(SettingId.EstimatesDataVendorId, value, OfficeSettingTypeId.Integer));
                }

                // Raised on every assignment, even when the value is unchanged.
                OnMELMEFENDefaultsChanged("EstimatesDataVendorId");
            }
        }

        /// <summary>
        /// A missing entry reads as true. The key and property share the same spelling.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool InsertCommmentOnUnlink
        {
            get
            {
                return GetBoolValue(SettingId.InsertCommmentOnUnlink, true);
            }

            set
            {
                if (ContainsKey(SettingId.InsertCommmentOnUnlink))
                {
                    this[SettingId.InsertCommmentOnUnlink].SetValue(value);
                }
                else
                {
                    Add(SettingId.InsertCommmentOnUnlink, BaseOfficeSettingValue.CreateSetting(SettingId.InsertCommmentOnUnlink, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Plain integer with no range check on write.
        /// </summary>
        [XmlIgnoreAttribute]
        public int MaxCacheSizeMB
        {
            get
            {
                // A missing entry reads as 60.
                return GetIntValue(SettingId.MaxCacheSizeMB, 60);
            }

            set
            {
                if (ContainsKey(SettingId.MaxCacheSizeMB))
                {
                    this[SettingId.MaxCacheSizeMB].SetValue(value);
                }
                else
                {
                    Add(SettingId.MaxCacheSizeMB, BaseOfficeSettingValue.CreateSetting(SettingId.MaxCacheSizeMB, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// No check keeps the value within 0..100 on write.
        /// </summary>
        [XmlIgnoreAttribute]
        public int MaxCacheSizePercent
        {
            get
            {
                // A missing entry reads as 100.
                return GetIntValue(SettingId.MaxCacheSizePercent, 100);
            }

            set
            {
                if (ContainsKey(SettingId.MaxCacheSizePercent))
                {
                    this[SettingId.MaxCacheSizePercent].SetValue(value);
                }
                else
                {
                    Add(SettingId.MaxCacheSizePercent, BaseOfficeSettingValue.CreateSetting(SettingId.MaxCacheSizePercent, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as 10. No range check on write.
        /// </summary>
        [XmlIgnoreAttribute]
        public int MaxRefreshRecursionDepth
        {
            get
            {
                // A missing entry reads as 10.
                return GetIntValue(SettingId.MaxRefreshRecursionDepth, 10);
            }

            set
            {
                if (ContainsKey(SettingId.MaxRefreshRecursionDepth))
                {
                    this[SettingId.MaxRefreshRecursionDepth].SetValue(value);
                }
                else
                {
                    Add(SettingId.MaxRefreshRecursionDepth, BaseOfficeSettingValue.CreateSetting(SettingId.MaxRefreshRecursionDepth, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool NewVersionsDontAskInfoDisabled
        {
            get
            {
                return GetBoolValue(SettingId.NewVersionsDontAskInfoDisabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.NewVersionsDontAskInfoDisabled))
                {
                    this[SettingId.NewVersionsDontAskInfoDisabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.NewVersionsDontAskInfoDisabled, BaseOfficeSettingValue.CreateSetting(SettingId.NewVersionsDontAskInfoDisabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true. The key and property share the same spelling.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointTableCorruptedPromptEnbled
        {
            get
            {
                return GetBoolValue(SettingId.PowerPointTableCorruptedPromptEnbled, true);
            }

            set
            {
                if (ContainsKey(SettingId.PowerPointTableCorruptedPromptEnbled))
                {
                    this[SettingId.PowerPointTableCorruptedPromptEnbled].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointTableCorruptedPromptEnbled, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointTableCorruptedPromptEnbled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PromptForOverwrite
        {
            get
            {
                return GetBoolValue(SettingId.PromptForOverwrite, true);
            }

            set
            {
                if (ContainsKey(SettingId.PromptForOverwrite))
                {
                    this[SettingId.PromptForOverwrite].SetValue(value);
                }
                else
                {
                    Add(SettingId.PromptForOverwrite, BaseOfficeSettingValue.CreateSetting(SettingId.PromptForOverwrite, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Write-only in practice. The getter throws on every call, while the setter still updates
        /// or adds the entry.
        /// </summary>
        [XmlIgnoreAttribute]
        public int PropDataUploadMax
        {
            // Reading always throws; only the setter is usable on this store.
            get
            {
                // The message points callers to RegistryOfficeSettings.Default.PropDataUploadMax
                // for reading.
                throw new InvalidOperationException("Do not use PropDataUploadMax in UserOfficeSetting. Instead use RegistryOfficeSettings.Default.PropDataUploadMax");
            }

            set
            {
                if (ContainsKey(SettingId.PropDataUploadMax))
                {
                    this[SettingId.PropDataUploadMax].SetValue(value);
                }
                else
                {
                    Add(SettingId.PropDataUploadMax, BaseOfficeSettingValue.CreateSetting(SettingId.PropDataUploadMax, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        /// <summary>
        /// Read-only, with a fallback of 0. The entry can only change through SetValue, Merge or
        /// UpdateFrom.
        /// </summary>
        [XmlIgnoreAttribute]
        public int RealTimeAppId
        {
            get
            {
                return GetIntValue(SettingId.RealTimeAppId, 0);
            }
        }

        /// <summary>
        /// Read-only string with a fixed fallback host name.
        /// </summary>
        [XmlIgnoreAttribute]
        public string RealTimeAuthHost
        {
            get
            {
                return GetStringValue(SettingId.RealTimeAuthHost, "realtime.marketdata.example");
            }
        }

        /// <summary>
        /// Read-only string that shares its fallback with RealTimeAuthHost.
        /// </summary>
        [XmlIgnoreAttribute]
        public string RealTimeRoot
        {
            get
            {
                return GetStringValue(SettingId.RealTimeRoot, "realtime.marketdata.example");
            }
        }

        /// <summary>
        /// Raised by the RightClickHotKeysEnabled setter only, and only when the value changes.
        /// </summary>
        public event RightClickHotKeysEnabledEventHandler RightClickHotKeyEnabledChanged;

        /// <summary>
        /// No handler attached means no call.
        /// </summary>
        private void OnRightClickHotKeysEnabledChanged(bool newState)
        {
            if (RightClickHotKeyEnabledChanged != null)
            {
                RightClickHotKeyEnabledChanged(newState);
            }
        }

        /// <summary>
        /// A missing entry reads as true. The setter compares against the value read through this
        /// same getter.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool RightClickHotKeysEnabled
        {
            get
            {
                return GetBoolValue(SettingId.RightClickHotKeysEnabled, true);
            }

            set
            {
                // The old value is read before the write. The change event fires only when the
                // value actually differs, and only after the store already holds the new value.
                bool originalValue = RightClickHotKeysEnabled;

                // The write happens before the event, so a handler that reads the property sees
                // the new value.
                if (ContainsKey(SettingId.RightClickHotKeysEnabled))
                {
                    this[SettingId.RightClickHotKeysEnabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.RightClickHotKeysEnabled, BaseOfficeSettingValue.CreateSetting(SettingId.RightClickHotKeysEnabled, value, OfficeSettingTypeId.Boolean));
                }

                // Example: with no entry stored, the old value reads as true. Setting false adds
                // the entry and raises the event; setting true adds it and raises nothing.
                if (originalValue != value)
                {
                    OnRightClickHotKeysEnabledChanged(value);
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool ShowRangeVRefreshOptions
        {
            get
            {
                return GetBoolValue(SettingId.ShowRangeVRefreshOptions, true);
            }

            set
            {
                if (ContainsKey(SettingId.ShowRangeVRefreshOptions))
                {
                    this[SettingId.ShowRangeVRefreshOptions].SetValue(value);
                }
                else
                {
                    Add(SettingId.ShowRangeVRefreshOptions, BaseOfficeSettingValue.CreateSetting(SettingId.ShowRangeVRefreshOptions, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool ShowUploadPrompt
        {
            get
            {
                return GetBoolValue(SettingId.ShowUploadPrompt, true);
            }

            set
            {
                if (ContainsKey(SettingId.ShowUploadPrompt))
                {
                    this[SettingId.ShowUploadPrompt].SetValue(value);
                }
                else
                {
                    Add(SettingId.ShowUploadPrompt, BaseOfficeSettingValue.CreateSetting(SettingId.ShowUploadPrompt, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A blank stored value or one that HasToken flags reads as TemplatesDirDefault, while the
        /// setter stores any string as given.
        /// </summary>
        [XmlIgnoreAttribute]
        public string TemplatesDir
        {
            get
            {
                // TemplatesDirDefault serves as the fallback for a missing entry. The check below
                // applies the same fallback to blank values and to values containing a token.
                string val = GetStringValue(SettingId.TemplatesDir, TemplatesDirDefault);
                // we don't want to give them 'PerMachine' or 'AppData' ugly paths for templates, if that's the case
                // we want to give them a human readable "Occasionally Correct" path. Paths with *{ in them should also never 
                // be returned / defaulted to
                if (string.IsNullOrWhiteSpace(val) || StringSetting.HasToken(val))
                {
                    // Covers both a blank stored path and one that StringSetting.HasToken flags.
                    return TemplatesDirDefault;
                }
                // Only values that pass both checks are returned as stored.
                return val; 
            }

            set
            {
                if (ContainsKey(SettingId.TemplatesDir))
                {
                    this[SettingId.TemplatesDir].SetValue(value);
                }
                else
                {
                    // A new entry is created with the FilePathSetting type, like the other path
                    // properties.
                    Add(SettingId.TemplatesDir, BaseOfficeSettingValue.CreateSetting(SettingId.TemplatesDir, value, OfficeSettingTypeId.FilePathSetting));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool UndoWarningAdjustRowColumnDisabled
        {
            get
            {
                return GetBoolValue(SettingId.UndoWarningAdjustRowColumnDisabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.UndoWarningAdjustRowColumnDisabled))
                {
                    this[SettingId.UndoWarningAdjustRowColumnDisabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.UndoWarningAdjustRowColumnDisabled, BaseOfficeSettingValue.CreateSetting(SettingId.UndoWarningAdjustRowColumnDisabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Has no setter here. A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool UndoWarningDisabled
        {
            get
            {
                // Read-only here. A missing entry reads as false.
                return GetBoolValue(SettingId.UndoWarningDisabled, false);
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool UndoWarningCleanUpAutoGeneratedNamedRangesDisabled
        {
            get
            {
                return GetBoolValue(SettingId.UndoWarningCleanUpAutoGeneratedNamedRangesDisabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.UndoWarningCleanUpAutoGeneratedNamedRangesDisabled))
                {
                    this[SettingId.UndoWarningCleanUpAutoGeneratedNamedRangesDisabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.UndoWarningCleanUpAutoGeneratedNamedRangesDisabled, BaseOfficeSettingValue.CreateSetting(SettingId.UndoWarningCleanUpAutoGeneratedNamedRangesDisabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool UndoWarningCleanUpUnusedNamedRangesDisabled
        {
            get
            {
                return GetBoolValue(SettingId.UndoWarningCleanUpUnusedNamedRangesDisabled, false);
            }

            set
            {
                if (ContainsKey(SettingId.UndoWarningCleanUpUnusedNamedRangesDisabled))
                {
                    this[SettingId.UndoWarningCleanUpUnusedNamedRangesDisabled].SetValue(value);
                }
                else
                {
                    Add(SettingId.UndoWarningCleanUpUnusedNamedRangesDisabled, BaseOfficeSettingValue.CreateSetting(SettingId.UndoWarningCleanUpUnusedNamedRangesDisabled, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool UnsavedNamedRangePrompt
        {
            get
            {
                return GetBoolValue(SettingId.UnsavedNamedRangePrompt, true);
            }

            set
            {
                if (ContainsKey(SettingId.UnsavedNamedRangePrompt))
                {
                    this[SettingId.UnsavedNamedRangePrompt].SetValue(value);
                }
                else
                {
                    Add(SettingId.UnsavedNamedRangePrompt, BaseOfficeSettingValue.CreateSetting(SettingId.UnsavedNamedRangePrompt, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A new entry is created with the String type.
        /// </summary>
        [XmlIgnoreAttribute]
        public string UploadCurrency
        {
            get
            {
                // A missing entry reads as "REPORTED".
                return GetStringValue(SettingId.UploadCurrency, "REPORTED");
            }

            set
            {
                if (ContainsKey(SettingId.UploadCurrency))
                {
                    this[SettingId.UploadCurrency].SetValue(value);
                }
                else
                {
                    Add(SettingId.UploadCurrency, BaseOfficeSettingValue.CreateSetting(SettingId.UploadCurrency, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "LA".
        /// </summary>
        [XmlIgnoreAttribute]
        public string UploadDataSource
        {
            get
            {
                return GetStringValue(SettingId.UploadDataSource, "LA");
            }

            set
            {
                if (ContainsKey(SettingId.UploadDataSource))
                {
                    this[SettingId.UploadDataSource].SetValue(value);
                }
                else
                {
                    Add(SettingId.UploadDataSource, BaseOfficeSettingValue.CreateSetting(SettingId.UploadDataSource, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as "MM".
        /// </summary>
        [XmlIgnoreAttribute]
        public string UploadUnit
        {
            get
            {
                return GetStringValue(SettingId.UploadUnit, "MM");
            }

            set
            {
                if (ContainsKey(SettingId.UploadUnit))
                {
                    this[SettingId.UploadUnit].SetValue(value);
                }
                else
                {
                    Add(SettingId.UploadUnit, BaseOfficeSettingValue.CreateSetting(SettingId.UploadUnit, value, OfficeSettingTypeId.String));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WarnOnSelectionUnlink
        {
            get
            {
                return GetBoolValue(SettingId.WarnOnSelectionUnlink, true);
            }

            set
            {
                if (ContainsKey(SettingId.WarnOnSelectionUnlink))
                {
                    this[SettingId.WarnOnSelectionUnlink].SetValue(value);
                }
                else
                {
                    Add(SettingId.WarnOnSelectionUnlink, BaseOfficeSettingValue.CreateSetting(SettingId.WarnOnSelectionUnlink, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WarnOnSheetUnlink
        {
            get
            {
                return GetBoolValue(SettingId.WarnOnSheetUnlink, true);
            }

            set
            {
                if (ContainsKey(SettingId.WarnOnSheetUnlink))
                {
                    this[SettingId.WarnOnSheetUnlink].SetValue(value);
                }
                else
                {
                    Add(SettingId.WarnOnSheetUnlink, BaseOfficeSettingValue.CreateSetting(SettingId.WarnOnSheetUnlink, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WarnOnWorkbookUnlink
        {
            get
            {
                return GetBoolValue(SettingId.WarnOnWorkbookUnlink, true);
            }

            set
            {
                if (ContainsKey(SettingId.WarnOnWorkbookUnlink))
                {
                    this[SettingId.WarnOnWorkbookUnlink].SetValue(value);
                }
                else
                {
                    Add(SettingId.WarnOnWorkbookUnlink, BaseOfficeSettingValue.CreateSetting(SettingId.WarnOnWorkbookUnlink, value, OfficeSettingTypeId.Boolean));
                }
            }
        }        

        /// <summary>
        /// A missing entry reads as false.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WriteCacheToLocalFile
        {
            get
            {
                return GetBoolValue(SettingId.WriteCacheToLocalFile, false);
            }

            set
            {
                if (ContainsKey(SettingId.WriteCacheToLocalFile))
                {
                    this[SettingId.WriteCacheToLocalFile].SetValue(value);
                }
                else
                {
                    Add(SettingId.WriteCacheToLocalFile, BaseOfficeSettingValue.CreateSetting(SettingId.WriteCacheToLocalFile, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Computed on every read and never stored. It is the local application data folder
        /// followed by three fixed folder names.
        /// </summary>
        [XmlIgnoreAttribute]
        public string TemplatesDirDefault
        {
            get
            {
                // The path is built with string.Format and literal backslashes rather than
                // Path.Combine.
                return string.Format("{0}\\Market Data Suite\\Office Plug-in\\Templates", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            }
        }

        /// <summary>
        /// A missing entry reads as 0. No range check on write.
        /// </summary>
        [XmlIgnoreAttribute]
        public int RealtimeSymbolLimit
        {
            get
            {
                // A missing entry reads as 0.
                return GetIntValue(SettingId.RealtimeSymbolLimit, 0);
            }

            set
            {
                if (ContainsKey(SettingId.RealtimeSymbolLimit))
                {
                    this[SettingId.RealtimeSymbolLimit].SetValue(value);
                }
                else
                {
                    Add(SettingId.RealtimeSymbolLimit, BaseOfficeSettingValue.CreateSetting(SettingId.RealtimeSymbolLimit, value, OfficeSettingTypeId.Integer));
                }
            }
        }

        #region Ribbon
        /// <summary>
        /// Holds the same entry MenuVisible uses under Excel, so writes here and reads through
        /// MenuVisible agree when Excel is the host.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool ExcelMenuVisibility
        {
            // Reads this host's key directly, whatever host is running. MenuVisible instead picks
            // the key by host.
            get { return GetBoolValue(SettingId.ExcelMenuVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.ExcelMenuVisibility))
                {
                    this[SettingId.ExcelMenuVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.ExcelMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.ExcelMenuVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry MenuVisible uses under PowerPoint. A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointMenuVisibility
        {
            get { return GetBoolValue(SettingId.PowerPointMenuVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.PowerPointMenuVisibility))
                {
                    this[SettingId.PowerPointMenuVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointMenuVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry MenuVisible uses under Word. A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordMenuVisibility
        {
            get { return GetBoolValue(SettingId.WordMenuVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.WordMenuVisibility))
                {
                    this[SettingId.WordMenuVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.WordMenuVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry MenuVisible uses under Outlook. A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool OutlookMenuVisibility
        {
            get { return GetBoolValue(SettingId.OutlookMenuVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.OutlookMenuVisibility))
                {
                    this[SettingId.OutlookMenuVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.OutlookMenuVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.OutlookMenuVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry ToolbarVisible uses under Excel. A missing entry reads as true.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool ExcelToolbarVisibility
        {
            get { return GetBoolValue(SettingId.ExcelToolbarVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.ExcelToolbarVisibility))
                {
                    this[SettingId.ExcelToolbarVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.ExcelToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.ExcelToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry ToolbarVisible uses under PowerPoint.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool PowerPointToolbarVisibility
        {
            get { return GetBoolValue(SettingId.PowerPointToolbarVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.PowerPointToolbarVisibility))
                {
                    this[SettingId.PowerPointToolbarVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.PowerPointToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.PowerPointToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry ToolbarVisible uses under Word.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool WordToolbarVisibility
        {
            get { return GetBoolValue(SettingId.WordToolbarVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.WordToolbarVisibility))
                {
                    this[SettingId.WordToolbarVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.WordToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.WordToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }

        /// <summary>
        /// Same entry ToolbarVisible uses under Outlook.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool OutlookToolbarVisibility
        {
            get { return GetBoolValue(SettingId.OutlookToolbarVisibility, true); }

            set
            {
                if (ContainsKey(SettingId.OutlookToolbarVisibility))
                {
                    this[SettingId.OutlookToolbarVisibility].SetValue(value);
                }
                else
                {
                    Add(SettingId.OutlookToolbarVisibility, BaseOfficeSettingValue.CreateSetting(SettingId.OutlookToolbarVisibility, value, OfficeSettingTypeId.Boolean));
                }
            }
        }
        #endregion

        /// <summary>
        /// Each read parses the stored XML again into a new ColorPalette. Changing the returned
        /// object stores nothing until it is assigned back through the setter.
        /// </summary>
        [XmlIgnoreAttribute]
        public ColorPalette ColorPaletteSettings
        {
            get
            {
                // A missing entry deserializes the built-in default palette. A value that is not a
                // string setting also falls back to that default. An empty stored string yields
                // null.
                return Deserialize<ColorPalette>(GetStringValue(SettingId.ColorPaletteSettings, s_defaultColorXML));
            }

            // Assigning null serializes to null, and that null is what gets stored.
            set
            {
                if (ContainsKey(SettingId.ColorPaletteSettings))
                {
                    // The palette is stored as an XML string. New entries are created with the XML
                    // setting type.
                    this[SettingId.ColorPaletteSettings].SetValue(Serialize<ColorPalette>(value));
                }
                else
                {
                    // Created with the XML setting type. The getter reads through GetStringValue,
                    // so it finds the value only if that type produces a StringSetting entry.
                    Add(SettingId.ColorPaletteSettings, BaseOfficeSettingValue.CreateSetting(SettingId.ColorPaletteSettings, Serialize<ColorPalette>(value), OfficeSettingTypeId.XML));
                }
            }
        }

        #endregion

        #endregion

        #endregion
                
        #region Database Info

        /// <summary>
        /// Default palette used when no ColorPaletteSettings entry exists. Its utf-16 declaration
        /// matches what Serialize writes, and Deserialize reads it through the same XmlSerializer.
        /// </summary>
        private static string s_defaultColorXML = "<?xml version=\"1.0\" encoding=\"utf-16\"?><ColorPalette " +
            "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "<ColorsHex><string>#000000</string><string>#993300</string><string>#333300</string><string>#003300</string>" +
            "<string>#003366</string><string>#000080</string><string>#333399</string><string>#333333</string><string>#800000</string>" +
            "<string>#ff6600</string><string>#808000</string><string>#008000</string><string>#008080</string><string>#0000ff</string><string>#666699</string>" +
            "<string>#808080</string><string>#ff0000</string><string>#ff9900</string><string>#99cc00</string><string>#339966</string><string>#33cccc</string>" +
            "<string>#3366ff</string><string>#800080</string><string>#969696</string><string>#ff00ff</string><string>#ffcc00</string><string>#ffff00</string>" +
            "<string>#00ff00</string><string>#00ffff</string><string>#00ccff</string><string>#993366</string><string>#c0c0c0</string><string>#ff99cc</string>" +
            "<string>#ffcc99</string><string>#ffff99</string><string>#ccffcc</string><string>#ccffff</string><string>#99ccff</string><string>#cc99ff</string>" +
            "<string>#ffffff</string><string>#9999ff</string><string>#993366</string><string>#ffffcc</string><string>#ccffff</string><string>#660066</string>" +
            "<string>#ff8080</string><string>#0066cc</string><string>#ccccff</string><string>#000080</string><string>#ff00ff</string><string>#ffff00</string>" +
            "<string>#00ffff</string><string>#800080</string><string>#800000</string><string>#008080</string><string>#0000ff</string></ColorsHex></ColorPalette>";


        #endregion
    }
}
