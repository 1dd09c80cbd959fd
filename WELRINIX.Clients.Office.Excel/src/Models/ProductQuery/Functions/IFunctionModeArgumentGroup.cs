/*
 * A named group with a count of arguments, built from a descriptor with the help of a COM class
 * factory; GetArgument resolves one argument for a given mode context.
 */
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9ABD5004-E3EA-46DA-818C-621B888F58F8")]
    public interface IFunctionModeArgumentGroup
    {
        /// <summary>
        /// ref lets the group read the caller's descriptor struct without a copy.
        /// </summary>
        void Initialize(IComClassFactory pClassFactory, ref FunctionModeArgumentGroupDescriptor descriptor);
        string Id { get; }
        int Count { get; }
        object GetArgument(IFunctionModeContext context, int index);
    }
}
