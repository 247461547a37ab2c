namespace SydaLin
{
    partial class FrmLogin
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblExam = new System.Windows.Forms.Label();
            this.lblKsNo = new System.Windows.Forms.Label();
            this.lblKsName = new System.Windows.Forms.Label();
            this.progInit = new System.Windows.Forms.ProgressBar();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblExam
            // 
            this.lblExam.AutoSize = true;
            this.lblExam.Location = new System.Drawing.Point(30, 20);
            this.lblExam.Name = "lblExam";
            this.lblExam.Size = new System.Drawing.Size(0, 12);
            this.lblExam.TabIndex = 0;
            // 
            // lblKsNo
            // 
            this.lblKsNo.AutoSize = true;
            this.lblKsNo.Location = new System.Drawing.Point(30, 50);
            this.lblKsNo.Name = "lblKsNo";
            this.lblKsNo.Size = new System.Drawing.Size(0, 12);
            this.lblKsNo.TabIndex = 1;
            // 
            // lblKsName
            // 
            this.lblKsName.AutoSize = true;
            this.lblKsName.Location = new System.Drawing.Point(30, 80);
            this.lblKsName.Name = "lblKsName";
            this.lblKsName.Size = new System.Drawing.Size(0, 12);
            this.lblKsName.TabIndex = 2;
            // 
            // progInit
            // 
            this.progInit.Location = new System.Drawing.Point(30, 110);
            this.progInit.Name = "progInit";
            this.progInit.Size = new System.Drawing.Size(340, 16);
            this.progInit.TabIndex = 3;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(90, 145);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(90, 30);
            this.btnStart.TabIndex = 4;
            this.btnStart.Text = "开始考试";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(220, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 195);
            this.Controls.Add(this.lblExam);
            this.Controls.Add(this.lblKsNo);
            this.Controls.Add(this.lblKsName);
            this.Controls.Add(this.progInit);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考生登录";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLogin_FormClosed);
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblExam;
        private System.Windows.Forms.Label lblKsNo;
        private System.Windows.Forms.Label lblKsName;
        private System.Windows.Forms.ProgressBar progInit;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnCancel;
    }
}
