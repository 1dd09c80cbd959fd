using System.Collections.Generic;

namespace LanbeLio.OfficeFormula.UI.Metrics.MetricLookup
{
    /// <summary>
    /// ITab interface
    /// </summary>
    public interface ITab
    {
        /// <summary>
        /// Gets or Sets title for ITab
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets title with hot key name for ITab
        /// </summary>
        string TitleWithHotKey { get; }

        /// <summary>
        /// Gets or sets list of id for Tab
        /// </summary>
        List<int> MetricTreeIds { get; set; }

        /// <summary>
        /// Gets or Sets tab id for default metric tree
        /// </summary>
        int DefaultMetricTreeId { get; set; }

        /// <summary>
        /// Gets or Sets index for Hotkey
        /// </summary>
        int HotKeyIndex { get; set; }
    }
}
