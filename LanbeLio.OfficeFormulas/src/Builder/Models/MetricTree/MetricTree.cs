/*
 * A serializable metric tree with an id, a display name and its item list, exposed to the UI
 * through the IMetricTree interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.MetricTree
{
	[Serializable]
	[DataContract]
	public class MetricTree : OfficeFormula.UI.Metrics.MetricTree.IMetricTree
	{
		[DataMember(Order = 1)]
		public int Id { get; set; }

		[DataMember(Order = 2)]
		public string DisplayName { get; set; }

		/// <summary>
		/// The getter builds a new list on each call, so adding to that list leaves Items
		/// unchanged. The setter casts each element to MetricTreeItem and throws for other
		/// implementations.
		/// </summary>
		public List<OfficeFormula.UI.Metrics.MetricTree.IMetricTreeItem> IItems
		{
			get
			{
				return Items.ToList<OfficeFormula.UI.Metrics.MetricTree.IMetricTreeItem>();
			}
			set
			{
				Items = value.ConvertAll((item) => (MetricTreeItem)item);
			}
		}

		[DataMember(Order = 3)]
		public List<MetricTreeItem> Items { get; set; }
	}
}
