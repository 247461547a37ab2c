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
    /// 操作题考试窗口（打开考生文件作答，交卷时评考生保存的文件）
    /// </summary>
    public partial class FrmMOpertion : Form, IFrmOperaExam
    {
        private Form cover; //封面窗体

        public FrmMOpertion(Form cover, object other)
        {
            InitializeComponent();
            this.cover = cover;
        }

        private void FrmMOpertion_Load(object sender, EventArgs e)
        {
            new ExamPub().SetPrePosition(this);
            new ExamPub().getSysColor();
            this.Text = CommonData.ksExamName;
            CommonData.sysFontSize = FrmCover.getExamFontSize();
            ExamHandIn.AddQuesButtons(flpQues, btnQues_Click);
            lblTime.Text = "剩余时间：" + StringOper.SecToMinSec(CommonData.remainingTime, 1);
            ShowQues(CommonData.curQuesId);
            timer1.Enabled = true;
        }

        #region 显示与作答
        /// <summary>
        /// 显示第j题
        /// </summary>
        private void ShowQues(int j)
        {
            CommonData.curQuesId = j;
            rtbQues.Rtf = Display.InitRTFTitle(CommonData.curPaperList[j], ExamHandIn.ShowPing(),
                CommonData.isJiaoJuan && CommonData.examType != examType.kaoshi);
            //全真考试交卷后不能再作答
            btnOpen.Enabled = !(CommonData.isJiaoJuan && CommonData.examType == examType.kaoshi);
            btnDone.Enabled = btnOpen.Enabled;
            btnJiaoJuan.Enabled = btnOpen.Enabled;
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            ExamHandIn.RefreshButtons(flpQues);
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

        private void btnVideo_Click(object sender, EventArgs e)
        {
            QuesClass qc = QuesClassManager.GetQuesClassInfoByClass(CommonData.curPaperList[CommonData.curQuesId].qClass);
            if (qc == null || new ExamPub().ShowVideoByFile("2630" + qc.qNumCode) == 0)
            { MessageBox.Show("本题暂无演示视频！"); }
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
            if (MessageBox.Show("共" + CommonData.curPaperList.Count + "题，已答" + ExamPub.GetAlreadyCount()
                + "题。交卷前请保存并关闭作答的软件，确定交卷吗？",
                "交卷", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            { JiaoJuan(); }
        }

        /// <summary>
        /// 交卷：评考生保存的文件、保存成绩并显示结果
        /// </summary>
        public void JiaoJuan()
        {
            timer1.Enabled = false;
            float sumScore = ExamHandIn.GradeAndSave(cover);
            lblScore.Text = "得分：" + sumScore.ToString("0.##");
            ShowQues(CommonData.curQuesId);
        }

        private void FrmMOpertion_FormClosing(object sender, FormClosingEventArgs e)
        {
            new ExamPub().AskClosing(this, cover, timer1, e);
        }
        #endregion
    }
}
