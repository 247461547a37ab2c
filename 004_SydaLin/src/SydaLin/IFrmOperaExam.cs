using System;
using System.Drawing;
using System.Windows.Forms;
using Models;
using BLL;
using BLL.TDAL;
using Common;

namespace SydaLin
{
    /// <summary>
    /// 考试窗口接口，ExamPub.AskClosing 关闭前调用交卷
    /// </summary>
    public interface IFrmOperaExam
    {
        /// <summary>
        /// 交卷：评分、保存成绩并显示结果（不再提问）
        /// </summary>
        void JiaoJuan();
    }

    /// <summary>
    /// 三个考试窗口的共同部分：题号按钮、标记题和交卷
    /// </summary>
    static class ExamHandIn
    {
        /// <summary>
        /// 每题一个题号按钮
        /// </summary>
        public static void AddQuesButtons(FlowLayoutPanel flp, EventHandler click)
        {
            for (int j = 0; j < CommonData.curPaperList.Count; j++)
            {
                Button btn = ExamPub.initBtnSmallQues(j);
                btn.Name = "btnQues" + j;
                btn.Text = (j + 1).ToString();
                btn.Size = new Size(36, 28);
                btn.Click += click;
                flp.Controls.Add(btn);
            }
        }

        public static void RefreshButtons(FlowLayoutPanel flp)
        {
            foreach (Control btn in flp.Controls)
            { ExamPub.SetButtonStyle((Button)btn, (int)btn.Tag); }
        }

        /// <summary>
        /// 标记或取消标记当前题
        /// </summary>
        public static void ToggleSign()
        {
            CurPaper p = CommonData.curPaperList[CommonData.curQuesId];
            p.uSign = !p.uSign;
            if (p.uSign) { SignQuesService.AddSignByClass(p.qClass, p.qNo.ToString()); }
            else { SignQuesService.DelSignByClass(p.qClass, p.qNo.ToString()); }
        }

        /// <summary>
        /// 交卷后是否显示评分详情（软件设置“显示评分详情”，showping.ini 为 "1"）
        /// </summary>
        public static bool ShowPing()
        {
            return CommonData.isJiaoJuan && FileSystemOperation.ReadSingleFile(new StartData().getShowPingFile(), "GB2312") == "1";
        }

        /// <summary>
        /// 交卷：逐题评分，保存、上传成绩，刷新封面表格中的成绩，返回总分
        /// </summary>
        public static float GradeAndSave(Form cover)
        {
            float sumScore = 0;
            for (int i = 0; i < CommonData.curPaperList.Count; i++)
            {
                try
                { CommonData.curPaperList[i] = new PingFenMethod().PingSingleFen(CommonData.curPaperList[i]); }
                catch (Exception ex)
                {
                    CommonData.curPaperList[i].uScore = 0;
                    CommonData.curPaperList[i].uErrInfo = "× 评分出错：" + ex.Message;
                }
                sumScore += CommonData.curPaperList[i].uScore;
            }
            CommonData.isJiaoJuan = true;
            CommonData.curExamination.eLastScore = Math.Round(sumScore, 2);
            new ExamPub().SaveScore();
            new ExamPub().SubmitScore();
            FrmCover frmCover = cover as FrmCover;
            if (frmCover != null)
            {
                if (CommonData.examType == examType.lianxi) { frmCover.SetUnitUserScore(CommonData.curUserScore); }
                else { frmCover.SetExamUserScore(CommonData.curUserScore); }
            }
            return sumScore;
        }
    }
}
