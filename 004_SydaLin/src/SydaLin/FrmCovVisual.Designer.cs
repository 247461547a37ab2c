namespace SydaLin
{
    partial class FrmCovVisual
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lblPan = new System.Windows.Forms.Label();
            this.cmbPan = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPan
            // 
            this.lblPan.AutoSize = true;
            this.lblPan.Location = new System.Drawing.Point(20, 24);
            this.lblPan.Name = "lblPan";
            this.lblPan.Text = "考生目录虚拟盘：";
            // 
            // cmbPan
            // 
            this.cmbPan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPan.Location = new System.Drawing.Point(130, 20);
            this.cmbPan.Name = "cmbPan";
            this.cmbPan.Size = new System.Drawing.Size(80, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(130, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmCovVisual
            // 
            this.ClientSize = new System.Drawing.Size(260, 110);
            this.Controls.Add(this.lblPan);
            this.Controls.Add(this.cmbPan);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCovVisual";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "虚拟盘";
            this.Load += new System.EventHandler(this.FrmCovVisual_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPan;
        private System.Windows.Forms.ComboBox cmbPan;
        private System.Windows.Forms.Button btnOK;
    }
}
