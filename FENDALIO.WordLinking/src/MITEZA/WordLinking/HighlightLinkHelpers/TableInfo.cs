/*
 * Two values that tell table-level border info (0) from cell-level border info (1).
 */
namespace MITEZA.WordLinking.HighlightLinkHelpers
{
    public enum TableInfo
    {
        TableBorderInfo = 0,
        CellBorderInfo = 1
    }
}
