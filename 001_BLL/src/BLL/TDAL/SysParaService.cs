/*
 * Reads and writes system settings kept as "key:value" lines in text files. GetSysValue sends a
 * key to one of three files: the contact-group file, the contact file or the main parameter file.
 * GetNormalValue then returns the text after the first ":" on the first line whose key matches.
 * SetSysValue changes only the main parameter file. It rebuilds the whole file, backs up the old
 * copy and writes the new one. Both contact files are looked up in the program folder first, and
 * that copy is used only if it contains the "sydalin" marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MySql.Data.MySqlClient;
using System.IO;
using System.Windows.Forms;
using Common;
using Models;

namespace BLL.TDAL
{


    public class SysParaService
    {

        /// <summary>
        /// Returns the path of the main parameter file under the data folder. If the file is
        /// missing and the server-teacher flag is set, it first asks DataFileService to create it,
        /// passing force through. The path is returned even if the file still does not exist, so
        /// callers must not assume it is present.
        /// </summary>
        public static string getParaXmlFile(int force = 0)
        {
            string fileCode = "289023";
            string xmlFile = CommonData.dataPath + @"\zxrditdata\" + fileCode + ".rar";

            if (!File.Exists(xmlFile))
            {
                if (CommonData.isSerTeacher)
                {
                    DataFileService.initFileFromDataOrWeb(fileCode, force);
                }
            }
            return xmlFile;

        }


        /// <summary>
        /// 旧版，系统参数：放在一个txt文件中。
        /// </summary>
        /// <param name="clpara"></param>
        /// <returns></returns>
        public static string GetSysValue(string clpara)
        {
            string lis = "sydalin-sQQQun-sJQQQun-sQQQunValue-notice-";
            string liswx = "sydalin-sQQQun-sJQQQun-sQQQunValue-sWeiXin1-sWeiXin1Qdr-tbpay-"; //公众号，QQ群，微信，支付转账
            liswx += "mainQQ-sQQ1-sQQ1T-sQQ2-sQQ2T-"; //主要
            liswx += "sWeiXin2-sWeiXin2T-"; //微信2


            var txtFile = "";
            // The match is a substring search on the delimited key lists. A key that appears in
            // both lists resolves to the contact-group file, because this branch is checked first.
            if (lis.IndexOf(clpara) > 0)
            {
                txtFile = getContactQun20();
            }
            else if (liswx.IndexOf(clpara) > 0)
            {
                txtFile = getContactFile21();
            }
            else
            {
                txtFile = SysParaService.getParaXmlFile();
            }
            return GetNormalValue(txtFile, clpara);
        }
        /// <summary>
        /// Returns 0 only when the parameter file is missing, and 1 after a write. Every line whose
        /// key matches is updated. If no line matches, a new "key:value" line is added at the end.
        /// </summary>
        public int SetSysValue(string clpara, string value)
        {

            var file = getParaXmlFile();
            if (!System.IO.File.Exists(file))
            {
                return 0;
            }

            List<string> allList = FileSystemOperation.ReadMultiFileToList(file);
            var sbAll = new StringBuilder();
            var isAlter = 0;
            for (var i = 0; i < allList.Count; i++)
            {
                if (StringOper.GetLeftStr(allList[i], ":") == clpara)
                {
                    isAlter = 1;
                    var onev = StringOper.GetRightStr(allList[i], ":");
                    // A line with an empty or blank value after the colon gets the value appended
                    // to it. Otherwise the whole line is rebuilt as key:value.
                    if ((onev ?? "").Trim() == "")
                    {
                        allList[i] = allList[i] + value;
                    }
                    else
                    {
                        allList[i] = clpara + ":" + value;
                    }
                }
                sbAll.Append(allList[i]);
                sbAll.Append("\r\n");
            }

            if (isAlter == 0)
            {

                sbAll.Append(clpara);
                sbAll.Append(":");
                sbAll.Append(value);
                sbAll.Append("\r\n");
            }

            // The backup is taken before the overwrite, so the previous contents survive if the
            // new text is wrong.
            new BackupFilesService().BackExamData(file);
            FileSystemOperation.WriteFile(file, sbAll.ToString());
            return 1;

        }



        /// <summary>
        /// Splits each line at ":" with StringOper. Returns "" when no line has the key, so callers
        /// cannot tell a missing key from an empty value.
        /// </summary>
        public static string GetNormalValue(string txtFile, string clpara)
        {
            List<string> allList = FileSystemOperation.ReadMultiFileToList(txtFile);

            for (var i = 0; i < allList.Count; i++)
            {
                if (StringOper.GetLeftStr(allList[i], ":") == clpara)
                {
                    return StringOper.GetRightStr(allList[i], ":");
                }
            }
            return "";
        }



        //官方微信号和QQ群等联系方式
        private static string getContactFile21()
        {
            // The copy in the program folder wins only when its text contains "sydalin". Otherwise
            // the data-folder copy is used, without checking that it exists.
            var xmlFile =Application.StartupPath +  @"\289021.rar";
            if (FileSystemOperation.ReadSingleFile(xmlFile).IndexOf("sydalin") >= 0)
            {
                return xmlFile;
            }
            return CommonData.dataPath + @"\zxrditdata\289021.rar";
          
        }

        //官方QQ群，联系方式
        private static string getContactQun20()
        {
            var xmlFile = Application.StartupPath + @"\289020.rar";
            if (FileSystemOperation.ReadSingleFile(xmlFile).IndexOf("sydalin") >= 0)
            {
                return xmlFile;
            }
            // Without a valid program-folder copy of the group file, lookups fall through to the
            // contact-file chain.
            return getContactFile21();
        }
    }
}
