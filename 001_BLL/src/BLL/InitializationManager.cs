/*
 * Fills the shared CommonData state at start-up and handles updates and registration against
 * remote services. LightInitSet sets the minimum once, guarded by curPC. AllInitSet runs it, then
 * adds connection strings, server-teacher mode via applySer, and the user and ksdata paths, and
 * finally reloads the subject and PC info. GetTrueUserPath derives the working folder from those
 * settings. getNewVerInfo and getSmallVerInfo leave small-update details in the updata folder,
 * which SmallUpdataFile later checks and applies.
 */
using System;

using System.Collections.Generic;




using System.Data.SqlClient;


using Models;

using System.IO;

using Common;

namespace BLL
{
  public  class InitializationManager
    {
      //轻量初始化 2015.1.5
      public void LightInitSet()
      {
          // curPC is set near the end of this method, so once it is non-null later calls do
          // nothing.
          if (CommonData.curPC != null)
          {
              return;
          }
          CommonData.curUser = new SysUserManager().GetUserByNo("863170666");
          CommonData.itexamUrl = "http://www.exam-portal.example/";
          string tmpStr = FileSystemOperation.ReadSingleFile(new StartData().getExamUrlFile());
          int isPos = tmpStr.IndexOf("http");
          int isDomain = tmpStr.IndexOf("exam-portal.example");
          if (isPos == 0)
          {
              if ((isDomain > 7 && isDomain < 15)
                  || (tmpStr.IndexOf("vendor-one.example") > 7 && tmpStr.IndexOf("vendor-one.example") < 15)
                  || (tmpStr.IndexOf("vendor-three.example") > 7 && tmpStr.IndexOf("vendor-three.example") < 15))
              {
                  CommonData.itexamUrl = tmpStr;
              }
          }
          CommonData.dataPath = System.Windows.Forms.Application.StartupPath + "\\zxrddata\\";
          CommonData.curPC = new SysPC();
          CommonData.curSubject = new SysSubjectManager().GetSysSubjectInfo();
          CommonData.tmpString = "";
          //2015.1.24
          FileSystemOperation.CreateFolderIfNotExist(System.Windows.Forms.Application.StartupPath + "\\tmp\\");
          FileSystemOperation.CreateFolderIfNotExist(System.Windows.Forms.Application.StartupPath + "\\updata\\");
          FileSystemOperation.CreateFolderIfNotExist(System.Windows.Forms.Application.StartupPath + "\\videos\\");
      }
       //初始化

      public void AllInitSet()
      {
          LightInitSet();
          string logfile = System.Windows.Forms.Application.StartupPath + "\\uplog0.rar";
          FileSystemOperation.WriteLog(logfile, "initset", "start", "", "");
          // The DEFAULT connection string must be set before applySer, which overwrites it with
          // the server's own string when a server is found.
          CommonData.conStringJiaoData = new StartData().GetConnStr("DEFAULT");
          FileSystemOperation.WriteLog(logfile, "initset", "netip", "", "");
          CommonData.isSerTeacher = applySer();
          //教师默认目录
          CommonData.userDefaultPath = SysParaManager.GetSysValue("userDefaultPath");

          //目录设置
          CommonData.userSetPath = SysParaManager.GetSysValue("userSetPath").Replace("/", "\\");
          //做题目录
          CommonData.ksdataPath = System.Environment.GetEnvironmentVariable("systemdrive") + "\\ksdata\\";

          // ksdataPath is \ksdata\ on the system drive, e.g. C:\ksdata\. It is created here,
          // before any question files are built into it.
          FileSystemOperation.CreateFolderIfNotExist(CommonData.ksdataPath);
          FileSystemOperation.WriteLog(logfile, "initset", "ksdata", "", "");

          // curPC now comes from SysCurPCManager, replacing the empty SysPC set by LightInitSet.
          CommonData.curSubject = new SysSubjectManager().GetSysSubjectInfo();
          CommonData.curPC = new SysCurPCManager().GetPCInfo();

          FileSystemOperation.WriteLog(logfile, "initset", "end", "", "");
      }

