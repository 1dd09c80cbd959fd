/*
 * Extension methods that keep storage folder items as JSON strings. SetStoreItemValue wraps a
 * value in an object with "key" and "value" properties. GetStoreItemValue parses that object and
 * converts its "value" token, while GetStoreItem converts the whole stored string directly. Both
 * getters return the supplied default for a missing or empty item, a null conversion result, or
 * any exception.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    public static class StorageFolderUtilities
    {
        public const string KeyName = "key";
        public const string ValueName = "value";

        public static TResult GetStoreItemValue<TResult>(
          this StorageFolder storageFolder,
          string itemName,
          TResult defaultValue = default (TResult))
        {
            try
            {
                string input = (string)storageFolder[itemName];
                if (string.IsNullOrEmpty(input))
                    return defaultValue;
                JToken token;
                JObject jobject = JObject.Parse(input);
                // For example, a stored {"key":"Count","value":5} read with TResult int yields 5,
                // and a JSON null yields defaultValue.
                return jobject != null && jobject.TryGetValue(ValueName, out token) ? (TResult)(StorageFolderUtilities.ConvertJsonValue(token, typeof(TResult)) ?? (object)defaultValue) : defaultValue;
            }
            catch (Exception ex)
            {
                // Everything is swallowed here, including invalid JSON and a stored value that is
                // not a string.
                return defaultValue;
            }
        }

        public static TResult GetStoreItem<TResult>(
          this StorageFolder storageFolder,
          string itemName,
          TResult defaultValue = default (TResult))
        {
            try
            {
                string input = (string)storageFolder[itemName];
                if (string.IsNullOrEmpty(input))
                    return defaultValue;
                // The string is converted implicitly into a string JValue, so a stored "true" read
                // as bool goes through ChangeType and gives true.
                object jsonValue = StorageFolderUtilities.ConvertJsonValue((JToken)input, typeof(TResult));
                return jsonValue != null ? (TResult)jsonValue : defaultValue;
            }
            catch (Exception ex)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// A null token gives the type's default. Arrays and objects go through ToObject. A
        /// nullable target with a null value gives the default, and otherwise the underlying type
        /// is used. Scalars are converted with ChangeType under the invariant culture, for example
        /// "42" to int gives 42. A null scalar for a non-nullable type returns null, and callers
        /// replace that with their default.
        /// </summary>
        private static object ConvertJsonValue(JToken token, Type resultType)
        {
            if (token == null)
                return ReflectionUtilities.GetDefaultType(resultType);
            if (token.GetType().IsAssignableFrom(resultType) && resultType != typeof(IComparable) && resultType != typeof(IFormattable))
                return Convert.ChangeType(token, resultType);
            if (!(token is JValue jvalue))
                return token.ToObject(resultType);
            if (ReflectionUtilities.IsNullableType(resultType))
            {
                if (jvalue.Value == null)
                    return ReflectionUtilities.GetDefaultType(resultType);
                resultType = Nullable.GetUnderlyingType(resultType);
            }
            return jvalue.Value != null ? Convert.ChangeType(jvalue.Value, resultType, CultureInfo.InvariantCulture) : null;
        }

        public static void SetStoreItemValue(
          this StorageFolder storageFolder,
          string itemName,
          object value)
        {
            storageFolder[itemName] = new JObject(
                new JProperty(KeyName, itemName),
                new JProperty(ValueName, value)).ToString();
        }

        public static bool TrySetStoreItemValue(
          this StorageFolder storageFolder,
          string itemName,
          object value)
        {
            // Returns false without writing only when a non-null string is already stored and the
            // folder reports the item as present.
            if ((string)storageFolder[itemName] != null && storageFolder.HasItem(itemName))
                return false;
            storageFolder.SetStoreItemValue(itemName, value);
            return true;
        }

        public static bool RemoveStoreItemValue(this StorageFolder storageFolder, string itemName)
        {
            return storageFolder.RemoveItem(itemName);
        }
    }
}
