/*
 * Reads and writes named parameters in the parainfo table and checks whether the database answers.
 * Single values come from stored procedures through MySql_Helper readers, while writes look up
 * paraName first and then run an UPDATE or an INSERT. GetConSuccess also sets the shared
 * connection string that every other service reads, so it has to run before them with the string
 * they should use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Models;
using Common;
using MySql.Data.MySqlClient;

namespace BLL.TDAL
{
    /// <summary>
    /// 本地数据与网络数据相关的各项配置参数
    /// </summary>
    public class SysParaDataService
    {

        /// <summary>
        /// 获取服务连接最终结果
        /// </summary>
        /// <param name="connTmpStr">临时连接用字符串</param>
        /// <returns></returns>
        public  string GetConSuccess(string connTmpStr)
        {
            // "nocon" is returned unchanged when no connection opens or the procedure returns no
            // row.
            string conValue = "nocon";
            //使用临时连接来确认
            CommonData.conStringJiaoData = connTmpStr;

            MySqlParameter[] parms = { new MySqlParameter("@my_con", conValue) };
            parms[0].Direction = ParameterDirection.Output;
            // The string was stored into CommonData before this call and stays there afterwards,
            // even when the check fails; MySql_Helper gives getConStat a 10-second timeout.
            MySqlDataReader objReader = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getConStat", parms);

            if (objReader == null)
            {
                return conValue;
            }
            if (objReader.Read())
            {
                // The answer is read from a my_con column of the first result row, not from the
                // output parameter's Value.
                conValue = objReader["my_con"].ToString();
               
            }
            objReader.Close();

            return conValue;
        }
        
        /// <summary>
        /// 从数据库中读取SysPara参数
        /// </summary>
        /// <param name="clpara">系统参数名称</param>
        /// <returns>返回值</returns>
        public static string  GetSysValueFromData(string clpara)
        {

            string value = "";
            // Same pattern as GetConSuccess: getValueByPara gets the name, and the trimmed
            // my_Value column of the first row is returned, or "" when there is no connection or
            // no row.
            MySqlParameter[] parms = { new MySqlParameter("@my_Value", value),new MySqlParameter("@para_Name",clpara) };
            parms[0].Direction = ParameterDirection.Output;
            MySqlDataReader objReader = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getValueByPara", parms);

            if (objReader == null)
            {
                return value;
            }
            if (objReader.Read())
            {
                value = (StringOper.ObjectToString(objReader["my_Value"])).Trim();

            }
            objReader.Close();
            return value;

            
        }

        /// <summary>
        /// 设置数据库中的SysPara参数
        /// </summary>
        /// <param name="clpara">参数名称</param>
        /// <param name="value">参数值</param>
        /// <returns>影响行数</returns>
        public int SetSysValueFromData(string clpara, string value)
        {
            int rslt = 0;
            try
            { 
                string sql = "SELECT * FROM parainfo WHERE paraName=@paraName";
                string connString = CommonData.conStringJiaoData;

                // An unreachable database makes GetReader return null and Read throw; the catch
                // logs it and 0 is returned.
                MySqlDataReader objReader = MySql_Helper.GetReader(connString, sql, new MySqlParameter[] { new MySqlParameter("@paraName", clpara) });
                if (!objReader.Read())
                {
                    sql = "INSERT INTO parainfo(paraName,paraValue) VALUES(@paraName,@paraValue)";
                }
                else
                {
                    sql = "UPDATE parainfo SET paraValue=@paraValue WHERE paraName=@paraName";
                }
                // The value is trimmed before storing; a null value throws here and also ends in
                // the logged 0.
                MySqlParameter[] parms = { new MySqlParameter("@paraName", clpara), new MySqlParameter("@paraValue", value.Trim()) };
                // The lookup reader is closed before the write, releasing its connection, since
                // Update opens a separate one.
                objReader.Close();
               rslt = MySql_Helper.Update(connString, sql, parms);
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + @"\errlog.txt", "setsys",
                  ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }

            return rslt;
        }

        public int Xml2Data()
        {
            // Each line is read as name:value and split at a colon by StringOper.GetLeftStr and
            // GetRightStr.
            List<string> filesInfo = FileSystemOperation.ReadMultiFileToList(SysParaService.getParaXmlFile(0), "GB2312");
            //加入禁止授权的字段
            string authID =   FileSystemOperation.ReadSingleFile(CommonData.dataPath + @"\zxrditdata\288895.rar", "GB2312");
            // The content is added as a verQues entry only when it is longer than 10 characters.
            if (authID.Length > 10)
            {
                filesInfo.Add("verQues:" + authID);
            }
            int rslt = 0;
            foreach (string curValue in filesInfo)
            {
                string paraName = StringOper.GetLeftStr(curValue, ":");
                string paraValue = StringOper.GetRightStr(curValue, ":");
                string sql = "SELECT paraName FROM parainfo WHERE paraName=@paraName";
                MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData, sql, new MySqlParameter[] { new MySqlParameter("@paraName", paraName) });
                if(!objReader.Read())
                {
                    sql = "INSERT INTO parainfo(paraName,paraValue) VALUES(@paraName,@paraValue)";
                }
                else
                {
                    sql = "UPDATE parainfo SET paraValue=@paraValue WHERE paraName=@paraName";
                }
                //离开Read
                MySqlParameter[] parms = { new MySqlParameter("@paraName", paraName), new MySqlParameter("@paraValue", paraValue) };
                 objReader.Close();
                // Sums the affected counts over all lines; a failure on any line leaves the loop
                // with an exception, since this method has no catch.
                rslt += MySql_Helper.Update(CommonData.conStringJiaoData, sql, parms);
               
            }
            return rslt;
        }
    }

}
