namespace Models
{
    /// <summary>
    /// 考生某考场（单元）的成绩记录
    /// </summary>
    public class UserScore
    {
        public int eNo { get; set; }
        public string eLastTime { get; set; }
        public double eGoodScore { get; set; }
        public double eLastScore { get; set; }
        public int eDoTimes { get; set; }
    }
}
