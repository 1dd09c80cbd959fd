/*
 * Disposable abstraction over registry keys for opening subkeys and reading values, with the
 * current-user root as the starting point.
 */
using System;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public interface IRegistryKeyProvider : IDisposable
    {
        IRegistryKeyProvider OpenSubKey(string name);

        object GetValue(string name);
    }

    public interface IRegistryProvider
    {
        IRegistryKeyProvider CurrentUser { get; }
    }
}
