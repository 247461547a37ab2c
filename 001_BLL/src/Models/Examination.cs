namespace Models
{
    /// <summary>
    /// 考场（试卷）信息，绑定到考场列表，须为属性
    /// </summary>
    public class Examination
    {
        public int eNo { get; set; }
        public string eName { get; set; }
        public int eNum { get; set; }             //题目数
        public string eQNoList { get; set; }
        public string eClassList { get; set; }
        public string eValueList { get; set; }
        public int eTime { get; set; }            //考试时间（秒）
        public string eTypeList { get; set; }
        public string eTypeNum { get; set; }
        public string eLastTime { get; set; }
        public double eGoodScore { get; set; }
        public double eLastScore { get; set; }
        public int eDoTimes { get; set; }
    }
}
