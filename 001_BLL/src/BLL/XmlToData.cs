/*
 * Moves data between XML files and the database, using markers in the shared CommonData.tmpString
 * so each direction runs once per process. Xml2AllData imports, in order, parameters, question
 * classes, exam data, units, system files and then the questions of each distinct unit class, and
 * marks completion. Data2Xml runs only in a teacher-server setup and starts a background thread
 * that writes system files back to XML.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using Common;
using Models;
using BLL.TDAL;

namespace BLL
{
    //功能：生成题库和xml文件互换
    public class XmlToData
    {
        //把xml文件导入数据库
        public void Xml2AllData()
        {
            // quesstart is set before importing so that a second call returns at once. It is
            // removed at the end unless the import completed, so a failed import can be tried
            // again.
            if (CommonData.tmpString.IndexOf("quesstart") >= 0)
            {
                return;
            }
            CommonData.tmpString = CommonData.tmpString + "quesstart";
            int addNum = 0;
            string logfile = Application.StartupPath + "\\tinit_data.ini";
            try
            {
                addNum = new SysParaDataService().Xml2Data();
                FileSystemOperation.WriteLog(logfile, "添加配置参数:", addNum + "条", "", "");


                addNum = new QuesClassService().Xml2Data();
                FileSystemOperation.WriteLog(logfile, "添加题目类型:", addNum + "条", "", "");

                addNum = new ExamDataService().Xml2Data();
                FileSystemOperation.WriteLog(logfile, "添加模拟考场:", addNum + "条", "", "");

                addNum = new UnitInfoService().Xml2Data();
                FileSystemOperation.WriteLog(logfile, "添加单元练习:", addNum + "条", "", "");


                addNum = new SysFile2Data().Xml2Data(0);
                FileSystemOperation.WriteLog(logfile, "添加系统所用文件:", addNum + "条", "", "");

                //重点提取那些单元中有的文件
                List<UnitInfo> aUnitList = new UnitInfoService().GetUnitXmlList();
                // unitcl holds the classes seen so far as ",a,b,", so each class is imported only
                // once; wrapping each name in commas keeps class 1 from matching class 12.
                string unitcl = ",";
                foreach (UnitInfo t in aUnitList)
                {
                    if (unitcl.IndexOf("," + t.uClass + ",") < 0)
                    {
                        if (QuesClassService.IsChoiceQues(t.uClass))
                        {
                            addNum = new QuestionService().addDataChoiceFile(t.uClass);
                            FileSystemOperation.WriteLog(logfile, "添加选择类:", t.uClass + "_" + addNum + "条", "", "");
                        }
                        else
                        {
                            addNum = new QuestionService().addUpdataXml2Data(t.uClass);
                            FileSystemOperation.WriteLog(logfile, "添加操作题:", t.uClass + "_" + addNum + "条", "", "");
                        }
                    }
                    unitcl = unitcl + t.uClass + ",";
                }
                // Reached only when every step above succeeded; the InitDataCompleted marker is
                // what keeps quesstart in place.
                new SysParaManager().SetJiaoSysValue("connstate", "success_serData");
                CommonData.tmpString = CommonData.tmpString + "InitDataCompleted";
                if (this.isInitDataBase() > 0)
                {
                    CommonData.tmpString = CommonData.tmpString + "[datafull]";
                }
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "xml2Alldata", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
            if (CommonData.tmpString.IndexOf("InitDataCompleted") < 0) { CommonData.tmpString = CommonData.tmpString.Replace("quesstart", ""); }//导入出错：不标记完成，可以重新导入
        }

        //把数据库数据写成XML文件
        //由教练端运行
        public void Data2Xml()
        {
            //存在教师端程序时不运行
            if (File.Exists(Application.StartupPath + "\\教师端.exe"))
            {
                return;
            }
            if (!CommonData.isSerTeacher)
            {
                return;
            }
            // loadsysfile is added right after the thread starts, so later calls return even while
            // the export is still running.
            if (CommonData.tmpString.IndexOf("loadsysfile") >= 0)
            {
                return;
            }
            DataFileService.initFileFromDataOrWeb("289023", 1);
            //关闭其他正在运行的ZxrdStart
            FileSystemOperation.CloseRunApp("GallaroStart");
            // The export runs on its own thread, so this method returns before
            // SysFile2Data.Data2Xml finishes.
            Thread thd = new Thread(new ThreadStart(new SysFile2Data().Data2Xml));
            thd.Start();
            CommonData.tmpString = CommonData.tmpString + "loadsysfile";
        }

        //数据文件是否建立
        public int isInitDataBase()
        {
            return new DataFileService().isInitDataBase();
        }

        //取数据文件的MD5
        public static string getDataFileMd5(string fileCode)
        {
            return DataFileService.getDataFileMd5(fileCode);


        }

    }

}
