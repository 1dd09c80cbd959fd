/*
 * Puts access to an IsolatedStorageFile behind one method.
 */
using WELRINIX.Clients.Office.Common.Storage.Folder;
using System.IO.IsolatedStorage;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public interface IIsolatedStorageProvider
    {
        IsolatedStorageFile GetIsolatedStorage();
    }
}
