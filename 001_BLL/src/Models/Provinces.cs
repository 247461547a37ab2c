namespace Models
{
    /// <summary>
    /// 省份列表的一行（三个省），代码列在名称列之前
    /// </summary>
    public class Provinces
    {
        public string areaCode0 { get; set; }
        public string areaName0 { get; set; }
        public string areaCode1 { get; set; }
        public string areaName1 { get; set; }
        public string areaCode2 { get; set; }
        public string areaName2 { get; set; }
    }
}
