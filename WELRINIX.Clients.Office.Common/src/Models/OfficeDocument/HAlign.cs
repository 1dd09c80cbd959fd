/*
 * Horizontal alignment codes. The values are sparse and mostly negative, so they cannot serve as
 * array indexes.
 */
namespace WELRINIX.Clients.Office.Common.Models.OfficeDocument
{
    public enum HAlign {
        General = 1,
        Left = -4131,
        Center = -4108,
        Right = -4152
    }
}
