using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using MITEZA.Localization;
using MITEZA.PubSub;
using CustomTaskPane = Microsoft.Office.Tools.CustomTaskPane;
using Message = MITEZA.PubSub.Message;

namespace MITEZA.OfficeToolsTaskPane
{
    public class TaskPaneManager : IDisposable
    {
        /// <summary>
        /// Lazy singleton over a private constructor, so Initialize must run before any other
        /// member; until then the collection and application fields are null and every lookup
        /// throws.
        /// </summary>
        private static Lazy<TaskPaneManager> _instance =  new Lazy<TaskPaneManager>(() => new TaskPaneManager());
        public static TaskPaneManager Instance => _instance.Value;

        private CustomTaskPaneCollection _officeToolsTaskPaneCollection;
        /// <summary>
        /// Holds only the most recently added pane, because each AddTaskPane call overwrites it.
        /// </summary>
        private CustomTaskPane _myTaskPane;
        private IOfficeApplication _application;

        /// <summary>
        /// Holds bare keys, without the window-handle suffix, of panes that are removed from the
        /// collection when hidden instead of only being hidden and announced.
        /// </summary>
        private readonly HashSet<string> TrueCloseList = new HashSet<string>();

        private TaskPaneManager()
        {
        }

        public void Initialize(CustomTaskPaneCollection myTaskPaneCollection, IOfficeApplication app)
        {
            _officeToolsTaskPaneCollection = myTaskPaneCollection;
            _application = app;
        }

        public bool TryGetExistingTaskPane(string taskPaneKey, out CustomTaskPane taskPane)
        {
            // Matches the control's Name against the key plus the current window handle and
            // returns the first match in collection order.
            string taskPaneIdentifier = GetTaskPaneIdentifier(taskPaneKey);
            for (int i = 0; i < _officeToolsTaskPaneCollection.Count; i++)
            {
                taskPane = _officeToolsTaskPaneCollection[i];
                if (taskPane.Control.Name == taskPaneIdentifier)
                    return true;
            }
            taskPane = null;
            return false;
        }
        private CustomTaskPane CurrentTaskPane(string taskPaneIdentifier)
        {
            for (int i = 0; i < _officeToolsTaskPaneCollection.Count; i++)
            {
                CustomTaskPane taskPane = _officeToolsTaskPaneCollection[i];
                if (taskPane.Control.Name == taskPaneIdentifier)
                    return taskPane;
            }
            return null;
        }

        /// <summary>
        /// A key added to TrueCloseList stays there for the manager's lifetime, so a later pane
        /// added under the same key is also removed when hidden, even if it is added with
        /// isTrueClose false.
        /// </summary>
        public void AddTaskPane(UserControl uc, string taskPaneKey, bool taskPaneVisible, int width = 400, bool isTrueClose = false)
        {
            if (isTrueClose)
            {
                TrueCloseList.Add(taskPaneKey);
            }
            // The control Name carries the per-window identifier; every later lookup finds the
            // pane by this Name, e.g. key "Help" with handle 1234 becomes "Help1234".
            uc.Name = GetTaskPaneIdentifier(taskPaneKey);
            _myTaskPane = _officeToolsTaskPaneCollection.Add(uc, ResourceStrings.TaskPaneTitle);
            _myTaskPane.Width = width;
            _myTaskPane.Visible = taskPaneVisible;
            _myTaskPane.VisibleChanged += TaskPane_VisibleChanged;
        }

        private void TaskPane_VisibleChanged(object sender, EventArgs e)
        {
            CustomTaskPane taskPane = sender as CustomTaskPane;
            // Only hiding is handled; becoming visible does nothing.
            if (taskPane != null && !taskPane.Visible)
            {
                // While the application window has a FullpageUIHost child open, hiding is ignored,
                // so neither a broadcast nor a removal happens.
                if (IsOfficeMenuOverlayOpen())
                {
                    return;
                }

                if (!IsTrueClose(taskPane, out string taskPaneKey))
                {
                    // Broadcasts the bare key, scoped to this application window's handle, and
                    // leaves the pane in the collection so it can be shown again.
                    PubSubManager.NotifyScopedBroadcast(_application.Handle.ToString(), "General:TaskpaneClosed", sender, new Message(taskPaneKey));
                }
                else
                {
                    RemoveTaskPane(taskPane);
                }
            }
        }

