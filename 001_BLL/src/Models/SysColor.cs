using System.Drawing;

namespace Models
{
    /// <summary>
    /// 答题界面的颜色
    /// </summary>
    public class SysColor
    {
        public int wdCount { get; set; }
        public Color rightColor { get; set; }
        public Color wrongColor { get; set; }
        public Color rightHalfColor { get; set; }
        public Color noHandColor { get; set; }
        public Color answeredColor { get; set; }
        public Color unAnswerColor { get; set; }
    }
}
