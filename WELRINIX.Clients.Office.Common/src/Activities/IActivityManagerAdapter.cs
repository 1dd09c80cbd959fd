/*
 * Dual COM interface that checks whether an activity name exists, registers a name with its XAML
 * text, and creates an activity adapter by name.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Activities
{
    [ComVisible(true)]
    [Guid("4E51BF42-6118-456E-88CE-7A762328EE41")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IActivityManagerAdapter
    {
        bool Exists(string name);
        void Register(string name, string xaml);
        IActivityAdapter Create(string name);
    }
}
