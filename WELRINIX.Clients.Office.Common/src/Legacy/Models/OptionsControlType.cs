/*
 * Option control kinds numbered 1 to 4, so the default value 0 matches none.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum OptionsControlType
    {
        None = 1,
        Color = 2,
        Currency = 3,
        DateFormat = 4
    }
}
