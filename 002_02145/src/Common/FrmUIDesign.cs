using System;
using System.Windows.Forms;
using System.Drawing;
using ZXing.Common;
using ZXing.Rendering;
using ZXing;

namespace Common
{
    public class FrmUIDesign
    {

        public FrmUIDesign()
        {

        }        

        //单个控件位于容器中心
        //"H"水平，"V"垂直
        public static void AlignmentCenter(System.Windows.Forms.Control sonCtrl, System.Windows.Forms.Control fatherCtrl, string cenStyle = "A")
        {
            if (cenStyle == "H")
            {
                sonCtrl.Left = (fatherCtrl.Width - sonCtrl.Width) / 2;
            }
            else
            {
                if (cenStyle == "V")
                {
                    sonCtrl.Top = (fatherCtrl.Height - sonCtrl.Height) / 2;
                }
                else
                {
                    sonCtrl.Left = (fatherCtrl.Width - sonCtrl.Width) / 2;
                    sonCtrl.Top = (fatherCtrl.Height - sonCtrl.Height) / 2;
                }
            }
        }

        //单个控件与容器的右侧，底部或距离
        public static void LocateRightBottom(System.Windows.Forms.Control sonCtrl, System.Windows.Forms.Control fatherCtrl, int right = 0, int bottom = 0)
        {
            if (right != 0)
            {
                sonCtrl.Left = fatherCtrl.Width - right - sonCtrl.Width;
            }
            if (bottom != 0)
            {
                sonCtrl.Top = fatherCtrl.Height - bottom - sonCtrl.Height;
            }
        }

        //边框线
        public void SetPanelBorder(Panel curObject, PaintEventArgs e,
            int colorR = 202, int colorG = 206, int colorB = 219, string bian = "A", ButtonBorderStyle style = ButtonBorderStyle.Solid)
        {
            int top = 1, right = 1, down = 1, left = 1;
            if (bian == "L")
            {
                left = right = down = 0;
            }
            if (bian == "T")
            {
                left = down = top = 0;
            }
            if (bian == "R")
            {
                left = right = top = 0;
            }
            if (bian == "B")
            {
                right = top = down = 0;
            }
            Color color = Color.FromArgb(colorR, colorG, colorB);
            ControlPaint.DrawBorder(e.Graphics, curObject.ClientRectangle,
                color, top, style,
                color, right, style,
                color, down, style,
                color, left, style);
        }

        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="strCode0">要生成二维码的字符串</param>
        /// <param name="size">二维码大小</param>
        /// <returns>Image</returns>
        public Image intQrCode(String strCode0, int size = 120)
        {
            return intQrCode(strCode0, size, "#000000");
        }

        //generate qr image with code str and color str
        public Image intQrCode(string strCode0, int size, String foreColor)
        {
            Color qrForeColor = System.Drawing.ColorTranslator.FromHtml(foreColor);
            String strCode = (strCode0 ?? "").Trim();
            if (strCode == "")
            {
                strCode = "http://pay.example/pay.php?iname=demo";
            }
            BarcodeWriter barCodeWriter = new BarcodeWriter();
            barCodeWriter.Renderer = new BitmapRenderer
            {
                Foreground = qrForeColor,
                Background = Color.White,
            };

            //类型。可能会有改变。
            barCodeWriter.Format = BarcodeFormat.QR_CODE;
            barCodeWriter.Options.Hints.Add(EncodeHintType.CHARACTER_SET, "gb2312");
            barCodeWriter.Options.Hints.Add(EncodeHintType.ERROR_CORRECTION, ZXing.QrCode.Internal.ErrorCorrectionLevel.M);
            barCodeWriter.Options.Width = barCodeWriter.Options.Height = size;
            barCodeWriter.Options.Margin = 2;
            var result = barCodeWriter.Encode(strCode);
            return barCodeWriter.Write(result);
        }      

    }
}
