using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// 试题基类（选择题、操作题、试卷中的题都由它派生）
    /// </summary>
    public class Question
    {
        public string qId { get; set; }
        public int qNo { get; set; }
        public string qCaption { get; set; }
        public string qClass { get; set; }
        public string qTitle { get; set; }
        public string qDescription { get; set; }
        public string qStAnswer { get; set; }    //标准答案或评分规则串（以◎分隔）
        public string qInit { get; set; }        //初始化文件信息
        public string qAnalysis { get; set; }    //解析
        public string qBack1 { get; set; }
        public List<string> qFileList { get; set; }
        public string oMainFileName { get; set; } //考生操作的主文件
        public string oFilePath { get; set; }     //考生文件夹
        public string oExeFile { get; set; }      //打开主文件的程序
    }
}
