using System.Collections.Generic;

namespace LanbeLio.OfficeFormula.UI.Metrics.MetricTree
{
    /// <summary>
    /// IFolderItem interface
    /// </summary>
    public interface IFolderItem : IMetricTreeItem
    {
        /// <summary>
        /// Gets or sets a list of child items for IFolderItem
        /// </summary>
        List<IMetricTreeItem> IChildren { get; set; }
    }
}
