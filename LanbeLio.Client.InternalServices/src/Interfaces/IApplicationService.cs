/*
 * Describes the host application: whether it is in edit or read-only mode, and native handles to
 * its main window, top ribbon bar and other windows looked up by class and caption.
 */
namespace LanbeLio.Client.InternalServices.Interfaces
{
    public interface IApplicationService
    {
        #region Application Edit Mode
        bool InEditMode { get; }
        bool TryExitEditMode();

        bool IsReadOnly { get; }
        #endregion Application Edit Mode

        string WorkspaceWindowClassName { get; }
        nint GetWindow(string className, string captionName, nint parent, bool throwOnNotFound = true);

        nint TopRibbonBar { get; }

        ICustomTaskPaneStrategy CustomTaskPaneStrategy { get;}

        nint GetMainWindow();
    }
}
