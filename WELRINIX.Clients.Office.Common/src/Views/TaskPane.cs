using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// The task pane control as Office creates it, by ProgID, when a custom task pane is made.
    /// </summary>
    [ComVisible(true)]
    [ProgId("WELRINIX.Clients.Office.Common.Views.TaskPane")]
    [Guid("6B0B7C1E-3F0A-4E43-8E2B-2E6C9D5A4F17")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class TaskPane : TaskPaneControl
    {
    }
}
