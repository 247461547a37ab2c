namespace Models
{
    /// <summary>
    /// 题型（试题类别）
    /// </summary>
    public class QuesClass
    {
        public int qId { get; set; }
        public string qClass { get; set; }
        public string qCName { get; set; }        //中文名
        public string qAnsExe { get; set; }
        public string qExeName { get; set; }      //应用程序路径
        public string qExeShortName { get; set; }
        public string qRegKeyPath { get; set; }   //注册表中的程序位置
        public string qExtension { get; set; }
        public string qPingMethod { get; set; }
        public float qScore { get; set; }
        public int qNumber { get; set; }          //题目数量
        public int qTime { get; set; }
        public string qSubPath { get; set; }
        public string qPrefix { get; set; }
        public string qPostfix { get; set; }
        public string qNumCode { get; set; }
        public string qDemo { get; set; }
        public string qSoftName { get; set; }     //应用软件名称（显示用）
    }
}
