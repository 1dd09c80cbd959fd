/*
 * Response struct keyed by a long Id, as FunctionRequest is, holding a result or an error. Only
 * Id, Result and Error carry JSON names. The other fields hold a dispatch id, an exception,
 * parameters, a COM dispatch target and query information. The KnownType list names the runtime
 * types that object-typed members may hold.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System;
    using System.Runtime.InteropServices;
    using WELRINIX.Services.Common.Client.DataContract.Exceptions;

    // Contract class for service -> client messages that defines a response from a COM object dispatch id and parameters

    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [ComVisible(true)]
    [Guid("1E0E4781-095A-4D18-B95E-5D81D6E3DBEB")]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(object[][]))]
    [KnownType(typeof(DataFormatStructure))]
    [KnownType(typeof(DataFormatStructure[]))]
    [KnownType(typeof(DataFormatStructure[][]))]
    [KnownType(typeof(WELRINIXCustomException))]
    [KnownType(typeof(TableResults))]
    [KnownType(typeof(QueryInformation))]
    [KnownType(typeof(QueryInformation[]))]
    public struct FunctionResponse
    {
        [JsonProperty("id", Required = Required.Always)]
        public long Id;

        /// <summary>
        /// AllowNull means Json.NET requires the "result" key but accepts a null value; "error"
        /// below follows the same rule.
        /// </summary>
        [JsonProperty("result", Required = Required.AllowNull)]
        [MarshalAs(UnmanagedType.Struct)]
        public object Result;

        // Inner Response Properties
        public int DispId;

        [JsonProperty("error", Required = Required.AllowNull)]
        [MarshalAs(UnmanagedType.Struct)]
        public object Error;

        public Exception ResponseException;

        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]
        public object[] Parameters;

        /// <summary>
        /// Marshalled to COM as an IDispatch pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.IDispatch)]
        public object Target;

        public QueryInformation[] QueryInformation;
    }
}