      public string GetTrueUserPath()
      {
          // An empty default falls back to C:\itexam. A set path for which getFatherPath returns
          // empty falls back to that default.
          if (CommonData.userDefaultPath == "") CommonData.userDefaultPath = "C:\\itexam";

          if (FileSystemOperation.getFatherPath(CommonData.userSetPath) == "") CommonData.userSetPath = CommonData.userDefaultPath;

          string tmpUserpath = CommonData.userSetPath + "\\";
          //是否随机路径
          if (FileSystemOperation.ReadSingleFile(new StartData().getRandKsPathFile()) == "1")
          {
              // When the random-path file holds "1", a trailing five-character part starting with
              // '_' is cut via GetLeftStr. Then "\_" plus InitRandNum(4) is appended.
              string tmppath = StringOper.DelRightChar(tmpUserpath, '\\');
              if (StringOper.GetRightStr(tmppath, 5).IndexOf("_") == 0)
              {
                  tmppath = StringOper.GetLeftStr(tmppath, "_");
              }
              tmpUserpath = tmppath + "\\_" + StringOper.InitRandNum(4);
          }

          //是虚拟盘
          string visualPan = SysParaManager.GetSysValue("userVisualPan");
          // A letter K to Z, e.g. "m", runs subst M: "<userSetPath>" and returns "M:\", so the
          // random suffix is not part of the result. Other letters are ignored.
          if (visualPan.Length >= 1)
          {
              visualPan = visualPan.Substring(0, 1).ToUpper();
              if ("KLMNOPQRSTUVWXYZ".IndexOf(visualPan) >= 0)
              {
                  if (!Directory.Exists(CommonData.userSetPath))
                  {
                      Directory.CreateDirectory(CommonData.userSetPath);
                  }
                  //注销程序，关机后会自动消掉一部分,如果不能解决，使用替换盘符实现
                  string dosCommand = "subst " + visualPan + ": \"" + CommonData.userSetPath.Replace("\"", "").TrimEnd('\\') + "\"";
                  new Other().DosCommand(dosCommand);
                  tmpUserpath = visualPan + ":\\";
              }
          }
          return tmpUserpath;
      }
      public string GetConSuccess(string connTmpStr)
      {
          CommonData.connBackResult = new SysParaManager().GetConSuccess(connTmpStr);

          return CommonData.connBackResult;

      }


      //获取新注册码信息
      public void getRegNewInfo(string zcm)
      {
          // An invalid code writes a fixed placeholder pair and stops without contacting a server.
          if (!new SysRegInfo().isRightNumberZcm(zcm, "0123456789", "0123456789", "0123456789"))
          {
              new SysRegInfo().WriteRegCC("AAAAAAAAAAAAAAAAAAAAAAAAAAAAA", "BBBBBBBBBBBBBBBBBBBBBBBBBBBBB");
              return;
          }
          string url1 = "http://reg.vendor-one.example/";

          // An odd user count selects the second registration server; an even count selects the
          // first.
          if (new StartData().getUserTimesNum() % 2 == 1)
          {
              url1 = "http://reg.vendor-two.example/"; //2016.6.3 选择东西两个服务器
          }

          // The reply is upper-cased, so the checks ignore case. Replies without the marker, or
          // with neither ERROR nor SUCCESS, change nothing. ERROR is tested first.
          string tmpstr = FileSystemOperation.GetTxtFromUri(url1 + "reg/GetNewInfo/" + zcm + "?rnd=" + StringOper.InitRandNum(8)).ToUpper();
          if (tmpstr.IndexOf("sydalinresult".ToUpper()) >= 0)
          {
              SysRegInfo sr = new SysRegInfo();
              if (tmpstr.IndexOf("ERROR") >= 0)
              {
                  sr.WriteRegCC("AAAAAAAAAAAAAAAAACCCCCCCCCCCCC", "BBBBBBBBBBBBBBBBBBBBBBBBBBBBB");
                  return;
              }
              if (tmpstr.IndexOf("SUCCESS") >= 0)
              {
                 string zcm1 = StringOper.GetMidStr(tmpstr, "[ZCM1]", "[ENDZCM1]");
                  string zcm2 = StringOper.GetMidStr(tmpstr, "[ZCM2]", "[ENDZCM2]");
                  // Each code is padded with a fixed filler and cut to 29 characters, so even
                  // empty codes reach GetFullStrZcmBySource at full length.
                  zcm1 = (zcm1.Trim() + "TIMEH-ASBEE-NMORE-THANA-YEARA").Substring(0, 29);
                  zcm2 = (zcm2.Trim() + "TIMEH-ASBEE-NMORE-THANA-YEARA").Substring(0, 29);
                  string sourceZcm1 = sr.GetFullStrZcmBySource(zcm1);
                  string sourceZcm2 = sr.GetFullStrZcmBySource(zcm2);

                  sr.WriteRegCC(sourceZcm1, sourceZcm2);
              }
          }
      }

