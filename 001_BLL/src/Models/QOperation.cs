namespace Models
{
    /// <summary>
    /// 操作题（题目内容都在基类中）
    /// </summary>
    public class QOperation : Question
    {
    }
}
