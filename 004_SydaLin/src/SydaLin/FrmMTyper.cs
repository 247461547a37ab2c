using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Models;
using BLL;
using BLL.TDAL;

namespace SydaLin
{
    /// <summary>
    /// 打字题考试窗口（Z）
    /// </summary>
    public partial class FrmMTyper : Form, IFrmOperaExam
    {
        private Form cover; //封面窗体
        private bool isShowing; //正在显示题目时不记录答案

        public FrmMTyper(Form cover, object other)
        {
            InitializeComponent();
            this.cover = cover;
        }

        private void FrmMTyper_Load(object sender, EventArgs e)
        {
            new ExamPub().SetPrePosition(this);
            new ExamPub().getSysColor();
            this.Text = CommonData.ksExamName;
            CommonData.sysFontSize = FrmCover.getExamFontSize();
            txtTyping.Font = new Font(txtTyping.Font.FontFamily, CommonData.sysFontSize);
            foreach (CurPaper p in CommonData.curPaperList)
            {
                if (p.uAnswer == null) { p.uAnswer = ""; }
            }
            ExamHandIn.AddQuesButtons(flpQues, btnQues_Click);
            lblTime.Text = "剩余时间：" + StringOper.SecToMinSec(CommonData.remainYpyeTime, 1);
            ShowQues(CommonData.curQuesId);
            timer1.Enabled = true;
        }

        #region 显示与作答
        /// <summary>
        /// 显示第j题原文及已录入的文字
        /// </summary>
        private void ShowQues(int j)
        {
            CommonData.curQuesId = j;
            CurPaper p = CommonData.curPaperList[j];
            rtbQues.Rtf = Display.InitRTFTitle(p, ExamHandIn.ShowPing(), CommonData.isJiaoJuan && CommonData.examType != examType.kaoshi);
            isShowing = true;
            txtTyping.Text = p.uAnswer;
            isShowing = false;
            //全真考试交卷后不能再录入
            txtTyping.ReadOnly = CommonData.isJiaoJuan && CommonData.examType == examType.kaoshi;
            btnJiaoJuan.Enabled = !txtTyping.ReadOnly;
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            ExamHandIn.RefreshButtons(flpQues);
        }

        private void txtTyping_TextChanged(object sender, EventArgs e)
        {
            if (isShowing) { return; }
            CurPaper p = CommonData.curPaperList[CommonData.curQuesId];
            int oldState = p.uState;
            p.uAnswer = txtTyping.Text;
            p.uState = p.uAnswer != "" ? 1 : 0;
            if (oldState != p.uState) { RefreshButtons(); }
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

        #region 计时、评分与交卷
        private void timer1_Tick(object sender, EventArgs e)
        {
            CommonData.remainYpyeTime--;
            lblTime.Text = "剩余时间：" + StringOper.SecToMinSec(CommonData.remainYpyeTime, 1);
            if (CommonData.remainYpyeTime <= 0) { JiaoJuan(); }
        }

        private void btnJiaoJuan_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("共" + CommonData.curPaperList.Count + "题，已答" + ExamPub.GetAlreadyCount() + "题，确定交卷吗？",
                "交卷", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            { JiaoJuan(); }
        }

        /// <summary>
        /// 打字题评分：逐字与原文（不计换行）比较，得分=正确字数/原文字数×满分
        /// </summary>
        private static void PingTyping(CurPaper p)
        {
            string souStr = p.qTitle.Replace("◎", "").Replace("\r", "").Replace("\n", "");
            string userStr = p.uAnswer.Replace("\r", "").Replace("\n", "");
            int rightNum = 0;
            for (int i = 0; i < souStr.Length && i < userStr.Length; i++)
            {
                if (souStr[i] == userStr[i]) { rightNum++; }
            }
            double rate = souStr.Length > 0 ? (double)rightNum / souStr.Length : 0;
            p.uScore = (float)(p.qScore * rate);
            p.uErrInfo = "本题满分：" + p.qScore + "分 ◎" + (rightNum == souStr.Length ? "√ " : "× ")
                + "原文" + souStr.Length + "字，录入" + userStr.Length + "字，正确" + rightNum + "字，正确率" + (rate * 100).ToString("0.##") + "%";
        }

        /// <summary>
        /// 交卷：评分、保存成绩并显示结果
        /// </summary>
        public void JiaoJuan()
        {
            timer1.Enabled = false;
            foreach (CurPaper p in CommonData.curPaperList)
            {
                if (QuesClassManager.IsTypingQues(p.qClass)) { PingTyping(p); }
            }
            float sumScore = ExamHandIn.GradeAndSave(cover);
            lblScore.Text = "得分：" + sumScore.ToString("0.##");
            ShowQues(CommonData.curQuesId);
        }

        private void FrmMTyper_FormClosing(object sender, FormClosingEventArgs e)
        {
            new ExamPub().AskClosing(this, cover, timer1, e);
        }
        #endregion
    }
}
