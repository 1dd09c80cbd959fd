namespace FENDALIO.Settings
{
    /// <summary>
    /// General settings that apply to the charting API
    /// </summary>
    public class OfficeApiSettings
    {
        /// <summary>
        /// The client version that is using the newest charting api.
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// A display form of ClientVersion, kept as its own string and not derived from it here.
        /// </summary>
        public string FriendlyClientVersion { get; set; }
    }
}
