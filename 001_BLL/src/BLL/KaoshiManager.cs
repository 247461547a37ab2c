using System;
using System.Collections.Generic;
using System.Text;

using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
    public class KaoshiManager
    {
        //教师服务器上保存考试记录
        public static int SaveKaoshi(Kaoshi paraKaoshi)
        {
            return KaoshiService.SaveKaoshi(paraKaoshi);
        }
    }
}
