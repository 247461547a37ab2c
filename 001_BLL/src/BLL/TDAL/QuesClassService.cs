/*
 * Handles question class records: it loads them from an XML data file or the MySQL quesclass
 * table, and resolves class strings against CommonData.AllQClassList with looser fallback matches.
 * Xml2Data copies the XML records into the database and creates per-class tables.
 * SetAppPathFromXml stores a chosen program for a class in several places in turn: a per-class
 * text file, the current paper entry, registry file associations, and the XML file, which is
 * backed up first. The static lookups return null when AllQClassList has not been loaded.
 */
using Common;
using MySql.Data.MySqlClient;
using Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace BLL.TDAL
{
    /// <summary>
    /// 题目分类服务类
    /// </summary>
    public class QuesClassService
    {
        /// <summary>
        /// 获取类型xml文件的Xml文件的完整名
        /// </summary>
        /// <returns></returns>
        private string getQuesClassXmlFile(int force = 0)
        {
            string fileCode = "289035";
            // The class data file sits under dataPath\zxrditdata with a fixed code as its name and
            // is parsed as XML despite its extension.
            return CommonData.dataPath + @"\zxrditdata\" + fileCode + ".rar";
        }
        /// <summary>
        /// 根据XML文件获取题目类型列表QuesClass的列表
        /// </summary>
        /// <returns></returns>
        public List<QuesClass> getAllQuesClassXmlList()
        {
            string xpath = "QuesClasss/QuesClass";
            string xmlFile = getQuesClassXmlFile();
            List<QuesClass> res = new List<QuesClass>();
            // Any read or parse failure returns null instead of a partial list; Xml2Data relies on
            // this to leave the database untouched.
            try
            {
                XmlNodeList nodelit = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath);

                foreach (XmlNode item in nodelit)
                {
                    //获取具体的试题内容明细
                    QuesClass sub = new QuesClass()
                    {
                        qId = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(item, "qId")),
                        qClass = XMLHelper.GetSonStringByXpath(item, "qClass"),
                        qCName = XMLHelper.GetSonStringByXpath(item, "qCName"),
                        qAnsExe = XMLHelper.GetSonStringByXpath(item, "qAnsExe"),
                        qExeName = XMLHelper.GetSonStringByXpath(item, "qExeName"),
                        qExeShortName = XMLHelper.GetSonStringByXpath(item, "qExeShortName"),
                        qRegKeyPath = XMLHelper.GetSonStringByXpath(item, "qRegKeyPath"),
                        qExtension = XMLHelper.GetSonStringByXpath(item, "qExtension"),
                        qPingMethod = XMLHelper.GetSonStringByXpath(item, "qPingMethod"),
                        qScore = (float)StringOper.ObjectToNum(XMLHelper.GetSonStringByXpath(item, "qScore")),
                        qNumber = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(item, "qNumber")),
                        qTime = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(item, "qTime")),
                        qSubPath = XMLHelper.GetSonStringByXpath(item, "qSubPath"),
                        qPrefix = XMLHelper.GetSonStringByXpath(item, "qPrefix"),
                        qPostfix = XMLHelper.GetSonStringByXpath(item, "qPostfix"),
                        qNumCode = XMLHelper.GetSonStringByXpath(item, "qNumCode"),
                        qDemo = XMLHelper.GetSonStringByXpath(item, "qDemo")
                    };

                    res.Add(sub);
                }
            }
            catch { return null; }//文件缺失或格式错误
            return res;
        }

        /// <summary>
        /// 根据试题类别字符串获取详细的试题类型对象信息
        /// </summary>
        /// <param name="qClass"></param>
        /// <returns></returns>
        public static QuesClass GetQuesClassInfoByClass(string qClass)
        {
            if (CommonData.AllQClassList == null)
            {
                return null;
            }
            // Three passes, each returning the first hit in list order: an exact match on the
            // trimmed class, then the same first two characters, then the same first character.
            // For example, "C1X" with no exact entry falls back to any class starting "C1", then
            // to any class starting "C". Null comes back only when no class shares the first
            // character. Only the first pass trims the input.
            foreach (QuesClass item in CommonData.AllQClassList)
            {
                if (item.qClass == qClass.Trim())
                {
                    return item;
                }
            }
            //兼容支持带最后一位的ABC兼容
            foreach (QuesClass item in CommonData.AllQClassList)
            {
                if (StringOper.GetLeftStr(item.qClass, 2) == StringOper.GetLeftStr(qClass, 2))
                {
                    return item;
                }
            }
            //只考虑ABC大写首字母进行兼容
            foreach (QuesClass item in CommonData.AllQClassList)
            {
                if (StringOper.GetLeftStr(item.qClass, 1) == StringOper.GetLeftStr(qClass, 1))
                {
                    return item;
                }
            }
            return null;
        }


        /// <summary>
        /// 根据试题班类型碼取整个对象
        /// </summary>
        /// <param name="qNumCode"></param>
        /// <returns></returns>
        public static QuesClass GetQuesClassInfoByNumCode(string qNumCode)
        {
            if (CommonData.AllQClassList == null)
            {
                return null;
            }
            // Exact match on the trimmed code only, with no looser fallback.
            foreach (QuesClass item in CommonData.AllQClassList)
            {
                if (item.qNumCode == qNumCode.Trim())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取应用题班列表用于设置
        /// </summary>
        /// <returns></returns>
        public List<QuesClass> GetAppClassList()
        {
            if (CommonData.AllQClassList == null)
            {
                return null;
            }
            List<QuesClass> resList = new List<QuesClass>();
            foreach (QuesClass item in CommonData.AllQClassList)
            {
                //过滤填空题和选择题和短名称是NULL
                if (item.qExeShortName.Length > 3 && item.qExeShortName.ToUpper().IndexOf("NULL") < 0)
                {
                    resList.Add(item);
                }
            }
            return resList;
        }


        /// <summary>
        /// 设置具体的应用程序
        /// </summary>
        /// <returns></returns>
        public int SetAppPathFromXml(string qClass, string qExeName)
        {
            // Returns 0 when the chosen program file does not exist. It returns 1 when the path is
            // kept out of the XML, in teacher server mode or when the class's stored qExeName is
            // "W". Otherwise it returns SetNodeTxt's result.
            if (!System.IO.File.Exists(qExeName))
            {
                return 0;
            }
            //保存client端的路径以让clienttj全局控制
            Common.FileSystemOperation.WriteFile(Application.StartupPath + @"\" + qClass + "exepath.txt", qExeName, "GB2312");
            // Runs after the per-class path file is written, so the extension association and the
            // current question both point to the new program.
            relationExe(qClass, qExeName);//设置打开文件的默认关联
            #region 支持远程修改路径或者手工本地指定该类型的应用目录
            if (CommonData.isSerTeacher)
            {
                return 1;
            }
            string xmlFile = getQuesClassXmlFile();
            // Selects the qExeName node of the class whose qClass equals the trimmed class string.
            string xpath = string.Format("QuesClasss/QuesClass[qClass='{0}']/qExeName", qClass.Trim());
            // A stored value of "W" in any case means the XML path must not be overwritten.
            if (XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath).ToUpper() == "W")
            {
                return 1;
            }
            //先备份数据文件再写入新的程序路径
            new BackupFilesService().BackExamData(xmlFile);
            // The data file is backed up before the node is rewritten.
            return new XMLHelper().SetNodeTxt(xmlFile, xpath, qExeName);
            #endregion
        }

        /// <summary>
        /// 根据试题类别判断是否为选择题
        /// </summary>
        /// <param name="qClass2"></param>
        /// <returns></returns>
        public static bool IsChoiceQues(string qClass2)
        {
            // Two spaces are appended so that Substring(0, 1) works even on an empty string, which
            // then yields " " and false. The test is case-sensitive, so "B2" is a choice class but
            // "b2" is not.
            string qClass = qClass2.Trim() + "  ";
            qClass = qClass.Substring(0, 1);
            if (qClass == "A" || qClass == "B" || qClass == "C")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 文件扩展名设置缺省打开方式
        /// </summary>
        /// <param name="qExtension"></param>
        /// <param name="qExeName"></param>
        private void SetAppOpenByExtension(string qExtension, string qExeName)
        {
            //进入注册表，找到类名
            string regkey1 = @"HKEY_CLASSES_ROOT\." + qExtension + ",";
            // Reads the type name that HKEY_CLASSES_ROOT\.extension points to; the open command is
            // then set under that type.
            string keyvalue = new OpertionRegedit().GetRegistry(regkey1);
            //找到类名中的缺省值，即打开方式

            //进入注册表，找到缺省值，010editor.Document，手工输入在该类型文件上右键点击 打开方式 重新选择改程序路径
            string regkey2 = @"HKEY_CLASSES_ROOT\" + keyvalue + @"\shell\Open\command,";

            // The command quotes both the program and %1, so paths with spaces work; for example,
            // "C:\x.exe" gives "\"C:\x.exe\" \"%1\"".
            keyvalue = "\"" + qExeName + "\" \"%1\"";
            new OpertionRegedit().SetRegistry(regkey2, keyvalue);
        }

        /// <summary>
        /// 根据扩展名自动关联题目类型的扩展名及对应的应用程序
        /// </summary>
        /// <param name="qClass"></param>
        /// <param name="qExeName"></param>
        private void relationExe(string qClass, string qExeName)
        {
            // Any failure here is ignored, so a registry or lookup error never stops
            // SetAppPathFromXml from saving the path.
            try        //关联打开文件有时报错
            {
                string qExtension = GetQuesClassInfoByClass(qClass).qExtension;
                //关联所选试题打开程序，以免fwp等打开用到其它可执行程序
                if (CommonData.curPaperList != null && CommonData.curPaperList.Count > CommonData.curQuesId)
                {
                    // Updates the question being worked on right away, after a bounds check on
                    // curQuesId.
                    CommonData.curPaperList[CommonData.curQuesId].oExeFile = qExeName;
                }
                #region 扩展名关联
                if (qExtension != null)
                {
                    // qExtension can list several extensions, such as "doc,docx", and each one is
                    // associated with the program.
                    List<string> extlist = StringOper.StrToList(qExtension, 0, ',');
                    foreach (string item in extlist)
                    {
                        SetAppOpenByExtension(item, qExeName);
                    }
                }
                #endregion
            }
            catch { }
        }


        /// <summary>
        /// 根据程序路径和短名称智能得到软件名称
        /// </summary>
        /// <param name="qExeShortName"></param>
        /// <param name="qRegKeyPath"></param>
        /// <returns></returns>
        public string getSoftName(string qExeShortName, string qRegKeyPath)
        {
            // Lowercases the name and removes ".exe", then maps known program names to a product
            // label; unknown names come back in that reduced form.
            string qname = qExeShortName.ToLower();
            qname = qname.Replace(".exe", "");
            if (qname == "idle" || qname == "idle.bat" || qname == "idle.pyw")
            {
                qname = "Python";
            }
            if (qname == "wps" || qname == "et" || qname == "wpp")
            {
                qname = "WPS";
            }
            if (qname == "winword" || qname == "excel" || qname == "powerpnt")
            {
                qname = "MS Office";
                // Later version checks override earlier ones, and a match only counts after index
                // 0. For example, "excel.exe" with a registry path containing "\14.0\" gives "MS
                // Office 2010".
                if (qRegKeyPath.IndexOf("11.0") > 0)
                {
                    qname = "MS Office 2003";
                }
                if (qRegKeyPath.IndexOf("12.0") > 0)
                {
                    qname = "MS Office 2007";
                }
                if (qRegKeyPath.IndexOf("14.0") > 0)
                {
                    qname = "MS Office 2010";
                }
                if (qRegKeyPath.IndexOf("15.0") > 0)
                {
                    qname = "MS Office 2013";
                }
            }
            return qname;
        }

        /// <summary>
        /// 数据XML转为数据库
        /// </summary>
        public int Xml2Data()
        {
            List<QuesClass> alllist = new QuesClassService().getAllQuesClassXmlList();
            // When the XML cannot be read, the existing table is left as it is and 0 is returned.
            if (alllist == null)
            {
                return 0;//读不到题型文件时不清空数据库中的题型
            }
            int reslutNum = 0;
            // The table is cleared and refilled from the XML, and the return value is the total
            // number of rows inserted.
            string sql = "DELETE FROM quesclass";
            MySql_Helper.Update(CommonData.conStringJiaoData, sql, null);
            foreach (QuesClass item in alllist)
            {
                //其它任何题型
                sql = "INSERT INTO quesclass(qId,qClass,qExtension,qCName,qAnsExe,qExeName,qExeShortName,qRegKeyPath,qPingMethod,qScore,qNumber,qTime,qSubPath,qPrefix,qPostfix,qNumCode,qDemo) VALUES(@qId,@qClass,@qExtension,@qCName,@qAnsExe,@qExeName,@qExeShortName,@qRegKeyPath,@qPingMethod,@qScore,@qNumber,@qTime,@qSubPath,@qPrefix,@qPostfix,@qNumCode,@qDemo)";// 使用参数化SQL语句
                MySqlParameter[] paras = new MySqlParameter[] {
                     new MySqlParameter("@qId", item.qId),
                     new MySqlParameter("@qClass", item.qClass),
                     new MySqlParameter("@qExtension", item.qExtension),
                     new MySqlParameter("@qCName", item.qCName),
                     new MySqlParameter("@qAnsExe", item.qAnsExe),
                     new MySqlParameter("@qExeName", item.qExeName),
                     new MySqlParameter("@qExeShortName", item.qExeShortName),
                     new MySqlParameter("@qRegKeyPath", item.qRegKeyPath),
                     new MySqlParameter("@qPingMethod", item.qPingMethod),
                     new MySqlParameter("@qScore", item.qScore),
                     new MySqlParameter("@qNumber", item.qNumber),
                     new MySqlParameter("@qTime", item.qTime),
                     new MySqlParameter("@qSubPath",item.qSubPath),
                     new MySqlParameter("@qPrefix", item.qPrefix),
                     new MySqlParameter("@qPostfix",item.qPostfix),
                     new MySqlParameter("@qNumCode",item.qNumCode),
                     new MySqlParameter("@qDemo",item.qDemo)
                 };
                reslutNum = reslutNum + MySql_Helper.Update(CommonData.conStringJiaoData, sql, paras);
                // Each class also gets its question table created.
                new CreateDataTabel().CreateOperation(item.qClass);
            }
            // The same class data file is then passed to DataFileService for its own import step.
            DataFileService.XmlSingleFile2Data("289035", 0);
            return reslutNum;
        }


        /// <summary>
        /// 从数据库里获取所有的班列表
        /// </summary>
        /// <returns></returns>
        public List<QuesClass> getAllQuesClassDataList()
        {
            string sql = "SELECT * FROM quesclass WHERE 1=1";
            MySqlDataReader odr = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql, null);
            // A null reader, for example after a failed connection, gives null rather than an
            // empty list.
            if (odr == null)
            {
                return null;
            }
            List<QuesClass> listres = new List<QuesClass>();
            while (odr.Read())
            {
                listres.Add(new QuesClass()
                {
                    qId = StringOper.ObjectToInt(odr["qId"]),
                    qClass = StringOper.ObjectToString(odr["qClass"]),
                    qCName = odr["qCName"].ToString(),
                    qAnsExe = odr["qAnsExe"].ToString(),
                    qExeName = odr["qExeName"].ToString(),
                    qExeShortName = odr["qExeShortName"].ToString(),
                    qRegKeyPath = odr["qRegKeyPath"].ToString(),
                    qExtension = odr["qExtension"].ToString(),
                    qPingMethod = odr["qPingMethod"].ToString(),
                    qScore = (float)StringOper.ObjectToNum(odr["qScore"]),
                    qNumber = StringOper.ObjectToInt(odr["qNumber"]),
                    qTime = StringOper.ObjectToInt(odr["qTime"]),
                    qSubPath = odr["qSubPath"].ToString(),
                    qPrefix = odr["qPrefix"].ToString(),
                    qPostfix = odr["qPostfix"].ToString(),
                    qNumCode = odr["qNumCode"].ToString(),
                    qDemo = odr["qDemo"].ToString()
                });
            }
            // The reader is closed only after every row has been read.
            odr.Close();
            return listres;
        }
    }
}
