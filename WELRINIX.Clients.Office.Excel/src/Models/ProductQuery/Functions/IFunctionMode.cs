/*
 * Describes one mode of a function: it is initialized from its owning metadata and a mode
 * descriptor, holds predicates and named argument groups, and for a given mode context supplies
 * the request, query, audit arguments, input and ignore regions, renderer, converter and payload
 * keys.
 */
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D71F4E3A-601E-4BC8-B25F-E081EE18F92F")]
    public interface IFunctionMode
    {
        /// <summary>
        /// The descriptor is passed by ref, so the mode reads the caller's struct without copying
        /// it, and any write goes back to the caller.
        /// </summary>
        void Initialize(IFunctionMetadata owner, ref FunctionModeDescriptor modeDescriptor);

        string RendererId { get; }

        /// <summary>
        /// Each predicate is a value provider whose Run takes the same kind of mode context as the
        /// methods below.
        /// </summary>
        IFunctionModeValueProvider[] Predicates { get; }

        IFunctionModeArgumentGroup GetArgumentGroup(string id);

        IFunctionResponseRenderer GetRenderer(IFunctionModeContext context);

        object[] CreateRequest(IFunctionModeContext context);

        object[] CreateQuery(IFunctionModeContext context);

        object[] CreateAuditArguments(IFunctionModeContext context);

        DependencyRegion[] GetInputRegions(IFunctionModeContext context);

        DependencyRegion[] GetIgnoreRegions(IFunctionModeContext context);

        IFunctionMetadata Metadata { get; }

        IFunctionConversionRenderer GetFunctionConverter(IFunctionModeContext context);

        string[] GetPayloadKeys(IFunctionModeContext context);
    }
}
