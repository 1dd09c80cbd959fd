/*
 * Wraps a Win32 registry key behind IRegistryKeyProvider so callers can open subkeys and read
 * values. Each opened subkey comes back as its own wrapper for the caller to dispose.
 */
using System;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    /// <summary>
    /// IRegistryKeyProvider implementation that delegates to the Win32 Registry.
    /// </summary>
    public class Win32RegistryKey : IRegistryKeyProvider, IDisposable
    {
        private readonly Microsoft.Win32.RegistryKey wrappedKey;

        public Win32RegistryKey(Microsoft.Win32.RegistryKey registryKey)
        {
            Guard.ArgumentNotNull(registryKey, "registryKey");

            this.wrappedKey = registryKey;
        }

        public IRegistryKeyProvider OpenSubKey(string name)
        {
            // A missing subkey comes back as null and is passed through rather than wrapped,
            // because the constructor rejects null.
            var subKey = this.wrappedKey.OpenSubKey(name);

            if (subKey != null)
            {
                return new Win32RegistryKey(subKey);
            }
            else
            {
                return null;
            }
        }

        public object GetValue(string name)
        {
            return this.wrappedKey.GetValue(name);
        }

        public void Dispose()
        {
            // Disposing the wrapper closes the wrapped key.
            this.wrappedKey.Dispose();
        }
    }
}
