/*
 * Lists toolbar icon identifiers and exposes them to COM under a fixed GUID, so each member's
 * implicit value, counted from 0 in declaration order, is what COM callers see.
 */
using System.Runtime.InteropServices;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms.Toolbar
{
    [Guid("B3A64E99-0734-4641-A72D-701EAABAD80F"), ComVisible(true)]
    public enum ToolbarIcon
    {
        ExcelPlugin16,
        Charting,
        Comps,
        FormulaBuilder,
        Refresh,
        Screening,
        Sec,
        Home,
        MetricLookup,
        /// <summary>
        /// Binoculars aliases MetricLookup's value 8, and DownloadScreen continues at 9.
        /// </summary>
        Binoculars = MetricLookup,
        DownloadScreen,
        Help,
        NewDoc,
        Delete,
        Go,
        QuickCharts,
        Copy,
        Upload,
        Paste,
        UpdateSlide,
        ContentLibrary,
        LinkedItemManager,
        RefEdit,
        RefEditRestore,
        IdentifierLookup,
        UploadFormulaBuilder,
        LanbeLio,
        PptPlugin16,
        WordPlugin16,
        PasteAsText,
        PasteAsPicture,
        Warning,
        Info,
        Error,
        Collapse,
        Expand
    }
}
