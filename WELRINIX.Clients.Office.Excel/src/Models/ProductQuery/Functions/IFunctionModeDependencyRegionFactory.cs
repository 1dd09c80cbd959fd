/*
 * Factory that builds dependency regions for a mode context, chosen by a string id; it returns the
 * same array type as IFunctionMode's GetInputRegions and GetIgnoreRegions.
 */
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F22DD93A-E603-47E0-BE2C-0B0890567F9F")]
    public interface IFunctionModeDependencyRegionFactory
    {
        DependencyRegion[] CreateDependencyRegions(string id, IFunctionModeContext modeContext);
    }
}
