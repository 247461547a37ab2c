/*
 * Reads and writes exam definitions in the examination table, where eFixed 0 marks exams made on
 * the teacher machine and eFixed 1 marks mock exams loaded from XML. Reads go through
 * getExamListByReader, which returns null for no rows and copies each stored eQNoList into
 * eLastTime. The single-exam getters turn that stored list into a concrete paper by drawing one
 * question at random from each comma-separated group, so repeated calls can give different papers.
 * Xml2Data replaces every mock exam and then syncs data file 289037 through DataFileService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using Common;
using Models;
using MySql.Data.MySqlClient;

namespace BLL.TDAL
{
    public class ExamDataService
    {
        #region //接口函数

        /// <summary>
        /// With modi 0, a new teacher exam is inserted with eFixed 0 and eNo set to 10000 plus the
        /// current MAX(eId); for example, MAX(eId) of 25 gives eNo 10025. Any other modi updates
        /// the row whose eNo equals objExam.eNo. Returns the MySql_Helper.Update result.
        /// </summary>
        public int AddModiJiaoExam(Examination objExam, int modi = 0)
        {
            string sql;
            if (modi == 0)
            {
                sql = "SELECT MAX(eId) FROM examination";
                int maxId =10000+ StringOper.ObjectToInt(MySql_Helper.GetSingleResult(CommonData.conStringJiaoData, sql));
                sql = "INSERT INTO examination(eName,eNum,eQNoList,eClassList,eValueList,eTime,eTypeList,eTypeNum,eFixed,eNo) ";
                sql += "VALUES(@eName,@eNum,@eQNoList,@eClassList,@eValueList,@eTime,@eTypeList,@eTypeNum,0,"+maxId+")";
            }
            else
            {
                sql = "UPDATE examination SET eName=@eName,eNum=@eNum,eQNoList=@eQNoList,eClassList=@eClassList,";
                sql += "eValueList=@eValueList,eTime=@eTime,eTypeList=@eTypeList,eTypeNum=@eTypeNum WHERE eNo=@eNo";
            }
            MySqlParameter[] objParaList = {new MySqlParameter("@eNo",objExam.eNo),
                                        new MySqlParameter("@eName",objExam.eName),
                                        new MySqlParameter("@eNum",objExam.eNum),
                                        new MySqlParameter("@eQNoList",objExam.eQNoList),
                                        new MySqlParameter("@eClassList",objExam.eClassList),
                                        new MySqlParameter("@eValueList",objExam.eValueList),
                                        new MySqlParameter("@eTime",objExam.eTime),
                                        new MySqlParameter("@eTypeList",objExam.eTypeList),
                                        new MySqlParameter("@eTypeNum",objExam.eTypeNum)
                            };
            return MySql_Helper.Update(CommonData.conStringJiaoData,sql, objParaList);
        }

        /// <summary>
        /// eNo -1 deletes every teacher exam (eFixed 0) and keeps the mock exams; any other value
        /// deletes that eNo whatever its eFixed.
        /// </summary>
        public int DelJiaoExam(int eNo)
        {
            string sql = "DELETE FROM examination WHERE eNo =" + eNo + "";
            if (eNo == -1)
            {
                sql = "DELETE FROM examination WHERE eFixed=0";
            }
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
        }

        /// <summary>
        /// The only change to the row is one space appended to eName.
        /// </summary>
        public int UpJiaoCurExam(int eNo)
        {
            string sql = "UPDATE examination SET eName=CONCAT(eName,' ') WHERE eNo =" + eNo + "";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
        }
        
        /// <summary>
        /// Teacher exams, newest eInitTime first; null when there are none.
        /// </summary>
        public List<Examination> GetJiaoExamList()
        {
            string sql = "SELECT * FROM examination WHERE eFixed=0 ORDER BY eInitTime DESC" ;
            MySql.Data.MySqlClient.MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql);
            return getExamListByReader(objReader);
        }

        public List<Examination> GetMoniExamList()
        {
            string sql = "SELECT * FROM examination WHERE eFixed=1 ORDER BY eNo" ;
            MySql.Data.MySqlClient.MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql);
            return getExamListByReader(objReader);
        }

        /// <summary>
        /// Takes the first matching row, or null if none, and replaces eQNoList with a random draw
        /// from the stored list kept in eLastTime.
        /// </summary>
        public Examination GetExamByJiaoeNo(int eNo)
        {
            string sql = "SELECT * FROM examination WHERE eNo=" + eNo + "";
            MySql.Data.MySqlClient.MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql);
            List<Examination> objList = getExamListByReader(objReader);
            if (objList == null) { return null; }
            Examination res = objList[0];
            res.eQNoList = getQNoListByMutiList(res.eLastTime);
            return res;
        }

        /// <summary>
        /// Uses the first row from procedure getLastExam, sets eNo to 300 and draws eQNoList from
        /// the stored list.
        /// </summary>
        public Examination GetExamByJiaoShi()
        {
            MySql.Data.MySqlClient.MySqlDataReader objReader = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getLastExam");
            List<Examination> objList = getExamListByReader(objReader);
            if (objList == null) { return null; }
            Examination res = objList[0];
            res.eNo = 300;
            res.eQNoList = getQNoListByMutiList(res.eQNoList);
            return res;
        }
        #endregion
        #region //相关函数
        /// <summary>
        /// Splits on ASCII commas into groups, expands each group with initOneList and picks one
        /// entry per group. rd.Next(1,10000) % count always falls in 0..count-1. Empty groups are
        /// skipped and the trailing comma is removed. Example: "1-3，7,10" gives groups [1,2,3,7]
        /// and [10], so a result such as "2,10".
        /// </summary>
        private string getQNoListByMutiList(string mutiList)
        {           
            List<string> quelist;
            int idx, ccount;
            Random rd = new Random(DateTime.Now.Millisecond);
            StringBuilder res = new StringBuilder();
            List<string> mutilist = StringOper.StrToList(mutiList, 0, ',');
            for (int i = 0; i < mutilist.Count; i++)
            {
                quelist=initOneList(mutilist[i]);
                ccount = quelist.Count;
                if (ccount < 1) { continue; }
                idx = rd.Next(1,10000) % ccount;
                res.Append(quelist[idx] );
                res.Append( "," );
            }
            return StringOper.DelRightChar(res.ToString(),',');
        }

        /// <summary>
        /// Splits one group on the full-width comma '，' and expands each "start-end" item into
        /// every number from start to end inclusive; for example, "3-5" gives 3, 4, 5. A range
        /// whose start is above its end adds nothing, and items without a hyphen are kept as they
        /// are.
        /// </summary>
        private List<string> initOneList(string mullist)
        {
            List<string> tmplist = StringOper.StrToList(mullist,0,'，');
            List<string> quelist = new List<string>();
            foreach (string Str in tmplist)
            {
                if (Str.IndexOf("-") < 0)
                {
                    quelist.Add(Str);
                    continue;
                }
                int start = StringOper.ObjectToInt(StringOper.GetLeftStr(Str, "-"));
                int end=StringOper.ObjectToInt(StringOper.GetRightStr(Str,"-"));
                for(int i=start;i<=end;i++)
                { quelist.Add(i.ToString()); }
            }
            return quelist;
        }

        /// <summary>
        /// Closes the reader after the last row. eLastTime is filled from the eQNoList column so
        /// callers keep the stored list after they overwrite eQNoList.
        /// </summary>
        private List<Examination> getExamListByReader(MySql.Data.MySqlClient.MySqlDataReader objReader)
        {
            if (objReader == null)
            {
                return null;
            }
            List<Examination> objList = new List<Examination>();
            while (objReader.Read())
            {
                objList.Add(new Examination()
                {
                    eNo = StringOper.ObjectToInt(objReader["eNo"]),
                    eName = objReader["eName"].ToString(),
                    eNum = StringOper.ObjectToInt(objReader["eNum"]),
                    eQNoList = objReader["eQNoList"].ToString(),
                    eClassList = objReader["eClassList"].ToString(),
                    eValueList=objReader["eValueList"].ToString(),
                    eTime=StringOper.ObjectToInt(objReader["eTime"]),
                    eTypeList=objReader["eTypeList"].ToString(),
                    eTypeNum=objReader["eTypeNum"].ToString(),
                    eLastTime =objReader["eQNoList"].ToString(),
                }
                );
            }
                objReader.Close();
            if (objList.Count <= 0)
            {
                return null;
            }
            return objList;
        }
        #endregion

        #region //模拟题处理

        /// <summary>
        /// A null XML list returns 0 before anything is deleted. Otherwise every mock exam is
        /// deleted and each XML exam is inserted with its own eNo and eFixed 1. The result sums the
        /// insert results plus the rename below.
        /// </summary>
        public int Xml2Data()
        {
            ExaminationService examService = new ExaminationService();
            List<Examination> examList = examService.GetExamListFromXml();
            if (examList == null)
            {
                return 0;//读不到考场文件时不清空数据库中的模拟考场
            }
            int res = 0;
            //清空模拟题
            string sql = "DELETE FROM examination WHERE eFixed=1";
            MySql_Helper.Update(CommonData.conStringJiaoData, sql);
            foreach (Examination eobj in examList)
            {
                sql = "INSERT INTO examination(eNo,eName,eNum,eQNoList,eClassList,eValueList,eTime,eTypeList,eTypeNum,eFixed) VALUES(@eNo,@eName,@eNum,@eQNoList,@eClassList,@eValueList,@eTime,@eTypeList,@eTypeNum,@eFixed)";
                MySqlParameter[] objParaList = {new MySqlParameter("@eNo",eobj.eNo),
                                        new MySqlParameter("@eName",eobj.eName),
                                        new MySqlParameter("@eNum",eobj.eNum),
                                        new MySqlParameter("@eQNoList",eobj.eQNoList),
                                        new MySqlParameter("@eClassList",eobj.eClassList),
                                        new MySqlParameter("@eValueList",eobj.eValueList),
                                        new MySqlParameter("@eTime",eobj.eTime),
                                        new MySqlParameter("@eTypeList",eobj.eTypeList),
                                        new MySqlParameter("@eTypeNum",eobj.eTypeNum),
                                        new MySqlParameter("@eFixed",1)
                            };
                res += MySql_Helper.Update(CommonData.conStringJiaoData, sql, objParaList);
            }
            // When no row has eNo 0, or that row's name is blank, the row named '模拟题一' is given
            // eNo 0.
            sql = @"SELECT eName FROM examination WHERE eNo=0";
            bool isfisrt = false;
            object obj = MySql_Helper.GetSingleResult(CommonData.conStringJiaoData, sql);
            if (obj == null || StringOper.ObjectToString(obj).Trim().Length < 1) { isfisrt = true; }
            if (isfisrt) {
                sql = @"UPDATE examination SET eNo=0 WHERE eName='模拟题一'";
                res += MySql_Helper.Update(CommonData.conStringJiaoData, sql);
            }
            // Synced with check 0, so only an existing tmp copy serves as the reference; the
            // return value is ignored.
            DataFileService.XmlSingleFile2Data("289037");
            return res;
        }

        #endregion
    }
}
