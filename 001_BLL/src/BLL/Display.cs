using System;
using System.Linq;
using System.Text;
using Common;
using System.IO;
using System.Windows.Forms;
using Models;

namespace BLL
{
    public class Display
    {
        /// <summary>
        /// Each ◎-separated segment becomes one paragraph. Its colour comes from its first
        /// non-blank character: √ selects colour 2, × colour 1, anything else the default. Segments
        /// are appended without brace or backslash escaping.
        /// </summary>
        public static string Report2Rtf(string strTxt)
        {
            if (strTxt == null) return "";
            if (strTxt == null || strTxt == "") return "";
            string rtfReturn="\\par ";
            StringBuilder sb=new StringBuilder();
            sb.Append(HeadRTF("22", "288"));
            foreach (string temStr in StringOper.StrToList(strTxt, 0, '◎'))
            {
                // The appended space keeps Substring(0,1) valid for an empty or all-blank segment,
                // which then gets the default colour.
                string firstSin = (temStr.Trim() + " ").Substring(0, 1);
                if (firstSin == "√")
                {
                    sb.Append("\\cf2 ");
                }
                else if (firstSin == "×")
                {
                    sb.Append("\\cf1 ");
                }
                else
                {
                    sb.Append("\\cf0 ");
                }
                sb.Append(temStr + rtfReturn);
            }
            string tStr = sb.ToString();
            if (tStr.Contains("¤")) return UniRtf(PICToRTF(tStr) + "\\cf0\\par}");
            return UniRtf(tStr + "\\cf0\\par}");
        }

