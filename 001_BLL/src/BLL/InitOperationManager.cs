/*
 * Builds the files a question needs before it is worked on. InitOperFile creates the question
 * folder and downloads the listed files in server-teacher mode. It then turns qInit into
 * instruction strings: split on '◎', or read from a zxrditdata file when qInit starts with
 * "REFER@". Each string goes to InitSimpleFile, which parses a command, a target folder and a
 * name, then creates folders or writes, copies, unpacks or deletes files. Classes starting with
 * "N" also get an ie_ folder holding a copy of the question folder.
 */
using System;

using System.Collections.Generic;

using System.Linq;



using System.Data.SqlClient;


using Models;
using BLL.TDAL;
using Common;
using System.IO;
namespace BLL
{
    public class InitOperationManager
    {
        //初始化操作文件
        public int InitOperFile(CurPaper objCurPaper)
        {
            // Returns 0 for a null paper. Returns 1 when there is nothing to build or when not in
            // server-teacher mode. In server-teacher mode it returns the result of
            // downFileListFromDataOrWeb, whatever the instructions then do.
            int rtnDownRows = 0;
            if (objCurPaper == null)
            {
                return rtnDownRows;
            }

            string oPath = objCurPaper.oFilePath;
            // A blank path is allowed only for choice classes, which continue without a folder;
            // other classes stop here with 1.
            if ((oPath ?? "").Trim() == "")
            {
                if (QuesClassService.IsChoiceQues(objCurPaper.qClass))//选择题
                {  }
                else //非选择题
                {
                    return 1;
                }
            }

            //创建文件夹（选择题可以没有文件夹）
            if ((oPath ?? "").Trim() != "" && !Directory.Exists(oPath))
            {
                Directory.CreateDirectory(oPath);
            }
            if (objCurPaper.qInit == null)
            {
                return 1;
            }
            if (objCurPaper.qInit.Length < 6)
            {
                return 1;
            }
            if (CommonData.isSerTeacher)
            {
                rtnDownRows = downFileListFromDataOrWeb(objCurPaper.qFileList);
            }
            else
            {
                rtnDownRows = 1;
            }
            List<string> initFileList = new List<string>(objCurPaper.qInit.Split(new string[] { "◎" }, StringSplitOptions.RemoveEmptyEntries));

            //2015.1.25 zxrditdata引用文件列表
            if (objCurPaper.qInit.Trim().IndexOf("REFER@") == 0)
            {
                // For example, "REFER@abc" replaces the split list with the lines of
                // zxrditdata\abc.rar, one instruction per line.
                initFileList = FileSystemOperation.ReadMultiFileToList(CommonData.dataPath + "\\zxrditdata\\"
                    + objCurPaper.qInit.Trim().Substring(6) + ".rar");
            }

            //产生其他文件
            for (int i = 0; i < initFileList.Count; i++)
            {
                InitSimpleFile(oPath, initFileList[i], objCurPaper.qClass);
            }

            // For "N" classes, ie_<cNo> under ksdataPath is recreated and filled with ietest.rar
            // and a copy of the question folder. The question folder path is then written in
            // GB2312 to the file named by getIeFilePathFile.
            if (objCurPaper.qClass.Substring(0, 1) == "N")//案例题的浏览器产生的参数文件
            {
                string tmpfs = CommonData.ksdataPath + "ie_" + objCurPaper.cNo;
                FileSystemOperation.DeleteFile(tmpfs);
                FileSystemOperation.CreateFolderIfNotExist(tmpfs);
                FileSystemOperation.CopyFile(CommonData.ksdataPath + "ietest.rar", tmpfs);
                FileSystemOperation.CopyFolder(objCurPaper.oFilePath, tmpfs);
                tmpfs = new StartData().getIeFilePathFile();
                FileSystemOperation.WriteFile(tmpfs, objCurPaper.oFilePath, "GB2312");
            }

            return rtnDownRows ;
        }

