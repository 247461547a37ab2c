using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class SysCtrlFaceManager
    {
        /// <summary>
        /// 按控件名获取界面样式，单机从XML文件读取，教师服务器从数据库读取
        /// </summary>
        /// <param name="ctrlName">控件名</param>
        /// <returns>没有则为null</returns>
        public static SysCtrlFace GetCtrlFaceByName(string ctrlName)
        {
            if (CommonData.isSerTeacher)
            {
                return new SysCtrlFaceService().GetCtrlFaceDataByName(ctrlName);
            }
            return new SysCtrlFaceService().GetCtrlFaceXmlByName(ctrlName);
        }
    }
}
