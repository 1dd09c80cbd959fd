using System.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows
{
    /// <summary>
    /// A form that can be shown either modeless with an owner or as a modal dialog.
    /// </summary>
    public interface IOfficeForm
    {
        /// <summary>
        /// Show the IOfficeForm as a non-modal dialog with the specified owner.
        /// </summary>
        void ShowOfficeForm(IWin32Window owner);

        /// <summary>
        /// Shows the form modally and returns the result it closed with.
        /// </summary>
        DialogResult ShowOfficeDialog();
    }
}
