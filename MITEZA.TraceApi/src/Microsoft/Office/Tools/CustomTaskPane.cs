using System;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    /// <summary>
    /// COM-visible interface exposing the minimal CustomTaskPane surface that
    /// MITEZA.TraceAPI needs to call at runtime.
    /// RCW cast: (Microsoft.Office.Tools.CustomTaskPane)obj uses IID 881b42fd-484d-4494-8500-779de4e4aac1,
    /// which matches the original interface in VSTO Layer2_Managed.dll.
    /// Defining it here lets CLR bind the cast without needing Layer2_Managed.dll in the app domain.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("881b42fd-484d-4494-8500-779de4e4aac1")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface CustomTaskPane : IDisposable
    {
        /// <summary>
        /// Only members used at runtime are declared, and their order is part of the COM layout.
        /// </summary>
        UserControl Control { get; }
        bool Visible { get; set; }
    }
}
