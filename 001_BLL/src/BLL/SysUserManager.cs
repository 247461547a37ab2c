/*
 * Passes user lookups, Excel import and deletions straight to a new SysUserService on each call.
 * BackUPUser writes a CSV copy of the user list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class SysUserManager
    {
        public SysUser GetUserByNo(string userNo)
        {
            return new SysUserService().GetUserByNo(userNo);
        }
        
        public List<SysUser> GetUserList()
        {
            return new SysUserService().GetUserList();
        }
        //增加考生信息
        public int AddUserFromExcel(string userdata)
        {
            return new SysUserService().AddUserFromExcel(userdata);
        }

        //删除所有考生
        public int DelUserALL()
        {
            return new SysUserService().DelUserALL();
        }

        //按编号列表删除考生
        public int DelUserByNoList(string noJson)
        {
            return new SysUserService().DelUserByNoList(noJson);
        }

        public void BackUPUser()
        {
            try
            {
                List<SysUser> aList = new SysUserService().GetUserList();
                // At most the first 2000 users are written, after a header line with the current
                // time. Each row holds number, name, class and sex, and commas are removed from
                // names.
                int n = 2000;
                if (n > aList.Count)
                {
                    n = aList.Count;
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "考生信息备份" + "\r\n");
                for (int i = 0; i < n; i++)
                {
                    sb.Append(aList[i].userNo);
                    sb.Append(",");
                    sb.Append(aList[i].userName.Replace(",", ""));
                    sb.Append(",");
                    sb.Append(aList[i].userClass);
                    sb.Append(",");
                    sb.Append(aList[i].userSex);
                    sb.Append("\r\n");
                }
                // The file goes into a subfolder of the user's Personal folder and is named with a
                // second-precision timestamp, so each backup is a new file. Any failure is logged
                // to errlog.txt instead of being thrown.
                FileSystemOperation.WriteFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                    + "\\zxrdbk\\"
                    + "usr" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv", sb.ToString(), "GB2312");

            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "bkuser", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }       

    }
}
