/*
 * Keeps .rar data files in the local zxrditdata folder under CommonData.dataPath in step with the
 * blob rows of the datafile table. Fetching goes through initFileFromDataOrWeb: it checks the
 * local copy, tries the database through initFileFromData and getFile_FromData, and falls back to
 * an FTP download from the teacher server. Uploading goes through Xml2Data and XmlSingleFile2Data,
 * which compare each local file's MD5 with a reference copy in the application's tmp folder and
 * send only changed files to file2Data. A six-character code with no dot selects the data-file
 * stored procedures; any other code selects the system-file ones.
 */
using System;
using System.Windows.Forms;

using Common;
using Models;
using System.IO;
using MySql.Data.MySqlClient;
using System.Net;


namespace BLL.TDAL
{
    public class DataFileService
    {
        /// <summary>
        /// Return codes: 0 means nothing was done or this is not a teacher-server machine, 1 means
        /// the file is present or was fetched, 2 means the local file is in use, 3 means a recent
        /// local file was left untouched, and -1 means the database blob is empty. Any result of 0
        /// or below falls through to the FTP attempt, and codes shorter than six characters go
        /// straight there.
        /// </summary>
        public static int initFileFromDataOrWeb(string fileCode, int force = 0)
        {
            if (!CommonData.isSerTeacher) { return 0; }
            int res = 0;
            if (fileCode.Length >= 6)
            {
                string TargetFile = CommonData.dataPath + "zxrditdata\\" + fileCode + ".rar";

                if (File.Exists(TargetFile))
                {
                    if (FileSystemOperation.IsFileInUse(TargetFile))
                    {
                        res = 2;
                    }
                    else if (force == 0 && new FileSystemOperation().GetFilenSize(TargetFile) > 100 && new FileSystemOperation().getFileModiSpanTime(TargetFile, 0) < 12000)
                    {
                        // Reached when force is 0, the file is over 100 bytes and
                        // getFileModiSpanTime(...,0) reports under 12000, so the database is not
                        // consulted.
                        res = 3;
                    }
                    else
                    {

                        // Passing juge 1 lets initFileFromData validate the existing file by size
                        // and MD5 before replacing it.
                        res = initFileFromData(fileCode, 1);
                    }
                }
                else
                {
                    res = initFileFromData(fileCode, 0);
                }
               
            }
            // getFileFromWeb downloads only when the local file is absent, so a file kept by
            // initFileFromData is not replaced from FTP.
            if (res <= 0)
            {
                res = getFileFromWeb(fileCode + ".rar");
            }
            return res;
        }

        /// <summary>
        /// 本机执行：把 tmp 放在目标位置, 循环整个文件夹，比对MD5, 不相同执行file2Data(dataFile)
        /// </summary>
        /// <returns></returns>
        public int Xml2Data(int check = 0)
        {
            // The result adds one for each unchanged file plus each file2Data result, so it is a
            // mixed count rather than a count of files.
            int res = 0;
            string target = CommonData.dataPath + "zxrditdata\\";
            string orgDir = Application.StartupPath + @"\tmp\";
            string sourFile = "";
            string tmpFile = "";
            string MD5d;
            DirectoryInfo info = new DirectoryInfo(target);
            foreach (FileInfo file in info.GetFiles("*.*", SearchOption.TopDirectoryOnly))
            {
                sourFile = file.FullName;
                tmpFile = orgDir + file.Name;
                MD5d = new FileSystemOperation().GetMD5HashFromFile(sourFile);
                // With check 1 and no tmp copy yet, the database version is first written to tmp,
                // so the comparison is made against what the database holds.
                if (check == 1 && !File.Exists(tmpFile))
                {
                    getFile_FromData(file.Name.Replace(file.Extension, ""), tmpFile);
                }
                //目标位置旧，重新编码

                if (MD5d == new FileSystemOperation().GetMD5HashFromFile(tmpFile))
                {
                    res = res + 1;
                    continue;
                }
                // Replace removes the extension text, e.g. "289037.rar" becomes "289037", which is
                // the key file2Data stores under.
                DataFile newFile = new DataFile()
                {
                    fileName = file.Name.Replace(file.Extension, ""),
                    md5 = MD5d,
                    fileBin = new FileSystemOperation().File2Bytes(file.FullName)
                };
                res = res + file2Data(newFile);
                // Deleting the tmp copy after an upload means the next run with check 1 fetches
                // the newly stored version as its reference.
                FileSystemOperation.DeleteFile(tmpFile);

            }
            return res;
        }

