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
}
