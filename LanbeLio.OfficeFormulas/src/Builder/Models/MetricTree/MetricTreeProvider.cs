using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.MetricTree
{
	[Serializable]
	[DataContract]
	public class MetricTreeProvider : OfficeFormula.UI.Metrics.MetricTree.IMetricTreeProvider
	{
		public Dictionary<int, OfficeFormula.UI.Metrics.MetricTree.IMetricTree> IItems
		{
			get
			{
				// Looks each value up again by its key, which gives the same object as the pair's
				// own value.
				return Items.ToDictionary(t => t.Key, s => Items[s.Key] as OfficeFormula.UI.Metrics.MetricTree.IMetricTree);
			}
			set
			{
				// A value from any other IMetricTree implementation throws InvalidCastException.
				Items = value.ToDictionary(t => t.Key, s => (MetricTree)value[s.Key]);
			}
		}

		[DataMember(Order = 1)]
		public Dictionary<int, MetricTree> Items { get; set; }

		public Dictionary<int, OfficeFormula.UI.Metrics.MetricTree.IItemDisplay> IDisplayItems
		{
			get
			{
				return DisplayItems.ToDictionary(t => t.Key, s => DisplayItems[s.Key] as OfficeFormula.UI.Metrics.MetricTree.IItemDisplay);
			}
			set
			{
				DisplayItems = value.ToDictionary(t => t.Key, s => (ItemDisplay)value[s.Key]);
			}
		}

		[DataMember(Order = 2)]
		public Dictionary<int, ItemDisplay> DisplayItems { get; set; }
	}
}
