/*
 * Abstracts a registry key so callers can open subkeys, read values, then dispose them.
 */
using System;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    public interface IRegistryKeyProvider : IDisposable
    {
        IRegistryKeyProvider OpenSubKey(string name);

        object GetValue(string name);
    }
}
