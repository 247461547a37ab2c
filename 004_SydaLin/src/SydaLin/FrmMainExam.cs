using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Models;
using BLL;
using BLL.TDAL;

namespace SydaLin
{
    /// <summary>
    /// 选择题、填空题考试窗口（A、B、C、D、Y；试卷中夹有的操作题可打开作答）
    /// </summary>
    public partial class FrmMainExam : Form, IFrmOperaExam
    {
        private Form cover; //封面窗体
        private bool isShowing; //正在显示题目时不记录答案
        private bool isChoice; //当前题为选择题或判断题

        public FrmMainExam(Form cover, object other)
        {
            InitializeComponent();
            this.cover = cover;
        }

        private void FrmMainExam_Load(object sender, EventArgs e)
        {
            new ExamPub().SetPrePosition(this);
            new ExamPub().getSysColor();
            this.Text = CommonData.ksExamName;
            CommonData.sysFontSize = FrmCover.getExamFontSize();
            foreach (CurPaper p in CommonData.curPaperList)
            {
                if (p.uAnswer == null) { p.uAnswer = ""; }
            }
            ExamHandIn.AddQuesButtons(flpQues, btnQues_Click);
            lblTime.Text = "剩余时间：" + StringOper.SecToMinSec(CommonData.remainingTime, 1);
            ShowQues(CommonData.curQuesId);
            timer1.Enabled = true;
        }

        #region 显示试题
        /// <summary>
        /// 显示第j题及考生答案
        /// </summary>
        private void ShowQues(int j)
        {
            CommonData.curQuesId = j;
            CurPaper p = CommonData.curPaperList[j];
            rtbQues.Rtf = Display.InitRTFTitle(p, ExamHandIn.ShowPing(), CommonData.isJiaoJuan && CommonData.examType != examType.kaoshi);
            string qType = p.qClass.Substring(0, 1);
            isShowing = true;
            isChoice = "ABC".IndexOf(qType) >= 0;
            bool isBlank = qType == "Y" || qType == "D";
            panChoice.Visible = isChoice;
            panOper.Visible = !isChoice && !isBlank; //试卷中夹有的操作题
            chkC.Visible = qType != "C";
            chkD.Visible = qType != "C";
            CheckBox[] chks = new CheckBox[] { chkA, chkB, chkC, chkD };
            for (int i = 0; i < chks.Length; i++)
            {
                chks[i].Checked = isChoice && p.uAnswer.IndexOf("ABCD".Substring(i, 1)) >= 0;
            }
            //填空题：空数取评分项中最大的序号
            flpBlanks.Visible = isBlank;
            for (int k = flpBlanks.Controls.Count - 1; k >= 0; k--) { flpBlanks.Controls[k].Dispose(); } //释放上一题的填空框
            flpBlanks.Controls.Clear();
            if (isBlank)
            {
                string[] ans = p.uAnswer.Split('|');
                int n = ans.Length;
                List<PingFenItem> items = PingFenItem.GetPingItemListByStr(p.qStAnswer, '◎');
                if (items != null)
                {
                    foreach (PingFenItem item in items)
                    { n = Math.Max(n, StringOper.ObjectToInt(item.pRange)); }
                }
                for (int k = 0; k < n; k++)
                {
                    TextBox txt = new TextBox();
                    txt.Name = "txtBlank" + (k + 1);
                    txt.Width = 135;
                    txt.Text = k < ans.Length ? ans[k] : "";
                    txt.TextChanged += new EventHandler(Answer_Changed);
                    flpBlanks.Controls.Add(txt);
                }
            }
            isShowing = false;
            //全真考试交卷后不能再作答
            panChoice.Enabled = !(CommonData.isJiaoJuan && CommonData.examType == examType.kaoshi);
            flpBlanks.Enabled = panChoice.Enabled;
            panOper.Enabled = panChoice.Enabled;
            btnJiaoJuan.Enabled = panChoice.Enabled;
            RefreshButtons();
        }

        /// <summary>
        /// 刷新题号按钮样式
        /// </summary>
        private void RefreshButtons()
        {
            ExamHandIn.RefreshButtons(flpQues);
        }
        #endregion

        #region 作答
        private void Answer_Changed(object sender, EventArgs e)
        {
            if (isShowing) { return; }
            CurPaper p = CommonData.curPaperList[CommonData.curQuesId];
            string ans = "";
            if (isChoice)
            {
                CheckBox[] chks = new CheckBox[] { chkA, chkB, chkC, chkD };
                if (p.qClass.Substring(0, 1) != "B" && ((CheckBox)sender).Checked) //单选、判断只留一项
                {
                    isShowing = true;
                    foreach (CheckBox chk in chks)
                    { if (chk != sender) { chk.Checked = false; } }
                    isShowing = false;
                }
                for (int i = 0; i < chks.Length; i++)
                {
                    if (chks[i].Checked) { ans += "ABCD".Substring(i, 1); }
                }
            }
            else
            {
                List<string> blanks = new List<string>();
                foreach (Control txt in flpBlanks.Controls)
                { blanks.Add(txt.Text.Replace("|", "")); }
                ans = StringOper.ListToStr(blanks, '|');
                if (ans.Replace("|", "").Trim() == "") { ans = ""; }
            }
            p.uAnswer = ans;
            p.uState = ans != "" ? 1 : 0;
            RefreshButtons();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            new ExamPub().OpenThisQuestion();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            CommonData.curPaperList[CommonData.curQuesId].uState = 1;
            RefreshButtons();
        }

        private void btnQues_Click(object sender, EventArgs e)
        {
            ShowQues((int)((Button)sender).Tag);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (CommonData.curQuesId > 0) { ShowQues(CommonData.curQuesId - 1); }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (CommonData.curQuesId < CommonData.curPaperList.Count - 1) { ShowQues(CommonData.curQuesId + 1); }
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            ExamHandIn.ToggleSign();
            RefreshButtons();
        }
        #endregion

        #region 计时与交卷
        private void timer1_Tick(object sender, EventArgs e)
        {
            CommonData.remainingTime--;
            lblTime.Text = "剩余时间：" + StringOper.SecToMinSec(CommonData.remainingTime, 1);
            if (CommonData.remainingTime <= 0) { JiaoJuan(); }
        }

        private void btnJiaoJuan_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("共" + CommonData.curPaperList.Count + "题，已答" + ExamPub.GetAlreadyCount() + "题，确定交卷吗？",
                "交卷", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            { JiaoJuan(); }
        }

        /// <summary>
        /// 交卷：评分、保存成绩并显示结果
        /// </summary>
        public void JiaoJuan()
        {
            timer1.Enabled = false;
            float sumScore = ExamHandIn.GradeAndSave(cover);
            lblScore.Text = "得分：" + sumScore.ToString("0.##");
            ShowQues(CommonData.curQuesId);
        }

        private void FrmMainExam_FormClosing(object sender, FormClosingEventArgs e)
        {
            new ExamPub().AskClosing(this, cover, timer1, e);
        }
        #endregion
    }
}