      //参数isjiao 0可以下载习题
      public string getNewVerInfo(int isjiao)
      {
          string rtn = "";
          // Any reply not starting with "zxrdver[" gives "error".
          string bigVer = FileSystemOperation.GetTxtFromUri(CommonData.itexamUrl + "Itexam/Ver/" + CommonData.kmdm);
          if (bigVer.IndexOf("zxrdver[") == 0)
          {
              bigVer = StringOper.GetMidStr(bigVer, "zxrdver[", "]");
              // The bracketed value is compared with verQues as a string, so "9" ranks above "10".
              // For example, "zxrdver[105]" against "104" returns "N105". A server value that is
              // not newer fetches the small-update info and returns "V"+version.
              if (String.Compare(bigVer, CommonData.curSubject.verQues) > 0)
              {
                  if (isjiao == 0)
                  {
                      //正常使用下载习题！
                      string urlstr = FileSystemOperation.GetTxtFromUri(CommonData.itexamUrl + "Itexam/DirectAPP/" + CommonData.kmdm.ToUpper());
                      System.Threading.Thread.Sleep(1000);
                      FileSystemOperation.WriteFile(System.Windows.Forms.Application.StartupPath + "\\tmp\\zxrdexam.txt", urlstr);
                  }

                  rtn = "N" + bigVer;
              }
              else
              {
                  getSmallVerInfo(bigVer);               
                  rtn = "V" + bigVer;
              }
          }
          else
          {
              rtn = "error";
          }
          return rtn;
      }


      //2013.6.2检查小升级 
      //2014.9.9 课程升级
      private void getSmallVerInfo(string bigVer)
      {
          // urlsver.ini holds the small-update description and urlbver.ini holds the major version
          // it belongs to. Both are read back by SmallUpdataFile.
          string smallVer = FileSystemOperation.GetTxtFromUri(CommonData.itexamUrl + "Itexam/SmallVer/" + CommonData.kmdm);
          if (smallVer.IndexOf("zxrdver[") == 0)
          {
              string updataPath = System.Windows.Forms.Application.StartupPath + "\\updata\\";
              FileSystemOperation.WriteFile(updataPath + "urlsver.ini", smallVer);
              FileSystemOperation.WriteFile(updataPath + "urlbver.ini", bigVer); //记住下次升级时的版本
          }
      }

