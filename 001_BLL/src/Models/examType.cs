namespace Models
{
    /// <summary>
    /// 考试类型：单元练习、模拟考试、正式考试等。中文名与英文名同值
    /// </summary>
    public enum examType
    {
        lianxi,
        moni,
        kaoshi,
        examTest,
        自由组卷,
        单元 = lianxi,
        模拟 = moni,
        考试 = kaoshi
    }
}
