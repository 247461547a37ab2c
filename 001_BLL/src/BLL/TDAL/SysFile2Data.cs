/*
 * Keeps a set of program files in step between the program folder and the sysfile table. Xml2Data
 * pushes local files up: getSFList builds the entry list, each local file's MD5 is compared with a
 * copy under tmp that can first be fetched from the database, and changed files go to file2Data,
 * which inserts or updates by fileName. Data2Xml pulls the other way at most once per throttle
 * window. Rows whose fileBk is not S and whose MD5 differs from the local file are written out by
 * downSysFile through a temporary file, optionally with a desktop shortcut.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Collections.Generic;
using Common;
using Models;
using MySql.Data.MySqlClient;

namespace BLL.TDAL
{
    public class SysFile2Data
    {
        /// <summary>
        /// Returns the number of unchanged files plus the row counts of the writes, e.g. three
        /// unchanged files and two uploads that each report one row give 5.
        /// </summary>
        public int Xml2Data(int check = 0)
        {
            int i = 0;
            string tmpPath = Application.StartupPath + @"\tmp\";

            string fileO = "";//原有文件
            string fileN = "";//数据库文件临时文件

            string md5O = "";//原文件MD5值
            foreach (SysFile curValue in getSFList())
            {
                fileO = Application.StartupPath + @"\" + curValue.filePath + @"\" + curValue.fileName;
                fileN = tmpPath + curValue.fileName;
                // Hashing both files is the only change test; the local file is compared with the
                // temp copy, not with the md5 stored in the table.
                md5O = new FileSystemOperation().GetMD5HashFromFile(fileO);
                //如果路径下文件不存在
                if (check == 1 && !File.Exists(fileN))
                {
                    //先下载文件为临时文件
                    DataFileService.getFile_FromData(curValue.fileName, fileN);
                }
                // With check 1 a missing temp copy is first downloaded from the table; with the
                // default 0 the temp file is compared only as it already stands.
                if (md5O == new FileSystemOperation().GetMD5HashFromFile(fileN))
                {
                    i++;
                }
                else
                {
                    // Built from the local file's current bytes and hash so the table receives the
                    // present content.
                    SysFile curData = new SysFile()
                    {
                        fileName = curValue.fileName,
                        filePath = curValue.filePath,
                        fileShort = curValue.fileShort,
                        fileBk = curValue.fileBk,
                        md5 = md5O,
                        fileBin = new FileSystemOperation().File2Bytes(fileO)
                    };
                    // After the upload the temp copy is deleted, so a later run with check 1
                    // fetches the newly stored version.
                    i += file2Data(curData);
                    //重新读取后 临时文件删除
                    FileSystemOperation.DeleteFile(fileN);
                }
            }
            return i;
        }
         

        /// <summary>
        /// Returns 0 without touching the database when the bytes or the name are null; otherwise a
        /// lookup by fileName chooses between UPDATE and INSERT.
        /// </summary>
        private int file2Data(SysFile objData)
        {
            int reN = 0;
            if (objData.fileBin == null)
            {
                return reN;
            }
            if (objData.fileName == null)
            {
                return reN;
            }
            // Any failure, including a null reader when no connection opens, is logged to
            // errlog.txt with CommonData.curPC.pcNumZcm and CommonData.kmdm and reported as 0.
            try
            { 
                string sql = "SELECT fileName FROM sysfile WHERE fileName=@fileName";
                MySqlDataReader objReader =  MySql_Helper.GetReader(CommonData.conStringJiaoData,sql,new MySqlParameter[] { new MySqlParameter("@fileName", objData.fileName) });
                if (objReader.Read())
                {
                    sql = "UPDATE sysfile SET filePath=@filePath,fileShort=@fileShort,fileBk=@fileBk,md5=@md5,fileBin=@fileBin WHERE fileName=@fileName";
                }
                else
                {
                    sql = "INSERT INTO sysfile (fileName,filePath,fileShort,fileBk,md5,fileBin) VALUES(@fileName,@filePath,@fileShort,@fileBk,@md5,@fileBin)";
                }
                MySqlParameter[] parms = {                                     
                                     new MySqlParameter("@fileName",objData.fileName),
                                     new MySqlParameter("@filePath",objData.filePath),
                                     new MySqlParameter("@fileShort",objData.fileShort),
                                     new MySqlParameter("@fileBk",objData.fileBk),
                                     new MySqlParameter("@md5",objData.md5),
                                     new MySqlParameter("@fileBin",objData.fileBin)
                                 };
                // The lookup reader is closed before the write, releasing its connection, since
                // Update opens a separate one.
                objReader.Close();
                return MySql_Helper.Update(CommonData.conStringJiaoData, sql, parms);
                
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt", "sfile2Data",
                  ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
                return 0;
            }
           
        }

        /// <summary>
        /// Each entry is a colon-separated line name:path:shortcut:bk, taken from a list file under
        /// CommonData.dataPath, from sysfile.ini and from the face picture list, plus fixed
        /// entries.
        /// </summary>
        private List<SysFile> getSFList()
        {
            //获取733文件名称列表及md5
            List<string> File733 = FileSystemOperation.ReadMultiFileToList(CommonData.dataPath + @"\zxrditdata\289028.rar", "GB2312");
                  // A fixed entry with no path: "GallaroStart.exe::0:" splits into
                  // GallaroStart.exe, an empty path, shortcut flag 0 and an empty bk.
                  File733.Add("GallaroStart.exe::0:");
            List<string> paraFiles = FileSystemOperation.ReadMultiFileToList(Application.StartupPath + @"\sysfile.ini","GB2312");
            if (paraFiles != null && paraFiles.Count > 0)
            {
                foreach (string curValue in paraFiles)
                {
                    if (curValue.Length > 2)
                    {
                        // Names from sysfile.ini get bk S; Data2Xml skips rows whose fileBk is S,
                        // so these are uploaded but never written back to disk.
                        File733.Add(curValue + "::0:S");//传入用于全程加载的参数
                    }
                }
            }
            File733.Add("299947.ico:zxrddata\\img:0:C");//传入校标文件
            List<string> curFace = new SysCtrlFaceService().GetFacePictures();
            if (curFace != null && curFace.Count > 0)
            {
                foreach (string curValue in curFace)
                {
                    if (curValue.Length > 2)
                    {
                        // In this regular string literal "\\\\" yields two backslashes, e.g.
                        // zxrddata\\img; the Replace below reduces them to one when the local path
                        // is built.
                        File733.Add(curValue + ".jpg:zxrddata\\\\img:0:C");//传入示波器\指纹头图文件
                    }
                }
            }
            File733.Add("289023.rar:zxrddata\\zxrditdata:0:C");
            //单一MD5与文件名
            List<SysFile> sfList = new List<SysFile>();
             foreach(string curValue in File733)
             {
                 // Split into four fields; an entry whose name has two characters or fewer is
                 // dropped.
                 List<string> sfInfo = StringOper.StrToList(curValue, 4, ':');
                 if (sfInfo[0].Length > 2)
                 {
                     SysFile objSF = new SysFile();
                     objSF.fileName = sfInfo[0];
                     //如果为0则是没有相对路径
                     if (sfInfo[1] == "0")
                     {
                         // A path of 0 means the file sits directly in the program folder.
                         sfInfo[1] = "";
                     }
                     objSF.filePath = sfInfo[1];
                     objSF.fileShort = sfInfo[2];
                     objSF.fileBk = sfInfo[3];

                     string fileN = Application.StartupPath + @"\" + sfInfo[1] + @"\" + sfInfo[0];
                     // With an empty path the joins put two backslashes before the name, e.g.
                     // StartupPath\\a.exe, which this collapses to one; filePath itself keeps its
                     // original text.
                     fileN = fileN.Replace(@"\\", @"\");//多个路径合并的时候防止双斜杠
                         objSF.fileBin = new FileSystemOperation().File2Bytes(fileN);
                         objSF.md5 = new FileSystemOperation().GetMD5HashFromFile(fileN);
                         sfList.Add(objSF);
                 }
             }

            return sfList;
        }

        public void Data2Xml()
        {
            MySqlDataReader objReader = null;
            try
            {
                //超过一定时间后才能对文件操作
                string useTime = Application.StartupPath + @"\dataSysfiletime.txt";
                if (File.Exists(useTime))
                {
                    // Returns early while getFileModiSpanTime on the marker file is below 300, so
                    // a recent completed pass suppresses another one.
                    if (new FileSystemOperation().getFileModiSpanTime(useTime, 0) < 300)
                    { return; }
                }

                string sql = "SELECT DISTINCT fileName,filePath,fileShort,fileBk,fileBin,md5 FROM sysfile WHERE fileBk !='S'";
                string connString = CommonData.conStringJiaoData;
                // A connection string shorter than 10 characters is treated as not configured.
                if (connString == null || connString.Length < 10)
                {
                    return;
                }
                objReader = MySql_Helper.GetReader(connString, sql);
                if (objReader == null)
                {
                    return;
                }
                while (objReader.Read())
                {
                    string fileName = StringOper.ObjectToString(objReader["fileName"]);
                    string filePath = StringOper.ObjectToString(objReader["filePath"]);
                    string fileBk = StringOper.ObjectToString(objReader["fileBk"]);
                    int fileShort = StringOper.ObjectToInt(objReader["fileShort"]);
                    string curPath2File = Application.StartupPath + @"\" + filePath + @"\" + fileName;//转换后的路径
                    // 1 means the file is written; it drops to 0 only when a local file exists and
                    // its MD5 equals the row's md5.
                    int readFile = 1;//要下载的文件
                    //获取md5
                    if (File.Exists(curPath2File))
                    {
                        string newMD5 = new FileSystemOperation().GetMD5HashFromFile(curPath2File);
                        string fileMD5 = StringOper.ObjectToString(objReader["md5"]);
                        if (newMD5 == fileMD5)
                        {
                            readFile = 0;
                        }
                    }

                    if (readFile == 1)
                    {
                        //读取文件
                        object datafile = objReader["fileBin"];
                        //不需要快捷方式则为空
                        if (fileBk.Length < 3)
                        {
                            // A fileBk shorter than three characters, empty included, falls back
                            // to the file name as the shortcut name.
                            fileBk = fileName;
                        }
                        // The fileBin column is cast straight to byte[], and it is read only for
                        // rows that need writing.
                        downSysFile((byte[])datafile, curPath2File, fileShort, fileBk,fileName);                        
                    }
                }
                
                objReader.Close();
                // Writing the current time updates the marker's modification time, which restarts
                // the window checked above.
                FileSystemOperation.WriteFile(useTime, DateTime.Now.ToString(),"GB2312");
            }
            catch (Exception ex)
            {
                // The marker is not rewritten after a failure, so the next call tries the whole
                // pass again.
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt",
                    "sysfile2dxml", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);

            }
            finally
            {
                // Releases the reader and its connection when an exception leaves the loop early.
                if (objReader != null) { objReader.Close(); }
            }
        }

        /// <summary>
        /// Writes fileBytes to a temporary file first and copies that over the target, so the
        /// target is replaced in one copy step.
        /// </summary>
        private void downSysFile(byte[] fileBytes, string o2Path, int fileShort, string shortName, string fileName)
        {
            try
            {
                //检查文件是否已经在打开状态
                if (File.Exists(o2Path) && FileSystemOperation.IsFileInUse(o2Path))
                {
                    // A target that is in use is left untouched and gets no shortcut in this pass.
                    return;
                }

                
                //定义临时文件名称
                string temFile = Application.StartupPath + @"\tmp\" +fileName+  "_d.zip";
                // The old temp file is deleted first because OpenOrCreate with Write does not
                // truncate, so a shorter new content would otherwise keep stale trailing bytes.
                FileSystemOperation.DeleteFile(temFile);
                // The tmp folder must exist under the program folder; FileStream does not create
                // folders, so otherwise the exception is logged below.
                using (FileStream curFile = new FileStream(temFile, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    curFile.Write(fileBytes, 0, fileBytes.Length);
                }
                //检查文件是否已经释放
                if (File.Exists(temFile))
                {
                    //检查文件是否已经压缩完成
                    if (StringOper.ObjectToNum(new FileSystemOperation().GetFileSize(temFile)) > 10)
                    {
                        //由于文件同名直接覆盖
                        FileSystemOperation.FileCopy(temFile, o2Path, true);
                        //只指定程序名称，存放文件夹
                        if (fileShort == 1)
                        {
                            // Reached only when the temp file exceeds 10 by GetFileSize and has
                            // been copied over the target; a fileShort of 1 adds a desktop
                            // shortcut named shortName that points at the target.
                            new ShortcutCreator().CreateShortcutOnDesktop(shortName, o2Path);
                        }
                    }
                    // The temp file is removed only when not in use; otherwise it stays until the
                    // next write to this name deletes it first.
                    if (!FileSystemOperation.IsFileInUse(temFile))//如果文件没有被占用就是解压出错
                    {
                        FileSystemOperation.DeleteFile(temFile);
                    }

                }

            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt", "sysfile2down",
                    ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);

            }

        }
    }
}
