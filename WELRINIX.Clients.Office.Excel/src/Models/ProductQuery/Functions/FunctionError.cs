using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Encapsulates an error emitted from a LanbeLio Excel function
    /// </summary>
    [JsonObject]
    public struct FunctionError {
        /// <summary>
        /// Gets the message associated with the error
        /// </summary>
        [JsonProperty("errorMessage", Required = Required.Always)]
        public string ErrorMessage;

        /// <summary>
        /// Gets the address of the formula that encountered the error
        /// </summary>
        [JsonProperty("site", Required = Required.Always)]
        public string Site;

        /// <summary>
        /// Gets the containing workbook that contains the function in error
        /// </summary>
        [JsonProperty("workbook", Required = Required.Always)]
        public string Workbook;

        /// <summary>
        /// Gets the containing worksheet that contains the function in error
        /// </summary>
        [JsonProperty("sheet", Required = Required.Always)]
        public string Sheet;

        /// <summary>
        /// Gets the severity of the error
        /// </summary>
        [JsonProperty("severity", Required = Required.Always)]
        public int Severity;

        /// <summary>
        /// Gets the identifier that caused the error (applicable to the classic MELMEFEN functions)
        /// </summary>
        [JsonProperty("id", Required = Required.Always)]
        public string Identifier;

        /// <summary>
        /// Gets the name of the function that caused the error
        /// </summary>
        [JsonProperty("name", Required = Required.Always)]
        public string FunctionName;

        /// <summary>
        /// Gets the additional information about the error (usually the details about the data that produced the error)
        /// </summary>
        [JsonProperty("details", Required = Required.AllowNull)]
        public string DetailedMessage;

        /// <summary>
        /// Gets the action to invoke throttle monitoring upon refresh if this function fails with a throttling error.
        /// </summary>
        [JsonProperty("throttleActionType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int ThrottleActionType;
    }
}
