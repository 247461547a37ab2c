namespace Models
{
    /// <summary>
    /// 地区软件下载信息
    /// </summary>
    public class AreaInfo
    {
        public string areaCode { get; set; }
        public string areaPy { get; set; }
        public string areaName { get; set; }
        public string areaInfo { get; set; }    //下载地址
    }
}
