/*
 * A request queue that also holds dependency settings; it inherits the queue members from
 * IFunctionRequestQueue and adds only the settable DependencySettings.
 */
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("ACA3FE30-3FA5-4DCC-8149-072D1A510C4B")]
    public interface IFunctionRequestDependencyQueue : IFunctionRequestQueue
    {
        IDependencySettings DependencySettings { get; set; }
    }
}
