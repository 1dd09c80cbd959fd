/*
 * Numbers the border sides 0 to 3, so BordersIndexSize equals their count, 4.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum BordersIndex
    {
        Top = 0,
        Left,
        Right,
        Bottom,
        BordersIndexSize,
    }
}
