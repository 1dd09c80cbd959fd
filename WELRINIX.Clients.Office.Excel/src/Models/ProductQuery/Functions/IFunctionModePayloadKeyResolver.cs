/*
 * Resolves payload key strings for a mode context and an id, the same shape that
 * IFunctionMode.GetPayloadKeys returns.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7A265877-11E8-41EA-B9C2-5C32C6E24D13")]
    public interface IFunctionModePayloadKeyResolver
    {
        string[] GetPayloadKeys(string id, IFunctionModeContext modeContext);
    }
}
