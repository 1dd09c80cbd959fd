using Newtonsoft.Json.Serialization;
using System;

namespace FENDALIO.Settings
{
/// <summary>
/// Model used to store File information for AutoBackupSettings
/// </summary>
public class FileInfoModel
    {
        /// <summary>
        /// Serialized in camel case by GetBackUpFileInfoList; Oid holds the storage key with its
        /// prefix removed.
        /// </summary>
        public string Oid { get; set; }
        public string Name { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string Type { get; set; }
    }
}
