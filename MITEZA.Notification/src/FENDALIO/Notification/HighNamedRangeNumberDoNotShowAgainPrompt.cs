/*
 * Variant of the do-not-show-again prompt with Copy and Cancel buttons and a drawn warning icon.
 * Show runs it modally and returns ReturnValue. Copy maps to Yes and Cancel to No. OnClosing adds
 * DoNotShowAgain only when the box is ticked and one of those buttons closed the form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using MITEZA.Localization;

namespace FENDALIO.Notification
{
    public sealed class HighNamedRangeNumberDoNotShowAgainPrompt : BaseForm
    {
        private bool CloseByYesNoButton = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button yesButton;
        private System.Windows.Forms.Button noButton;
        private System.Windows.Forms.CheckBox cbDoNotShowAgain;
        private System.Windows.Forms.Label messageText;

        private DoNotShowAgainResult ReturnValue { get; set; }

        public static DoNotShowAgainResult Show(string message)
        {
            using (HighNamedRangeNumberDoNotShowAgainPrompt prompt = new HighNamedRangeNumberDoNotShowAgainPrompt(message))
            {
                prompt.ShowDialog();
                return prompt.ReturnValue;
            }
        }

        /// <summary>
        /// Starts at No, so closing through the window's close box returns No without the
        /// DoNotShowAgain flag.
        /// </summary>
        private HighNamedRangeNumberDoNotShowAgainPrompt(string Message)
        {
            InitializeComponent();
            messageText.Text = Message;
            ReturnValue = DoNotShowAgainResult.No;
            yesButton.Focus();
            CancelButton = noButton;
        }


        private HighNamedRangeNumberDoNotShowAgainPrompt()
        {
        }

        /// <summary>
        /// Paints the system warning icon at (16, 37), in the margin left of the message label,
        /// which starts at x = 53.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawIcon(SystemIcons.Warning,16,37);
        }

        private void yesButton_click(object sender, System.EventArgs e)
        {
            ReturnValue = DoNotShowAgainResult.Yes;
            CloseByYesNoButton = true;
            Close();
        }

        private void noButton_click(object sender, System.EventArgs e)
        {
            ReturnValue = DoNotShowAgainResult.No;
            CloseByYesNoButton = true;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (cbDoNotShowAgain.Checked && CloseByYesNoButton)
            {
                // Example: Copy with the box ticked returns Yes | DoNotShowAgain.
                ReturnValue = ReturnValue | DoNotShowAgainResult.DoNotShowAgain;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The caption comes from the localized copy string rather than the company name set by
        /// BaseForm.
        /// </summary>
        private void InitializeComponent()
        {
            noButton = new System.Windows.Forms.Button();
            yesButton = new System.Windows.Forms.Button();
            messageText = new System.Windows.Forms.Label();
            cbDoNotShowAgain = new System.Windows.Forms.CheckBox();
            SuspendLayout();
            // 
            // noButton
            // 
            noButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            noButton.Location = new System.Drawing.Point(342, 192);
            noButton.Name = "noButton";
            noButton.Size = new System.Drawing.Size(75, 23);
            noButton.TabIndex = 1;
            noButton.Text = "C&ancel";
            noButton.UseVisualStyleBackColor = true;
            noButton.Click += new System.EventHandler(noButton_click);
            // 
            // yesButton
            // 
            yesButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            yesButton.Location = new System.Drawing.Point(261, 192);
            yesButton.Name = "yesButton";
            yesButton.Size = new System.Drawing.Size(75, 23);
            yesButton.TabIndex = 0;
            yesButton.Text = "&Copy";
            yesButton.UseVisualStyleBackColor = true;
            yesButton.Click += new System.EventHandler(yesButton_click);
            // 
            // messageText
            // 
            messageText.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
            messageText.Location = new System.Drawing.Point(53, 13);
            messageText.Name = "message";
            messageText.Size = new System.Drawing.Size(374, 158);
            messageText.TabIndex = 2;
            messageText.Text = "";
            // 
            // cbDoNotShowAgain
            // 
            cbDoNotShowAgain.Location = new System.Drawing.Point(59, 167);
            cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            cbDoNotShowAgain.Size = new System.Drawing.Size(210, 25);
            cbDoNotShowAgain.TabIndex = 3;
            cbDoNotShowAgain.Text = "&Do not show this message again";
            // 
            // DoNotShowAgainPrompt
            // 
            CancelButton = noButton;
            ClientSize = new System.Drawing.Size(432, 227);
            CenterToScreen();
            Controls.Add(messageText);
            Controls.Add(yesButton);
            Controls.Add(noButton);
            Controls.Add(cbDoNotShowAgain);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "DoNotShowAgainPrompt";
            Text = ResourceStrings.General_General_Copy;
            ResumeLayout(false);
        }
    }
}
