using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Singleton Instance to store Import/Export necessary information
    /// </summary>
    public class ImportAndExportInformation
    {
        /// <summary>
        /// Instance of ImportAndExportInformation to be returned when ImportAndExportInformation.Instance is accessed
        /// </summary>
        private static Lazy<ImportAndExportInformation> _instance = new Lazy<ImportAndExportInformation>(()=> new ImportAndExportInformation());

        /// <summary>
        /// Private so the only instance comes from the Lazy field; its default mode is thread-safe.
        /// </summary>
        private ImportAndExportInformation()
        {

        }

        /// <summary>
        /// Instance of ImportAndExportInformation that allows access to SetImportInformation, GetImportInformation, SetExportInformation and GetExportInformation
        /// </summary>
        public static ImportAndExportInformation Instance => _instance.Value;

        /// <summary>
        /// Holds the last parsed import request until it is replaced; it is null before the first
        /// set.
        /// </summary>
        private ImportingJsonInformation _importJsonInformtion;

        private string _exportJsonInformtion;

        /// <summary>
        /// Sets import information like name, file path and what to import
        /// </summary>
        /// <param name="importJson">JSON File which contains the settings info</param>

        public void SetImportInformation(string importJson)
        {
            _importJsonInformtion = JsonConvert.DeserializeObject<ImportingJsonInformation>(importJson);
        }

        /// <summary>
        /// Gets currently set import information
        /// </summary>
        public ImportingJsonInformation GetImportInformation()
        {
            return _importJsonInformtion;
        }

        /// <summary>
        /// Sets export information
        /// </summary>
        /// <param name="exportJson"></param>
        public void SetExportInformation(string exportJson)
        {
            // Stored as it arrives, with no parsing or checks.
            _exportJsonInformtion = exportJson;
        }

        /// <summary>
        /// Gets currently set export information
        /// </summary>
        public string GetExportInformation()
        {
            return _exportJsonInformtion;
        }
    }

    /// <summary>
    /// Representation of the importing JSON
    /// </summary>
    public class ImportingJsonInformation
    {
        /// <summary>
        /// Name of the importing information
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Path of the file to be imported
        /// </summary>
        public string ImportFilePath { get; set; }

        /// <summary>
        /// Path of the file to be exported before importing
        /// </summary>
        public string ExportFilePath { get; set; }

        /// <summary>
        /// Names of to be importing categories
        /// </summary>
        public List<string> ImportConfigurations { get; set; }

        /// <summary>
        /// List of office Applications
        /// </summary>
        public List<string> OfficeApplications { get; set; }

        /// <summary>
        /// Identifier for the shared settings
        /// </summary>
        public string SharedSettingIdentifier { get; set; }
    }
}
