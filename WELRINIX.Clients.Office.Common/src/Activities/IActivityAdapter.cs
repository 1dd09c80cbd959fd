/*
 * Dual COM interface for one runnable activity, exposing input and output parameter sets, an error
 * text, and Execute, which takes a monitor id.
 */
using System.Runtime.InteropServices;
namespace WELRINIX.Clients.Office.Common.Activities
{
    [ComVisible(true)]
    [Guid("7B75A923-4D37-4CE8-BF55-0E599996AD35")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IActivityAdapter
    {
        string ErrorText { get; }
        IActivityParametersAdapter Inputs { get; }
        IActivityParametersAdapter Outputs { get; }
        void Execute(string monitorId);
    }
}
