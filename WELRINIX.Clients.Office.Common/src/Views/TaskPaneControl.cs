/*
 * A user control that fills itself with a single CachingWebBrowserControl and hands it out through
 * IBrowserProvider.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Common.Views
{
    public class TaskPaneControl : UserControl, IBrowserProvider
    {
        public TaskPaneControl()
        {
            InitializeComponent();
        }

        #region Designer Code

        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal; child controls such as
            // the browser are disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cachingWebBrowser = new WELRINIX.Clients.Office.Common.Views.CachingWebBrowserControl();
            this.SuspendLayout();
            // 
            // cachingWebBrowser
            // 
            this.cachingWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cachingWebBrowser.Host = null;
            this.cachingWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.cachingWebBrowser.Name = "cachingWebBrowser";
            this.cachingWebBrowser.Size = new System.Drawing.Size(150, 150);
            this.cachingWebBrowser.TabIndex = 0;
            // 
            // TaskPaneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cachingWebBrowser);
            this.Name = "TaskPaneControl";
            this.ResumeLayout(false);
        }

        private CachingWebBrowserControl cachingWebBrowser;

        #endregion
        #endregion

        /// <summary>
        /// Always the one browser created in InitializeComponent; callers share it rather than
        /// getting a new one.
        /// </summary>
        public IBrowser Browser => cachingWebBrowser;
    }
}