        private bool IsOfficeMenuOverlayOpen()
        {
            string windowName = "";
            // A nonzero handle means a child window of that class exists under the application
            // window.
            IntPtr handle = User32.FindWindowEx(_application.Handle, IntPtr.Zero, "FullpageUIHost", windowName);
            return handle != IntPtr.Zero;
        }

        public void RemoveTaskPane(CustomTaskPane taskPaneToBeRemoved)
        {
            // Unsubscribes first, so the handler no longer reacts to this pane once it leaves the
            // collection.
            taskPaneToBeRemoved.VisibleChanged -= TaskPane_VisibleChanged;
            _officeToolsTaskPaneCollection.Remove(taskPaneToBeRemoved);
            // Once the collection is empty, the pane held in _myTaskPane is disposed. That is the
            // last one added, not necessarily the pane just removed.
            if (_officeToolsTaskPaneCollection.Count == 0)
            {
                _myTaskPane.Dispose();
            }
        }

        public void CloseTaskPane(string taskPaneKey)
        {
            // The key is looked up bare, as it was stored by AddTaskPane, while the pane itself is
            // found by its suffixed identifier.
            bool trueClose = this.TrueCloseList.Contains(taskPaneKey);
            string taskPaneIdentifier = GetTaskPaneIdentifier(taskPaneKey);
            if (!trueClose)
            {
                CustomTaskPane taskPane = CurrentTaskPane(taskPaneIdentifier);
                if (taskPane != null)
                {
                    // Note that we don't remove the pane here - see the VisibleChanged event handler
                    taskPane.Visible = false;
                }

            }
            else
            {
                // The using block disposes the pane after removing it; when no pane matches, it
                // holds null and nothing is removed or disposed.
                using (CustomTaskPane taskPane = CurrentTaskPane(taskPaneIdentifier))
                {
                    if (taskPane != null)
                    {
                        RemoveTaskPane(taskPane);
                    }
                }
            }
        }

        public void ActivateTaskPane(string taskPaneKey)
        {
            string taskPaneIdentifier = GetTaskPaneIdentifier(taskPaneKey);
            CustomTaskPane taskPane = CurrentTaskPane(taskPaneIdentifier);
            // Does nothing when no pane with this key exists for the current window.
            taskPane?.Control.Focus();
        }

        public void Dispose()
        {
            // Disposes the last-added pane and the collection, then drops the application
            // reference, so later calls that need the handle will throw.
            _myTaskPane?.Dispose();
            _officeToolsTaskPaneCollection?.Dispose();
            _application = null;
        }

        /// <summary>
        /// All TaskPanes will be opened per instance of main window.
        /// Common task pane key of all instance will be appended with main window handle to get unique key for each instance of main window
        /// </summary>
        /// <param name="taskPaneKey">task pane key</param>
        /// <returns>unique task pane key</returns>
        private string GetTaskPaneIdentifier(string taskPaneKey)
        {
            IntPtr hwnd1 = _application.Handle;
            taskPaneKey += hwnd1.ToString();
            return taskPaneKey;
        }
        private string GetTaskPaneKey(string taskPaneIdentifier)
        {
            // Reverses GetTaskPaneIdentifier: with handle 1234, "Help1234" gives "Help". An
            // identifier that does not end with the current handle is returned unchanged.
            string handleString = _application.Handle.ToString();
            if (taskPaneIdentifier.EndsWith(handleString))
            {
                return taskPaneIdentifier.Substring(0, taskPaneIdentifier.Length - (handleString.Length));
            }
            return taskPaneIdentifier;
        }

        private bool IsTrueClose(CustomTaskPane taskpane, out string taskpaneKey)
        {
            // name of task pane
            string taskPaneIdentifier = taskpane.Control.Name;

            // split identifier - get actual task pane key without main window
            taskpaneKey = GetTaskPaneKey(taskPaneIdentifier);

            //check if this taskpane key is in TrueCloseList
            return TrueCloseList.Contains(taskpaneKey);
        }
    }
}
