/*
 * Manages exam session records in the kaoshi table and their archive in historykaoshi, both
 * reached through CommonData.conStringJiaoData. Rows are saved through procedure saveKaoshi and
 * read back into Kaoshi objects by GetKaolistByRead, which returns null when there are no rows. A
 * user's rows can be flagged 'repeat', which CheckRepeat then leaves out of its count, and
 * KaoshiToHis moves every current row into the archive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


using Common;
using MySql.Data.MySqlClient;
using Models;

namespace BLL.TDAL
{
    public class KaoshiService
    {
        #region //put
        public int DelKaoshiALL()
        {
            string sql = "DELETE FROM kaoshi WHERE 1=1";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
        }

        public int DelKaoshiByNoList(string noJson)
        {
            List<MySqlParameter> objParaList = new List<MySqlParameter>();
            List<string> paraNames = new List<string>();
            foreach (string item in (noJson ?? "").Split(','))
            {
                string no = item.Trim();
                if (no.Length == 0) { continue; }
                if (no.Length >= 2 && (no[0] == '\'' || no[0] == '"') && no[no.Length - 1] == no[0])
                {
                    no = no.Substring(1, no.Length - 2);
                }
                string paraName = "@memo" + objParaList.Count;
                paraNames.Add(paraName);
                objParaList.Add(new MySqlParameter(paraName, no));
            }
            if (objParaList.Count == 0) { return 0; }
            string sql = "DELETE FROM kaoshi WHERE memo in(" + string.Join(",", paraNames) + ")";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql, objParaList.ToArray());
        }

        /// <summary>
        /// Returns 0 when kaoshi is empty, because GetKaoshiList returns null then. INSERT ...
        /// SELECT * needs historykaoshi to have the same column order as kaoshi.
        /// </summary>
        public int KaoshiToHis()
        {
            List<Kaoshi> objList = GetKaoshiList();
            if (objList == null) { return 0; }
            if (objList.Count < 1) { return 0; }
            //转存和删除在同一连接里锁表进行（MyISAM表没有事务），其间学生机存的记录等解锁后再写入，不会未转存就被删掉
            string sql = "LOCK TABLES kaoshi WRITE,historykaoshi WRITE;INSERT INTO historykaoshi SELECT * FROM kaoshi;DELETE FROM kaoshi WHERE 1=1;UNLOCK TABLES";
            int res=MySql_Helper.Update(CommonData.conStringJiaoData, sql) / 2;//转存和删除的行数相同，合计为两倍
            return res;
        }

        /// <summary>
        /// Marks every row with that userNo, not only the latest one.
        /// </summary>
        public int RepeatUser(string userNo)
        {
            string sql = "UPDATE kaoshi SET userMemo='repeat' WHERE userNo=@userNo";
            MySqlParameter[] objParaList = { new MySqlParameter("@userNo", userNo) };
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql, objParaList);
        }
        #endregion
        #region //GET
        /// <summary>
        /// Counts rows for userNo not marked 'repeat'; in SQL a NULL userMemo fails the != test, so
        /// those rows are not counted either.
        /// </summary>
        public static int CheckRepeat(string userNo)
        {
            string sql = "SELECT count(userNo) FROM kaoshi  WHERE userMemo!='repeat' AND userNo=@userNo";
            MySqlParameter[] objParaList = { new MySqlParameter("@userNo", userNo) };
            return StringOper.ObjectToInt(MySql_Helper.GetSingleResult(CommonData.conStringJiaoData, sql, objParaList));
        }
        
        public static List<Kaoshi> GetKaoshiList()
        {
            return GetKaolistByRead(MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getKaoshiList"));
        }

        /// <summary>
        /// All archived rows, or null when the archive is empty.
        /// </summary>
        public List<Kaoshi> GetLsKaoshiList()
        {
            return GetKaoshiBySql("SELECT * FROM historykaoshi");
        }

        #endregion

        /// <summary>
        /// pid and overtime are not sent to saveKaoshi; returns the result of
        /// MySql_Helper.UpdateByProcedure.
        /// </summary>
        public static int SaveKaoshi(Kaoshi paraKaoshi)
        {

            MySqlParameter[] objParaList = new MySqlParameter[]{
                new MySqlParameter("@k_userNo",paraKaoshi.userNo),
                new MySqlParameter("@k_userName",paraKaoshi.userName),
                new MySqlParameter("@k_userClass",paraKaoshi.userClass),
                new MySqlParameter("@k_pcName",paraKaoshi.pcName),
                new MySqlParameter("@k_pcIP",paraKaoshi.pcIP),
                new MySqlParameter("@k_starttime",paraKaoshi.starttime),
                new MySqlParameter("@k_state",paraKaoshi.state),
                new MySqlParameter("@k_ques",paraKaoshi.ques),
                new MySqlParameter("@k_score",paraKaoshi.score),
                new MySqlParameter("@k_memo",paraKaoshi.memo),
                new MySqlParameter("@k_scorelist",paraKaoshi.scorelist),
                new MySqlParameter("@k_userMemo",paraKaoshi.userMemo)
               
            };
           return MySql_Helper.UpdateByProcedure(CommonData.conStringJiaoData, "saveKaoshi", objParaList);
        }

    

        private static List<Kaoshi> GetKaoshiBySql(string sql)
        {
            MySql.Data.MySqlClient.MySqlDataReader objDr = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql);
            return GetKaolistByRead(objDr);
        }

      
        /// <summary>
        /// Closes the reader after the last row. Returns null both for a null reader and for no
        /// rows, so callers must test for null rather than an empty list.
        /// </summary>
        private static List<Kaoshi> GetKaolistByRead(MySql.Data.MySqlClient.MySqlDataReader objReader)
        {
            if (objReader == null)
            {
                return null;
            }
            List<Kaoshi> objList = new List<Kaoshi>();
            while (objReader.Read())
            {
                objList.Add(new Kaoshi()
                {
                    pid=StringOper.ObjectToInt(objReader["pid"]),
                    userNo=objReader["userNo"].ToString(),
                    userName = objReader["userName"].ToString(),
                    userClass = objReader["userClass"].ToString(),
                    pcName = objReader["pcName"].ToString(),
                    pcIP = objReader["pcIP"].ToString(),
                    starttime = objReader["starttime"].ToString(),
                    overtime = objReader["overtime"].ToString(),               
                    state = objReader["state"].ToString(),
                    ques = objReader["ques"].ToString(),
                    score = objReader["score"].ToString(),
                    memo = objReader["memo"].ToString(),
                    scorelist = objReader["scorelist"].ToString(),
                    userMemo  = objReader["userMemo"].ToString()                  
                }
                );
            }
            objReader.Close();
            if (objList == null) { return null; }
            if (objList.Count == 0) { return null; }
            return objList;
        }

     

 
    }
}
