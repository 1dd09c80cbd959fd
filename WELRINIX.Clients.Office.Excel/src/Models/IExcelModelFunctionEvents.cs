/*
 * Callback the model uses to have pending executable requests submitted, with a flag choosing
 * whether to execute them.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [ComVisible(true)]
    [Guid("74AC24FA-8E26-4372-B448-3A900095F6F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelModelFunctionEvents
    {
        void SubmitExecutableRequests(bool bExecuteRequests, object varContext);
    }
}
