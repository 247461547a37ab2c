namespace Models
{
    /// <summary>
    /// 选择题
    /// </summary>
    public class QChoice : Question
    {
        public string choiceA { get; set; }
        public string choiceB { get; set; }
        public string choiceC { get; set; }
        public string choiceD { get; set; }
    }
}
