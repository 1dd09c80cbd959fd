using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Encapsulates a collection of function errors
    /// </summary>
    [JsonObject]
    public struct FunctionErrors {
        /// <summary>
        /// Gets the colletion of function errors
        /// </summary>
        [JsonProperty("errors", Required = Required.Always)]
        public FunctionError[] Errors;
    }
}
