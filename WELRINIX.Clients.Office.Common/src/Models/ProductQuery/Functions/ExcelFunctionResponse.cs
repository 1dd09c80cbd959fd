/*
 * Carries one function call's request arguments, function name and result data across COM. Each
 * field is marshalled explicitly: a SAFEARRAY of VARIANTs, a BSTR and a VARIANT.
 */
#pragma warning disable 1591
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("DEF826C3-1C20-48F9-A76B-D03A3DCEAC11")]
    public struct ExcelFunctionResponse {
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]
        public object[] Request;
        [MarshalAs(UnmanagedType.BStr)]
        public string Function;
        [MarshalAs(UnmanagedType.Struct)]
        public object Data;
    }
}
