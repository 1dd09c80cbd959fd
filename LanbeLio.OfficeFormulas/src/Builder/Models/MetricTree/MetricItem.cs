/*
 * A metric tree leaf that refers to a metric by its integer MetricId; ToString puts that id in
 * front of the base item's text.
 */
using System;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormula.UI.Metrics.MetricTree;

namespace LanbeLio.OfficeFormulas.Builder.Models.MetricTree
{
    [Serializable]
    [DataContract]
    public class MetricItem : MetricTreeItem, IMetricItem
    {
        [DataMember(Order = 1)]
		public int MetricId { get; set; }

		public override string ToString()
		{
			return "MetricItem(MetricId=" + MetricId + ") : " + base.ToString();
		}
    }
}
