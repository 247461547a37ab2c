namespace SydaLin
{
    partial class FrmMSignHelp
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
            this.lblHelp = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHelp
            // 
            this.lblHelp.Location = new System.Drawing.Point(16, 16);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(400, 170);
            this.lblHelp.Text = "1. 考生目录：做题时题目文件放在考生目录中，可选默认目录、我的文档或自定义目录，按“确定”保存。\r\n"
                + "2. 随机目录：每次练习在考生目录下新建一个随机子目录；题号目录：按题号建子目录。\r\n"
                + "3. 虚拟盘：把考生目录映射成一个盘符（K-Z）。\r\n"
                + "4. 考试模式：勾选后交卷后不显示答案与解析；显示评分详情：交卷后显示每个评分点。\r\n"
                + "5. 软件路径：为各类操作题指定打开题目文件的应用程序。";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(336, 196);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmMSignHelp
            // 
            this.ClientSize = new System.Drawing.Size(432, 236);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMSignHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置说明";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblHelp;
        private System.Windows.Forms.Button btnOK;
    }
}
