/*
 * Shows a modal two-button question and returns which button answered it. Each static Show builds
 * a private instance, runs it with ShowDialog, reads ReturnValue once the dialog ends, and
 * disposes the form when the using block exits. The constructors lay out the controls through one
 * of two InitializeComponent overloads, put the message in the label and preset the answer to No.
 * The button handlers then overwrite the answer and close the form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using MITEZA.Localization;
using MITEZA.Utilities.Helper;

namespace FENDALIO.Notification
{
    /// <summary>
    /// Summary description for YesNoPrompt.
    /// </summary>
    public sealed class YesNoPrompt : BaseForm
    {
        /// <summary>
        /// Set by UIScalingHelper.SetDPIFactor in InitializeComponent and applied through Scale at
        /// the end of layout; it is 1 until then.
        /// </summary>
        private float _dpiScalingFactor = 1F;
        /// <summary>
        /// Set only by the two button handlers, just before they call Close.
        /// </summary>
        private bool CloseByYesNoButton = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button yesButton;
        private System.Windows.Forms.Button noButton;
        private System.Windows.Forms.Label messageText;

        /// <summary>
        /// Starts as No, so closing the dialog any other way than the Yes button reports No.
        /// </summary>
        private YesNoPromptResult ReturnValue { get; set; }

        /// <summary>
        /// Shows the prompt modally and disposes it once the answer has been read.
        /// </summary>
        public static YesNoPromptResult Show(string message)
        {
            using (YesNoPrompt prompt = new YesNoPrompt(message))
            {
                // ShowDialog blocks until the form closes, so ReturnValue is final when the next
                // line reads it.
                prompt.ShowDialog();
                return prompt.ReturnValue;
            }
        }

        public static YesNoPromptResult Show(string message, string checkBoxMessage)
        {
            using (YesNoPrompt prompt = new YesNoPrompt(message, checkBoxMessage))
            {
                prompt.ShowDialog();
                return prompt.ReturnValue;
            }
        }

        /// <summary>
        /// CancelButton maps Escape to the No button.
        /// </summary>
        private YesNoPrompt(string Message)
        {
            InitializeComponent();
            messageText.Text = Message;
            ReturnValue = YesNoPromptResult.No;
            yesButton.Focus();
            CancelButton = noButton;
        }

        private YesNoPrompt(string Message, string checkBoxMessage)
        {
            // Passing the second string selects the wider layout, with a 424 by 48 label instead
            // of 374 by 78 and buttons at y 67 instead of 92.
            InitializeComponent(checkBoxMessage);
            messageText.Text = Message;
            ReturnValue = YesNoPromptResult.No;
            yesButton.Focus();
            CancelButton = noButton;
        }

        private YesNoPrompt()
        {
        }

        /// <summary>
        /// Marks the close as a button choice before Close triggers OnClosing.
        /// </summary>
        private void yesButton_click(object sender, System.EventArgs e)
        {
            // Yes is recorded before Close, so the answer is already in place when ShowDialog
            // returns to Show.
            ReturnValue = YesNoPromptResult.Yes;
            CloseByYesNoButton = true;
            Close();
        }

        private void noButton_click(object sender, System.EventArgs e)
        {
            ReturnValue = YesNoPromptResult.No;
            CloseByYesNoButton = true;
            Close();
        }

        /// <summary>
        /// The title-bar close leaves ReturnValue at its initial No.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (CloseByYesNoButton)
            {
                ReturnValue = ReturnValue;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Only the container is released here; base.Dispose releases the form and the
                // controls added to it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is scaled by the DPI factor after the controls are placed, so the designer
        /// coordinates are at 100% scale.
        /// </summary>
        private void InitializeComponent()
        {
            _dpiScalingFactor = UIScalingHelper.SetDPIFactor();
            noButton = new System.Windows.Forms.Button();
            yesButton = new System.Windows.Forms.Button();
            messageText = new System.Windows.Forms.Label();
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
            // YesNoPrompt
            // 
            CancelButton = noButton;
            ClientSize = new System.Drawing.Size(399, 127);
            CenterToScreen();
            Controls.Add(messageText);
            Controls.Add(yesButton);
            Controls.Add(noButton);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "YesNoPrompt";
            Text = ResourceStrings.General_General_CompanyName;
            Scale(new SizeF(_dpiScalingFactor, _dpiScalingFactor));
            ResumeLayout(false);
        }

        /// <summary>
        /// Wider, shorter layout for the two-argument overload; checkBoxMessage is accepted but no
        /// checkbox is created.
        /// </summary>
        private void InitializeComponent(string checkBoxMessage)
        {
            _dpiScalingFactor = UIScalingHelper.SetDPIFactor();
            noButton = new System.Windows.Forms.Button();
            yesButton = new System.Windows.Forms.Button();
            messageText = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // noButton
            // 
            noButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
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
            yesButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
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
            messageText.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            messageText.Location = new System.Drawing.Point(13, 13);
            messageText.Name = "message";
            messageText.Size = new System.Drawing.Size(424, 48);
            messageText.TabIndex = 2;
            messageText.Text = "";
            // 
            // YesNoPrompt
            // 
            CancelButton = noButton;
            ClientSize = new System.Drawing.Size(449, 127);
            CenterToScreen();
            Controls.Add(messageText);
            Controls.Add(yesButton);
            Controls.Add(noButton);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "YesNoPrompt";
            Text = ResourceStrings.General_General_CompanyName;
            Scale(new System.Drawing.SizeF(_dpiScalingFactor, _dpiScalingFactor));
            ResumeLayout(false);
        }
    }
}
