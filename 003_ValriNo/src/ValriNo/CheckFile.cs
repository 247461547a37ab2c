namespace ValriNo
{
    using Common;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public class CheckFile
    {
        public string TestFile(string parRange, string propertyname)
        {
            string str = "0";
            try
            {
                string path = parRange.Substring(7);
                string filePath = CommonData.tmpString;
                filePath = StringOper.DelRightChar(filePath, '\\');
                filePath = StringOper.DelRightChar(filePath, '/');
                if (parRange.Substring(4, 3) == "UPG")
                {
                    if (filePath == "")
                    {
                        return "0";
                    }
                    DirectoryInfo parent = Directory.GetParent(filePath);
                    if (parent == null)
                    {
                        return "0";
                    }
                    filePath = parent.FullName;
                    if (filePath == null)
                    {
                        return "0";
                    }
                }
                if (path.IndexOf("|") > 0)
                {
                    filePath = filePath + @"\" + StringOper.GetRightStr(path, "|") + @"\" + StringOper.GetLeftStr(path, "|");
                }
                else
                {
                    filePath = filePath + @"\" + path;
                }
                str = new PingFenItem().GetFileInitValue(filePath, propertyname);
                FileSystemOperation.WriteFile(CommonData.ksdataPath + @"\123.txt", filePath + "," + CommonData.tmpString, "GB2312");
            }
            catch
            {
            }
            return str;
        }

        public int getWinFileString()
        {
            int num = StringOper.IsRightGallaroCode(CommonData.frmProductExeCode, CommonData.frmProductGallaroStr, CommonData.isSerTeacher);
            if ((CommonData.frmProductGallaroStr == null) || (CommonData.frmProductGallaroStr.Length < 0x20))
            {
                CommonData.frmProductGallaroStr = StringOper.GetSHA1HashFromString(CommonData.frmProductGallaroStr);
            }
            return num;
        }

        public static string getfunString(int i, int regState)
        {
            int length = i;
            if (i < 0)
            {
                length = 3;
            }
            if (i >= 0x1f)
            {
                length = 0x1f;
            }
            if (regState > 0)
            {
                return "";
            }
            return CommonData.frmProductGallaroStr.Substring(0, length + 1);
        }

        public static string GetXmlOuterValue(XmlNode parNode, string longPath, string nsName, string xmlNsDef)
        {
            string str = "";
            int length = longPath.IndexOf("[");
            int num2 = longPath.IndexOf("]");
            int num3 = longPath.IndexOf("-");
            int num4 = longPath.IndexOf("~");
            if (longPath.Trim() == "")
            {
                str = XMLHelper.GetXmlStringByNode(parNode);
            }
            else if (((length >= 0) && (num3 > length)) && (num2 > num3))
            {
                str = XMLHelper.GetXmlStringByNode(parNode);
                string leftStr = StringOper.GetMidStr(longPath, "[", "-");
                string rightStr = StringOper.GetMidStr(longPath, "-", "]");
                str = StringOper.GetMidStr(str, leftStr, rightStr);
            }
            else if (((length >= 0) && (num4 > length)) && (num2 > num4))
            {
                str = XMLHelper.GetXmlStringByNode(parNode);
                string str4 = StringOper.GetMidStr(longPath, "[", "~");
                string str5 = StringOper.GetMidStr(longPath, "~", "]");
                str = StringOper.GetMidStr(str, str4, str5).Replace("'", "").Replace("\"", "");
            }
            else
            {
                List<string> list = StringOper.StrToList(longPath, 0, ';');
                string positionStr = "0";
                string nthIndex = "0";
                string childPath = longPath;
                if (list.Count >= 3)
                {
                    childPath = list[0];
                    positionStr = list[1];
                    nthIndex = list[2];
                }
                str = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(parNode, childPath, nsName, xmlNsDef, positionStr, nthIndex, "0", "0", "0", "0"));
            }
            return str;
        }

        public static string getMidValue(string sourceValue, string longPath)
        {
            string str = sourceValue;
            int length = longPath.IndexOf("[");
            int num2 = longPath.IndexOf("]");
            int num3 = longPath.IndexOf("-");
            int num4 = longPath.IndexOf("~");
            if (((length >= 0) && (num3 > length)) && (num2 > num3))
            {
                string leftStr = StringOper.GetMidStr(longPath, "[", "-");
                string rightStr = StringOper.GetMidStr(longPath, "-", "]");
                str = StringOper.GetMidStr(sourceValue, leftStr, rightStr);
            }
            else if (((length >= 0) && (num4 > length)) && (num2 > num4))
            {
                string str4 = StringOper.GetMidStr(longPath, "[", "~");
                string str5 = StringOper.GetMidStr(longPath, "~", "]");
                str = StringOper.GetMidStr(sourceValue, str4, str5).Replace("'", "").Replace("\"", "");
            }
            return str;
        }

        public static string getMyValue(string sourceValue, string longPath, string propertyname)
        {
            string str = "";
            switch (propertyname)
            {
                case "NSPA":
                    str = StringOper.DelSpace(sourceValue);
                    break;
                case "NCTR":
                    str = StringOper.DelCtrlChar(sourceValue);
                    break;
                case "NSPE":
                    str = StringOper.DelSpecialChar(sourceValue);
                    break;
                case "NENR":
                    str = StringOper.DelEnterLine(sourceValue);
                    break;
                case "SIMP":
                    str = StringOper.GetSimpleString(sourceValue);
                    break;
                case "NUMB":
                    str = StringOper.GetSimpleNum(sourceValue);
                    break;
                default:
                    str = sourceValue;
                    break;
            }
            return getMidValue(str, longPath);
        }
    }
}
