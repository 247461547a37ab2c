namespace Models
{
    /// <summary>
    /// 本机（考试机）信息
    /// </summary>
    public class SysPC
    {
        public string pcId { get; set; }
        public string pcName { get; set; }
        public string pcNo { get; set; }
        public string pcIP { get; set; }
        public string pcMac { get; set; }
        public string pcCode { get; set; }
        public int pcState { get; set; }
        public string pcLogTime { get; set; }
        public string pcLast { get; set; }
        public string pcTest { get; set; }
        public string pcJqm { get; set; }       //机器码
        public string pcStrZcm { get; set; }
        public string pcNumZcm { get; set; }
        public int pcIsReg { get; set; }        //大于等于1表示已注册
        public string pcMemo { get; set; }
    }
}