        /// <summary>
        /// Renders one question: the title (numbered cNo+1 unless in examTest mode), choice lines
        /// chosen by the first letter of qClass, then optional score details and analysis. qClass
        /// must be non-empty. isDisplayAns needs iQuestion to be a Question at run time, or the
        /// cast throws.
        /// </summary>
        public static string InitRTFTitle(CurPaper iQuestion, bool isPing, bool isDisplayAns)
        {

            string rtfReturn="\\par ";
            StringBuilder sb = new StringBuilder();
            sb.Append(HeadRTF("22","288"));

            //add question title to rad
            string strTitle=iQuestion.qTitle.Replace("\\\\", "\\");
            strTitle = strTitle.Replace("\\\\", "\\");
            if(CommonData.examType==examType.examTest){
                sb.Append(txtToRtf(strTitle)+rtfReturn);
            }
            else
            {
                sb.Append((iQuestion.cNo + 1).ToString() + "." + txtToRtf(strTitle) + rtfReturn);
            }
            // A and B classes get four labelled choices. C gets two fixed answer lines. Other
            // classes show only the title.
            if ((iQuestion.qClass).Substring(0, 1) == "A" || (iQuestion.qClass).Substring(0, 1) == "B")
            {
                sb.Append("[A].");
                sb.Append(txtToRtf(iQuestion.choiceA) + rtfReturn);
                sb.Append("[B].");
                sb.Append(txtToRtf(iQuestion.choiceB) + rtfReturn);
                sb.Append("[C].");
                sb.Append(txtToRtf(iQuestion.choiceC) + rtfReturn);
                sb.Append("[D].");
                sb.Append(txtToRtf(iQuestion.choiceD) + rtfReturn);
            }
            if ((iQuestion.qClass).Substring(0, 1) == "C")
            {
                sb.Append("[A].正确" + rtfReturn);
                sb.Append("[B].错误" + rtfReturn);
            }
            if (isPing)
            {
                string uScore = iQuestion.uScore.ToString();
                string uInfo=iQuestion.uErrInfo ?? "";
                // Backslashes are doubled here, and txtToRtfNoGang is used instead of txtToRtf.
                // This way the \cf codes inserted for × and √ keep single backslashes and act as
                // colour switches.
                uInfo = uInfo.Replace("\\", "\\\\");
                uInfo = uInfo.Replace("×", "\\cf1 ");
                uInfo = uInfo.Replace("√", "\\cf2 ");
                uInfo = txtToRtfNoGang(uInfo);
                sb.Append("\\cf3" +" " + rtfReturn);
                sb.Append("【评分详情】"  + rtfReturn);
                sb.Append("第" + (iQuestion.cNo + 1) + "题得分：" + uScore + rtfReturn + uInfo + rtfReturn);
            }
            if (isDisplayAns)
            {
                sb.Append("\\cf2 " + rtfReturn + "试题解析" + "\\cf4 " + rtfReturn);
                sb.Append(txtToRtf(((Question)iQuestion).qAnalysis));
            }
            string tStr = sb.ToString();

            if (tStr.Contains("¤")) return UniRtf(PICToRTF(tStr) + "\\cf0\\par}");
            return UniRtf(tStr + "\\cf0\\par}");
        }
        /// <summary>
        /// Colour tags become \cfN codes before escaping. txtToRtf then doubles their backslashes,
        /// and the later replace restores them, so "[red]x[/red]" ends as "\cf1 x\cf0 ". The
        /// default fontSize "18" is used as is; only "22" is rescaled by HeadRTF.
        /// </summary>
        public string txtIniToRtf(string txtIni, string fontSize = "18", string rowDis = "288")
        {
            if (txtIni == null) return "";
            StringBuilder sb = new StringBuilder();
            sb.Append(HeadRTF(fontSize, rowDis));
            string strRtf = txtIni;
            strRtf=strRtf.Replace("[red]", "\\cf1 ");
            strRtf = strRtf.Replace("[green]", "\\cf2 ");
            strRtf = strRtf.Replace("[dred]", "\\cf3 ");
            strRtf = strRtf.Replace("[blue]", "\\cf4 ");
            strRtf = strRtf.Replace("[gray]", "\\cf5 ");

            strRtf = strRtf.Replace("[/red]", "\\cf0 ");
            strRtf = strRtf.Replace("[/green]", "\\cf0 ");
            strRtf = strRtf.Replace("[/dred]", "\\cf0 ");
            strRtf = strRtf.Replace("[/blue]", "\\cf0 ");
            strRtf = strRtf.Replace("[/gray]", "\\cf0 ");
            strRtf = txtToRtf(strRtf);
            strRtf = strRtf.Replace("\\\\cf", "\\cf");
            sb.Append(strRtf);
            sb.Append("\\cf0\\par}");
            return UniRtf(sb.ToString());
        }
        /// <summary>
        /// Loads the picture named picFile from the zxrditdata folder, fetching it by FTP first
        /// when the file is missing and CommonData.isSerTeacher is set. It returns the RTF picture
        /// body a RichTextBox produces for it. The call replaces the clipboard contents, and
        /// WinForms clipboard calls need an STA thread.
        /// </summary>
        private static string PicInitRTF(string picFile)
        {
            if (picFile == null) return "";
            Clipboard.Clear();
            string fileFolder = CommonData.dataPath + "zxrditdata\\";
            string fileName = fileFolder + picFile + ".rar";
            if (!File.Exists(fileName) && CommonData.isSerTeacher)
            {
                WebDown.downFileByFtp(CommonData.teacherFtpUrl + "zxrddata/zxrditdata/" + picFile + ".rar", fileName);
            }
            Clipboard.SetDataObject(CommonData.GetPic(picFile, fileFolder, ".rar"), false);
            RichTextBox aRTF = new RichTextBox();
            aRTF.Paste();
            // Control characters are stripped before the text between "{\pict\" and "\par}" is cut
            // out. The caller re-adds the opening "{\pict\".
            return StringOper.GetMidStr(StringOper.DelCtrlChar(aRTF.Rtf), "{\\pict\\", "\\par}");
        }
        /// <summary>
        /// Each marker is ¤, a type letter and a six-character name. N pictures stay inline; L and
        /// M pictures get their own paragraph. For "ab¤N123456cd" it emits "ab", an inline picture
        /// for 123456, then "cd". At least seven characters must follow each ¤, or Substring
        /// throws.
        /// </summary>
        private static string PICToRTF(string picTxt)
        {
            if (picTxt == null) return "";
            StringBuilder sb = new StringBuilder();
            string temStr,picPartName;
            string temTxt = picTxt;
            int wz = havePicSign(temTxt);
            while (wz>= 0)
            {
                temStr = temTxt.Substring(0, wz);
                sb.Append(temStr);
                temStr = temTxt.Substring(wz+1);
                picPartName = temStr.Substring(1, 6);
                if (temStr.Substring(0, 1) == "N")
                {
                    sb.Append("{\\pict\\");
                    sb.Append(PicInitRTF(picPartName));
                }
                else
                {
                    sb.Append("\\par {\\pict\\");
                    sb.Append(PicInitRTF(picPartName));
                    sb.Append("\\par");
                }
                temTxt = temStr.Substring(7);
                wz = havePicSign(temTxt);
            }
            sb.Append(temTxt);
            sb.Append("\\pard\\lang2052");
            return sb.ToString();
        }
        /// <summary>
        /// Returns the earliest index of "¤L", "¤N" or "¤M", or -1 when none occurs. A ¤ followed
        /// by any other character stays as text.
        /// </summary>
        private static int havePicSign(string picStr)
        {
            if (picStr == null) return -1;
            int wz1=picStr.IndexOf("¤L");
            int wz2 = picStr.IndexOf("¤N");
            int wz3 = picStr.IndexOf("¤M");
            int wz = -1;
            if(wz1>=0) wz=wz1;
            if (wz2 >= 0)
            {
                if (wz2 < wz || wz==-1) wz = wz2;
            }
            if (wz3 >= 0)
            {
                if (wz3 < wz || wz==-1) wz = wz3;
            }
            return wz;
        }
        
