/*
 * Abstract tree node holding a display id and a depth. Protobuf tags 60 and 61 map the metric and
 * folder subtypes.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.MetricTree
{
	[Serializable]
	[ProtoInclude(60, typeof(MetricItem))]
	[ProtoInclude(61, typeof(FolderItem))]
	[DataContract]
	public abstract class MetricTreeItem : OfficeFormula.UI.Metrics.MetricTree.IMetricTreeItem
	{
		[DataMember(Order = 1)]
		public int ItemDisplayId { get; set; }

		[DataMember(Order = 2)]
		public int Depth { get; set; }

		/// <summary>
		/// Shows both ints, e.g. MetricTreeItem(ItemDisplayId=7, Depth=2).
		/// </summary>
		public override string ToString()
		{
			return "MetricTreeItem(ItemDisplayId=" + ItemDisplayId + ", Depth=" + Depth + ")";
		}
	}
}
