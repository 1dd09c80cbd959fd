/*
 * A metric tree folder node whose serialized Children list holds other tree items. IChildren
 * exposes the same items through the interface type. Its getter returns a new list copy, and its
 * setter replaces Children by casting each element to MetricTreeItem, which fails for any other
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormula.UI.Metrics.MetricTree;

namespace LanbeLio.OfficeFormulas.Builder.Models.MetricTree
{
    [Serializable]
    [DataContract]
    public class FolderItem : MetricTreeItem, IFolderItem
    {
        #region IFolderItem Members
        public List<IMetricTreeItem> IChildren
		{
			get { return Children.ToList<IMetricTreeItem>(); }
			set { Children = value.ConvertAll(item => (MetricTreeItem)item); }
        }
        #endregion IFolderItem Members

        #region DataContract Members
        [DataMember(Order = 1)]
		public List<MetricTreeItem> Children { get; set; }
		#endregion DataContract Members
    }
}
