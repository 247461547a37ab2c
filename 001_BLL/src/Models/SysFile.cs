namespace Models
{
    /// <summary>
    /// 系统文件（上传到教师机数据库）
    /// </summary>
    public class SysFile
    {
        public string fileName { get; set; }
        public string filePath { get; set; }
        public string fileShort { get; set; }
        public string fileBk { get; set; }
        public string md5 { get; set; }
        public byte[] fileBin { get; set; }
    }
}
