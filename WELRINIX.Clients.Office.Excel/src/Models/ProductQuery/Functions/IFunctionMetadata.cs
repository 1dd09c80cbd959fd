/*
 * Answers questions about the known functions: it maps dispatch ids to names, external ids and
 * dependency order, scans formula text for function calls, and classifies a request context as
 * indirect, client, legacy, legacy array or temporary-result, or resolves its mode and
 * auto-refresh value. Strategy, descriptors and the features descriptor are settable, and Teardown
 * ends its use.
 */
using System;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Interop;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D206103A-6547-49CF-924C-D8D852F904C7")]
    public interface IFunctionMetadata
    {
        IFunctionStrategy Strategy { get; set; }

        WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors.FunctionDescriptor[] Descriptors { get; set; }

        /// <summary>
        /// FeaturesDescriptor is a struct, so the getter returns a copy; assigning ArgumentGroups
        /// on that copy changes nothing stored until the copy is set back.
        /// </summary>
        WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors.FunctionFeaturesDescriptor FeaturesDescriptor { get; set; }
        int GetDependencyOrder(int dispId);

        string GetFunctionName(int dispId);

        int GetExternalDispId(int dispId);

        bool IsIndirectFunction(IFunctionRequestContext requestContext);

        bool ContainsFunction(string formula);

        /// <summary>
        /// A C# implementation must assign all five out flags on every return path, so callers can
        /// read them even when the method returns false.
        /// </summary>
        bool ContainsFunctionEx(string formula, out bool bPriorVersion, out bool bIndirect, out bool bQueryFunction, out bool bAuditableFunction, out bool bConvertibleFunction);

        /// <summary>
        /// Has the same signature as ContainsFunctionEx, so callers can switch between the two
        /// without changing how they handle the flags.
        /// </summary>
        bool ContainsFunctionExOptimized(string formula, out bool bPriorVersion, out bool bIndirect, out bool bQueryFunction, out bool bAuditableFunction, out bool bConvertibleFunction);

        /// <summary>
        /// Try-style: the bool result says whether dependencyOrder holds a value for the formula.
        /// </summary>
        bool GetFunctionDependencyOrder(string formula, out int dependencyOrder);

        bool IsPriorVersion(string link);

        bool SendFormulaInRequest(string formula);

        IFunctionModeContext ResolveFunctionMode(IFunctionRequestContext requestContext);

        object ResolveAutoRefresh(IFunctionRequestContext requestContext);

        bool IsClientFunction(IFunctionRequestContext requestContext);

        bool IsLegacyFunction(IFunctionRequestContext requestContext);

        bool IsLegacyArrayFunction(IFunctionRequestContext requestContext);

        bool RenderTemporaryResult(IFunctionRequestContext requestContext);

        void Teardown();
    }
}
