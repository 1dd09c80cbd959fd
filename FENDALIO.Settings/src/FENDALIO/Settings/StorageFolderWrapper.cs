/*
 * Reads and writes office settings in a storage folder resolved once through the service locator,
 * and supplies defaults from JSON resources embedded in the assembly. Calls go through
 * StaticMethodsWrapper, which wraps that folder on first use unless another wrapper was assigned.
 * Defaults load on the first lookup into a key-to-text dictionary, and GetStorageItemOrDefault
 * converts the default text to the requested type before asking the store.
 */
using System;
using FENDALIO.Logging;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Practices.ServiceLocation;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.Settings;

namespace FENDALIO.Settings
{
    public static class StorageFolderWrapper
    {
        #region Public Properties

        /// <summary>
        /// Resolved when the class is first used; a failure here surfaces as a
        /// TypeInitializationException from any member.
        /// </summary>
        private static readonly StorageFolder _officeStorageFolder = ServiceLocator.Current.GetInstance<StorageFolder>("settings\\office");

        private static IStaticStorageMethodsWrapper _staticMethodsWrapper;
        public static IStaticStorageMethodsWrapper StaticMethodsWrapper
        {
            get
            {
                if (_staticMethodsWrapper == null)
                {
                    _staticMethodsWrapper = new StaticStorageMethodsWrapper(_officeStorageFolder);
                }

                return _staticMethodsWrapper;
            }
            set => _staticMethodsWrapper = value;
        }

        private static Dictionary<string, string> _defaultSettings = null;
        public static string _defaultCellProperties = "DefaultCellProperties";

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Starts from the DefaultSettings.json map, then sets the key-binding, quick-key cycle and
        /// cell-property entries from their own resource files, replacing same-named entries; the
        /// two custom format entries default to an empty JSON array.
        /// </summary>
        private static void InitializeStorageFolderWrapper()
        {
            _defaultSettings = JsonConvert.DeserializeObject<Dictionary<string, string>>(GetResourceAsString("Resources.DefaultSettings.json"));
            _defaultSettings["excelKeyBindings"] = GetResourceAsString("Resources.DefaultExcelKeyBindings.json");
            _defaultSettings["powerPointKeyBindings"] = GetResourceAsString("Resources.DefaultPowerPointKeyBindings.json");
            _defaultSettings["wordKeyBindings"] = GetResourceAsString("Resources.DefaultWordKeyBindings.json");
            _defaultSettings["excelQuickKeyCycleSettings"] = GetResourceAsString("Resources.DefaultExcelQuickKeyCycleSettings.json");
            _defaultSettings["pptQuickKeyCycleSettings"] = GetResourceAsString("Resources.DefaultPowerPointQuickKeyCycleSettings.json");
            _defaultSettings["ExcelCustomFormatStyles"] = "[]";
            _defaultSettings["ExcelCustomFormatCycles"] = "[]";
            _defaultSettings[_defaultCellProperties] = GetResourceAsString("Resources.DefaultCellProperties.json");
        }

        public static void SetStorageItem(string key, object value)
        {
            StaticMethodsWrapper.SetStoreItemValue(key, value);
        }

        /// <summary>
        /// The default text goes through Convert.ChangeType, so T must be a type that string
        /// converts to, such as int when the default is "5"; a missing key throws before the store
        /// is read.
        /// </summary>
        public static T GetStorageItemOrDefault<T>(string key)
        {
            T defaultValue = (T)Convert.ChangeType(GetDefaultValueFromResource(key), typeof(T));
            return StaticMethodsWrapper.GetStoreItemValue(key, defaultValue);
        }

        /// <summary>
        /// A key absent from the defaults raises KeyNotFoundException, which is logged and rethrown
        /// as ArgumentNullException with the original as inner exception.
        /// </summary>
        private static string GetDefaultValueFromResource(string key)
        {
            string defaultJson = "";
            try
            {

                if (_defaultSettings == null)
                {
                    InitializeStorageFolderWrapper();
                }

                defaultJson = _defaultSettings[key];
            }
            catch (Exception ex)
            {
                defaultJson = "{}";
                Logger.Default.Error(ex, key + " cannot be added. Add default value to DefaultSettings.json");
                throw new ArgumentNullException(ResourceStrings.Settings_ItemNotFoundInDefaultSettings, ex);
            }

            return defaultJson;
        }

        /// <summary>
        /// Compares with default(T), so for a value type a stored 0 or false also counts as null.
        /// </summary>
        public static bool CheckIfStorageItemIsNull<T>(string key)
        {
            T value = default;
            value = StaticMethodsWrapper.GetStoreItemValue<T>(key);
            if (EqualityComparer<T>.Default.Equals(value, default(T)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resource names get the "MITEZA.Settings." prefix; a missing resource or an IOException
        /// gives null instead of throwing.
        /// </summary>
        internal static string GetResourceAsString(string resourcePath)
        {
            try
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MITEZA.Settings." + resourcePath))
                {
                    if (stream == null)
                        return null;
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (IOException)
            {
                return null;
            }
        }

        #endregion Methods
    }
}
