using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class WebDown
    {
        public void downSoft(string title, int soft = 0)
        {
            new WebDownService().downSoft(title, soft);
        }

        public string getDownSoftUrl(int soft = 0)
        {
            return new WebDownService().getDownSoftUrl(soft);
        }

        //从教师机FTP下载文件
        public static int downFileByFtp(string ftpFile, string targetFileName)
        {
            return DataFileService.downFileByFtp(ftpFile, targetFileName);
        }
    }
}
