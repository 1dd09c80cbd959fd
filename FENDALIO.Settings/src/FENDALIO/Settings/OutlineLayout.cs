using System.ComponentModel;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Enum for Appendix Settings display modes
    /// </summary>
    public enum OutlineLayout
    {
        /// <summary>
        /// One column (Fit to page)
        /// </summary>
        [Description("One column (Fit to page)")]
        OneColumnFitToPage,

        /// <summary>
        /// One column (multi-page)
        /// </summary>
        [Description("One column (multi-page)")]
        OneColumnMultiPage,

        /// <summary>
        /// Two columns (Fit to page)
        /// </summary>
        [Description("Two columns (Fit to page)")]
        TwoColumnFitToPage
    }
}
