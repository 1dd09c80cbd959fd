using System.Drawing;
using System.Windows.Forms;
using MITEZA.Localization;

namespace MITEZA.ExcelCopyPasteApi
{
    /// <summary>
    /// Asks whether clever copy should run with several worksheets grouped. Ok goes on, Cancel (or
    /// closing the window) stops the command.
    /// </summary>
    public class CleverCopyGroupedSheetsForm : Form
    {
        public CleverCopyGroupedSheetsForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            // Keeps the dialog off the taskbar.
            ShowInTaskbar = false;
            ClientSize = new Size(320, 100);

            var message = new Label
            {
                Text = ResourceStrings.Excel_Readiness_Exception_Grouped_Worksheets,
                Location = new Point(12, 12),
                Size = new Size(296, 40)
            };
            var okButton = new Button
            {
                Text = ResourceStrings.CleverCopyGroupedSheet_OkButtonCaption,
                DialogResult = DialogResult.OK,
                Location = new Point(152, 64)
            };
            var cancelButton = new Button
            {
                Text = ResourceStrings.CleverCopyGroupedSheet_CancelButtonCaption,
                DialogResult = DialogResult.Cancel,
                Location = new Point(233, 64)
            };

            Controls.Add(message);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            // Enter confirms and Escape cancels.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
