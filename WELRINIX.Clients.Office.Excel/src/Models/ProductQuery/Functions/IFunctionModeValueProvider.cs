/*
 * A value provider is set up from a COM class factory and a descriptor passed by ref, then Run
 * evaluates it against a mode context and returns an untyped value; IFunctionMode exposes such
 * providers as its Predicates.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.Dependencies;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DB55C5F0-EC4F-4D6E-9C6E-7773C49C65CE")]
    public interface IFunctionModeValueProvider
    {
        void Initialize(IComClassFactory classFactory, ref FunctionModeValueProviderDescriptor descriptor);
        object Run(IFunctionModeContext context);
    }
}
