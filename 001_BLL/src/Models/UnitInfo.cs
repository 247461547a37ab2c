using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// 练习单元，绑定到单元列表，须为属性
    /// </summary>
    public class UnitInfo
    {
        public int uNo { get; set; }
        public string uClass { get; set; }
        public string uName { get; set; }
        public int uQuesCount { get; set; }
        public string uListStyle { get; set; }
        public List<string> uQNoList { get; set; }
        public List<string> uDnameList { get; set; }
    }
}
