namespace SydaLin
{
    partial class FrmPubWebBrowse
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
            this.SuspendLayout();
            // 
            // FrmPubWebBrowse
            // 
            this.ClientSize = new System.Drawing.Size(300, 100);
            this.Name = "FrmPubWebBrowse";
            this.ShowInTaskbar = false;
            this.Text = "FrmPubWebBrowse";
            this.Load += new System.EventHandler(this.FrmPubWebBrowse_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
