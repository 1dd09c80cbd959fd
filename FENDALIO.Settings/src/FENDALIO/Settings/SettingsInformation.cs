/*
 * Wraps exported setting values with the import/export version read from CoreSettings and the
 * current UTC time, both captured by field initializers at construction.
 */
using Newtonsoft.Json;
using MITEZA.Settings;
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    [Serializable()]
    public class SettingsInformation
    {
        public List<SettingsJsonObject> Values { get; set; }
        public float ImportExportVersion= CoreSettings.Instance.ImportExportVersion;
        public DateTime DateTimeUTC = DateTime.UtcNow;

        public SettingsInformation(List<SettingsJsonObject> values)
        {
            Values = values;
        }
    }
}
