/*
 * Describes one candidate token by its text, type, subtype, data type, optional index and
 * operation code, all as plain serialized values.
 */
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [DataContract]
    public class TokenCandidateData
    {
        [DataMember(Name = "value")]
        public string Value { get; set; }
        [DataMember(Name = "tokenDataType")]
        public int TokenDataType { get; set; }
        [DataMember(Name = "tokenDataSubtype")]
        public int TokenDataSubType { get; set; }
        [DataMember(Name = "dataType")]
        public string DataType { get; set; }
        /// <summary>
        /// Nullable, so a candidate can carry no index; the other integers default to 0 when
        /// absent.
        /// </summary>
        [DataMember(Name = "tokenIndex")]
        public int? TokenIndex { get; set; }
        [DataMember(Name = "tokenCandidateOperation")]
        public int TokenCandidateOperation { get; set; }
    }
}
