/*
 * Data contract for the result of validating a formula: a validity flag and message, the computed
 * data type, field key parts, token data and the root of a TokenNodeData tree.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserDefinedFormulaValidationResponse
    {
        [DataMember(Name = "isValid")]
        public bool IsValid { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        [DataMember(Name = "computedDataType")]
        public string ComputedDataType { get; set; }

        [DataMember(Name = "fieldKeyComponents")]
        public FieldKey[] FieldKeyComponents { get; set; }

        /// <summary>
        /// Nullable, so an absent timestamp stays null rather than a default date.
        /// </summary>
        [DataMember(Name = "timestamp")]
        public DateTime? Timestamp { get; set; }

        [DataMember(Name = "tokenData")]
        public TokenData[] TokenData { get; set; }

        [DataMember(Name = "tokenNodeData")]
        public TokenNodeData TokenNodeData { get; set; }
    }
}
