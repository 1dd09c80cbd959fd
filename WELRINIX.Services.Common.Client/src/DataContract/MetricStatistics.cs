/*
 * Holds summary statistics for one metric field, identified by a FieldKey.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    public class MetricStatistics
    {
        [DataMember(Name = "metricField")]
        public FieldKey MetricField { get; set; }

        /// <summary>
        /// Each statistic is typed object, so it can hold whatever value type the metric produces,
        /// or null, and callers must check its runtime type before doing arithmetic.
        /// </summary>
        [DataMember(Name = "sum")]
        public object Sum { get; set; }

        [DataMember(Name = "mean")]
        public object Mean { get; set; }

        [DataMember(Name = "median")]
        public object Median { get; set; }

        [DataMember(Name = "maximum")]
        public object Maximum { get; set; }

        [DataMember(Name = "minimum")]
        public object Minimum { get; set; }

        [DataMember(Name = "standardDeviation")]
        public object StandardDeviation { get; set; }
    }
}
