using System.Windows.Forms;

namespace MITEZA.OfficeUi.Core {
    /// <summary>
    /// The Windows Forms window that hosts one WPF view. Its Name is the form id, so
    /// Application.OpenForms finds an open instance of the view by that id.
    /// </summary>
    public class BaseOfficeWinHost : Form {
        public BaseOfficeWinHost(string formId, string windowTitle) {
            Name = formId;
            Text = windowTitle;
        }

        /// <summary>
        /// True once the form is placed inside a task pane instead of showing as a window.
        /// </summary>
        public bool IsTaskPane { get; set; }
    }
}
