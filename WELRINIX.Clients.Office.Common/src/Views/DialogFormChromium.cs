/*
 * A fixed-border dialog whose whole client area is a CachingChromiumWebBrowserControl built from
 * the given WebView2 environment task. The constructor builds the layout, exposes that control as
 * the form's Browser and sets the caption to the title. The form icon is loaded from DialogForm's
 * resources.
 */
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace WELRINIX.Clients.Office.Common.Views
{
    public class DialogFormChromium : BrowserForm, IBrowserProvider
    {
        public DialogFormChromium(Task<CoreWebView2Environment> env, string title, bool useRemoteDebugger)
        {
            InitializeComponent(env, useRemoteDebugger);
            // Browser is assigned only after InitializeComponent has created the control.
            this.Browser = this.cachingWebBrowser;

            this.Text = title;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(Task<CoreWebView2Environment> env, bool useRemoteDebugger = false)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogForm));
            this.cachingWebBrowser = new Views.CachingChromiumWebBrowserControl(env, useRemoteDebugger);
            this.SuspendLayout();
            // 
            // cachingWebBrowser
            // 
            this.cachingWebBrowser.Dock = DockStyle.Fill;
            this.cachingWebBrowser.Host = null;
            this.cachingWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.cachingWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.cachingWebBrowser.Margin = new Padding(0);
            this.cachingWebBrowser.Padding = new Padding(0);
            this.cachingWebBrowser.Name = "cachingWebBrowser";
            this.cachingWebBrowser.Size = new System.Drawing.Size(284, 262);
            this.cachingWebBrowser.TabIndex = 0;
            // 
            // DialogForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.cachingWebBrowser);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DialogForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DialogForm";
            this.ResumeLayout(false);

        }

        private IContainer components;
        private CachingChromiumWebBrowserControl cachingWebBrowser;
    }
}
