/*
 * HRESULT-style error codes for function calls. Values above int.MaxValue need unchecked casts;
 * for example, 0xa0040200 becomes -1610350080.
 */
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions {
    using System.Runtime.InteropServices;

	[ComVisible(true)]
    public enum FunctionExceptions {
        E_INVALIDMETADATA = unchecked((int) 0xa0040200),
        E_QUERYNOTFOUND = unchecked((int) 0xa0040201),
        E_CIRCULARREF = unchecked((int) 0xa0040202),
        E_INVALIDARG = unchecked((int) 0x80070057),
        E_INSUFFICIENTAREA = unchecked((int)0xa0040203),
    }
}
