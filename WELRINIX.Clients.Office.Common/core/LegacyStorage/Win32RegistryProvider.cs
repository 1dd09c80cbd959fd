/*
 * Registry access backed by the real Windows hives. The static constructor wraps HKEY_CURRENT_USER
 * and HKEY_LOCAL_MACHINE once per AppDomain, and every instance hands out those same two shared
 * wrappers rather than new keys.
 */
using Microsoft.Win32;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{

    public class Win32RegistryProvider : IRegistryProvider
    {
        #region Constructors

        static Win32RegistryProvider()
        {
            InnerCurrentUser = new Win32RegistryKey(Registry.CurrentUser);
            InnerLocalMachine = new Win32RegistryKey(Registry.LocalMachine);
        }
        #endregion

        #region IRegistryProvider Members

        public IRegistryKeyProvider CurrentUser
        {
            get
            {
                return InnerCurrentUser;
            }
        }

        public IRegistryKeyProvider LocalMachine
        {
            get
            {
                return InnerLocalMachine;
            }
        }
        #endregion

        #region Private Members

        private static readonly Win32RegistryKey InnerCurrentUser;
        private static readonly Win32RegistryKey InnerLocalMachine;          
        #endregion // Private Members
    }
}
