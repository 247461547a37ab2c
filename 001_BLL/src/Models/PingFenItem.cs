using System.Collections.Generic;
using System.IO;
using Common;

namespace Models
{
    /// <summary>
    /// 评分项：评分规则串中的一行
    /// 格式：小题号,分值,比较方式,范围,属性,答案,描述
    /// </summary>
    public class PingFenItem
    {
        public string pNo { get; set; }          //小题号
        public int pValue { get; set; }          //分值：0为扣分项，负数为多选一组
        public string pCompareType { get; set; } //比较方式
        public string pRange { get; set; }       //取值范围
        public string pProperty { get; set; }    //取值属性
        public string pAnswer { get; set; }      //答案
        public string pDescribe { get; set; }    //描述（评分报告中显示）

        /// <summary>
        /// 把评分规则串拆成评分项：行以split分隔，字段以逗号分隔，空行跳过。
        /// 描述是最后一个字段，答案中可以有逗号
        /// </summary>
        public static List<PingFenItem> GetPingItemListByStr(string pingItemString, char split)
        {
            List<PingFenItem> itemList = new List<PingFenItem>();
            if (pingItemString == null)
            {
                return itemList;
            }
            foreach (string line in pingItemString.Split(split))
            {
                if (line.Trim() == "")
                {
                    continue;
                }
                List<string> fields = new List<string>(line.Trim().Split(','));
                while (fields.Count < 7)
                {
                    fields.Add("");
                }
                int value;
                int.TryParse(fields[1].Trim(), out value);
                PingFenItem item = new PingFenItem();
                item.pNo = fields[0];
                item.pValue = value;
                item.pCompareType = fields[2];
                item.pRange = fields[3];
                item.pProperty = fields[4];
                item.pAnswer = string.Join(",", fields.GetRange(5, fields.Count - 6));
                item.pDescribe = fields[fields.Count - 1];
                itemList.Add(item);
            }
            return itemList;
        }

        /// <summary>
        /// 取文件信息：EXIS 是否存在，SIZE 字节数，TEXT 文本内容，MD5H 哈希值，
        /// PICS 图片宽高及大小，PICC 图片五点颜色
        /// </summary>
        public string GetFileInitValue(string filePath, string property)
        {
            FileSystemOperation fso = new FileSystemOperation();
            switch (property.Trim().ToUpper())
            {
                case "EXIS":
                    return File.Exists(filePath) ? "EXIST" : "NOFILE";
                case "SIZE":
                    return fso.GetFileSize(filePath);
                case "TEXT":
                    return FileSystemOperation.ReadMultiFileToStr(filePath, "GB2312");
                case "MD5H":
                    return fso.GetMD5HashFromFile(filePath);
                case "PICS":
                    return fso.GetPicSizeStr(filePath);
                case "PICC":
                    return fso.GetPicColorStr(filePath);
                default:
                    return "NoProperty" + property;
            }
        }
    }
}
