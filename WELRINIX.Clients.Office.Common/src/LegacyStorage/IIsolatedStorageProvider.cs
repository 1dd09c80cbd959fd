/*
 * Hides where an IsolatedStorageFile comes from behind one method, so callers can swap the source.
 */
using System.IO.IsolatedStorage;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    public interface IIsolatedStorageProvider
    {
        IsolatedStorageFile GetIsolatedStorage();
    }
}
