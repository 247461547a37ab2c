namespace Models
{
    /// <summary>
    /// 单元中的一组练习，绑定到单元明细列表，须为属性
    /// </summary>
    public class UnitDetail
    {
        public int uDNo { get; set; }
        public string uClass { get; set; }
        public string uName { get; set; }
        public string uQNoList { get; set; }
        public string eLastTime { get; set; }
        public double eGoodScore { get; set; }
        public double eLastScore { get; set; }
        public int eDoTimes { get; set; }
    }
}
