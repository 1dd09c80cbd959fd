using WELRINIX.Services.Common.Client.DataContract.Exceptions;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    /// <summary>
    /// One function's result. KnownType lets the custom exception type serialize through
    /// ResponseException.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(WELRINIXCustomException))]
    public class ProductQueryOperationResponse
    {
        [DataMember(Name = "functionId")]
        public long FunctionId { get; set; }

        [DataMember(Name = "headerInformation")]
        public FieldInformation[] HeaderInformation { get; set; }

        [DataMember(Name = "PropDataUserResponseContextArray")]
        public PropDataUserResponseContextArray PropDataUserResponseContextArray { get; set; }

        /// <summary>
        /// Rows of cells, so a jagged array.
        /// </summary>
        [DataMember(Name = "results")]
        public object[][] Results { get; set; }

        [DataMember(Name = "groupResults")]
        public GroupingInformation[] GroupResults { get; set; }

        [DataMember(Name = "summaryStatistics")]
        public object[][] SummaryStatistics { get; set; }

        /// <summary>
        /// Set when the function failed instead of returning results.
        /// </summary>
        [DataMember(Name = "responseException")]
        public Exception ResponseException { get; set; }

        //this only exists with non-disabled (ie V2, V3, LargeResults diagnostics)
        [DataMember(Name = "diagnostics")]
        public string[] Diagnostics { get; set; }

        /// <summary>
        /// Indicates if the product query contains objects not available
        /// to the requesting environment's subscription constraint.
        /// </summary>
        [DataMember(Name = "containsRestrictedObjects")]
        public bool ContainsRestrictedObjects { get; set; }

        /// <summary>
        /// <p>Diagnostic info assocated with each query that has been executed as part of this call. This can indicate
        /// if queries were canceled, if they were sent in parallel, etc.</p>
        /// <p>This information is subject to change without notice, so is only to be used to determine performance
        /// problems since a release of the EAI servers.</p>
        /// <p>This member was introduced due to a possible performance regression in the 2.7 release of the EAI server.</p>
        /// </summary>
        [DataMember(Name = "queryDiagnostics", EmitDefaultValue = false)]
        public QueryDiagnostic[] QueryDiagnostics { get; set; }

        /// <summary>
        /// Left out when null because EmitDefaultValue is false.
        /// </summary>
        [DataMember(Name = "queryInformation", EmitDefaultValue = false)]
        public QueryInformation[] QueryInformation { get; set; }

        /// <summary>
        /// Free-form key to multi-value properties.
        /// </summary>
        [DataMember(Name = "extensionProperties")]
        public IDictionary<string, ICollection<string>> ExtensionProperties { get; set; }
    }
}
