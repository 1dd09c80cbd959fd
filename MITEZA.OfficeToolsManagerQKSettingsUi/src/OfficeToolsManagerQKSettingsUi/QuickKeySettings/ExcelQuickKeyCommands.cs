using FENDALIO.Interfaces;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    /// <summary>
    /// The Excel commands whose settings ExcelQuickKeySettingsValidator checks, with the router's
    /// ids.
    /// </summary>
    public enum ExcelQuickKeyCommands
    {
        IncreaseFontSize = ExcelCommandIds.IncreaseFontSize,
        DecreaseFontSize = ExcelCommandIds.DecreaseFontSize,
        IncreaseZoom = ExcelCommandIds.IncreaseZoom,
        DecreaseZoom = ExcelCommandIds.DecreaseZoom,
        HorizontalAlignmentIndent = ExcelCommandIds.HorizontalAlignmentCycle,
        Zoom = ExcelCommandIds.ZoomCycle,
        RowHeight = ExcelCommandIds.RowHeightCycle,
        ColumnWidth = ExcelCommandIds.ColumnWidthCycle
    }
}
