using System;
using System.Windows.Controls;

using MITEZA.OfficeToolsTaskPane;
using MITEZA.Utilities.Helper;

namespace MITEZA.OfficeUi.Core {
    /// <summary>
    /// A WPF view shown in an Office task pane: a Windows Forms user control holds an element host
    /// that puts this view into the pane once the control loads.
    /// </summary>
    public class BaseOfficeWPFHostTaskPane : UserControl, IDisposable {
        private BaseOfficeWinHostUserControl _hostUserControl;
        private OfficeElementHostUserControl _elementHost;

        public BaseOfficeWPFHostTaskPane() {
            _hostUserControl = new BaseOfficeWinHostUserControl();
            _elementHost = new OfficeElementHostUserControl(_hostUserControl, this);
        }

        /// <summary>
        /// Adds this view to a task pane under the given key, shown at once. A pane whose key is
        /// truly closed is removed when hidden; any other pane is only hidden and can be shown again.
        /// </summary>
        public void ShowOfficeFormInTaskPane(string taskPaneKey, bool isTrueClose, int taskPaneWidth = 400) {
            if (TaskPaneManager.Instance.TryGetExistingTaskPane(taskPaneKey, out _)) {
                return;
            }
            int width = Convert.ToInt32(Math.Round(taskPaneWidth * UIScalingHelper.SetDPIFactor()));
            TaskPaneManager.Instance.AddTaskPane(_hostUserControl, taskPaneKey, true, width, isTrueClose);
        }

        /// <summary>
        /// Overridable hook. The element host calls it when it disposes its child.
        /// </summary>
        public virtual void Dispose() {
        }
    }
}
