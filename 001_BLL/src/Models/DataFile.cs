namespace Models
{
    /// <summary>
    /// 数据文件（教师机数据库中的二进制文件）
    /// </summary>
    public class DataFile
    {
        public string fileName { get; set; }
        public string md5 { get; set; }
        public byte[] fileBin { get; set; }
    }
}
