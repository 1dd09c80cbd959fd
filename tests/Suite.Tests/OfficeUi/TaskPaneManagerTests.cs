using System;
using System.Linq;
using System.Windows.Forms;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Tools;
using CustomTaskPane = Microsoft.Office.Tools.CustomTaskPane;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.PubSub;
using Xunit;

namespace Suite.Tests.OfficeUi
{
    public class TaskPaneManagerTests
    {
        /// <summary>
        /// Only Handle matters here: it names the window whose panes the manager keeps.
        /// </summary>
        private sealed class MainWindow : IOfficeApplication
        {
            public MainWindow(int handle) { Handle = new IntPtr(handle); }
            public IntPtr Handle { get; }
            public bool CloseOnDispose { get; set; }
            public bool SoftKill { get; set; }
            public void Activate() { }
            public void Undo() { }
            public void Dispose() { }
        }

        [Fact]
        public void PaneAddedUnderKeyIsFoundForItsWindowOnly()
        {
            // as ExcelApi startup and BaseOfficeWPFHost.ShowOfficeFormInTaskPane use it
            var panes = new CustomTaskPaneCollectionStandIn(() => null);
            // The manager is a singleton; Initialize points it at one window, sharing one
            // collection of panes.
            TaskPaneManager.Instance.Initialize(panes, new MainWindow(4242));
            TaskPaneManager.Instance.AddTaskPane(new UserControl(), "OpenLayoutsTool", true, 300);

            Assert.True(TaskPaneManager.Instance.TryGetExistingTaskPane("OpenLayoutsTool", out CustomTaskPane pane));
            Assert.True(pane.Visible);
            Assert.Equal(300, pane.Width);
            // A key that was never added is not found.
            Assert.False(TaskPaneManager.Instance.TryGetExistingTaskPane("LaunchTracePrecedents", out _));

            // Panes are kept per window, so after switching to another handle the same key finds
            // nothing.
            TaskPaneManager.Instance.Initialize(panes, new MainWindow(777));
            Assert.False(TaskPaneManager.Instance.TryGetExistingTaskPane("OpenLayoutsTool", out _));
        }

        [Fact]
        public void ClosedPaneIsHiddenAndItsKeyBroadcastToItsWindow()
        {
            // the trace pane (MITEZA.TraceUi) listens for this to clear itself
            var panes = new CustomTaskPaneCollectionStandIn(() => null);
            TaskPaneManager.Instance.Initialize(panes, new MainWindow(6060));
            TaskPaneManager.Instance.AddTaskPane(new UserControl(), "LaunchTracePrecedents", true, 460);
            object closedKey = null;
            // The broadcast is scoped to the window's handle as a string, and its content is the
            // pane's key.
            PubSubManager.SubscribeToScopedBroadcast("6060", "General:TaskpaneClosed", (s, m) => closedKey = m.Content);

            TaskPaneManager.Instance.CloseTaskPane("LaunchTracePrecedents");

            Assert.Equal("LaunchTracePrecedents", closedKey);
            // An ordinary close only hides the pane, which stays found for its key.
            Assert.True(TaskPaneManager.Instance.TryGetExistingTaskPane("LaunchTracePrecedents", out CustomTaskPane pane));
            Assert.False(pane.Visible);
        }

        [Fact]
        public void TrueClosePaneIsRemovedWhenClosed()
        {
            // the document tools pane (MITEZA.WordDocumentToolsApi) is added as truly closed
            var panes = new CustomTaskPaneCollectionStandIn(() => null);
            TaskPaneManager.Instance.Initialize(panes, new MainWindow(5150));
            // With isTrueClose the pane is removed when closed, not hidden.
            TaskPaneManager.Instance.AddTaskPane(new UserControl(), "LaunchDocumentTools", true, 400, isTrueClose: true);
            TaskPaneManager.Instance.AddTaskPane(new UserControl(), "Other", true);

            TaskPaneManager.Instance.CloseTaskPane("LaunchDocumentTools");

            Assert.False(TaskPaneManager.Instance.TryGetExistingTaskPane("LaunchDocumentTools", out _));
            // A pane's control is named by its key followed by the window handle: "Other" with
            // 5150 gives "Other5150".
            Assert.Equal(new[] { "Other5150" }, panes.Select(p => p.Control.Name).ToArray());
        }
    }
}
