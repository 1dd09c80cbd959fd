using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Statically Typed OfficeSetting Object for setting that contain list values
    /// </summary>
    [Serializable]
    public abstract class BaseOfficeListSettingValue : BaseOfficeSettingValue
    {
        /// <summary>
        /// Get string val. Must be implemented on derived object
        /// </summary>
        /// <returns>String val.</returns>
        protected abstract List<string> GetStringValues();

        /// <summary>
        /// Gets or sets the original value string
        /// </summary>
        [System.Xml.Serialization.XmlElement("ListOriginalValue")]
        protected List<string> OriginalValueList { get; set; }

        /// <summary>
        /// The last saved value of the DatabaseValue
        /// </summary>
        [System.Xml.Serialization.XmlElement("ListDatabaseValue")]
        public List<string> DatabaseValueList { get; set; }

        /// <summary>
        /// Changes the value to the input value and sets the IsDirty property based on input and the saved value.
        /// </summary>
        /// <param name="value">The new value for the setting</param>
        /// <returns>If the value is dirty</returns>
        public override bool SetValue(object value)
        {
            // The value changes first, then its string list is taken as the new database value and
            // compared to the original.
            this.ChangeValue(value);
            DatabaseValueList = this.GetStringValues();
            // The comparison is unordered and ignores duplicates, so reordering a list does not
            // make it dirty.
            this.IsDirty = !OriginalValueList.IsEquivalent(DatabaseValueList);
            return this.IsDirty;
        }

        /// <summary>
        /// Gets the string value.
        /// </summary>
        protected override string GetStringValue()
        {
            throw new InvalidOperationException(MITEZA.Localization.ResourceStrings.Settings_CallGetString);
        }

        /// <summary>
        /// Sets the initial values specified in the database into the this object.
        /// </summary>
        /// <param name="initialValues">The initial values.</param>
        public virtual void SetInitialValues(List<string> initialValues)
        {
            // The original and database values refer to the same list instance.
            OriginalValueList = initialValues;
            DatabaseValueList = initialValues;
            ChangeValue(initialValues);
        }

        /// <summary>
        /// Gets the description value.
        /// </summary>
        /// <returns>
        /// Description of current value.
        /// </returns>
        protected override string GetDescriptionValue()
        {
            return DatabaseValueList.Join(", ");
        }

        /// <summary>
        /// Gets the input for database.
        /// </summary>
        /// <returns></returns>
        public override List<UnparsedSetting> GetInputForDatabase()
        {
            var sortOrder = 0;
            // An empty or missing list is stored as one row with an empty value so the setting
            // still has a row.
            if (DatabaseValueList == null || DatabaseValueList.Count == 0)
            {
                return new List<UnparsedSetting>() 
                    { new UnparsedSetting(){SettingId = this.SettingId, RawValue = string.Empty, 
                        SortOrder = ++sortOrder} };
            }
            // Sort order starts at 1 and follows list order; a list of a, b, c gives rows 1, 2 and
            // 3.
            return DatabaseValueList.Select(t => new UnparsedSetting(){SettingId = this.SettingId, RawValue = t, SortOrder = ++sortOrder}).ToList();
        }
    }

    /// <summary>
    /// Common Extension function
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Determines whether two enumerable are the same
        /// </summary>
        /// <param name="first">The first.</param>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the two enumerable are the same; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEquivalent(this IEnumerable<string> first, IEnumerable<string> other)
        {
            if (first == null && other == null)
            {
                return true;
            }
            else if (first == null || other == null)
            {
                return false;
            }

            // Count enumerates each sequence once before the contents are walked.
            if (first.Count() != other.Count())
            {
                return false;
            }
            else
            {
                var dictionary = new Dictionary<string, string>();
                foreach (var item in first)
                {
                    // Items are gathered as a set, so ["a","a","b"] and ["a","b","b"] count as
                    // equivalent.
                    dictionary[item] = item;
                }

                foreach (var item in other)
                {
                    if(!dictionary.ContainsKey(item))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
