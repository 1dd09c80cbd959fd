using System.Windows.Forms;
using FENDALIO.Localization;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
	partial class refEditFrm
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
		    if (disposing && (components != null)) {
			    components.Dispose();
		    }
		    base.Dispose(disposing);
	        IsActive = false;
		}	

		#region Windows Form Designer generated code
		/// <summary>
		///  Part of the code for the initializeComponent method
		/// </summary>
		private void InitializeComponent() {
			this.tbSelectedAddress = new System.Windows.Forms.TextBox();
			this.btnRefEdit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbSelectedAddress
			// 
			this.tbSelectedAddress.Enabled = false;
			this.tbSelectedAddress.ForeColor = System.Drawing.SystemColors.GrayText;
			this.tbSelectedAddress.Location = new System.Drawing.Point(14, 11);
			this.tbSelectedAddress.Name = "tbSelectedAddress";
			this.tbSelectedAddress.Size = new System.Drawing.Size(364, 20);
			this.tbSelectedAddress.TabIndex = 0;
			this.tbSelectedAddress.Text = LocalString.Get("Excel_RefEdit_SelectCellThenClickButton");
			this.tbSelectedAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.refEditFrm_KeyDown);
			this.tbSelectedAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSelectedAddress_KeyDown);
			this.tbSelectedAddress.TextChanged += new System.EventHandler(this.tbSelectedAddress_TextChanged);
			// 
			// btnRefEdit
			// 
			this.btnRefEdit.Image = ((System.Drawing.Image)(ThisAssembly.LoadResourceIcon("restore.ico").ToBitmap()));
			this.btnRefEdit.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.btnRefEdit.Location = new System.Drawing.Point(384, 9);
			this.btnRefEdit.Name = "btnRefEdit";
			this.btnRefEdit.Size = new System.Drawing.Size(28, 25);
			this.btnRefEdit.TabIndex = 1;
			this.btnRefEdit.Click += new System.EventHandler(this.btnRefEdit_Click);
			this.btnRefEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.refEditFrm_KeyDown);
			// 
			// refEditFrm
			// 
			this.ClientSize = new System.Drawing.Size(420, 39);
			this.Controls.Add(this.btnRefEdit);
			this.Controls.Add(this.tbSelectedAddress);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "refEditFrm";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.refEditFrm_KeyDown);
			this.Shown += new System.EventHandler(this.refEditFrm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		System.Windows.Forms.TextBox tbSelectedAddress;
		System.Windows.Forms.Button btnRefEdit;
	}
}
