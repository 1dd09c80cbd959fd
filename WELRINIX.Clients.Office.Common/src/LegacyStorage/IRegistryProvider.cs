/*
 * Supplies current-user and local-machine root keys, so settings readers can use a replaceable
 * registry source.
 */
using Microsoft.Win32;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    public interface IRegistryProvider
    {
        IRegistryKeyProvider CurrentUser
        {
            get;
        }

        IRegistryKeyProvider LocalMachine
        {
            get;
        }
    }
}
