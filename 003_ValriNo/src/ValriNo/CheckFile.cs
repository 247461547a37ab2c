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
            string result = "0";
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
                result = new PingFenItem().GetFileInitValue(filePath, propertyname);
                FileSystemOperation.WriteFile(CommonData.ksdataPath + @"\123.txt", filePath + "," + CommonData.tmpString, "GB2312");
            }
            catch
            {
            }
            return result;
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
            string result = "";
            int openPos = longPath.IndexOf("[");
            int closePos = longPath.IndexOf("]");
            int dashPos = longPath.IndexOf("-");
            int tildePos = longPath.IndexOf("~");
            if (longPath.Trim() == "")
            {
                result = XMLHelper.GetXmlStringByNode(parNode);
            }
            else if (((openPos >= 0) && (dashPos > openPos)) && (closePos > dashPos))
            {
                result = XMLHelper.GetXmlStringByNode(parNode);
                string leftStr = StringOper.GetMidStr(longPath, "[", "-");
                string rightStr = StringOper.GetMidStr(longPath, "-", "]");
                result = StringOper.GetMidStr(result, leftStr, rightStr);
            }
            else if (((openPos >= 0) && (tildePos > openPos)) && (closePos > tildePos))
            {
                result = XMLHelper.GetXmlStringByNode(parNode);
                string leftStr = StringOper.GetMidStr(longPath, "[", "~");
                string rightStr = StringOper.GetMidStr(longPath, "~", "]");
                result = StringOper.GetMidStr(result, leftStr, rightStr).Replace("'", "").Replace("\"", "");
            }
            else
            {
                List<string> pathParts = StringOper.StrToList(longPath, 0, ';');
                string positionStr = "0";
                string nthIndex = "0";
                string childPath = longPath;
                if (pathParts.Count >= 3)
                {
                    childPath = pathParts[0];
                    positionStr = pathParts[1];
                    nthIndex = pathParts[2];
                }
                result = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(parNode, childPath, nsName, xmlNsDef, positionStr, nthIndex, "0", "0", "0", "0"));
            }
            return result;
        }

        public static string getMidValue(string sourceValue, string longPath)
        {
            string result = sourceValue;
            int openPos = longPath.IndexOf("[");
            int closePos = longPath.IndexOf("]");
            int dashPos = longPath.IndexOf("-");
            int tildePos = longPath.IndexOf("~");
            if (((openPos >= 0) && (dashPos > openPos)) && (closePos > dashPos))
            {
                string leftStr = StringOper.GetMidStr(longPath, "[", "-");
                string rightStr = StringOper.GetMidStr(longPath, "-", "]");
                result = StringOper.GetMidStr(sourceValue, leftStr, rightStr);
            }
            else if (((openPos >= 0) && (tildePos > openPos)) && (closePos > tildePos))
            {
                string leftStr = StringOper.GetMidStr(longPath, "[", "~");
                string rightStr = StringOper.GetMidStr(longPath, "~", "]");
                result = StringOper.GetMidStr(sourceValue, leftStr, rightStr).Replace("'", "").Replace("\"", "");
            }
            return result;
        }

        public static string getMyValue(string sourceValue, string longPath, string propertyname)
        {
            string value = "";
            switch (propertyname)
            {
                case "NSPA":
                    value = StringOper.DelSpace(sourceValue);
                    break;
                case "NCTR":
                    value = StringOper.DelCtrlChar(sourceValue);
                    break;
                case "NSPE":
                    value = StringOper.DelSpecialChar(sourceValue);
                    break;
                case "NENR":
                    value = StringOper.DelEnterLine(sourceValue);
                    break;
                case "SIMP":
                    value = StringOper.GetSimpleString(sourceValue);
                    break;
                case "NUMB":
                    value = StringOper.GetSimpleNum(sourceValue);
                    break;
                default:
                    value = sourceValue;
                    break;
            }
            return getMidValue(value, longPath);
        }
    }
}
