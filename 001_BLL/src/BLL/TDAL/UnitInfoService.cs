/*
 * Loads the list of practice units, either from an XML file or from the unitinfo MySQL table, and
 * expands one unit into per-question UnitDetail rows. GetUnitList chooses the source by the
 * server-teacher flag, unless CommonData.AllUnitList is already set. The detail methods read that
 * cached list and look units up by their index in it. Each detail row is merged with the saved
 * score from UserScoreService. Xml2Data copies the XML units into the database by deleting every
 * row and then inserting each unit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using MySql.Data.MySqlClient;
using Common;
using Models;

namespace BLL.TDAL
{
    public class UnitInfoService
    {

        /// <summary>
        /// Builds the path only; unlike the parameter file, nothing here creates a missing file.
        /// </summary>
        public string getUnitInfoXmlFile() {
            string fileCode = "289036";
            string xmlFile = CommonData.dataPath + @"\zxrditdata\" + fileCode + ".rar";
            return xmlFile;
        }

        /// <summary>
        /// Returns the cached list when one is set, but never stores its own result there. Either
        /// source can return null, and so can this method.
        /// </summary>
        public List<UnitInfo> GetUnitList()
        {
            if (CommonData.AllUnitList != null)
            {
                return CommonData.AllUnitList;
            }

            List<UnitInfo> uList = new List<UnitInfo>();
            if (CommonData.isSerTeacher)
            {
                uList = GetUnitDataList();
            }
            else
            {
                uList = GetUnitXmlList();
            }
            return uList;
        }



        public List<UnitInfo> GetUnitXmlList()
        {
            List<UnitInfo> uList = new List<UnitInfo>();
            var xmlFile = getUnitInfoXmlFile();
            var xpath = "UnitInfos/UnitInfo";

            try
            {

                // Any exception while reading or parsing the XML returns null, not an empty list.
                // Xml2Data relies on that to tell a failed read from an empty file.
                XmlNodeList xnlH = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath);
                foreach (XmlNode xnOne in xnlH)
                {
                    uList.Add(new UnitInfo()
                    {
                        uNo = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "uNo")),
                        uClass = XMLHelper.GetSonStringByXpath(xnOne, "uClass"),
                        uName = XMLHelper.GetSonStringByXpath(xnOne, "uName"),
                        uQuesCount = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "uQuesCount")),
                        uListStyle = XMLHelper.GetSonStringByXpath(xnOne, "uListStyle"),
                        uQNoList = StringOper.StrToList(AAToString(XMLHelper.GetSonStringByXpath(xnOne, "uQNoList"), StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xnOne, "uQuesCount")))),
                        uDnameList = StringOper.StrToList(XMLHelper.GetSonStringByXpath(xnOne, "uDnameList"))
                    });
                }

            }
            catch
            {
                return null;//文件缺失或格式错误
            }
            return uList;
        }


        /// <summary>
        /// 根据no获取一个单元的详细信息。
        /// </summary>
        /// <param name="uNo"></param>
        /// <returns></returns>
        public static List<UnitDetail> GetUnitDetailByNo(int uNo)
        {
            // uNo is an index into CommonData.AllUnitList, not the unit's uNo field. That list
            // must already be loaded.
            if (uNo < 0)
            {
                return null;
            }
            if (uNo >= CommonData.AllUnitList.Count)
            {
                return null;
            }
            var curUList = CommonData.AllUnitList[uNo];
            var uNode = new List<UnitDetail>();
            for (var i = 0; i < curUList.uQuesCount; i++)
            {
                var cUNode = new UnitDetail();
                // Gives each question a unique key: (index + 1) * 1000 + question index. For
                // example, unit index 2, question 3 gives 3003. The same key is used to find the
                // stored score.
                cUNode.uDNo = i + (uNo + 1) * 1000;
                cUNode.uClass = curUList.uClass;
                cUNode.uName = GetUNameByUnits(curUList, i);

                var uScore = UserScoreService.GetUserScoreByeNo(cUNode.uDNo);
                cUNode.eLastTime = uScore.eLastTime;
                cUNode.eGoodScore = uScore.eGoodScore;
                cUNode.eLastScore = uScore.eLastScore;
                cUNode.eDoTimes = uScore.eDoTimes;

                // In style "A" each uQNoList entry is already a question-number list. Any other
                // style stores an "m-n" range, which is expanded here. Either way, uQNoList needs
                // at least uQuesCount entries.
                if (curUList.uListStyle == "A")
                {
                    cUNode.uQNoList = curUList.uQNoList[i];
                }
                else
                {
                    cUNode.uQNoList = M2NToString(curUList.uQNoList[i]);
                }

                uNode.Add(cUNode);
            }

            return uNode;
        }

        /// <summary>
        /// Returns the details of the first unit whose uClass equals qClass, found by its index in
        /// the cached list. Returns null if the list is not loaded or no unit matches.
        /// </summary>
        public static List<UnitDetail> GetUnitDetailByClass(string qClass)
        {
            if (CommonData.AllUnitList == null)
            {
                return null;
            }
            int alen = CommonData.AllUnitList.Count;
            for (int i = 0; i < alen; i++)
            {
                if (CommonData.AllUnitList[i].uClass == qClass)
                {
                    return GetUnitDetailByNo(i);
                }

            }

            return null;

        }


        /// <summary>
        /// A custom name is used only when its trimmed text is longer than one character. Otherwise
        /// the name is uName plus the question number. Both forms get a number prefix. For example,
        /// uName "Unit" and qNo 0 with no custom name gives "1. Unit1".
        /// </summary>
        private static string GetUNameByUnits(UnitInfo Units, int qNo)
        {
            string uname = Units.uName + (qNo + 1).ToString();
            if (Units.uDnameList.Count > qNo && Units.uDnameList[qNo].Trim().Length > 1)
            {
                uname = Units.uDnameList[qNo];
            }
            uname = (qNo + 1).ToString() + ". " + uname.Trim();
            return uname;

        }
        //5-45
        private static string M2NToString(string mton)
        {
            // Expects exactly one "-" with start ≤ end. "5-8" becomes "5,6,7,8" after the trailing
            // comma is cut off.
            int isdh = mton.IndexOf("-");
            var mstart =StringOper.ObjectToInt(mton.Substring(0, isdh));
            var mend = StringOper.ObjectToInt(mton.Substring(isdh + 1));
            var usb = new StringBuilder();
            for (int i = mstart; i <= mend; i++)
            {
                usb.Append(i);
                usb.Append(",");
            }
            var uS = usb.ToString();
            uS = uS.Substring(0, uS.Length - 1);
            return uS;

        }

        /// <summary>
        /// Keeps the stored list unless it is null or shorter than 8 characters. In that case it
        /// builds 1..k. For k = 3 that gives "1,2,3,", with the trailing comma left in place.
        /// </summary>
        private static string AAToString(string mton, int k)
        {
            string fs = mton;
            if (mton == null || mton.Length < 8)
            {
                var usb = new StringBuilder();
                for (int i = 1; i <= k; i++)
                {
                    usb.Append(i);
                    usb.Append(",");
                }
                fs = usb.ToString();

            }
            return fs;

        }

        #region 部分数据用代码导入数据库
        public int Xml2Data()
        {

            // If the XML cannot be read, the method returns before the DELETE, so the existing
            // table rows survive.
            List<UnitInfo> uList = new UnitInfoService().GetUnitXmlList();
            if (uList == null)
            {
                return 0;//读不到单元文件时不清空数据库中的单元
            }
            int count = 0;
            string sql = "DELETE FROM unitinfo";
            MySql_Helper.Update(CommonData.conStringJiaoData, sql);
            foreach (var onee in uList)
            {
                // The two list fields are stored as single strings through ListToStr, and
                // GetUnitDataList reads them back with StrToList.
                sql = "INSERT INTO unitinfo(uNo,uClass,uName,uQuesCount,uListStyle,uQNoList,uDnameList) VALUES(" +
                      "@uNo,@uClass,@uName,@uQuesCount," +
                      "@uListStyle,@uQNoList,@uDnameList)";
                MySqlParameter[] parameters = new MySqlParameter[]
             {
                    new MySqlParameter("@uNo",onee.uNo)
                    ,new MySqlParameter("@uClass",onee.uClass)
                    ,new MySqlParameter("@uName",onee.uName)
                    ,new MySqlParameter("@uQuesCount",onee.uQuesCount)
                    ,new MySqlParameter("@uListStyle",onee.uListStyle)
                    ,new MySqlParameter("@uQNoList",StringOper.ListToStr(onee.uQNoList))
                    ,new MySqlParameter("@uDnameList",StringOper.ListToStr(onee.uDnameList))
             };
                // count adds up the rows affected by each insert, so it is the number of units
                // written, not counting the earlier delete.
                count += MySql_Helper.Update(CommonData.conStringJiaoData, sql, parameters);
            }
            DataFileService.XmlSingleFile2Data("289036");
            return count;

        }
        #endregion

        #region 从服务器读取数据
        /// <summary>
        /// Rows are ordered by uNo, so list positions match the index-based lookups in
        /// GetUnitDetailByNo when uNo runs from 0 upward without gaps. Returns null if the reader
        /// could not be opened.
        /// </summary>
        public List<UnitInfo> GetUnitDataList()
        {
            List<UnitInfo> uList = new List<UnitInfo>();

            string strSql = @"SELECT * FROM unitinfo WHERE 1=1 ORDER BY uNo";
            using (MySqlDataReader reader = MySql_Helper.GetReader(CommonData.conStringJiaoData, strSql))
            {
                if (reader == null)
                {
                    return null;
                }
                while (reader.Read())
                {
                    uList.Add(new UnitInfo()
                    {
                        uNo = StringOper.ObjectToInt(reader["uNo"]),
                        uClass = StringOper.ObjectToString(reader["uClass"]),
                        uName = StringOper.ObjectToString(reader["uName"]),
                        uQuesCount = StringOper.ObjectToInt(reader["uQuesCount"]),
                        uListStyle = StringOper.ObjectToString(reader["uListStyle"]),
                        uQNoList = StringOper.StrToList(StringOper.ObjectToString(reader["uQNoList"])),
                        uDnameList = StringOper.StrToList(StringOper.ObjectToString(reader["uDnameList"])),

                    });
                }
                reader.Close();
            }
            return uList;
        }
        #endregion
    }
}
