/*
 * Base Windows Forms dialog the prompts derive from: sets Tahoma 8.25 font scaling, centers on
 * screen, titles itself with the localized company name and hides its resource icon.
 */
using System.Windows.Forms;
using System.Drawing;
using MITEZA.Localization;

namespace FENDALIO.Notification
{
    public class BaseForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        public BaseForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.General_General_CompanyName;
            this.ResumeLayout(false);
            ShowIcon = false;
        }
    }
}
