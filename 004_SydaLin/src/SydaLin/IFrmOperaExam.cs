using System;
using System.Windows.Forms;
using Models;
using BLL;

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
    /// 三个考试窗口交卷的共同部分：逐题评分，保存、上传成绩，刷新封面表格中的成绩，返回总分
    /// </summary>
    static class ExamHandIn
    {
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
