/*
 * IUnknown-only COM interface exposing a stack trace; without IDispatch, late-bound script callers
 * cannot reach it.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Health
{
    [ComVisible(true)]
    [Guid("02070043-8690-46C5-9068-6DABA345EE30")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IErrorDetails
    {
        string StackTrace { get; }
    }
}
