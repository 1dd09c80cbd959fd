/*
 * COM-visible choice of conversion target, Values or SingleCell, with explicit numbers so COM
 * callers see stable values.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("3741362A-FC56-42A2-BD4B-D3015BDD7F72")]
    [ComVisible(true)]
    public enum FunctionConversionMode
    {
        Values = 0,
        SingleCell = 1,
    }
}
