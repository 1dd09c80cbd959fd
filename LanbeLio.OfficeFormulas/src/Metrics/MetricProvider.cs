/*
 * Holds metrics keyed by id for serialization and exposes the same map through the IMetric
 * interface.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LanbeLio.OfficeFormula.UI.Metrics;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace LanbeLio.OfficeFormulas.Metrics
{
    [Serializable, DataContract]
    public class MetricProvider : IMetricProvider
    {
        [DataMember(Order = 1)]
        public Dictionary<int, Metric> Items { get; set; }

        /// <summary>
        /// Interface members
        /// </summary>
        public Dictionary<int, IMetric> IItems 
        {
            // Each get builds a new dictionary, so entries added to it never reach Items; the
            // setter rebuilds Items by casting each value to Metric.
            get { return Items.ToDictionary(t => t.Key, s => (IMetric)Items[s.Key]); }
            set { Items = value.ToDictionary(t => t.Key, s => (Metric)value[s.Key]); }
        }
    }
}
