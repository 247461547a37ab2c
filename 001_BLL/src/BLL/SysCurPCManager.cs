using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class SysCurPCManager
    {
        /// <summary>
        /// 获取本机信息及已保存的注册状态（注册状态只读取）；连教师机时把本机登记到 syspc
        /// </summary>
        /// <returns></returns>
        public SysPC GetPCInfo()
        {
            PCInfo pcInfo = new PCInfo();
            SysPC curPC = new SysPC();
            curPC.pcName = Environment.MachineName;
            curPC.pcIP = pcInfo.GetPcIP() ?? "";
            curPC.pcMac = pcInfo.GetMacString();
            curPC.pcJqm = pcInfo.GetHardDiskIDALL();

            SysRegInfo regInfo = new SysRegInfo();
            curPC.pcNumZcm = regInfo.ReadNumZcm();
            curPC.pcStrZcm = regInfo.ReadStrZcm1();
            //注册表中的硬盘码有效且为本机，数字注册码正确，才是本机已注册
            string regDiskID = regInfo.GetRegDiskID();
            curPC.pcIsReg = 0;
            if (regDiskID != "" && regDiskID != "NONE" && regDiskID == curPC.pcJqm
                && regInfo.isRightNumberZcm(curPC.pcNumZcm, CommonData.curSubject.reg1, CommonData.curSubject.reg6, CommonData.curSubject.reg13))
            {
                curPC.pcIsReg = 1;
            }
            if (CommonData.isSerTeacher)
            {
                SysCurPCService.SaveSysPC(curPC);
            }
            return curPC;
        }
    }
}
