/*
 * Adapts a Microsoft.Win32 RegistryKey to IRegistryKeyProvider; each opened subkey gets its own
 * wrapper that owns that key's handle.
 */
using System;
using Microsoft.Win32;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    public class Win32RegistryKey : IRegistryKeyProvider, IDisposable
    {
        /// <summary>
        /// Init wrapped RegistryKey.
        /// </summary>
        private readonly RegistryKey wrappedKey;

        public Win32RegistryKey(RegistryKey registryKey)
        {
            Guard.ArgumentNotNull(registryKey, "registryKey");
            this.wrappedKey = registryKey;
        }

        public IRegistryKeyProvider OpenSubKey(string name)
        {
            // Opens the subkey read-only, as RegistryKey.OpenSubKey(name) does; a missing subkey
            // returns null rather than a wrapper.
            var subKey = wrappedKey.OpenSubKey(name);
            if (subKey != null)
            {
                return new Win32RegistryKey(subKey);
            }
            return null;
        }

        public object GetValue(string name)
        {
            return wrappedKey.GetValue(name);
        }

        public void Dispose()
        {
            // Releases the wrapped key's handle.
            wrappedKey.Dispose();
        }
    }
}
