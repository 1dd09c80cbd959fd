namespace WELRINIX.Clients.Office.Common.Views
{
    using System.Windows.Forms;

    /// <summary>
    /// Exposes the Windows Forms control behind a browser so it can be placed in a form.
    /// </summary>
    public interface IBrowserControl
    {
        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <value>The control.</value>
        Control Control { get; }
    }
}
