using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using FENDALIO.SystemConfiguration;
using System.IO;
using FENDALIO.Logging;

namespace MITEZA.PluginManager.Model
{
    /// <summary>
    /// Values equal those of Microsoft.Win32.RegistryView, so the cast in Get and Create maps them
    /// directly.
    /// </summary>
    public enum RegistryView
    {
        Default = 0,
        Registry64 = 0x100,
        Registry32 = 0x200
    }

    /// <summary>
    /// Holds only a hive, path and view; every read or write opens and closes the real key, so a
    /// wrapper for a missing key is valid and never null.
    /// </summary>
    public class RegistryKeyWrapper
    {
        #region static creators
        public static RegistryKeyWrapper ClassesRoot
        {
            get { return new RegistryKeyWrapper(Registry.ClassesRoot, RegistryHive.ClassesRoot); }
        }

        public static RegistryKeyWrapper CurrentUser
        {
            get { return new RegistryKeyWrapper(Registry.CurrentUser, RegistryHive.CurrentUser); }
        }

        public static RegistryKeyWrapper LocalMachine
        {
            get { return new RegistryKeyWrapper(Registry.LocalMachine, RegistryHive.LocalMachine); }
        }

        /// <summary>
        /// Maps process bitness to a view; any other architecture throws ArgumentException.
        /// </summary>
        public static RegistryView GetRegistryView(CpuArchitecture bitness)
        {
            if (bitness == CpuArchitecture.x86)
            {
                return RegistryView.Registry32;
            }
            else if (bitness == CpuArchitecture.x64)
            {
                return RegistryView.Registry64;
            }
            else
            {
                throw new ArgumentException("The process architecture " + bitness.ToString() + " is  not recognized");
            }
        }

        #endregion static creators

        #region members

        /// <summary>
        /// Settable, unlike the other members; subkeys created later inherit whatever view is set
        /// when they are made.
        /// </summary>
        public RegistryView RegistryView { get; set; }
        /// <summary>
        /// Not used for access; all operations reopen the base key through Hive and
        /// RegistryView.
        /// </summary>
        public RegistryKey HiveRoot { get; private set; }
        public RegistryHive Hive { get; private set; }

        public string KeyPath { get; private set; }


        #endregion members

        #region ctors

        private RegistryKeyWrapper(RegistryKey hiveRoot, RegistryHive hive, string keyPath)
            : this(hiveRoot, hive, keyPath, RegistryView.Default)
        {
        }

        private RegistryKeyWrapper(RegistryKey hiveRoot, RegistryHive hive, string keyPath, RegistryView view)
        {
            this.HiveRoot = hiveRoot;
            this.Hive = hive;
            // A null path is stored as empty, which marks the hive root.
            this.KeyPath = keyPath == null ? string.Empty : keyPath;
            this.RegistryView = view;
        }

        private RegistryKeyWrapper(RegistryKey hiveRoot, RegistryHive hive)
            : this(hiveRoot, hive, string.Empty)
        {
        }

        #endregion ctors

        #region methods

        public RegistryKeyWrapper GetSubKeyWrapper(string subKeyPath)
        {
            // Path.Combine joins with a backslash, e.g. "Software" and "Microsoft" give
            // "Software\Microsoft".
            return new RegistryKeyWrapper(this.HiveRoot, this.Hive, Path.Combine(this.KeyPath, subKeyPath), this.RegistryView);
        }
        public RegistryKeyWrapper GetSubKeyWrapper(string subKeyPath, RegistryView view)
        {
            return new RegistryKeyWrapper(this.HiveRoot, this.Hive, Path.Combine(this.KeyPath, subKeyPath), view);
        }
        public RegistryKeyWrapper GetSubKeyWrapper(string subKeyPath, CpuArchitecture bitness)
        {
            return this.GetSubKeyWrapper(subKeyPath, GetRegistryView(bitness));
        }
        /// <summary>
        /// Returns null for the root; a single-level path like "Software" gives the root with an
        /// empty path.
        /// </summary>
        public RegistryKeyWrapper GetParentKeyWrapper()
        {
            if (string.IsNullOrEmpty(this.KeyPath))
            {
                // It's the root, so return null
                return null;
            }


            int subkeyName = this.KeyPath.LastIndexOf("\\");
            if (subkeyName < 0)
            {
                return new RegistryKeyWrapper(this.HiveRoot, this.Hive, string.Empty, this.RegistryView);
            }

            return new RegistryKeyWrapper(this.HiveRoot, this.Hive, this.KeyPath.Remove(subkeyName), this.RegistryView);
        }

