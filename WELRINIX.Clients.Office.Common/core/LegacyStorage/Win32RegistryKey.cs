using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    /// <summary>
    /// Win32RegistryKey class is a wrapper for Windows Microsofts RegistryKey class
    /// </summary>
    public class Win32RegistryKey : IRegistryKeyProvider
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Win32RegisteryKey using as Win32 RegistryKey as its inner key management class.
        /// </summary>
        /// <param name="registryKey">Microsoft key object to use to implement the registry access.</param>
        public Win32RegistryKey(Microsoft.Win32.RegistryKey registryKey)
        {
            // A null key is rejected here, so the other members never check for it.
            Guard.ArgumentNotNull(registryKey, "registryKey");
            this.wrappedKey = registryKey;
        }
        #endregion

        #region IRegistryKeyProvider Members

        /// <summary>
        /// Open registry key name using the MS .NET Framework RegistryKey class wrapped by this class
        /// </summary>
        /// <param name="name">Name of Registry subkey to open</param>
        /// <returns>wrapped registry accessor object</returns>

        public IRegistryKeyProvider OpenSubKey(string name)
        {
            // Null when the subkey is absent, so callers test for null instead of catching. The
            // key is opened read-only.
            var key = this.wrappedKey.OpenSubKey(name);
            return key != null ? new Win32RegistryKey(key) : null;
        }

        /// <summary>
        /// Get registry key value
        /// </summary>
        /// <param name="name">Value name</param>
        /// <returns>Registry key value</returns>
        public object GetValue(string name)
        {
            // Null when the value does not exist.
            return this.wrappedKey.GetValue(name);
        }

        #endregion

        #region IDispose implementation
        /// <summary>
        /// Dispose of wrapped resource.
        /// </summary>
        public void Dispose()
        {
            // The wrapper owns the wrapped key and closes it here.
            this.wrappedKey.Dispose();
        }
        #endregion

        #region Private Members

        private readonly Microsoft.Win32.RegistryKey wrappedKey;
        
        #endregion // Private Members
    }
}
