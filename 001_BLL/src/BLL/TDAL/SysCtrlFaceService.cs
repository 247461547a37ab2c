using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using MySql.Data.MySqlClient;
using Common;
using Models;

namespace BLL.TDAL
{
    /// <summary>
    /// 窗体控件界面样式，每个控件名一条记录
    /// 颜色为"R,G,B"；cCaption为-1、颜色为1,2,3、cVisible/cEnabled不为0或1、宽高字号为0时保持控件原样
    /// </summary>
    public class SysCtrlFaceService
    {
        private string getCtrlFaceXmlFile()
        {
            string k1 = "289038";
            string xmlFile = CommonData.dataPath + @"\zxrditdata\" + k1 + ".rar";
            return xmlFile;
        }

        /// <summary>
        /// 从XML文件按控件名获取样式
        /// </summary>
        /// <param name="cName">控件名</param>
        /// <returns>没有则为null</returns>
        public SysCtrlFace GetCtrlFaceXmlByName(string cName)
        {
            string xpath = string.Format("SysCtrlFaces/SysCtrlFace[cName='{0}']", cName);
            XmlNode xnOne = XMLHelper.GetXmlNodeByXpath(getCtrlFaceXmlFile(), xpath);
            if (xnOne == null)
            {
                return null;
            }
            return new SysCtrlFace()
            {
                cCaption = XMLHelper.GetSonStringByXpath(xnOne, "cCaption"),
                cLeft = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "cLeft")),
                cTop = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "cTop")),
                cWidth = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "cWidth")),
                cHeight = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "cHeight")),
                cFontSize = (float)StringOper.ObjectToNum(XMLHelper.GetSonStringByXpath(xnOne, "cFontSize")),
                cBackColor = getColor(XMLHelper.GetSonStringByXpath(xnOne, "cBackColor")),
                cForeColor = getColor(XMLHelper.GetSonStringByXpath(xnOne, "cForeColor")),
                cVisible = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "cVisible")),
                cEnabled = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "cEnabled")),
                cPicture = XMLHelper.GetSonStringByXpath(xnOne, "cPicture"),
                cTag = XMLHelper.GetSonStringByXpath(xnOne, "cTag")
            };
        }

        /// <summary>
        /// 从教师服务器数据库按控件名获取样式
        /// </summary>
        /// <param name="cName">控件名</param>
        /// <returns>没有则为null</returns>
        public SysCtrlFace GetCtrlFaceDataByName(string cName)
        {
            string sql = "SELECT * FROM sysctrlface WHERE cName=@cName";
            MySqlDataReader odr = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql, new MySqlParameter[] { new MySqlParameter("@cName", cName) });
            if (odr == null)
            {
                return null;
            }
            SysCtrlFace cFace = null;
            if (odr.Read())
            {
                cFace = new SysCtrlFace()
                {
                    cCaption = StringOper.ObjectToString(odr["cCaption"]),
                    cLeft = StringOper.ObjectToInt(odr["cLeft"]),
                    cTop = StringOper.ObjectToInt(odr["cTop"]),
                    cWidth = StringOper.ObjectToInt(odr["cWidth"]),
                    cHeight = StringOper.ObjectToInt(odr["cHeight"]),
                    cFontSize = (float)StringOper.ObjectToNum(odr["cFontSize"]),
                    cBackColor = getColor(StringOper.ObjectToString(odr["cBackColor"])),
                    cForeColor = getColor(StringOper.ObjectToString(odr["cForeColor"])),
                    cVisible = StringOper.ObjectToInt(odr["cVisible"]),
                    cEnabled = StringOper.ObjectToInt(odr["cEnabled"]),
                    cPicture = StringOper.ObjectToString(odr["cPicture"]),
                    cTag = StringOper.ObjectToString(odr["cTag"])
                };
            }
            odr.Close();
            return cFace;
        }

        /// <summary>
        /// 界面样式用到的图片编号（zxrddata\img\编号.jpg）
        /// </summary>
        /// <returns></returns>
        public List<string> GetFacePictures()
        {
            List<string> picList = new List<string>();
            XmlNodeList xnlH = XMLHelper.GetXmlNodeListByXpath(getCtrlFaceXmlFile(), "SysCtrlFaces/SysCtrlFace");
            if (xnlH == null)
            {
                return picList;
            }
            foreach (XmlNode xnOne in xnlH)
            {
                string cPicture = XMLHelper.GetSonStringByXpath(xnOne, "cPicture");
                if (cPicture.Length == 6 && !picList.Contains(cPicture))
                {
                    picList.Add(cPicture);
                }
            }
            return picList;
        }

        //"R,G,B"转为颜色
        private static Color getColor(string rgb)
        {
            List<string> rgbList = StringOper.StrToList(rgb, 3);
            return Color.FromArgb(StringOper.ObjectToInt(rgbList[0]), StringOper.ObjectToInt(rgbList[1]), StringOper.ObjectToInt(rgbList[2]));
        }
    }
}
