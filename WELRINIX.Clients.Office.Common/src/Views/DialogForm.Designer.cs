namespace WELRINIX.Clients.Office.Common.Views
{
    partial class DialogForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CachingWebBrowserControl cachingWebBrowser;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogForm));
            this.cachingWebBrowser = new CachingWebBrowserControl();
            this.SuspendLayout();
            // 
            // cachingWebBrowser
            // 
            this.cachingWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cachingWebBrowser.DocumentText = "";
            this.cachingWebBrowser.Host = null;
            this.cachingWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.cachingWebBrowser.Margin = new System.Windows.Forms.Padding(4);
            this.cachingWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.cachingWebBrowser.Name = "cachingWebBrowser";
            this.cachingWebBrowser.Size = new System.Drawing.Size(284, 262);
            this.cachingWebBrowser.TabIndex = 0;
            // 
            // DialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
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
