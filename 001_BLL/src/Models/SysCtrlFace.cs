using System.Drawing;

namespace Models
{
    /// <summary>
    /// 控件界面设置（按控件名）
    /// </summary>
    public class SysCtrlFace
    {
        public int cLeft { get; set; }
        public int cTop { get; set; }
        public int cWidth { get; set; }
        public int cHeight { get; set; }
        public float cFontSize { get; set; }
        public string cCaption { get; set; }    //"-1"表示不变
        public Color cBackColor { get; set; }   //Color.FromArgb(1,2,3)表示不变
        public Color cForeColor { get; set; }
        public int cVisible { get; set; }       //1显示 0隐藏 其它不变
        public int cEnabled { get; set; }
        public string cPicture { get; set; }    //6位时为图片名
        public string cTag { get; set; }
    }
}
