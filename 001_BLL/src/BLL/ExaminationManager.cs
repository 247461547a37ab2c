/*
 * Supplies examination records and, for exams with a single section, rewrites their section
 * layout: eTypeList holds section names and eTypeNum holds their counts. GetExamList returns
 * CommonData.AllExamList when it has entries. Otherwise it loads the list from ExamDataService in
 * server-teacher mode, or from ExaminationService's XML in other modes, and copies each exam's
 * last time, last score, best score and attempt count from UserScoreService. GetExamByNo picks one
 * of two layout rules. The remaining methods pass straight through to ExamDataService.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using System.Data.SqlClient;


using Models;
using BLL.TDAL;
using Common;
namespace BLL
{
  public  class ExaminationManager
    {
      /// <summary>
      /// 获得考试数组
      /// </summary>
      public List<Examination> GetExamList()
      {
          if (CommonData.AllExamList == null || CommonData.AllExamList.Count < 1)
          {
              List<Examination> examList ;
              if (CommonData.isSerTeacher)
              {
                  examList = new ExamDataService().GetMoniExamList();
              }
              else
              {
                  examList = new ExaminationService().GetExamListFromXml();
              }
              if (examList == null)
              {
                  return null;
              }
              foreach (Examination exam in examList)
              {
                  // The result is used without a null check, so this loop relies on
                  // GetUserScoreByeNo returning a record for every eNo.
                  UserScore uscore = UserScoreService.GetUserScoreByeNo(exam.eNo);
                  exam.eLastTime = uscore.eLastTime;
                  exam.eLastScore = uscore.eLastScore;
                  exam.eGoodScore = uscore.eGoodScore;
                  exam.eDoTimes = uscore.eDoTimes;
              }
              return examList;
          }
          return CommonData.AllExamList;
      }
      //通过NO 获取实数 2013.7.15
      public Examination GetExamByNo(int eNo)
      {
          Examination rtnObj = new ExaminationService().GetExamByNo(eNo);
          // The "openoper" tag is checked first, so when it is present the NCRE grouping is
          // skipped even for an NCRE subject. With neither condition, the exam is returned as the
          // service gave it.
          if (SysCtrlFaceManager.GetCtrlFaceByName("btnBigList").cTag.IndexOf("openoper") >= 0)
          {
              rtnObj = this.DefinExamDataBigClass(rtnObj);
          }
          else if (Models.CommonData.curSubject.area == "NCRE")
          {
              rtnObj = this.DefinNcreDataBigClass(rtnObj);
          }
          return rtnObj;

      }
      //使用unitDetail[uiNo] 获得考试实例实数 2014.10.13
      public Examination GetExamByUnitDetail(Models.UnitDetail uDetail)
      {
          return new ExaminationService().GetExamByUnitDetail(uDetail);
      }
      //添加实数
      public int AddModiJiaoExam(Examination objExam, int modi = 0)
      {
          return new ExamDataService().AddModiJiaoExam(objExam, modi);
      }
      public int DelJiaoExam(int eNo)
      {
          return new ExamDataService().DelJiaoExam(eNo);
      }

      public int UpJiaoCurExam(int eNo)
      {
          return new ExamDataService().UpJiaoCurExam(eNo);
      }
      public List<Examination> GetJiaoExamList()
      {
          return new ExamDataService().GetJiaoExamList();
      }
      public Examination GetExamByJiaoeNo(int eNo)
      {
          return new ExamDataService().GetExamByJiaoeNo(eNo);
      }

      //定义大题
      private Examination DefinExamDataBigClass(Examination objExam)
      {
          if (objExam == null)
          {
              return objExam;
          }
          //如果考题是循序的，什么也不做返回
          List<string> ltybList = StringOper.StrToList(objExam.eTypeList);
          // An eTypeList that already splits into more than one entry is kept unchanged; only
          // single-section exams are regrouped.
          if (ltybList != null && ltybList.Count > 1)
          {
              return objExam;
          }

          List<string> ltyList = StringOper.StrToList(objExam.eClassList);
          string cyList = "";
          string cyNum = "";
          int cx = 0;
          int cp = 0;
          // Entries are counted as choice (cx) or other (cp). The first non-choice entry resets
          // the layout to the first class, standing for the choices counted so far, plus that
          // entry with count 1. Each later non-choice entry adds its own section of 1. For
          // A1,A2,B1,B2 where A1 and A2 are choice, the result is "A1,B1,B2" with counts "2,1,1".
          for (int i = 0; i < ltyList.Count; i++)
          {
              if (QuesClassService.IsChoiceQues(ltyList[i]))//选择题
              {
                  cx += 1;
              }
              else//填空题
              {
                  cp += 1;
              }
              if (cp == 1)
              {
                  cyList = ltyList[0] + "," + ltyList[i];
                  cyNum = cx + ",1";
              }
              else if (cp > 1)
              {
                  cyList += "," + ltyList[i];
                  cyNum += ",1";
              }
          }
          // With no choice entries, every class becomes its own section. The counts come from
          // InitStringByCountA("1,", eNum), with the trailing comma removed.
          if (cx == 0)//没有一个选择题
          {
              cyList = objExam.eClassList;
              cyNum = StringOper.InitStringByCountA("1,", objExam.eNum);
              cyNum = StringOper.DelRightChar(cyNum, ',');
          }
          // With only choice entries, the exam becomes one section named by its first class, e.g.
          // "A1" with count "3".
          if (cp == 0)
          {
              cyList = ltyList[0];
              cyNum = StringOper.ObjectToString(cx);
          }
          objExam.eTypeList = cyList;
          objExam.eTypeNum = cyNum;
          return objExam;
      }
      //定义大题2ncre
      private Examination DefinNcreDataBigClass(Examination objExam)
      {
          if (objExam == null)
          {
              return objExam;
          }
          //如果考题是循序的，什么也不做返回
          List<string> ltybList = StringOper.StrToList(objExam.eTypeList);
          if (ltybList != null && ltybList.Count > 1)
          {
              return objExam;
          }
          List<string> ltyList = StringOper.StrToList(objExam.eClassList);
          string cyList = "";
          string cyNum = "";
          // Consecutive runs are merged. An entry joins the open section when it equals the
          // previous class, or when it is a choice class whose first character matches the
          // previous class's (&& binds before ||). The sentinel lets the first entry open a
          // section without flushing anything. For A1,A1,B2,C3,C3,C3 (none choice), the result is
          // "A1,B2,C3" with counts "2,1,3".
          string citem = "LastClass";
          int cx = 1;
          for (int i = 0; i < ltyList.Count; i++)
          {
              if (ltyList[i] == citem ||
                    QuesClassService.IsChoiceQues(ltyList[i]) &&
                     ltyList[i].Substring(0, 1) == citem.Substring(0, 1))
              {
                  cx += 1;
              }
              else
              {
                  if (citem != "LastClass")
                  {
                      cyList += citem + ",";
                      cyNum += cx + ",";
                      cx = 1;
                  }
              }
              citem = ltyList[i];
          }

          // Inside the loop a section is flushed only when a new class starts, so the last run is
          // appended here.
          cyList += citem;
          cyNum += cx;

          objExam.eTypeList = cyList;
          objExam.eTypeNum = cyNum;
          return objExam;
      }

    }
}
