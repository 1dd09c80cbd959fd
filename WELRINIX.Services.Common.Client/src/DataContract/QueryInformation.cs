/*
 * Pairs a query text with the diagnostics of its SQL queries and optional cache diagnostics.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    public class QueryInformation
    {
        [DataMember(Name = "virtualQuery")]
        public string VirtualQuery { get; set; }

        [DataMember(Name = "sqlQueryDiagnostics")]
        public QueryDiagnostic[] SQLQueryDiagnostics { get; set; }

        /// <summary>
        /// Left out of the output when null, and may be absent when read.
        /// </summary>
        [DataMember(Name = "cacheDiagnostics", EmitDefaultValue = false, IsRequired = false)]
        public string CacheDiagnostics { get; set; }
    }
}
