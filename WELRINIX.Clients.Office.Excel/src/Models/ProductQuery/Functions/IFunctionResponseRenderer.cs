/*
 * Turns a response array into a result: PreProcess and GetResult take the response, the site and a
 * rendering state object, and GetError builds the error value using the metadata and the dispatch
 * id. The renderer also reports output dependency regions for a request context and gives a
 * temporary result.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C1F0CA98-CC31-497D-8BD2-3ED0586B0EAA")]
    public interface IFunctionResponseRenderer
    {
        void PreProcess(object[] response, object site, object renderingState);
        object GetResult(object[] response, object site, object renderingState);
        object GetError(IFunctionMetadata metadata, object[] response, int dispId, object site, object renderingState);
        DependencyRegion[] GetOutputDependencyRegions(IFunctionRequestContext requestContext);

        /// <summary>
        /// Takes no arguments, so any temporary result must come from state the renderer already
        /// holds.
        /// </summary>
        object GetTemporaryResult();
    }
}
