/*
 * Parses exported settings JSON into SettingsInformation. When the data carries a newer
 * import/export version than the running CoreSettings, its Values are passed through
 * ConvertUnkownToCurrentVersion before it is returned.
 */
using FENDALIO.Exceptions;

namespace FENDALIO.Settings
{
    using Newtonsoft.Json;

    public class VersionConverter
    {
        private SettingsInformation settingsInformation;

        public VersionConverter(string jsonValue)
        {
            try
            {
                this.settingsInformation = JsonConvert.DeserializeObject<SettingsInformation>(jsonValue);
            }
            catch
            {
                // Any deserialization failure surfaces only as ImportFileInvalidException, and the
                // original exception is discarded.
                throw new ImportFileInvalidException();
            }
        }

        public SettingsInformation Convert()
        {
            if (this.settingsInformation.ImportExportVersion > CoreSettings.Instance.ImportExportVersion)
            {
                this.settingsInformation.Values = new ConvertUnkownToCurrentVersion(this.settingsInformation.Values).Convert();
            }

            return this.settingsInformation;
        }
    }
}
