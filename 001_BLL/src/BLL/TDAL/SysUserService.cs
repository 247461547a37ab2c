/*
 * Manages examinee rows in the sysuser table: bulk and selective deletion, insertion of one
 * comma-separated line, and lookup by number. SplitValues splits value lists, and the parts are
 * bound as parameters. Lookups return a default examinee built from ksname.txt when
 * CommonData.isSerTeacher is false, when the database cannot be reached, or when no row matches.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
using Models;
using Common;
using MySql.Data.MySqlClient;


namespace BLL.TDAL
{
    public class SysUserService
    {
        public int DelUserALL()
        {
            string sql = "DELETE FROM sysuser WHERE 1=1";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
        }

        public int DelUserByNoList(string noJson)
        {
            List<MySqlParameter> objParaList = new List<MySqlParameter>();
            // Example: "'S1', \"S2\",,S3" gives S1, S2, an empty item and S3; the empty item is
            // skipped, and names follow the list count, so they come out as @no0, @no1, @no2
            // without gaps.
            foreach (string no in SplitValues(noJson))
            {
                if (no.Length > 0) { objParaList.Add(new MySqlParameter("@no" + objParaList.Count, no)); }
            }
            // An input with no usable numbers returns 0 without running a query.
            if (objParaList.Count == 0) { return 0; }
            string sql = "DELETE FROM sysuser WHERE userNo in(" + string.Join(",", objParaList.ConvertAll(p => p.ParameterName)) + ")";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql, objParaList.ToArray());
        }

        //userdata为一行考生数据：学号,姓名,班级,性别,备注
        public int AddUserFromExcel(string userdata)
        {
            // The four appended commas guarantee at least five items, e.g. "S1,Name" becomes
            // "S1,Name,,,," and yields S1, Name and empty class, sex and memo; items after the
            // fifth are ignored.
            List<string> v = SplitValues(userdata + ",,,,");
            string sql = "INSERT INTO sysuser (userNo,userName,userClass,userSex,userMemo) VALUES (@userNo,@userName,@userClass,@userSex,@userMemo)";
            MySqlParameter[] parms = { new MySqlParameter("@userNo", v[0]), new MySqlParameter("@userName", v[1]),
                new MySqlParameter("@userClass", v[2]), new MySqlParameter("@userSex", v[3]), new MySqlParameter("@userMemo", v[4]) };
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql, parms);
        }

        //按逗号分开各值，去掉两边的空白和成对的引号
        private static List<string> SplitValues(string data)
        {
            List<string> res = new List<string>();
            foreach (string item in (data ?? "").Split(','))
            {
                string s = item.Trim();
                // Quotes are stripped only when both ends carry the same quote character, so 'abc"
                // stays as is; null input becomes a single empty item.
                if (s.Length >= 2 && (s[0] == '\'' || s[0] == '"') && s[s.Length - 1] == s[0])
                {
                    s = s.Substring(1, s.Length - 2);
                }
                res.Add(s);
            }
            return res;
        }


        /// <summary>
        /// 按学号获取当前用户
        /// </summary>
        /// <param name="userNo">学号</param>
        /// <returns>SysUser类</returns>
        public SysUser GetUserByNo(string userNo)
        {
            if (CommonData.isSerTeacher == false)
            {
                // With isSerTeacher false no query runs, and the default keeps the requested
                // number.
                return DefaultUser(userNo);
            }

            string sql = "SELECT * FROM sysuser WHERE userNo=@userNo";
            MySqlParameter[] parms = { new MySqlParameter("@userNo", userNo ?? "") };
            List<SysUser> userList = GetUserBySql(sql, parms);
            // A null list means no connection; that case and the no-match case both fall back to
            // the default with its fixed number, not the requested one.
            if (userList == null)
            { return DefaultUser(); }
            if (userList.Count > 0)
            {
                return userList[0];
            }
            else
            {
                return DefaultUser();
            }
        }
        private SysUser DefaultUser(string userNo = "863170666")
        {
            // The name comes from ksname.txt in the program folder; a null or empty result falls
            // back to a fixed name.
            string ksname = FileSystemOperation.ReadSingleFile(Application.StartupPath + @"\ksname.txt", "GB2312");
            if (ksname == null || ksname.Length < 1)
            {
                ksname = "默认考生";
            }
            // Password, class, status and memo are fixed default values.
            return new SysUser() { userNo = userNo, userPwd = "123456",userName = ksname,userClass = "1",userStats = 0,userMemo  = "00000"};
        }

        /// <summary>
        /// 获取所有考生信息
        /// </summary>
        /// <returns></returns>
        public List<SysUser> GetUserList()
        {
            string sql = "SELECT * FROM sysuser";
            return GetUserBySql(sql);
        }


        /// <summary>
        /// 获取 sql代码下的所有考生信息
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private List<SysUser> GetUserBySql(string sql, MySqlParameter[] param = null)
        {

            List<SysUser> userList = new List<SysUser>();
            MySqlDataReader objReader = MySql_Helper.GetReader(CommonData.conStringJiaoData,sql,param);
            if (objReader == null)
            {
                // null signals no connection, while an empty list means the query ran but matched
                // nothing.
                return null;
            }
            while (objReader.Read())
            {
                // Commas are removed from userName so the value cannot split a CSV field; userAge
                // and userStats go through StringOper.ObjectToInt, and the other columns are taken
                // as text.
                userList.Add( new SysUser()
                {
                    userNo = (objReader["userNo"]).ToString(),
                    userPwd = objReader["userPwd"].ToString(),
                    userName = (objReader["userName"]).ToString().Replace(",",""),//特殊情况将混淆csv的逗号去掉
                    userClass = (objReader["userClass"]).ToString(),
                    userSex = (objReader["userSex"]).ToString(),
                    userAge = StringOper.ObjectToInt(objReader["userAge"]),
                    userStats = StringOper.ObjectToInt(objReader["userStats"]),
                    userCreditID = (objReader["userCreditID"]).ToString(),
                    userCardNo = (objReader["userCardNo"]).ToString(),
                    userPhoneNumber = (objReader["userPhoneNumber"]).ToString(),
                    userMemo = (objReader["userMemo"]).ToString()
                });

            }
            // Closing the reader also closes its connection, because GetReader opened it with
            // CommandBehavior.CloseConnection.
            objReader.Close();
            return userList;
        }
    }

}