        /// <summary>
        /// Single-file form of Xml2Data for fileCode.rar: returns 10 when the local file matches
        /// the tmp reference; otherwise it uploads the file, removes the tmp copy and returns the
        /// file2Data result.
        /// </summary>
        public static int XmlSingleFile2Data(string fileCode, int check = 0)
        {
            int res = 0;
            string target = CommonData.dataPath + "zxrditdata\\";
            string orgDir = Application.StartupPath + @"\tmp\";
            string sourFile = target + fileCode + ".rar";
            string tmpFile = orgDir + fileCode + ".rar";
            string MD5d;

            if (check == 1 && !File.Exists(tmpFile))
            {
                getFile_FromData(fileCode, tmpFile);
            }
 
                MD5d = new FileSystemOperation().GetMD5HashFromFile(sourFile);
                if (MD5d == new FileSystemOperation().GetMD5HashFromFile(tmpFile))
                {
                    res = 10;
                }
                else
                {
                    DataFile newFile = new DataFile()
                    {
                        fileName = fileCode,
                        md5 = MD5d,
                        fileBin = new FileSystemOperation().File2Bytes(sourFile)
                    };
                    res = file2Data(newFile);
                    FileSystemOperation.DeleteFile(tmpFile);
                }

            
            return res;
        }


        /// <summary>
        /// With juge 1, an existing file under 10240 bytes is deleted and fetched again. A larger
        /// file is kept and returns 1 when its MD5 equals the database value, or is deleted and
        /// fetched again when the values differ. It is left untouched with 0 when the database
        /// value is shorter than 30 characters, which includes the "" from a failed lookup. Any
        /// exception gives 0.
        /// </summary>
        private static int initFileFromData(string fileCode, int juge)
        {
            string targetFile = CommonData.dataPath + "zxrditdata\\" + fileCode + ".rar";
            try
            {
                if (juge == 1 && File.Exists(targetFile))
                {
                    if (new FileSystemOperation().GetFilenSize(targetFile) < 10240)
                    {
                        FileSystemOperation.DeleteFile(targetFile);
                    }
                    else
                    {
                        string md5s = getDataFileMd5(fileCode);
                        if (md5s.Length < 30)
                        {
                            return 0;
                        }
                        string md5d = new FileSystemOperation().GetMD5HashFromFile(targetFile);
                        if (md5s == md5d)
                        {
                            return 1;
                        }
                        FileSystemOperation.DeleteFile(targetFile);
                    }
                }
                return getFile_FromData(fileCode, targetFile);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Upserts by fileName: an existing row gets the new md5 and fileBin, otherwise a row is
        /// inserted. A null name or blob returns 0 without touching the database, and errors are
        /// logged to errlog.txt and give 0.
        /// </summary>
        private static int file2Data(DataFile objData)
        {
            int res = 0;
            if (objData.fileBin == null)
            {
                return res;
            }
            if (objData.fileName == null)
            {
                return res;
            }
            try
            {
                string sql = "SELECT fileName FROM datafile WHERE fileName=@fileName";
                MySqlParameter[] objQueryPara = { new MySqlParameter("@fileName", objData.fileName) };
                MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql, objQueryPara);
                if (objReader.Read())
                {
                    sql = "UPDATE datafile SET md5=@md5,fileBin=@fileBin WHERE fileName=@fileName";
                }
                else { sql = "INSERT INTO datafile (fileName,md5,fileBin) VALUES(@fileName,@md5,@fileBin)"; }
                MySqlParameter[] objParaList = {new MySqlParameter("@fileName",objData.fileName),
                                                new MySqlParameter("@md5",objData.md5),
                                                new MySqlParameter("@fileBin",objData.fileBin)
                };
                objReader.Close();
                return MySql_Helper.Update(CommonData.conStringJiaoData, sql, objParaList);
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt", "file2Data", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
                return 0;
            }
        }
        /// <summary>
        /// 检查datafile是否为空；0为空；
        /// </summary>
        public int isInitDataBase()
        {
            string sql = "SELECT count(fileName) FROM datafile";
            MySql_Helper.GetReader(CommonData.conStringJiaoData, sql)?.Close();//关闭读取器，交还连接
            int nums = StringOper.ObjectToInt(MySql_Helper.GetSingleResult(CommonData.conStringJiaoData, sql));
            // Only more than 30 rows counts as initialised, so a table with 1 to 30 rows also
            // gives 0.
            if (nums > 30) { return 1; }
            return 0;
        }

        /// <summary>
        /// Returns "" for null or codes under three characters, and when the procedure call throws.
        /// Example: "289037" uses getDataFileMd5ByName, while "12345" or "a.ini" uses
        /// getDSysFileMd5ByName.
        /// </summary>
        public static string getDataFileMd5(string fileCode)
        {
            string res = "";
            if (fileCode == null || fileCode.Length < 3)
            {
                return res;
            }
            string procName = "getDSysFileMd5ByName";
            if (fileCode.Length == 6 && fileCode.IndexOf(".") < 0)
            {
                procName = "getDataFileMd5ByName";
            }
            try
            {
                MySqlParameter[] objPara = { new MySqlParameter("@file_Name", fileCode) };
                res = StringOper.ObjectToString(MySql_Helper.GetSingleResultByProcedure(CommonData.conStringJiaoData, procName, objPara));
            }
            catch { }
            return res;
        }

        /// <summary>
        /// Returns 0 when no blob could be read, -1 when the stored blob is empty, and 1 after
        /// writing the blob to targetFile and logging the code to getfdata.txt.
        /// </summary>
        public static int getFile_FromData(string fileCode, string targetFile)
        {

            byte[] bufferFile = getDataFileByte(fileCode);
            if (bufferFile == null)
            {
                return 0;
            }
            else if (bufferFile.Length == 0)
            {
                return -1;
            }
            // OpenOrCreate does not truncate, so deleting first stops a shorter blob from leaving
            // the tail bytes of an older, longer file.
            FileSystemOperation.DeleteFile(targetFile);
            FileStream fsOut = new FileStream(targetFile, FileMode.OpenOrCreate, FileAccess.Write);
            fsOut.Write(bufferFile, 0, bufferFile.Length);
            //关闭资源
            fsOut.Close();
            FileSystemOperation.WriteLog(Application.StartupPath + @"\getfdata.txt", "", fileCode, "", "");
            return 1;
        }


        /// <summary>
        /// Reads fileBin from the first row returned by the chosen procedure. A missing row, a null
        /// or DBNull value, or an exception is logged to tmp\fdata.txt and gives null.
        /// </summary>
        private static byte[] getDataFileByte(String fileCode)
        {
            if (fileCode == null || fileCode.Length < 3)
            {
                return null;
            }
            string procName = "getDSysFileContentByName";
            if (fileCode.Length == 6 && fileCode.IndexOf(".") < 0)
            {
                procName = "getDataFileContentByName";
            }
            try
            {
                MySqlParameter[] objPara = { new MySqlParameter("@file_Name", fileCode) };
                MySqlDataReader objReader = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, procName, objPara);
                if (objReader == null)
                {
                    return null;
                }
                if (objReader.Read())
                {
                    object res = objReader["fileBin"];
                    if (res != null && !(res is DBNull))
                    {
                        objReader.Close();
                        return (byte[])res;
                    }
                }
                objReader.Close();
                FileSystemOperation.WriteLog(Application.StartupPath + @"\tmp\fdata.txt", "get_datafile", fileCode, "", "");

            }
            catch (Exception Wexcp)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\tmp\fdata.txt", "get_datafile", fileCode + Wexcp.Message, "", "");
            }
            return null;
        }

