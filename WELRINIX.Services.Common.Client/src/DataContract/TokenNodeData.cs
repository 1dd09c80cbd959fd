/*
 * Data contract for one node of a token tree, with camelCase wire names. Each node records its
 * position, text, type codes, validity and candidate scenarios. Every member is optional on the
 * wire, and a missing one keeps its default.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TokenNodeData
    {
        [DataMember(Name = "startIndex")]
        public int StartIndex { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }

        [DataMember(Name = "tokenDataType")]
        public int TokenDataType { get; set; }

        [DataMember(Name = "tokenDataSubtype")]
        public int TokenDataSubtype { get; set; }

        [DataMember(Name = "isSubExpression")]
        public bool IsSubExpression { get; set; }

        [DataMember(Name = "dataType")]
        public string DataType { get; set; }

        [DataMember(Name = "isValid")]
        public bool IsValid { get; set; }

        [DataMember(Name = "validationMessageId")]
        public int ValidationMessageId { get; set; }

        /// <summary>
        /// Holds nodes of this same type, so a whole tree serializes through this one property,
        /// nested to any depth.
        /// </summary>
        [DataMember(Name = "children")]
        public TokenNodeData[] Children { get; set; }

        [DataMember(Name = "tokenIndex")]
        public int TokenIndex { get; set; }

        [DataMember(Name = "candidateScenarios")]
        public CandidateScenario[] CandidateScenarios { get; set; }
    }
}
