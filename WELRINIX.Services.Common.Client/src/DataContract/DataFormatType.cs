/*
 * Declares a serializable data-contract enum with two data format options, Default and NativeType.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum DataFormatType
    {
        [EnumMember]
        Default,

        [EnumMember]
        NativeType,
    }
}
