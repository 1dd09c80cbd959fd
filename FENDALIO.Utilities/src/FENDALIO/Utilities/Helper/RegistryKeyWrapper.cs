using FENDALIO.SystemConfiguration;
using System;
using System.IO;
using Microsoft.Win32;
namespace FENDALIO.Utilities.Helper
{
    /// <summary>
    /// A wrapper only stores the hive, the path and the view. Every operation opens and closes the
    /// key again, so a wrapper can point to a key that does not exist.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.CentralAdminUsage", "CSE0003:Use Confirm to find sites, not Administration.", Justification = "We use this to read the machine registry, which is unrelated to CentralAdmin")]
    public class RegistryKeyWrapper
    {
        /// <summary>
        /// Returns a <see cref="RegistryKeyWrapper"/> corresponding to the <see cref="Registry.ClassesRoot"/> registry rey
        /// </summary>
        public static RegistryKeyWrapper ClassesRoot => new RegistryKeyWrapper(Registry.ClassesRoot, RegistryHive.ClassesRoot);

        /// <summary>
        /// Returns a <see cref="RegistryKeyWrapper"/> corresponding to the <see cref="Registry.CurrentUser"/> registry rey
        /// </summary>
        public static RegistryKeyWrapper CurrentUser => new RegistryKeyWrapper(Registry.CurrentUser, RegistryHive.CurrentUser);

        /// <summary>
        /// Returns a <see cref="RegistryKeyWrapper"/> corresponding to the <see cref="Registry.LocalMachine"/> registry rey
        /// </summary>
        public static RegistryKeyWrapper LocalMachine => new RegistryKeyWrapper(Registry.LocalMachine, RegistryHive.LocalMachine);

        /// <summary>
        /// Only 32-bit and 64-bit map to a view; any other value throws ArgumentException.
        /// </summary>
        public static RegistryView GetRegistryView(CpuArchitecture bitness)
        {
            if (bitness == CpuArchitecture.CpuArchitecture32bit)
            {
                return RegistryView.Registry32;
            }
            else if (bitness == CpuArchitecture.CpuArchitecture64bit)
            {
                return RegistryView.Registry64;
            }
            else
            {
                throw new ArgumentException(@"The process architecture " + bitness.ToString() + @" is  not recognized");
            }
        }

        public RegistryView RegistryView { get; set; }

