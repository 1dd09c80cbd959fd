using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Class that defines the structure of the import/export JSON
    /// </summary>
    public class SettingsJsonObject
    {
        /// <summary>
        /// Key information for this settings object
        /// </summary>
        public string Key;
        /// <summary>
        /// Value information for this settings object
        /// </summary>
        public Dictionary<string, string> Value;

        /// <summary>
        /// Parameterized Constructor for JsonSettingsObject which allows Keys and Values to be defined when the object is created
        /// </summary>
        /// <param name="key">Key information for the JSON settings object</param>
        /// <param name="value">Value information for the JSON settings object</param>

        public SettingsJsonObject(string key, Dictionary<string, string> value)
        {
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// Overrides the Equals operation for this object
        /// </summary>
        /// <param name="obj">Object to be compared for equality</param>
        /// <returns>Bool 'True' when object Keys are the same and 'False' otherwise</returns>

        public override bool Equals(object obj)
        {
            var objectToBeEvaluated = obj as SettingsJsonObject;
            if (objectToBeEvaluated == null)
            {
                return false;
            }
            return Key.Equals(objectToBeEvaluated.Key);
        }

        /// <summary>
        /// Overrides the GetHashCode operation for this object
        /// </summary>
        /// <returns>A hash code for string objects</returns>
        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }
    }
}
