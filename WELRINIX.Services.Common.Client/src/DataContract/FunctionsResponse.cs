/*
 * Wraps a batch of FunctionResponse values; Json.NET throws if the "responses" key is missing.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [DataContract, JsonObject]
    public struct FunctionsResponse
    {
        [DataMember(Name = "responses"), JsonProperty("responses", Required = Required.Always)]
        public FunctionResponse[] Responses;
    }
}
