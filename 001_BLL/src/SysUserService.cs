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
            string sql = "DELETE FROM sysuser WHERE userNo in(" + noJson + ")";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
        }

        public int AddUserFromExcel(string userdata)
        {
            string sql = "INSERT INTO sysuser (userNo,userName,userClass,userSex,userMemo) VALUES (" + userdata + ")";
            return MySql_Helper.Update(CommonData.conStringJiaoData, sql);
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
                return DefaultUser(userNo);
            }

            string sql = "SELECT * FROM sysuser WHERE userNo=@userNo";
            MySqlParameter[] parms = { new MySqlParameter("@userNo", userNo ?? "") };
            List<SysUser> userList = GetUserBySql(sql, parms);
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
            string ksname = FileSystemOperation.ReadSingleFile(Application.StartupPath + @"\ksname.txt", "GB2312");
            if (ksname == null || ksname.Length < 1)
            {
                ksname = "默认考生";
            }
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
                return null;
            }
            while (objReader.Read())
            {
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
            objReader.Close();
            return userList;
        }
    }

}
