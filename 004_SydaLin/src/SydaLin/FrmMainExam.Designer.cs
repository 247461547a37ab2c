namespace SydaLin
{
    partial class FrmMainExam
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
            this.panChoice = new System.Windows.Forms.Panel();
            this.chkA = new System.Windows.Forms.CheckBox();
            this.chkB = new System.Windows.Forms.CheckBox();
            this.chkC = new System.Windows.Forms.CheckBox();
            this.chkD = new System.Windows.Forms.CheckBox();
            this.flpBlanks = new System.Windows.Forms.FlowLayoutPanel();
            this.panOper = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblScore = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnSign = new System.Windows.Forms.Button();
            this.btnJiaoJuan = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panChoice.SuspendLayout();
            this.panOper.SuspendLayout();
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
            this.rtbQues.Size = new System.Drawing.Size(596, 330);
            this.rtbQues.TabIndex = 1;
            this.rtbQues.Text = "";
            // 
            // panChoice
            // 
            this.panChoice.Controls.Add(this.chkA);
            this.panChoice.Controls.Add(this.chkB);
            this.panChoice.Controls.Add(this.chkC);
            this.panChoice.Controls.Add(this.chkD);
            this.panChoice.Location = new System.Drawing.Point(192, 350);
            this.panChoice.Name = "panChoice";
            this.panChoice.Size = new System.Drawing.Size(596, 40);
            this.panChoice.TabIndex = 2;
            // 
            // chkA
            // 
            this.chkA.AutoSize = true;
            this.chkA.Location = new System.Drawing.Point(10, 10);
            this.chkA.Name = "chkA";
            this.chkA.Size = new System.Drawing.Size(36, 16);
            this.chkA.TabIndex = 0;
            this.chkA.Text = "A";
            this.chkA.UseVisualStyleBackColor = true;
            this.chkA.CheckedChanged += new System.EventHandler(this.Answer_Changed);
            // 
            // chkB
            // 
            this.chkB.AutoSize = true;
            this.chkB.Location = new System.Drawing.Point(90, 10);
            this.chkB.Name = "chkB";
            this.chkB.Size = new System.Drawing.Size(36, 16);
            this.chkB.TabIndex = 1;
            this.chkB.Text = "B";
            this.chkB.UseVisualStyleBackColor = true;
            this.chkB.CheckedChanged += new System.EventHandler(this.Answer_Changed);
            // 
            // chkC
            // 
            this.chkC.AutoSize = true;
            this.chkC.Location = new System.Drawing.Point(170, 10);
            this.chkC.Name = "chkC";
            this.chkC.Size = new System.Drawing.Size(36, 16);
            this.chkC.TabIndex = 2;
            this.chkC.Text = "C";
            this.chkC.UseVisualStyleBackColor = true;
            this.chkC.CheckedChanged += new System.EventHandler(this.Answer_Changed);
            // 
            // chkD
            // 
            this.chkD.AutoSize = true;
            this.chkD.Location = new System.Drawing.Point(250, 10);
            this.chkD.Name = "chkD";
            this.chkD.Size = new System.Drawing.Size(36, 16);
            this.chkD.TabIndex = 3;
            this.chkD.Text = "D";
            this.chkD.UseVisualStyleBackColor = true;
            this.chkD.CheckedChanged += new System.EventHandler(this.Answer_Changed);
            // 
            // flpBlanks
            // 
            this.flpBlanks.AutoScroll = true;
            this.flpBlanks.Location = new System.Drawing.Point(192, 350);
            this.flpBlanks.Name = "flpBlanks";
            this.flpBlanks.Size = new System.Drawing.Size(596, 90);
            this.flpBlanks.TabIndex = 3;
            // 
            // panOper
            // 
            this.panOper.Controls.Add(this.btnOpen);
            this.panOper.Controls.Add(this.btnDone);
            this.panOper.Location = new System.Drawing.Point(192, 350);
            this.panOper.Name = "panOper";
            this.panOper.Size = new System.Drawing.Size(596, 40);
            this.panOper.TabIndex = 10;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(0, 5);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(110, 30);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "打开文件作答";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(120, 5);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(90, 30);
            this.btnDone.TabIndex = 1;
            this.btnDone.Text = "完成";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblScore
            // 
            this.lblScore.AutoSize = true;
            this.lblScore.Location = new System.Drawing.Point(192, 455);
            this.lblScore.Name = "lblScore";
            this.lblScore.Size = new System.Drawing.Size(0, 12);
            this.lblScore.TabIndex = 4;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(12, 500);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 12);
            this.lblTime.TabIndex = 5;
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(192, 490);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(90, 30);
            this.btnPrev.TabIndex = 6;
            this.btnPrev.Text = "上一题";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(292, 490);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 30);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "下一题";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnSign
            // 
            this.btnSign.Location = new System.Drawing.Point(392, 490);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(90, 30);
            this.btnSign.TabIndex = 8;
            this.btnSign.Text = "标记";
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnJiaoJuan
            // 
            this.btnJiaoJuan.Location = new System.Drawing.Point(698, 490);
            this.btnJiaoJuan.Name = "btnJiaoJuan";
            this.btnJiaoJuan.Size = new System.Drawing.Size(90, 30);
            this.btnJiaoJuan.TabIndex = 9;
            this.btnJiaoJuan.Text = "交卷";
            this.btnJiaoJuan.UseVisualStyleBackColor = true;
            this.btnJiaoJuan.Click += new System.EventHandler(this.btnJiaoJuan_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmMainExam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 532);
            this.Controls.Add(this.flpQues);
            this.Controls.Add(this.rtbQues);
            this.Controls.Add(this.panChoice);
            this.Controls.Add(this.flpBlanks);
            this.Controls.Add(this.panOper);
            this.Controls.Add(this.lblScore);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnSign);
            this.Controls.Add(this.btnJiaoJuan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMainExam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmMainExam";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMainExam_FormClosing);
            this.Load += new System.EventHandler(this.FrmMainExam_Load);
            this.panChoice.ResumeLayout(false);
            this.panChoice.PerformLayout();
            this.panOper.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flpQues;
        private System.Windows.Forms.RichTextBox rtbQues;
        private System.Windows.Forms.Panel panChoice;
        private System.Windows.Forms.CheckBox chkA;
        private System.Windows.Forms.CheckBox chkB;
        private System.Windows.Forms.CheckBox chkC;
        private System.Windows.Forms.CheckBox chkD;
        private System.Windows.Forms.FlowLayoutPanel flpBlanks;
        private System.Windows.Forms.Panel panOper;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblScore;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnSign;
        private System.Windows.Forms.Button btnJiaoJuan;
        private System.Windows.Forms.Timer timer1;
    }
}