        /// <summary>
        /// Registry hive
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = @"Reviewed. Registry hive eso int")]
        public RegistryKey HiveRoot { get; private set; }

        public RegistryHive Hive { get; private set; }

        /// <summary>
        /// Path of this registry key, relative to the hive root
        /// </summary>
        public string KeyPath { get; private set; }

        private RegistryKeyWrapper(RegistryKey hiveRoot, RegistryHive hive, string keyPath)
            : this(hiveRoot, hive, keyPath, RegistryView.Default)
        { }
        private RegistryKeyWrapper(RegistryKey hiveRoot, RegistryHive hive, string keyPath, RegistryView view)
        {
            HiveRoot = hiveRoot;
            Hive = hive;
            KeyPath = keyPath == null ? string.Empty : keyPath;
            RegistryView = view;
        }
        private RegistryKeyWrapper(RegistryKey hiveRoot, RegistryHive hive)
            : this(hiveRoot, hive, string.Empty)
        { }

        #region Traversal

        /// <summary>
        /// Gets a wrapper for a registry subkey
        /// </summary>
        /// <param name="subKeyPath">Path of the subkey relative to the current registry key</param>
        public RegistryKeyWrapper GetSubKeyWrapper(string subKeyPath)
        {
            // The child keeps the parent's view. Path.Combine joins with a backslash, but a rooted
            // subKeyPath replaces the current path.
            return new RegistryKeyWrapper(HiveRoot, Hive, Path.Combine(KeyPath, subKeyPath), RegistryView);
        }

        /// <summary>
        /// Gets a wrapper for a registry subkey, with specified RegistryView
        /// </summary>
        /// <param name="subKeyPath">Path of the subkey relative to the current registry key</param>
        /// <param name="view">the requested key view</param>
        public RegistryKeyWrapper GetSubKeyWrapper(string subKeyPath, RegistryView view)
        {
            return new RegistryKeyWrapper(HiveRoot, Hive, Path.Combine(KeyPath, subKeyPath), view);
        }

        /// <summary>
        /// Gets a wrapper for a registry subkey, with specified bitness
        /// </summary>
        /// <param name="subKeyPath">Path of the subkey relative to the current registry key</param>
        /// <param name="bitness">the requested bitness</param>
        public RegistryKeyWrapper GetSubKeyWrapper(string subKeyPath, CpuArchitecture bitness)
        {
            return GetSubKeyWrapper(subKeyPath, GetRegistryView(bitness));
        }

        /// <summary>
        /// Gets a wrapper for the parent registry key
        /// </summary>
        /// <returns>the wrapper for the parent key: if current key is HKEY_LOCAL_MACHINE \ Software, returns HKEY_LOCAL_MACHINE. if the current key is already a hive root, returns null.</returns>
        public RegistryKeyWrapper GetParentKeyWrapper()
        {
            if (string.IsNullOrEmpty(KeyPath))
            {
                return null; // already at top level, return null
            }

            // Only the last path segment is removed; for example, Software\Microsoft becomes
            // Software, and Software becomes the hive root with an empty path.
            int lastIndex = KeyPath.LastIndexOf(@"\");
            if (lastIndex < 0)
            {
                return new RegistryKeyWrapper(HiveRoot, Hive, string.Empty, RegistryView);
            }
            return new RegistryKeyWrapper(HiveRoot, Hive, KeyPath.Remove(lastIndex), RegistryView);
        }

        /// <summary>
        /// Retrieves an array of subkeys at this key, reified with strings
        /// </summary>
        public string[] GetSubKeyNames()
        {
            // This returns null rather than an empty array when the key is missing.
            using (RegistryKey key = Get())
            {
                if (key != null)
                {
                    return key.GetSubKeyNames();
                }
            }

            return null;
        }
        #endregion

        #region RegistryKey

        /// <summary>
        /// Returns the RegistryKey object corresponding to this RegistryWrapper object, or null if the key does not exist.
        /// </summary>
        public RegistryKey Get(bool forWriting)
        {
            // The view values match Microsoft.Win32.RegistryView, so the cast keeps the requested
            // view. The base key is disposed, but the returned subkey stays open and the caller
            // must dispose it.
            using (RegistryKey hiveRegistryKey = RegistryKey.OpenBaseKey(Hive, (Microsoft.Win32.RegistryView)RegistryView))
                return hiveRegistryKey.OpenSubKey(KeyPath, forWriting);
        }

        /// <summary>
        /// Returns the RegistryKey object corresponding to this RegistryWrapper object, or null if the key does not exist
        /// </summary>
        public RegistryKey Get()
        {
            return Get(false);
        }

        /// <summary>
        /// Returns the value of the Default value for a registry key, as a string (if key or null if the key does not exists)
        /// </summary>
        public string GetDefaultValueAsString()
        {
            return GetValueAsString(string.Empty);
        }

        /// <summary>
        /// Returns the value of a registry key, as a string (if key or null if the key does not exists)
        /// </summary>
        /// <param name="valueName">registry value name</param>
        public string GetValueAsString(string valueName)
        {
            string retVal = null;
            object value = GetValue(valueName);
            if (value != null)
            {
                retVal = value.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Gets the value associated with the specified name
        /// </summary>
        public object GetValue(string valueName)
        {
            return GetValue(valueName, null);
        }

        /// <summary>
        /// Retrieves the value associated with the specified name. Returns the default value if name does not exist.
        /// </summary>
        /// <param name="valueName">The name of the value to retrieve</param>
        /// <param name="defaultValue">The value to return if name does not exist</param>
        public object GetValue(string valueName, object defaultValue)
        {
            object value = null;
            using (RegistryKey key = Get())
            {
                if (key != null)
                {
                    value = key.GetValue(valueName);
                }
            }

            // A value that exists but is stored as null cannot be told apart from a missing one;
            // both give defaultValue.
            return value == null ? defaultValue : value;
        }

        /// <summary>
        /// Retrieves a string array containing all the value names associated with this key
        /// </summary>
        public string[] GetValueNames()
        {
            string[] result = null;
            using (RegistryKey key = Get())
            {
                if (key != null)
                {
                    result = key.GetValueNames();
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the default value for this key
        /// </summary>
        public bool SetDefaultValue(object value)
        {
            return SetValue(string.Empty, value);
        }

        /// <summary>
        /// Sets the value  of a name/value pair in the registry key.
        /// If name does not exist in the given key, the name/value pair is added to the key
        /// </summary>
        public bool SetValue(string valueName, object value)
        {
            // Writes need the key opened for writing; a missing key gives false, and nothing is
            // created.
            using (RegistryKey key = Get(true))
            {
                if (key != null)
                {
                    key.SetValue(valueName, value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Removes the specified named value from the current registry key
        /// </summary>
        /// <param name="valueName">name of the value to delete</param>
        public void DeleteValue(string valueName)
        {
            using (RegistryKey key = Get(true))
            {
                if (key != null)
                {
                    // Passing false means a missing value is ignored instead of raising an
                    // exception.
                    key.DeleteValue(valueName, false);
                };
            }
        }

        /// <summary>
        /// Creates a new subkey or opens an existing subkey
        /// </summary>
        public RegistryKeyWrapper Create()
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(Hive, (Microsoft.Win32.RegistryView)RegistryView))
                key.CreateSubKey(KeyPath).Close();

            return this;
        }

        /// <summary>
        /// Returns true of false whether this key exists
        /// </summary>
        public bool Exists()
        {
            using (RegistryKey key = Get())
            {
                return key != null;
            }
        }

        /// <summary>
        /// Deletes a subKey and any child subkeys recursively
        /// </summary>
        public void Delete()
        {
            // An empty path is skipped so the whole hive is never targeted.
            if (!string.IsNullOrEmpty(KeyPath) && Exists())
            {
                // Deleting opens the base key in the wrapper's RegistryView, the same view
                // Exists checked.
                using (RegistryKey key = RegistryKey.OpenBaseKey(Hive, (Microsoft.Win32.RegistryView)RegistryView))
                    key.DeleteSubKeyTree(KeyPath);
            }
        }
        #endregion

    }
}
