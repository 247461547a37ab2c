/*
 * Builds the current subject's settings from config values and fills defaults for missing ones.
 * Empty reg1, reg6 and reg13 become all ten digits, so isRightNumberZcm then accepts any digit at
 * those positions. An openStyle shorter than two characters becomes "01", and an unset sJQQQun
 * copies sQQQun. The question version is reconciled with a copy in the data folder, and kmdm is
 * set from km.
 */
using System;
using Models;
using BLL.TDAL;
using System.Windows.Forms;
using Common;

namespace BLL
{
    public class SysSubjectManager
    {
        public SysSubject GetSysSubjectInfo()
        {
            SysSubject temp = new SysSubject
            {
                grade = SysParaManager.GetSysValue("grade"),
                area = SysParaManager.GetSysValue("area"),
                km = SysParaManager.GetSysValue("km").Trim(),
                product = SysParaManager.GetSysValue("product"),
                subject = SysParaManager.GetSysValue("subject"),
                verQues = SysParaManager.GetSysValue("verQues"),
                jbdn = SysParaManager.GetSysValue("jbdn").Trim(),
                reg1 = SysParaManager.GetSysValue("reg1").Trim(),
                reg13 = SysParaManager.GetSysValue("reg13").Trim(),
                reg6 = SysParaManager.GetSysValue("reg6").Trim(),
                reg2 = SysParaManager.GetSysValue("reg2").Trim(),
                verOff = SysParaManager.GetSysValue("verOff").Trim(),
                specialPar = SysParaManager.GetSysValue("specialPar"),
                openStyle = SysParaManager.GetSysValue("openstyle"),
                mainhome = SysParaManager.GetSysValue("mainhome"),
                sQQQun = SysParaManager.GetSysValue("sQQQun"),
                sJQQQun = SysParaManager.GetSysValue("sJQQQun"),
                sQQQunValue = SysParaManager.GetSysValue("sQQQunValue"),
                sWeiXin1 = SysParaManager.GetSysValue("sWeiXin1"),
                sWeiXin1Qdr = SysParaManager.GetSysValue("sWeiXin1Qdr"),
                wxpay = SysParaManager.GetSysValue("wxpay"),
                tbpay = SysParaManager.GetSysValue("tbpay"),
                notice = SysParaManager.GetSysValue("notice"),
                yuanping = SysParaManager.GetSysValue("yuanping"),
                mainQQ = SysParaManager.GetSysValue("mainQQ"),
            };
            string syspp = CommonData.dataPath + "\\zxrditdata\\288895.rar";
            string onewrite = FileSystemOperation.ReadSingleFile(syspp, "GB2312");
            // The two compares leave both the subject and the file holding whichever version sorts
            // later under string.Compare; the file is rewritten only when its copy sorts earlier.
            if (string.Compare(onewrite, temp.verQues) > 0)
            {
                temp.verQues = onewrite;
            }

            if (string.Compare(onewrite, temp.verQues) < 0)
            {
                FileSystemOperation.WriteFile(syspp, temp.verQues, "GB2312");
            }

            if (SysParaManager.GetSysValue("visual126") == "863666")
            {
                temp.reg2 = "863666";
            }

            // The result of GetHardDiskType is not kept here.
            PCInfo.GetHardDiskType();

            if (temp.openStyle.Length <= 1)
            {
                temp.openStyle = "01";
            }
            if (temp.reg1 == "")
            {
                temp.reg1 = "0123456789";
            }
            if (temp.reg13 == "")
            {
                temp.reg13 = "0123456789";
            }
            if (temp.reg6 == "")
            {
                temp.reg6 = "0123456789";
            }

            if (temp.km.Length >= 4)
            {
                // kmdm is the lower-cased last four characters of km, set only when km has at
                // least four; SysRegInfo builds its server request paths from it.
                CommonData.kmdm = StringOper.GetRightStr(temp.km, 4).ToLower();
            }
            //驾校群未设置时使用默认群
            if (temp.sJQQQun == null || temp.sJQQQun == "" || temp.sJQQQun.ToUpper().IndexOf("NULL") >= 0)
            {
                temp.sJQQQun = temp.sQQQun;
            }
            return temp;
        }
    }
}
