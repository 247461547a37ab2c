using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class QuesClassManager
    {
        /// <summary>
        /// 获取全部题型列表，单机从XML文件读取，教师服务器从数据库读取
        /// </summary>
        /// <returns></returns>
        public List<QuesClass> GetQClassList()
        {
            QuesClassService qcService = new QuesClassService();
            List<QuesClass> qcList;
            if (CommonData.isSerTeacher)
            {
                qcList = qcService.getAllQuesClassDataList();
            }
            else
            {
                qcList = qcService.getAllQuesClassXmlList();
            }
            if (qcList == null)
            {
                return null;
            }
            foreach (QuesClass item in qcList)
            {
                item.qSoftName = qcService.getSoftName(item.qExeShortName, item.qRegKeyPath);
            }
            return qcList;
        }

        public static QuesClass GetQuesClassInfoByClass(string qClass)
        {
            return QuesClassService.GetQuesClassInfoByClass(qClass);
        }

        public List<QuesClass> GetAppClassList()
        {
            return new QuesClassService().GetAppClassList();
        }

        public int SetAppPathFromXml(string qClass, string qExeName)
        {
            return new QuesClassService().SetAppPathFromXml(qClass, qExeName);
        }

        public static bool IsChoiceQues(string qClass)
        {
            return QuesClassService.IsChoiceQues(qClass);
        }

        /// <summary>
        /// 根据试题类别判断是否为打字题（Z类）
        /// </summary>
        /// <param name="qClass2"></param>
        /// <returns></returns>
        public static bool IsTypingQues(string qClass2)
        {
            string qClass = qClass2.Trim() + "  ";
            qClass = qClass.Substring(0, 1);
            if (qClass == "Z")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据题型的注册表位置找到已安装的应用程序，找到后记入exe{qClass}.txt
        /// </summary>
        /// <param name="qClass"></param>
        /// <returns>程序全名，没找到为空</returns>
        public string GetExeNameByQuesClassReg(string qClass)
        {
            QuesClass qcItem = QuesClassService.GetQuesClassInfoByClass(qClass);
            if (qcItem == null)
            {
                return "";
            }
            //注册表项形如 HKEY_LOCAL_MACHINE\SOFTWARE\...\InstallRoot,Path，值为程序全名或所在目录
            string regValue = new OpertionRegedit().GetRegistry(qcItem.qRegKeyPath).Trim('"');
            string exeName = regValue;
            if (!File.Exists(exeName))
            {
                exeName = regValue.TrimEnd('\\') + "\\" + qcItem.qExeShortName;
            }
            if (!File.Exists(exeName))
            {
                return "";
            }
            FileSystemOperation.WriteFile(Application.StartupPath + "\\exe" + qClass + ".txt", exeName, "GB2312");
            return exeName;
        }
    }
}
