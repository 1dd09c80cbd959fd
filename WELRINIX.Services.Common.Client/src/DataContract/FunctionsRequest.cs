/*
 * Bundles a batch of function requests with a shared format type, conversion options, refresh
 * flags, client context, user-defined formulas and extension properties for one call.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [JsonObject]
    [DataContract]
    public class FunctionsRequest
    {
        /// <summary>
        /// Required.Always makes Json.NET throw during deserialization when "requests" is missing
        /// or null.
        /// </summary>
        [JsonProperty("requests", Required = Required.Always)]
        [DataMember(Name = "requests")]
        public FunctionRequest[] Requests;

        [JsonProperty("formatType")]
        [DataMember(Name = "formatType")]
        public DataFormatType FormatType;

        [JsonProperty("conversionInformation")]
        [DataMember(Name = "conversionInformation")]
        public ConversionInformation ConversionInformation;

        [JsonProperty("automaticRefresh")]
        [DataMember(Name = "automaticRefresh")]
        public bool AutomaticRefresh;

        [JsonProperty("committedRefresh")]
        [DataMember(Name = "committedRefresh")]
        public bool CommittedRefresh;

        /// <summary>
        /// These flags are marked [JsonIgnore] and lack [DataMember], so neither serializer writes
        /// them and they stay local to the process.
        /// </summary>
        [JsonIgnore]
        public bool IsLegacy = false;

        [JsonIgnore]
        public bool IsGenixSupported = false;

        // Identify the tool that is issuing a request via the MTL to provide TelemV6 facilities to track successes and failures
        [DataMember(Name = "clientContext")]
        public ClientContext ClientContext;

        [DataMember(Name = "userDefinedFormulas")]
        public UserDefinedFormulaData[] UserDefinedFormulas;

        /// <summary>
        /// Extension properties travel as a single JSON string rather than as a structured object.
        /// </summary>
        [JsonProperty("extensionPropertiesJson")]
        [DataMember(Name = "extensionPropertiesJson")]
        public string ExtensionPropertiesJson { get; set; }
    }
}