        private static string txtToRtf(string txt)
        {
            if (txt == null) return "";
            string oTxt=txt.Replace("\\", "\\\\");
            return txtToRtfNoGang(oTxt);
        }
        private static string txtToRtfNoGang(string txt)
        {
            if (txt == null) return "";
            string oTxt=txt.Replace("{","\\{");
            oTxt = oTxt.Replace("}", "\\}");
            // ◎ is the line separator. The next replace turns a "\par " whose backslash was
            // doubled by txtToRtf back into a paragraph break.
            oTxt = oTxt.Replace("◎", "\\par ");
            oTxt = oTxt.Replace("\\\\par ", "\\par ");
            return oTxt;
        }
        //非ASCII字符写成 \uN? （Mono 的 RTF 解析不认直接写入的中文字符）
        private static string UniRtf(string rtf)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in rtf)
            {
                if (c > 127) sb.Append("\\u" + (short)c + "?");
                else sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Opens the RTF group and writes the font table and the colour table that \cf1 to \cf5
        /// index; \cf0 stays the default colour. \fs is in half-points, and a fontSize of "22" is
        /// replaced by 2*sysFontSize+2, giving 22 for a size of 10. rowDis is the \sl line spacing
        /// in twips.
        /// </summary>
        private static string HeadRTF(string fontSize="22",string rowDis="288")
        {
            if (fontSize == "22")
            {
                fontSize = (2 * CommonData.sysFontSize + 2).ToString();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fnil\\fprq2\\fcharset134 \\'cb\\'ce\\'cc\\'e5;}}");
            sb.Append("{\\colortbl ;\\red255\\green0\\blue0;\\red0\\green128\\blue0;\\red196\\green41\\blue57;\\red0\\green140\\blue210;\\red20\\green20\\blue20;}");
            sb.Append("\\viewkind4\\uc1\\pard\\sl"+rowDis+"\\slmult1\\lang2052\\f0\\fs" + fontSize + " ");
            return sb.ToString();
        }
    }
}
