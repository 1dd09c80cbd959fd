/*
 * Request struct carrying an id, a dispatch id and an argument array, readable by
 * DataContractSerializer, Json.NET and COM.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    // Contract class for client -> service messages that defines a COM objects dispatch id and parameters
    [ComVisible(true)]
    [Guid("8293B1F5-B90C-4EA2-8126-A7C123757C1A")]
    [DataContract, JsonObject]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(object[][]))]
    public struct FunctionRequest
    {
        /// <summary>
        /// Json.NET throws if "id" or "dispid" is absent. The JSON key is "dispid", while the data
        /// contract name is "dispId".
        /// </summary>
        [DataMember(Name = "id"), JsonProperty("id", Required = Required.Always)]
        public long Id;

        [DataMember(Name = "dispId"), JsonProperty("dispid", Required = Required.Always)]
        public int DispId;

        /// <summary>
        /// Passed to COM as a SAFEARRAY of VARIANTs.
        /// </summary>
        [DataMember(Name = "parameters"), JsonProperty("parameters")]
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]
        public object[] Parameters;
    }
}
