/*
 * Reads and writes computer records in the syspc table, and one row of parainfo, over the shared
 * connection string CommonData.conStringJiaoData. Queries go through MySql_Helper as readers, from
 * parameterized SQL or from stored procedures. Every reader is turned into SysPC objects by
 * GetPcListByRead, which also closes it and so releases the connection. Deletions and updates
 * return the affected row count, or 0 when no connection could be opened.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Models;
using Common;
using MySql.Data.MySqlClient;


namespace BLL.TDAL
{
    public class SysCurPCService
    {
        /// <summary>
        /// 按编号获取电脑
        /// </summary>
        /// <param name="pcNo">电脑编号</param>
        /// <returns>SysPC类</returns>
        public static SysPC GetSysPcByNo(string pcNo)
        {
            // A null number is sent as an empty string so the parameter always has a value; if
            // several rows share the number, only the first one read is returned.
            MySqlParameter[] parms = { new MySqlParameter("@pcNo", pcNo ?? "") };
            List<SysPC> pcList = GetSysPCBySql("SELECT * FROM syspc WHERE pcNo=@pcNo", parms);
            if (pcList != null && pcList.Count > 0)
            {
                return pcList[0];
            }
            // null covers both no match and no connection, since GetPcListByRead passes on
            // GetReader's null.
            return null;

        }

        ///// <summary>
        ///// 获取当前机房的所有电脑
        ///// </summary>
        ///// <param name="con">数据库连接</param>
        ///// <returns>电脑类集合</returns>
        public static List<SysPC> GetSysPCList()
        {
            MySqlDataReader objReader = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getSysPCList");
            return GetPcListByRead(objReader);
        }

        public static void SaveSysPC(SysPC objSysPC)
        {
            // Thirteen values are passed to saveSysPc; pcLogTime and pcLast, which GetPcListByRead
            // fills, are not sent.
            MySqlParameter[] parms = {
                                     new MySqlParameter("@p_Id",objSysPC.pcId),
                                     new MySqlParameter("@p_Name",objSysPC.pcName),
                                     new MySqlParameter("@p_No",objSysPC.pcNo),
                                     new MySqlParameter("@p_IP",objSysPC.pcIP),
                                     new MySqlParameter("@p_Mac",objSysPC.pcMac),
                                     new MySqlParameter("@p_State",objSysPC.pcState),
                                     new MySqlParameter("@p_Test",objSysPC.pcTest),
                                     new MySqlParameter("@p_Jqm",objSysPC.pcJqm),
                                     new MySqlParameter("@p_StrZcm",objSysPC.pcStrZcm),
                                     new MySqlParameter("@p_NumZcm",objSysPC.pcNumZcm),
                                     new MySqlParameter("@p_IsReg",objSysPC.pcIsReg),
                                     new MySqlParameter("@p_Memo",objSysPC.pcMemo),
                                     new MySqlParameter("@p_Code",objSysPC.pcCode)
                                 };
            // The affected row count is discarded, and a failed connection stays silent because
            // UpdateByProcedure then returns 0 without throwing.
            MySql_Helper.UpdateByProcedure(CommonData.conStringJiaoData, "saveSysPc", parms);

        }

        public static List<SysPC> GetTop5SysPC()
        {
            MySqlDataReader objReader = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getTop5Pc");
            return GetPcListByRead(objReader);

        }

        //初始化用户登录编号相关的所有删除操作
        public int DelPCALL()
        {
            string sql = "DELETE FROM syspc WHERE 1=1";
            return MySql_Helper.Update(CommonData.conStringJiaoData,sql);
        }
        public int DelPCByNoList(string noJson)
        {
            // noJson is placed into the IN list exactly as given, so it must already be a SQL
            // value list, e.g. 'A01','A02' gives IN('A01','A02').
            string sql = "DELETE FROM syspc WHERE pcNo in(" + noJson + ")";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
        }
        //重置兑换规则
        public int InitConntimes(string timesTxt, int maxn)
        {
            // Only updates an existing conntimes row; if that row is missing, nothing is inserted
            // and 0 is returned.
            string sql = "UPDATE parainfo SET paraValue=@paraValue,paraText=@paraText WHERE paraName='conntimes'";
            MySqlParameter[] parms = { new MySqlParameter("@paraValue", maxn.ToString()), new MySqlParameter("@paraText", timesTxt ?? "") };
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql, parms);
        }

        //获取电脑IP数量
        public static string getPcCountAndDelOldIP()
        {
            // Only counts distinct pcIp values and returns the count as text, e.g. "12"; no rows
            // are removed here.
            string sql = "SELECT count(distinct pcIp) FROM syspc";
            return StringOper.ObjectToString(MySql_Helper.GetSingleResult(CommonData.conStringJiaoData, sql));
        }

        private static List<SysPC> GetSysPCBySql(string sql, MySqlParameter[] param = null)
        {
            MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql, param);
            return GetPcListByRead(objReader);
        }
        private static List<SysPC> GetPcListByRead(MySqlDataReader objReader)
        {
            if (objReader == null)
            {
                return null;
            }
            List<SysPC> pcList = new List<SysPC>();
            // Each row must carry all fifteen columns read below, since the reader's name indexer
            // throws on an unknown column; DBNull becomes an empty string through ToString, while
            // pcState and pcIsReg go through StringOper.ObjectToInt.
            while (objReader.Read())
            {
                pcList.Add(new SysPC()
                {
                    pcId = (objReader["pcId"]).ToString(),
                    pcName = objReader["pcName"].ToString(),
                    pcNo = (objReader["pcNo"]).ToString(),
                    pcIP = (objReader["pcIP"]).ToString(),
                    pcMac = (objReader["pcMac"]).ToString(),
                    pcCode = (objReader["pcCode"]).ToString(),
                    pcState = StringOper.ObjectToInt(objReader["pcState"]),
                    pcLogTime = (objReader["pcLogTime"]).ToString(),
                    pcLast = (objReader["pcLast"]).ToString(),
                    pcTest = objReader["pcTest"].ToString(),
                    pcJqm = (objReader["pcJqm"]).ToString(),
                    pcStrZcm = (objReader["pcStrZcm"]).ToString(),
                    pcNumZcm = (objReader["pcNumZcm"]).ToString(),
                    pcIsReg = StringOper.ObjectToInt(objReader["pcIsReg"]),
                    pcMemo = (objReader["pcMemo"]).ToString()
                });
            }
            // Closing the reader also closes its connection, because MySql_Helper opened it with
            // CommandBehavior.CloseConnection.
            objReader.Close();
            return pcList;
        }

    }
}
