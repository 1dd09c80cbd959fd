namespace WELRINIX.Clients.Office.Common.Views
{
    public class CefSharpDialogForm : BrowserForm, IBrowserProvider
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private CachingChromiumWebBrowserControl cachingWebBrowser;

        public CefSharpDialogForm(string title, bool useRemoteDebugger) {
            InitializeComponent(useRemoteDebugger);
            this.Browser = cachingWebBrowser;
            this.Text = title;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(bool useRemoteDebugger = false)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogForm));
            this.cachingWebBrowser = new CachingChromiumWebBrowserControl(useRemoteDebugger);
            this.SuspendLayout();
            // 
            // cachingWebBrowser
            //  
            this.cachingWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cachingWebBrowser.DocumentText = "";
            this.cachingWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.cachingWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.cachingWebBrowser.Name = "cachingWebBrowser";
            this.cachingWebBrowser.Host = null;
            this.cachingWebBrowser.Padding = new System.Windows.Forms.Padding(0);
            this.cachingWebBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.cachingWebBrowser.Size = new System.Drawing.Size(284, 262);
            this.cachingWebBrowser.TabIndex = 0;
            // 
            // DialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.cachingWebBrowser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DialogForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
