namespace Models
{
    /// <summary>
    /// 考试记录（教师机监考用）
    /// </summary>
    public class Kaoshi
    {
        public int pid { get; set; }
        public string userNo { get; set; }
        public string userName { get; set; }
        public string userClass { get; set; }
        public string pcName { get; set; }
        public string pcIP { get; set; }
        public string starttime { get; set; }
        public string overtime { get; set; }
        public string state { get; set; }
        public string ques { get; set; }
        public string score { get; set; }
        public string memo { get; set; }
        public string scorelist { get; set; }
        public string userMemo { get; set; }
    }
}
