/*
 * Describes one group in a grouped result: the value grouped on, the keys of its member entities,
 * their per-metric statistics and an unsigned entity count.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    public class GroupingInformation
    {
        [DataMember(Name = "groupedByValue")]
        public object GroupedByValue { get; set; }

        [DataMember(Name = "groupEntityKeys")]
        public object[] GroupEntityKeys { get; set; }

        [DataMember(Name = "aggregateStatistics")]
        public MetricStatistics[] AggregateStatistics { get; set; }

        [DataMember(Name = "entityCount")]
        public uint EntityCount { get; set; }            
    }
}
