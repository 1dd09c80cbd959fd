using System.Windows.Forms;

namespace MITEZA.OfficeUi.Core {
    /// <summary>
    /// The Windows Forms control that a task pane holds; it hosts one WPF task pane view.
    /// </summary>
    public class BaseOfficeWinHostUserControl : UserControl {
    }
}
