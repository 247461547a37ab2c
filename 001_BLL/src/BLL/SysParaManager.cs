using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class SysParaManager
    {
        //本地系统参数
        public static string GetSysValue(string clpara)
        {
            return SysParaService.GetSysValue(clpara);
        }

        public int SetSysValue(string clpara, string value)
        {
            return new SysParaService().SetSysValue(clpara, value);
        }

        //教师服务器连接结果
        public string GetConSuccess(string connTmpStr)
        {
            return new SysParaDataService().GetConSuccess(connTmpStr);
        }

        //教师服务器数据库中的参数
        public int SetJiaoSysValue(string clpara, string value)
        {
            return new SysParaDataService().SetSysValueFromData(clpara, value);
        }
    }
}
