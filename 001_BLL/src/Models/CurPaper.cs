namespace Models
{
    /// <summary>
    /// 当前试卷中的一道题，含考生答案与得分
    /// </summary>
    public class CurPaper : Question
    {
        public int cNo { get; set; }              //在试卷中的序号
        public int eNo { get; set; }
        public int qBigNo { get; set; }           //大题号
        public string qBigClassName { get; set; } //大题名称
        public int qHerNo { get; set; }           //大题内的小题号
        public float qScore { get; set; }         //本题满分
        public string choiceA { get; set; }
        public string choiceB { get; set; }
        public string choiceC { get; set; }
        public string choiceD { get; set; }
        public string oAnsExe { get; set; }
        public string uAnswer { get; set; }       //考生答案
        public float uScore { get; set; }         //考生得分
        public int uState { get; set; }           //大于0表示已答
        public string uErrInfo { get; set; }      //评分报告
        public bool uSign { get; set; }           //标记（收藏）
    }
}
