/*
 * Describes one token by its start index, value text, and integer type and subtype codes.
 */
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [DataContract]
    public class TokenData
    {
        [DataMember(Name = "startIndex")]
        public int StartIndex { get; set; }
        [DataMember(Name = "value")]
        public string Value { get; set; }
        [DataMember(Name = "tokenDataType")]
        public int TokenDataType { get; set; }
        [DataMember(Name = "tokenSubType")]
        public int TokenSubType { get; set; }
    }
}