      //任意文件都进行解压,跳转到解压文件夹,文件名不能是uplist.ini
      public void SmallUpdataFile()
      {
          string logfile = System.Windows.Forms.Application.StartupPath + "\\uplog2.rar";
          string tmpfile, ltmpfile, FileRecord, strBuff, lstSmlVer, upzipfiletmp, zipmd5, upPath;
          upPath = System.Windows.Forms.Application.StartupPath + "\\updata\\";

          // Each check returns silently on failure: the saved major version must equal the
          // installed one, the new small version must be later than setupver.ini, and the zip's
          // MD5 must match the [Md5] value.
          tmpfile = upPath + "urlbver.ini";
          ltmpfile = FileSystemOperation.ReadSingleFile(tmpfile);
          FileSystemOperation.WriteLog(logfile, ltmpfile, CommonData.curSubject.verQues, "", "");
          if (String.Compare(ltmpfile, CommonData.curSubject.verQues) != 0)
          {
              return;
          }

          tmpfile = upPath + "setupver.ini"; //记录小升级文件的文件
          FileRecord = FileSystemOperation.ReadSingleFile(tmpfile);//小升级文件

          tmpfile = upPath + "urlsver.ini"; //小升级版本文件，用于检查一下小升级文件是否是最新的
          upzipfiletmp = FileSystemOperation.ReadSingleFile(tmpfile);//读的是网上下载的文件内容，待比较

          // urlsver.ini carries [Ver] and [Md5] sections. The zip is expected at
          // updata\<kmdm><ver>.zip and unpacks into updata\<kmdm><ver>\.
          lstSmlVer = StringOper.GetMidStr(upzipfiletmp, "[Ver]", "[endVer]"); //待比较


          FileSystemOperation.WriteLog(logfile, lstSmlVer, FileRecord, "", "");
          if (String.Compare(lstSmlVer, FileRecord) <= 0)
          {
              return;
          }

          //最新小升级版小于最小升级MD5，网站中取出
          strBuff = StringOper.GetMidStr(upzipfiletmp, "[Md5]", "[endMd5]");
          string hb1addr = StringOper.GetMidStr(upzipfiletmp, "[addr]", "[endaddr]");

          string upzipfile = upPath + CommonData.kmdm + lstSmlVer + ".zip";

          //取小升级MD5
          zipmd5 = new FileSystemOperation().GetMD5HashFromFile(upzipfile);
          FileSystemOperation.WriteLog(logfile, strBuff, zipmd5, "", "");
          if (strBuff != zipmd5)
          {
              return;
          }

          System.Windows.Forms.MessageBox.Show("已准备好升级文件，将要升级！", "文件日期" + lstSmlVer);
          FileSystemOperation.WriteLog(logfile, upzipfile, upPath, "", "");
          new FileSystemOperation().UnZipFile(upzipfile, upPath);

          string uPath = upPath + CommonData.kmdm + lstSmlVer + "\\";//解压目录


          tmpfile = uPath + "uplist.ini";
          FileSystemOperation.WriteLog(logfile, "tfile", tmpfile, "", "");
          List<string> uplist = FileSystemOperation.ReadMultiFileToList(tmpfile);
          int upnum = 0;
          // Each uplist.ini line is "source,target": the source is relative to the unpacked folder
          // and the target to the startup folder. CopyFileNum results are summed for the message.
          foreach (string item in uplist)
          {
              string oldtoupfile = StringOper.GetLeftStr(item, ",");
              string upfile = StringOper.GetRightStr(item, ",");
              upnum += FileSystemOperation.CopyFileNum(uPath + oldtoupfile, System.Windows.Forms.Application.StartupPath + "\\" + upfile);
              FileSystemOperation.WriteLog(logfile, uPath + oldtoupfile, System.Windows.Forms.Application.StartupPath + "\\" + upfile, "", "");
          }

          // The version is recorded only after copying, so a later call does not reapply it. The
          // user count file is then reset to "0".
          tmpfile = upPath + "setupver.ini";
          FileSystemOperation.WriteFile(tmpfile, lstSmlVer);
          System.Windows.Forms.MessageBox.Show("已成功升级" + upnum + "个文件！");
          //2014.2.1 升级成功次数清零
          tmpfile = new StartData().getUserTimesFile();
          FileSystemOperation.WriteFile(tmpfile, "0");

      }

      /// <summary>
      /// Server-teacher mode depends on the StartData IP string passing IsSerIP. When it passes,
      /// the FTP URL and connection string point at that host.
      /// </summary>
      public bool applySer()
      {
          string serIPString = new StartData().getSerIPString();

          bool rtn = new DataValidate().IsSerIP(serIPString);
          if (rtn) //申请到了服务器 
          {
              CommonData.teacherFtpUrl = "ftp://" + serIPString + ":5168/";
              CommonData.conStringJiaoData = new StartData().GetConnStr(serIPString);
          }
          return rtn;
      }

     
    }
}
