using System;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 启动与设置用的文件（均在程序目录下）及数据库连接串
    /// </summary>
    public class StartData
    {
        private string startPath = Application.StartupPath + "\\";

        /// <summary>
        /// 网站地址文件：首行为站点地址
        /// </summary>
        public string getExamUrlFile()
        {
            return startPath + "examurl.ini";
        }

        /// <summary>
        /// 教师机服务器地址（serip.ini首行，IP或主机名），没有设置时为空，即单机使用
        /// </summary>
        public string getSerIPString()
        {
            return FileSystemOperation.ReadSingleFile(startPath + "serip.ini").Trim();
        }

        /// <summary>
        /// 教师机数据库zxrdtser的连接串，"DEFAULT"为本机
        /// </summary>
        public string GetConnStr(string serIP)
        {
            string server = serIP;
            if (serIP == null || serIP.Trim() == "" || serIP == "DEFAULT")
            {
                server = "localhost";
            }
            return "Server=" + server.Trim() + ";Database=zxrdtser;Uid=root;Pwd=;CheckParameters=false;";
        }

        /// <summary>
        /// 随机考生文件夹标记文件："1"为随机
        /// </summary>
        public string getRandKsPathFile()
        {
            return startPath + "randkspath.ini";
        }

        /// <summary>
        /// 路径中加题号标记文件："1"为加题号
        /// </summary>
        public string getQuesNoFile()
        {
            return startPath + "qnopath.ini";
        }

        /// <summary>
        /// 考试模式标记文件："1"为全真考试模式
        /// </summary>
        public string getExamStyleFile()
        {
            return startPath + "examstyle.ini";
        }

        /// <summary>
        /// 显示评分详情标记文件："1"为显示
        /// </summary>
        public string getShowPingFile()
        {
            return startPath + "showping.ini";
        }

        /// <summary>
        /// 考试字号文件
        /// </summary>
        public string getExamFontFile()
        {
            return startPath + "examfont.ini";
        }

        /// <summary>
        /// 视频播放器路径文件
        /// </summary>
        public string getPlayerFile()
        {
            return startPath + "player.ini";
        }

        /// <summary>
        /// 使用次数文件
        /// </summary>
        public string getUserTimesFile()
        {
            return startPath + "usertimes.ini";
        }

        /// <summary>
        /// 使用次数，没有文件时为0
        /// </summary>
        public int getUserTimesNum()
        {
            return StringOper.ObjectToInt(FileSystemOperation.ReadSingleFile(getUserTimesFile()).Trim());
        }

        /// <summary>
        /// 成绩提交设置文件：含"auto"为自动提交
        /// </summary>
        public string getSubmitFile()
        {
            return startPath + "submit.ini";
        }

        /// <summary>
        /// 考试大纲名称文件：首行为大纲的文件名
        /// </summary>
        public string getExamDaGangNameFile()
        {
            return startPath + "dagangname.ini";
        }

        /// <summary>
        /// 考试大纲内容文件
        /// </summary>
        public string getExamDaGangContFile()
        {
            return startPath + "dagangcont.rar";
        }

        /// <summary>
        /// 考试开始时间文件
        /// </summary>
        public string getExamStartTimeFile()
        {
            return startPath + "examstart.ini";
        }

        /// <summary>
        /// 浏览器题的考生文件夹路径文件
        /// </summary>
        public string getIeFilePathFile()
        {
            return startPath + "iefilepath.ini";
        }

        /// <summary>
        /// 考生姓名文件
        /// </summary>
        public string getKsNameFile()
        {
            return startPath + "ksname.txt";
        }

        /// <summary>
        /// 订单号查询次数文件
        /// </summary>
        public string getOrdrGetSqmFile()
        {
            return startPath + "ordrgetsqm.ini";
        }

        /// <summary>
        /// 订单号查询次数，没有文件时为0
        /// </summary>
        public int getOrdrTimesNum()
        {
            return StringOper.ObjectToInt(FileSystemOperation.ReadSingleFile(getOrdrGetSqmFile()).Trim());
        }
    }
}
