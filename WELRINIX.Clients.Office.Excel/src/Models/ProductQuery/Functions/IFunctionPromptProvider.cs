/*
 * Shows a prompt named by an action with its arguments and returns an int whose values are not
 * defined here.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D75ECAE0-C315-4F3F-A1F7-1D72E34A62FF")]
    public interface IFunctionPromptProvider
    {
        int ShowPromptAction(string actionName, object[] actionArguments);
    }
}
