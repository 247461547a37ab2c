namespace Models
{
    /// <summary>
    /// 收藏（标记）的试题简要信息
    /// </summary>
    public class SignQuesSim
    {
        public string qClass { get; set; }
        public string qCName { get; set; }
        public int qNo { get; set; }
        public string qDescription { get; set; }
        public string qTitle { get; set; }
    }
}
