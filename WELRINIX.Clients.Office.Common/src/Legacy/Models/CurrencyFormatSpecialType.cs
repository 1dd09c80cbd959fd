/*
 * Three currency format cases, numbered 0, 1 and 2 by declaration order, RegularFormat being the
 * default.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum CurrencyFormatSpecialType
    {
        RegularFormat,
        Skip,
        None,
    }
}
