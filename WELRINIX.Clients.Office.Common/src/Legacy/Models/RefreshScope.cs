/*
 * Three refresh scopes numbered 0 to 2, Selection being the default value.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum RefreshScope
    {
        Selection,
        Worksheet,
        Workbook
    }
}