        //通过文件名直接从本地或网上取文件下来 2015.1.3
        private static int downFileListFromDataOrWeb(List<string> fileList)
        {
            // Returns -3 outside server-teacher mode and 3 for a null or empty list. On any
            // exception it logs to errlog.txt and returns -2. Otherwise it returns the sum of
            // initFileFromDataOrWeb over the trimmed names.
            if (!CommonData.isSerTeacher)
            {
                return -3;
            }
            int rtn = 0;
            try
            {
                if (fileList == null || fileList.Count < 1)
                {
                    return 3;
                }
                foreach (var item in fileList)
                {
                    string tmpitem = item.Trim();                  
                    rtn += DataFileService.initFileFromDataOrWeb(tmpitem);
                }
            }
            catch (Exception e)
            {
                FileSystemOperation.WriteLog(System.Windows.Forms.Application.StartupPath + "\\errlog.txt", "downFile", e.Message, "", "");
                return -2;
            }
            return rtn;
        }
        //初始化简单文件
        private  void InitSimpleFile(string oPath0, string initFilestr, string qClass)
        {
            if (initFilestr == null)
            {
                return;
            }
            string strInit = initFilestr.Trim();
            // Strings shorter than 4 characters, and those starting with "****", are ignored.
            if (strInit.Length < 4)
            {
                return;
            }
            
            //以**开头就先跳过
            if (strInit.Substring(0, 4) == "****")
            {
                return;
            }

            // workDir is the question folder with a trailing backslash, forward slashes turned
            // into backslashes and doubled backslashes collapsed.
            string workDir = oPath0 + "\\";
            workDir=workDir.Replace("/","\\");
            workDir = workDir.Replace("\\\\", "\\");
            string oComm = "";
            string oPath = "";
            string oMain = "";
            string cInit = "";
            oComm = strInit.Substring(0, 2);
            int oIndex = strInit.IndexOf("@");
            // A missing '@', or an '@' inside the command letters, makes the instruction invalid.
            if (oIndex < 2)
            {
                return;
            }
            oPath = strInit.Substring(2, oIndex - 2);
            oPath = StringOper.GetLeftStr(oPath, "@");//2014.1.9 ,防止输出文件带附加信息
            // Folder codes: "$" or "^" alone mean ksdataPath, "&" means the zxrditdata folder, and
            // empty means the question folder. "^x", "&x" and "*x" put subfolder x under
            // ksdataPath, zxrditdata or the userSet2Path setting. "~" means the question folder's
            // parent, optionally plus a subfolder. Anything else is a subfolder of the question
            // folder.
            if (oPath == "$")
            {
                oPath = CommonData.ksdataPath;
            }
            else if (oPath == "^")//做题目录
            {
                oPath = CommonData.ksdataPath;
            }
            else if (oPath == "&")//做题zxrditdata目录
            {
                oPath = CommonData.dataPath + "zxrditdata\\";
            }
            else if (oPath == "")
            {
                oPath = workDir;
            }
            else if (oPath.Substring(0, 1) == "^")//做题目录
            {
                oPath = CommonData.ksdataPath + oPath.Substring(1) + "\\";
            }
            else if (oPath.Substring(0, 1) == "&")//做题zxrditdata目录
            {
                oPath = CommonData.dataPath + "zxrditdata\\" + oPath.Substring(1) + "\\";
            }
            else if (oPath.Substring(0, 1) == "*")//当前做题程序目录
            {
                //2014.10.16数据文件分离出程序目录 下一级目录
                oPath = SysParaManager.GetSysValue("userSet2Path") + "\\" + oPath.Substring(1) + "\\";
            }
            else if (oPath.Substring(0, 1) == "~")//当前做题程序目录
            {
                //2014.10.16数据文件分离出程序目录 下一级目录
                string tmpswappath = StringOper.DelRightChar(oPath0, '\\');
                // The trailing backslash is stripped first; otherwise GetParent would return the
                // question folder itself rather than the folder above it.
                string parentPath = System.IO.Directory.GetParent(tmpswappath).FullName;
                //2015.1.18
                if (oPath.Length > 1)
                {
                    oPath = parentPath + "\\" + oPath.Substring(1) + "\\";
                }
                else
                {
                    oPath = parentPath + "\\";
                }                
            }
            else
            {
                oPath = workDir + oPath + "\\";
            }
            // '#' is searched only after the '@', so the name cannot contain '#' but the content
            // can.
            int sharpIndex = strInit.IndexOf("#", oIndex + 1);
            if (sharpIndex > 0)
            {
                oMain = strInit.Substring(oIndex + 1, sharpIndex - oIndex - 1);
                cInit = strInit.Substring(sharpIndex + 1);
            }
            else 
            {
                oMain = strInit.Substring(oIndex + 1);
                cInit = "";
            }
            // '|' becomes a line break except for classes starting with "G"; '↓' becomes one for
            // every class.
            if (qClass.Substring(0, 1) != "G")
            {
                cInit = cInit.Replace("|", "\r\n"); //改纵线为回车换行
            }
             cInit = cInit.Replace("↓", "\r\n"); //改下箭头为回车换行 2014.11.5

            switch (oComm)
            {
                case "MD"://建立目录
                    if (!Directory.Exists(oPath + oMain))
                    {
                        Directory.CreateDirectory(oPath + oMain);
                    }
                    break;
                case "CF"://复制文件
                    // CF copies zxrditdata\<content> into the target folder under the given name.
                    FileSystemOperation.CopyFile(CommonData.dataPath + "zxrditdata\\" + cInit, oPath, oMain);
                    break;
                case "MF"://定义文件
                case "MG":
                case "MH":
                case "MI":
                case "MU":
                case "MV":
                case "MW":
                case "MX":
                case "MY":
                case "MZ":
                    // Content starting with "%%" is replaced by the question folder plus the rest,
                    // so the file receives a path.
                    if (cInit != "" && cInit.Length >= 2 && cInit.Substring(0, 2) == "%%")//2014.6.4
                    {
                        cInit = workDir + cInit.Substring(2);
                    }
                    string writeString = cInit;
                    if (oComm == "MH" || oComm == "MI")//html里支持变量
                    {
                        // MH and MI substitute %kspath%, %userpath% and %ksfile% from the paper at
                        // curQuesId, which must already be set.
                        CurPaper curpaT = CommonData.curPaperList[CommonData.curQuesId];
                        if (curpaT != null)
                        {
                            writeString = cInit.Replace("%kspath%", StringOper.DelRightChar(curpaT.oFilePath, '\\'));
                            writeString = writeString.Replace("%userpath%", StringOper.DelRightChar(CommonData.userPath, '\\'));
                            writeString = writeString.Replace("%ksfile%", curpaT.oMainFileName);
                        }
                    }
                    // MG, MI, MX, MY and MZ are written as UTF-8; the rest are written as GB2312.
                    string cot = "GB2312";
                    if (oComm == "MG" || oComm == "MI" || oComm == "MX" || oComm == "MY" || oComm == "MZ")
                    {
                        cot = "utf-8";
                    }

                    //2015.1.5 注找样式 
                    if (oComm == "MU" || oComm == "MV" || oComm == "MW" || oComm == "MX" || oComm == "MY" || oComm == "MZ")
                    {
                        // MU to MZ prepend the template zxrditdata\2631<command>.rar, fetching it
                        // first in server-teacher mode if it is missing.
                        string  initFile = CommonData.dataPath + "\\zxrditdata\\2631" + oComm + ".rar";
                        if (!File.Exists(initFile) && CommonData.isSerTeacher )
                        {
                             DataFileService.initFileFromDataOrWeb( "2631" + oComm );
                        }
                        writeString = FileSystemOperation.ReadSingleFile(initFile,"GB2312").Replace("↓","\r\n") + "\r\n" + writeString;                
                    }

                    FileSystemOperation.WriteFile(oPath + oMain, "" + writeString, cot);

                    // The attribute words are searched in the content. Each SetAttributes call
                    // replaces the whole attribute set, so when several words appear, Hidden beats
                    // ReadOnly, which beats Normal.
                    if (cInit.IndexOf("Normal") >= 0)
                    {
                        File.SetAttributes(oPath + oMain, FileAttributes.Normal);
                    }
                    if (cInit.IndexOf("ReadOnly") >= 0)
                    {
                        File.SetAttributes(oPath + oMain, FileAttributes.ReadOnly);
                    }
                    if (cInit.IndexOf("Hidden") >= 0)
                    {
                        File.SetAttributes(oPath + oMain, FileAttributes.Hidden);
                    }
                    break;
                case "DE"://删除文件
                    if (File.Exists(oPath + oMain))
                    {
                        File.Delete(oPath + oMain);
                    }
                    break;

               //2014.9.22 解压文件
                case "RR":
                    // RR unpacks zxrditdata\<content> into a temporary folder under ksdataPath,
                    // named from the time plus InitRandNum(8). It copies that folder into the
                    // target, then calls DeleteFile on it.
                    string endPath = CommonData.ksdataPath + (new StringOper()).Time2SimStr() + StringOper.InitRandNum(8);
                    new FileSystemOperation().UnZipFile(CommonData.dataPath + "zxrditdata\\" + cInit, endPath);
                    FileSystemOperation.CopyFolder(endPath, oPath);
                    FileSystemOperation.DeleteFile(endPath);

                    break;

                default:
                    break;
            }
        }

    }
}
