/*
 * Carries one function call through the pipeline. Initialize fills it from the raw call (strategy,
 * metadata, error queue, dispatch id, parameters and site), and Initialize2 fills it from parts
 * that are already built. After that it exposes the request, id, payload keys, renderer, regions
 * and flags, and its Detach methods hand over the query, request, id, audit arguments, payload
 * keys, converter and output regions one call at a time.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9993ACB5-F1C1-4BCB-A10E-DCF89F9C8573")]
    public interface IFunctionRequestContext
    {
        /// <summary>
        /// SizeParamIndex 5 points at parameterCount, so for a native call with a count of 2 the
        /// marshaler copies two elements into the managed parameters array.
        /// </summary>
        void Initialize(IFunctionStrategy strategy, IFunctionMetadata metadata, IFunctionErrorQueue errorQueue, int dispId, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)] object[] parameters, int parameterCount, object site);

        /// <summary>
        /// Unlike Initialize, this takes no metadata or error queue, and its arrays have no
        /// SizeParamIndex, so they use the default COM array marshaling.
        /// </summary>
        void Initialize2(object site, int dispid, object[] requestId, object[] request, IFunctionResponseRenderer renderer, DependencyRegion[] outputRegions, object autoRefreshInterval, string[] payloadKeys, bool renderTemporaryResult);

        IFunctionStrategy Strategy { get; }
        IFunctionMetadata Metadata { get; }
        IFunctionErrorQueue ErrorQueue { get; }
        object Site { get; }
        int DispId { get; }
        int ParameterCount { get; }

        object GetParameter(int index);

        object[] Request { get; }

        object[] RequestId { get; }

        string[] PayloadKeys { get; }

        /// <summary>
        /// The Detach members are separate from the getters: Request, RequestId and PayloadKeys can
        /// be read without calling their Detach forms.
        /// </summary>
        object[] DetachQuery();

        object[] DetachRequest();

        object[] DetachRequestId();

        object[] DetachAuditArguments();

        string[] DetachPayloadKeys();

        IFunctionConversionRenderer DetachConverter();

        DependencyRegion[] DetachOutputRegions();

        IFunctionResponseRenderer Renderer { get; }
        DependencyRegion[] InputRegions { get; }
        DependencyRegion[] OutputRegions { get; }
        DependencyRegion[] IgnoreRegions { get; }
        object AutoRefreshInterval { get; }
        bool RequestFaulted { get; set; }
        bool ClientRequest { get; }
        /// <summary>
        /// RequestFaulted and CachedResponseExists are the only settable members; all the others
        /// are read-only here.
        /// </summary>
        bool CachedResponseExists { get; set; }

        bool RenderTemporaryResult { get; }

        bool IsIndirectFunction { get; }

        bool IsLegacyArrayFunction { get; }
    }
}
