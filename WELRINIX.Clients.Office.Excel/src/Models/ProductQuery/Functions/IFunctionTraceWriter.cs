/*
 * Writes indented trace entries: PushIndention and PopIndention change the indentation level,
 * LogLevel can be read by callers, and each entry is a BSTR format string with an argument array
 * sized by argumentCount.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CED9CDB2-ADFF-416D-ACA9-0060369E8E9F")]
    public interface IFunctionTraceWriter
    {
        int LogLevel { get; }
        void PushIndention();
        void PopIndention();
        void WriteTraceEntry([MarshalAs(UnmanagedType.BStr)]string messageFormat, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=2)]object[] arguments, int argumentCount);
    }
}
