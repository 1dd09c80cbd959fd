namespace WELRINIX.Clients.Office.Common.Models.ProgressIndicator
{
    partial class ProgressIndicator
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.img_Loading = new System.Windows.Forms.PictureBox();
            this.lbl_loadingMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.img_Loading)).BeginInit();
            this.SuspendLayout();
            // 
            // img_Loading
            // 
            this.img_Loading.Location = new System.Drawing.Point(12, 15);
            this.img_Loading.Name = "img_Loading";
            this.img_Loading.Size = new System.Drawing.Size(250, 5);
            this.img_Loading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.img_Loading.TabIndex = 0;
            this.img_Loading.TabStop = false;
            // 
            // lbl_loadingMsg
            // 
            this.lbl_loadingMsg.AutoSize = true;
            this.lbl_loadingMsg.Font = new System.Drawing.Font("Akkurat Pro", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_loadingMsg.Location = new System.Drawing.Point(104, 29);
            this.lbl_loadingMsg.Name = "lbl_loadingMsg";
            this.lbl_loadingMsg.Size = new System.Drawing.Size(43, 15);
            this.lbl_loadingMsg.TabIndex = 2;
            this.lbl_loadingMsg.Text = "label1";
            // 
            // ProgressIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(281, 61);
            this.Controls.Add(this.lbl_loadingMsg);
            this.Controls.Add(this.img_Loading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressIndicator";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.img_Loading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox img_Loading;
        private System.Windows.Forms.Label lbl_loadingMsg;

    }
}
