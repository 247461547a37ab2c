/*
 * Starts an exam session in CommonData and builds its files. GetCurPaperDataList loads the paper
 * list, clears isJieXi and isJiaoJuan, sets the timers and stores the start time in a file.
 * initDataFile runs InitOperFile for each question. isAnswerByFileSaveTime compares a file's save
 * time with the stored start time.
 */
using System;


using System.Linq;



using System.Data.SqlClient;


using Models;

using System.IO;

using Common;
namespace BLL
{
   public class PaperManager
    {
       //产生试卷
       public int GetCurPaperDataList(Examination parExamination)
       {
           CommonData.curPaperList = new TDAL.CurPaperService().GetCurPaperNoDataList(parExamination);
           CommonData.isJieXi = false;
           CommonData.isJiaoJuan = false;
           CommonData.remainingTime = parExamination.eTime;
           // An exam time of 5 or less becomes 60, and a typeTime of 5 or less (such as 0) becomes
           // 30.
           if (CommonData.remainingTime <= 5)
           {
               CommonData.remainingTime = 60;
           }
           CommonData.remainYpyeTime = StringOper.ObjectToInt(SysParaManager.GetSysValue("typeTime"));
           if (CommonData.remainYpyeTime <= 5)
           {
               CommonData.remainYpyeTime = 30;
           }
           string tmpStr = new StringOper().Time2Str();
           FileSystemOperation.WriteFile(new StartData().getExamStartTimeFile(), tmpStr);

           return CommonData.curPaperList.Count;
       }


       //产生题目数据文件
       public void initDataFile(System.Windows.Forms.ProgressBar pBar=null)
       {
           if (CommonData.curPaperList == null || CommonData.curPaperList.Count < 1)
           {
               System.Threading.Thread.Sleep(1000);
               return;
           }
           // tmpString reads [startdatafile] while files are built and [finishdatafile] after the
           // last one. An empty list leaves it unchanged.
           CommonData.tmpString = "[startdatafile]";
           if (pBar != null)
           {
               pBar.Minimum = 0;
               pBar.Maximum = CommonData.curPaperList.Count;
           }
           for (int i = 0; i < CommonData.curPaperList.Count; i++)
           {
               new InitOperationManager().InitOperFile(CommonData.curPaperList[i]);
               if (pBar != null)
               {
                   pBar.Value = i + 1;
               } 
           }
           CommonData.tmpString = "[finishdatafile]";
       }

       //检查文件最后一次写入时间是否在考试之后
       public bool isAnswerByFileSaveTime(string file)
       {
           bool rtn = false;
           if (! File.Exists( file))
           {
               return rtn;
           } 
           
           FileInfo fi = new FileInfo(file);
           DateTime  fiSaveTime=fi.LastWriteTime;

           // Returns true only if the file exists and was saved more than 100 seconds after the
           // start. Seconds are truncated to int, so 100.9 counts as 100 and gives false.
           DateTime examStart = StringOper.ObjectToDateTime(FileSystemOperation.ReadSingleFile(new StartData().getExamStartTimeFile()));
           //写入时间比打开考试晚100秒以上
           rtn = (int)fiSaveTime.Subtract( examStart).TotalSeconds > 100;
           return rtn;
       }


 
}
}