        /// <summary>
        /// Gets this registry key's subkey names.
        /// </summary>
        public string[] GetSubKeyNames()
        {
            using (RegistryKey thisKey = this.Get())
            {
                if (thisKey != null)
                {
                    return thisKey.GetSubKeyNames();
                }
            }

            return null;
        }

        /// <summary>
        /// The base key is disposed after opening; the returned subkey stays open and the caller
        /// must dispose it.
        /// </summary>
        public RegistryKey Get(bool forWriting)
        {
            using (RegistryKey hiveRoot = RegistryKey.OpenBaseKey(this.Hive, (Microsoft.Win32.RegistryView)this.RegistryView))
            {
                return hiveRoot.OpenSubKey(this.KeyPath, forWriting);
            }
        }

        public RegistryKey Get()
        {
            return Get(false);
        }

        /// <summary>
        /// Gets the (unnamed) default value from the registry as a string, returning null if the value or the key doesn't exist.
        /// </summary>
        public string GetDefaultValueAsString()
        {
            return GetValueAsString("");
        }
        public string GetValueAsString(string valueName)
        {
            string retVal = null;
            var value = this.GetValue(valueName);
            if (value != null)
            {
                retVal = value.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Gets the named value from the registry, returning null if the value or the key doesn't exist.
        /// To get the (unnamed) default value, use an empty string as the value name.
        /// </summary>
        public object GetValue(string valueName)
        {
            return this.GetValue(valueName, null);
        }

        /// <summary>
        /// Throws InvalidCastException if the value is stored as anything but a DWORD; a missing
        /// value gives -1.
        /// </summary>
        public int GetValueAsInt(string valueName)
        {
            return (int)this.GetValue(valueName, -1);
        }

        /// <summary>
        /// Gets the named value from the registry.
        /// To get the (unnamed) default value, use an empty string as the value name.
        /// </summary>
        public object GetValue(string valueName, object defaultValue)
        {
            object retVal = null;
            using (RegistryKey key = this.Get())
            {
                if (key != null)
                {
                    retVal = key.GetValue(valueName);
                }
            }

            return retVal == null ? defaultValue : retVal;
        }

        public string[] GetValueNames()
        {
            string[] retVal = null;
            using (RegistryKey key = this.Get())
            {
                if (key != null)
                {
                    retVal = key.GetValueNames();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets the (unnamed) default value in the registry.
        /// </summary>
        /// <returns>true if the value was set.</returns>
        public bool SetDefaultValue(object value)
        {
            return this.SetValue(string.Empty, value);
        }

        /// <summary>
        /// Sets the named value in the registry.
        /// To set the (unnamed) default value, use an empty string as the value name.
        /// </summary>
        /// <returns>true if the value was set.</returns>
        public bool SetValue(string valueName, object value)
        {
            // Returns false if the key doesn't exist; it is not created here.
            using (RegistryKey key = this.Get(true))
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

        public void DeleteValue(string valueName)
        {
            using (RegistryKey key = this.Get(true))
            {
                if (key != null)
                {
                    // false means a missing value is ignored instead of throwing.
                    key.DeleteValue(valueName, false);
                }
            }
        }

        /// <summary>
        /// Creates the registry key. Returns itself.
        /// </summary>
        public RegistryKeyWrapper Create()
        {
            // CreateSubKey opens existing keys too, so calling this on an existing key is
            // harmless.
            using (RegistryKey hiveRoot = RegistryKey.OpenBaseKey(this.Hive, (Microsoft.Win32.RegistryView)this.RegistryView))
            {
                hiveRoot.CreateSubKey(this.KeyPath).Close();
            }
            return this;
        }

        /// <summary>
        /// If at registry key exists, then returns true.
        /// </summary>
        /// <returns>true if the registry key is found; otherwise false.</returns>
        public bool Exists()
        {
            using (RegistryKey key = this.Get())
            {
                return key != null;
            }
        }

        /// <summary>
        /// Deletes through the base key opened in RegistryView, the same view Exists checks.
        /// </summary>
        public void Delete()
        {
            if (!string.IsNullOrEmpty(this.KeyPath) && this.Exists())
            {
                using (RegistryKey hiveRoot = RegistryKey.OpenBaseKey(this.Hive, (Microsoft.Win32.RegistryView)this.RegistryView))
                {
                    hiveRoot.DeleteSubKeyTree(this.KeyPath);
                }
            }
        }
        #endregion methods

    }
}
