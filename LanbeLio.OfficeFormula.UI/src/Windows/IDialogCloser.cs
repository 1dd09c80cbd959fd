using System;
using System.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows
{
    /// <summary>
    /// Interface that pertains to dialogs which may be inserted in wpf views and be closed programatically
    /// </summary>
    public interface IDialogCloser
    {
        /// <summary>
        /// This event should be raised when the view should be closed with the given dialog result.
        /// </summary>
        event Action<DialogResult> RequestClose;
    }
}