        /// <summary>
        /// Fetches from zxrddata/zxrditdata/ under CommonData.teacherFtpUrl, only on teacher-server
        /// machines and only when the file is not already present; otherwise returns 0.
        /// </summary>
        private static int getFileFromWeb(String fileName)
        {
            int res = 0;
            string targetfile;
            targetfile = CommonData.dataPath + "zxrditdata\\" + fileName;
            if (!File.Exists(targetfile) && CommonData.isSerTeacher)
            {
                res = downFileByFtp(CommonData.teacherFtpUrl + "zxrddata/zxrditdata/" + fileName, targetfile);
            }
            return res;
        }

        /// <summary>
        /// Streams the FTP file into a temporary file named from the target plus Time2SimStr and
        /// InitRandNum(4). The target is overwritten only after the whole transfer succeeds, so a
        /// failed download leaves it unchanged. Returns 1 on success or 0 on any exception, and
        /// logs either outcome to ftpdown1.ini.
        /// </summary>
        public static int downFileByFtp(string FtpFile, string targetFileName)
        {
            int res = 0;
            Uri u = new Uri(FtpFile);
            string tmpName = targetFileName + new StringOper().Time2SimStr() + StringOper.InitRandNum(4);
            FileStream outputStream = null;
            Stream ftpStream = null;
            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(u);
                reqFTP.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                reqFTP.Credentials = new NetworkCredential();
                ftpStream = reqFTP.GetResponse().GetResponseStream();
                if (File.Exists(tmpName))
                {
                    FileSystemOperation.DeleteFile(tmpName);
                }
                outputStream = File.Create(tmpName);
                if (outputStream != null)
                {
                    long cl = 65536;
                    int bufferSize = 65536;
                    byte[] buffer = new byte[cl];
                    int readCount;
                    while ((readCount = ftpStream.Read(buffer, 0, bufferSize)) > 0)
                    {
                        outputStream.Write(buffer, 0, readCount);
                    }
                    outputStream.Flush();
                    outputStream.Close();
                    ftpStream.Close();
                }
                FileSystemOperation.FileCopy(tmpName, targetFileName, true);
                FileSystemOperation.DeleteFile(tmpName);
                res = 1;
                WriteLog(StringOper.GetRightStr(targetFileName, 10));
            }
            catch (Exception e)
            {
                WriteLog(StringOper.GetRightStr(targetFileName, 10) + e.Message);
            }
            finally
            {
                // Closing an already closed stream has no effect; these calls release the streams
                // when an exception cut the try block short.
                if (outputStream != null)
                {
                    outputStream.Close();
                }
                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
            }

            return res;
        }

        /// <summary>
        /// Appends a timestamped line to ftpdown1.ini in the startup folder and swallows any I/O
        /// error, so logging cannot break a download.
        /// </summary>
        static void WriteLog(string log)

        {

            try

            {

                FileStream fs = new FileStream(Application.StartupPath + @"\ftpdown1.ini", FileMode.Append);

                StreamWriter sw = new StreamWriter(fs);

                sw.WriteLine(System.DateTime.Now.ToString() + " " + log);

                sw.Close();

                fs.Close();

            }

            catch { }

        }






    }
}
