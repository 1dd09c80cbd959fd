/*
 * Dual COM interface over a named parameter set: Names returns them as one string, and values are
 * read and written by name as plain objects.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Activities
{
    [ComVisible(true)]
    [Guid("6BFD7F85-88F3-4C46-863E-E98A04132A0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IActivityParametersAdapter
    {
        string Names { get; }
        object GetParameter(string name);
        void SetParameter (string name, object value);
    }
}
