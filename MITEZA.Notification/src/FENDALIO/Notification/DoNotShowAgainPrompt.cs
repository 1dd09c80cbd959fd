/*
 * Modal yes/no dialog with a check box that returns a DoNotShowAgainResult. A static Show builds
 * the form, runs it with ShowDialog and reads ReturnValue before the using block disposes it. The
 * button handlers set the answer and mark the close as deliberate. OnClosing then ORs in
 * DoNotShowAgain only when the box is ticked and a button closed the form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using MITEZA.Localization;

namespace FENDALIO.Notification
{
    public sealed class DoNotShowAgainPrompt : BaseForm
    {
        /// <summary>
        /// Stays false when the window's close box is used, so that path returns plain No even with
        /// the box ticked.
        /// </summary>
        private bool CloseByYesNoButton = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button yesButton;
        private System.Windows.Forms.Button noButton;
        private System.Windows.Forms.CheckBox cbDoNotShowAgain;
        private System.Windows.Forms.Label messageText;

        private DoNotShowAgainResult ReturnValue { get; set; }

        public static DoNotShowAgainResult Show(string message)
        {
            using (DoNotShowAgainPrompt prompt = new DoNotShowAgainPrompt(message))
            {
                prompt.ShowDialog();
                return prompt.ReturnValue;
            }
        }

        public static DoNotShowAgainResult Show(string message, string checkBoxMessage)
        {
            using (DoNotShowAgainPrompt prompt = new DoNotShowAgainPrompt(message, checkBoxMessage))
            {
                prompt.ShowDialog();
                return prompt.ReturnValue;
            }
        }

        /// <summary>
        /// No is the default answer. Escape clicks noButton through CancelButton, so it counts as a
        /// button close.
        /// </summary>
        private DoNotShowAgainPrompt(string Message)
        {
            InitializeComponent();
            messageText.Text = Message;
            ReturnValue = DoNotShowAgainResult.No;
            yesButton.Focus();
            CancelButton = noButton;
        }

        private DoNotShowAgainPrompt(string Message, string checkBoxMessage)
        {
            InitializeComponent(checkBoxMessage);
            messageText.Text = Message;
            ReturnValue = DoNotShowAgainResult.No;
            yesButton.Focus();
            CancelButton = noButton;
        }

        private DoNotShowAgainPrompt()
        {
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
            // Example: Yes with the box ticked yields Yes | DoNotShowAgain, while the window close
            // box yields No.
            if (cbDoNotShowAgain.Checked && CloseByYesNoButton)
            {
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
            noButton.Location = new System.Drawing.Point(312, 92);
            noButton.Name = "noButton";
            noButton.Size = new System.Drawing.Size(75, 23);
            noButton.TabIndex = 1;
            noButton.Text = "&No";
            noButton.UseVisualStyleBackColor = true;
            noButton.Click += new System.EventHandler(noButton_click);
            // 
            // yesButton
            // 
            yesButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            yesButton.Location = new System.Drawing.Point(231, 92);
            yesButton.Name = "yesButton";
            yesButton.Size = new System.Drawing.Size(75, 23);
            yesButton.TabIndex = 0;
            yesButton.Text = "&Yes";
            yesButton.UseVisualStyleBackColor = true;
            yesButton.Click += new System.EventHandler(yesButton_click);
            // 
            // messageText
            // 
            messageText.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
            messageText.Location = new System.Drawing.Point(13, 13);
            messageText.Name = "message";
            messageText.Size = new System.Drawing.Size(374, 78);
            messageText.TabIndex = 2;
            messageText.Text = "";
            // 
            // cbDoNotShowAgain
            // 
            cbDoNotShowAgain.Location = new System.Drawing.Point(19, 92);
            cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            cbDoNotShowAgain.Size = new System.Drawing.Size(150, 25);
            cbDoNotShowAgain.TabIndex = 3;
            cbDoNotShowAgain.Text = "D&o Not Show Again";
            // 
            // DoNotShowAgainPrompt
            // 
            CancelButton = noButton;
            ClientSize = new System.Drawing.Size(399, 127);
            CenterToScreen();
            Controls.Add(messageText);
            Controls.Add(yesButton);
            Controls.Add(noButton);
            Controls.Add(cbDoNotShowAgain);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "DoNotShowAgainPrompt";
            Text = ResourceStrings.General_General_CompanyName;
            ResumeLayout(false);
        }

        /// <summary>
        /// Wider variant of the layout whose check box shows the caller's text instead of the fixed
        /// label.
        /// </summary>
        private void InitializeComponent(string checkBoxMessage)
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
            noButton.Location = new System.Drawing.Point(362, 67);
            noButton.Name = "noButton";
            noButton.Size = new System.Drawing.Size(75, 23);
            noButton.TabIndex = 1;
            noButton.Text = "&No";
            noButton.UseVisualStyleBackColor = true;
            noButton.Click += new System.EventHandler(noButton_click);
            // 
            // yesButton
            // 
            yesButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            yesButton.Location = new System.Drawing.Point(281, 67);
            yesButton.Name = "yesButton";
            yesButton.Size = new System.Drawing.Size(75, 23);
            yesButton.TabIndex = 0;
            yesButton.Text = "&Yes";
            yesButton.UseVisualStyleBackColor = true;
            yesButton.Click += new System.EventHandler(yesButton_click);
            // 
            // messageText
            // 
            messageText.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
            messageText.Location = new System.Drawing.Point(13, 13);
            messageText.Name = "message";
            messageText.Size = new System.Drawing.Size(424, 48);
            messageText.TabIndex = 2;
            messageText.Text = "";
            // 
            // cbDoNotShowAgain
            // 
            cbDoNotShowAgain.Location = new System.Drawing.Point(13, 92);
            cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            cbDoNotShowAgain.Size = new System.Drawing.Size(430, 30);
            cbDoNotShowAgain.TabIndex = 3;
            cbDoNotShowAgain.Text = checkBoxMessage;
            // 
            // DoNotShowAgainPrompt
            // 
            CancelButton = noButton;
            ClientSize = new System.Drawing.Size(449, 127);
            CenterToScreen();
            Controls.Add(messageText);
            Controls.Add(yesButton);
            Controls.Add(noButton);
            Controls.Add(cbDoNotShowAgain);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "DoNotShowAgainPrompt";
            Text = ResourceStrings.General_General_CompanyName;
            ResumeLayout(false);
        }
    }
}
