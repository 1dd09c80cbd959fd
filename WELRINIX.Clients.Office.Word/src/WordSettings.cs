namespace WELRINIX.Clients.Office.Word
{
    /// <summary>
    /// Provides access to default setting values.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Common.SettingsBase" />
    public class WordSettings : Common.SettingsBase
    {
        /// <summary>
        /// Gets or sets the default instance of settings.
        /// </summary>
        public static WordSettings Default = new WordSettings();
    }
}
