using System.Collections.Generic;
using System.Drawing;
using Common;

namespace Models
{
    /// <summary>
    /// 全局公共数据（静态）
    /// </summary>
    public static class CommonData
    {
        #region 路径
        public static string dataPath;          //程序目录\zxrddata\
        public static string ksdataPath;        //系统盘\ksdata\
        public static string userDefaultPath;
        public static string userSetPath;
        public static string userPath;          //考生文件夹，以\结尾
        #endregion

        #region 教师机与网站
        public static bool isSerTeacher;        //是否连接教师机（数据库）
        public static string conStringJiaoData; //教师机数据库连接串
        public static string connBackResult;
        public static string teacherFtpUrl;
        public static string itexamUrl;
        #endregion

        #region 科目、机器、考生
        public static string kmdm;
        public static SysSubject curSubject;
        public static SysPC curPC;
        public static SysUser curUser;
        public static string freeKhhPre;
        public static string frmProductExeCode;
        public static string frmProductGallaroStr;
        public static string frmProductVersion;
        #endregion

        #region 题型、单元、考场、试卷
        public static List<QuesClass> AllQClassList;
        public static List<UnitInfo> AllUnitList;
        public static List<Examination> AllExamList;
        public static Examination curExamination;
        public static int curExamNo;
        public static examType examType;
        public static string ksExamName;
        public static string curMemoId;
        public static List<CurPaper> curPaperList;
        public static int curQuesId;
        public static int quesCount;
        #endregion

        #region 答题状态与成绩
        public static bool isJiaoJuan;          //是否已交卷
        public static bool isJieXi;
        public static int remainingTime;        //剩余时间（秒）
        public static int remainYpyeTime;       //打字剩余时间（秒）
        public static double firstScore;
        public static string firstScList;
        public static UserScore curUserScore;
        public static Kaoshi curJiaoKaoshi;
        #endregion

        #region 界面
        public static SysColor emSysColor;
        public static int sysFontSize;
        public static Icon appIcon;
        #endregion

        //临时字符串，初始为空串
        public static string tmpString = "";
        public static string tmpPcString = "";

        /// <summary>
        /// 读取图片文件：文件夹 + 图片名 + 扩展名，文件不存在时返回null
        /// </summary>
        public static Image GetPic(string picName, string folder, string extension)
        {
            return new FileSystemOperation().FileToBitmap(folder + picName + extension);
        }
    }
}
