/*
 * Presents values from an ISettingsProvider as a single object that Newtonsoft.Json serialises
 * under camelCase property names. Each property is a getter that forwards to the provider when it
 * is read, so serialising produces the provider's current values rather than a copy taken at
 * construction.
 */
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.LegacyStorage;

namespace WELRINIX.Clients.Office.Common.Models
{
    /// <summary>
    /// Wrapper class for existing ISettingsProvider to expose various settings properties as a single object
    /// </summary>
    [JsonObject]
    public class ShimmedLegacySettings
    {
        /// <summary>
        /// This is the only state, and every property reads through it; the constructor does not
        /// check it for null, so a provider must be supplied before any property is read.
        /// </summary>
        private readonly ISettingsProvider provider;

        public ShimmedLegacySettings(ISettingsProvider provider)
		{
            this.provider = provider;
        }

        /// <summary>
        /// Not serialised, so the JSON holds only the setting values.
        /// </summary>
        [JsonIgnore]
        public bool Exists
        {
            get { return provider.Exists; }
        }

        [JsonProperty("savedQueryDirectoryPath")]
        public string SavedQueryDirectoryPath
        {
            get { return provider.SavedQueryDirectoryPath; }
        }

        [JsonProperty("currency")]
        public string Currency
        {
            get { return provider.Currency; }
        }

        /// <summary>
        /// For example, a stored method of 1 serialises as false, and a missing method serialises
        /// as true.
        /// </summary>
        [JsonProperty("welrinixRecommendedConversion")]
        public bool WelrinixRecommendedConversion
        {
            // No stored conversion method counts as the recommended conversion; otherwise only
            // method 0 does.
            get { return provider.ConversionMethod != null ? provider.ConversionMethod == 0 : true; }
        }

        /// <summary>
        /// Read on each serialisation; the out flag from the provider is discarded.
        /// </summary>
        [JsonProperty("magnitude")]
        public int? Magnitude
        {
            get
            {
                bool settingExists;
                return provider.GetMagnitude(out settingExists);
            }
        }

        /// <summary>
        /// Named measurementUnit in the JSON but taken from the provider's MeasurementType.
        /// </summary>
        [JsonProperty("measurementUnit")]
        public int? MeasurementUnit
        {
            get { return provider.MeasurementType; }
        }

        [JsonProperty("nullValue")]
        public string NullValue
        {
            get { return provider.NullValue; }
        }

        [JsonProperty("dataLanguage")]
        public string DataLanguage
        {
            get { return provider.DataLanguage; }
        }

        /// <summary>
        /// Nullable, so with Json.NET's default null handling an unset value is written as null
        /// rather than omitted.
        /// </summary>
        [JsonProperty("exportOptionsParameter")]
        public bool? ExportOptionsParameter
        {
            get { return provider.ExportOptionsParameter; }
        }

        [JsonProperty("exportLabelFunction")]
        public bool? ExportLabelFunction
        {
            get { return provider.ExportLabelFunction; }
        }

        [JsonProperty("proxyAddress")]
        public string ProxyAddress
        {
            get { return provider.ProxyAddress; }
        }

        /// <summary>
        /// Read independently of ProxyAddress, so either may be null while the other has a value.
        /// </summary>
        [JsonProperty("proxyPort")]
        public int? ProxyPort
        {
            get { return provider.ProxyPort; }
        }

        [JsonProperty("applicationLanguage")]
        public string ApplicationLanguage
        {
            get { return provider.ApplicationLanguage; }
        }

        [JsonProperty("userAgentString")]
        public string UserAgentString
        {
            // Passed through unchanged from the provider, like the other string settings.
            get { return provider.UserAgentString; }
        }
    }
}
