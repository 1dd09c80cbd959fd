/*
 * Mirrors Microsoft.Win32.RegistryView with equal values, so casts between the two keep the view.
 */
namespace FENDALIO.Utilities.Helper
{
    public enum RegistryView
    {
        Default =  Microsoft.Win32.RegistryView.Default,
        Registry64 =Microsoft.Win32.RegistryView.Registry64,
        Registry32 =  Microsoft.Win32.RegistryView.Registry32
    }
}
