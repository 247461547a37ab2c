namespace SydaLin
{
    partial class FrmMTyper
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
            this.components = new System.ComponentModel.Container();
            this.flpQues = new System.Windows.Forms.FlowLayoutPanel();
            this.rtbQues = new System.Windows.Forms.RichTextBox();
            this.txtTyping = new System.Windows.Forms.TextBox();
            this.lblScore = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnSign = new System.Windows.Forms.Button();
            this.btnJiaoJuan = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // flpQues
            // 
            this.flpQues.AutoScroll = true;
            this.flpQues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpQues.Location = new System.Drawing.Point(12, 12);
            this.flpQues.Name = "flpQues";
            this.flpQues.Size = new System.Drawing.Size(170, 470);
            this.flpQues.TabIndex = 0;
            // 
            // rtbQues
            // 
            this.rtbQues.BackColor = System.Drawing.Color.White;
            this.rtbQues.Location = new System.Drawing.Point(192, 12);
            this.rtbQues.Name = "rtbQues";
            this.rtbQues.ReadOnly = true;
            this.rtbQues.Size = new System.Drawing.Size(596, 210);
            this.rtbQues.TabIndex = 1;
            this.rtbQues.Text = "";
            // 
            // txtTyping
            // 
            this.txtTyping.Location = new System.Drawing.Point(192, 230);
            this.txtTyping.Multiline = true;
            this.txtTyping.Name = "txtTyping";
            this.txtTyping.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTyping.Size = new System.Drawing.Size(596, 215);
            this.txtTyping.TabIndex = 2;
            this.txtTyping.TextChanged += new System.EventHandler(this.txtTyping_TextChanged);
            // 
            // lblScore
            // 
            this.lblScore.AutoSize = true;
            this.lblScore.Location = new System.Drawing.Point(192, 455);
            this.lblScore.Name = "lblScore";
            this.lblScore.Size = new System.Drawing.Size(0, 12);
            this.lblScore.TabIndex = 3;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(12, 500);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 12);
            this.lblTime.TabIndex = 4;
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(192, 490);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(90, 30);
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Text = "上一题";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(292, 490);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 30);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "下一题";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnSign
            // 
            this.btnSign.Location = new System.Drawing.Point(392, 490);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(90, 30);
            this.btnSign.TabIndex = 7;
            this.btnSign.Text = "标记";
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnJiaoJuan
            // 
            this.btnJiaoJuan.Location = new System.Drawing.Point(698, 490);
            this.btnJiaoJuan.Name = "btnJiaoJuan";
            this.btnJiaoJuan.Size = new System.Drawing.Size(90, 30);
            this.btnJiaoJuan.TabIndex = 8;
            this.btnJiaoJuan.Text = "交卷";
            this.btnJiaoJuan.UseVisualStyleBackColor = true;
            this.btnJiaoJuan.Click += new System.EventHandler(this.btnJiaoJuan_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmMTyper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 532);
            this.Controls.Add(this.flpQues);
            this.Controls.Add(this.rtbQues);
            this.Controls.Add(this.txtTyping);
            this.Controls.Add(this.lblScore);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnSign);
            this.Controls.Add(this.btnJiaoJuan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMTyper";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmMTyper";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMTyper_FormClosing);
            this.Load += new System.EventHandler(this.FrmMTyper_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flpQues;
        private System.Windows.Forms.RichTextBox rtbQues;
        private System.Windows.Forms.TextBox txtTyping;
        private System.Windows.Forms.Label lblScore;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnSign;
        private System.Windows.Forms.Button btnJiaoJuan;
        private System.Windows.Forms.Timer timer1;
    }
}
