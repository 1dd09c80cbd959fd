/*
 * Supplies the directory path used for saved queries.
 */
using WELRINIX.Services.Common.Client;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public interface ISettingsProvider
    {
        string SavedQueryDirectoryPath { get; }
    }
}
