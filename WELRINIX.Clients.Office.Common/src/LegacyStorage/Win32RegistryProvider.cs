/*
 * Exposes the HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE roots, each wrapped once in a static
 * Win32RegistryKey shared by every instance.
 */
using Microsoft.Win32;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    public class Win32RegistryProvider : IRegistryProvider
    {
        //native objects will never be deisposed
        private static readonly Win32RegistryKey InnerCurrentUser;
        private static readonly Win32RegistryKey InnerLocalMachine;
        /// <summary>
        /// Runs once per process before first use, so every property call on any instance returns
        /// the same two wrappers.
        /// </summary>
        static Win32RegistryProvider()
        {
            InnerCurrentUser = new Win32RegistryKey(Registry.CurrentUser);
            InnerLocalMachine = new Win32RegistryKey(Registry.LocalMachine);
        }

        public IRegistryKeyProvider CurrentUser
        {
            get { return InnerCurrentUser; }
        }

        public IRegistryKeyProvider LocalMachine
        {
            get { return InnerLocalMachine; }
        }
    }
}
