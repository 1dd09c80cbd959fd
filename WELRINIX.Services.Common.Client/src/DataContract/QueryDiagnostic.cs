/*
 * Records one executed query with its duration and start time, both carried as text rather than as
 * time types.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    public class QueryDiagnostic
    {
        [DataMember(Name = "query")]
        public string Query { get; set; }

        [DataMember(Name = "duration")]
        public string Duration { get; set; }

        [DataMember(Name = "startTime")]
        public string StartTime { get; set; }
    }
}
