/*
 * Produces Examination records that describe a paper as parallel comma lists for CurPaperService
 * to expand. Fixed exams are read from an XML data file by GetExamListFromXml and looked up by
 * list index in CommonData.AllExamList. GetExamByNo sends numbers 400, 300 and 500, and the uSelf
 * system setting, to generated papers instead. Generated papers come from a unit detail, from
 * class and number strings held in CommonData.tmpString, or from configured class lists where each
 * class's numbers are spread by offset or chosen at random. Generated papers use a single "R"
 * section covering every question and a time in seconds.
 */
using Common;
using Models;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace BLL.TDAL
{
    /// <summary>
    /// 考试管理服务类
    /// </summary>
    public class ExaminationService
    {
        /// <summary>
        /// 获取Xml考试文件名
        /// </summary>
        /// <returns></returns>
        private string getExamXmlFile()
        {
            // The exam data file sits under dataPath\zxrditdata with a fixed code as its name and
            // is parsed as XML despite its extension.
            string fileCode = "289037";
            return CommonData.dataPath + @"\zxrditdata\" + fileCode + ".rar";
        }

        /// <summary>
        /// 获取EXCELXml模式下Xml中的考试列表
        /// </summary>
        /// <returns></returns>
        public List<Examination> GetExamListFromXml()
        {
            string xmlFile = getExamXmlFile();
            string xpath = "Examinations/Examination";
            List<Examination> allexam = new List<Examination>();
            // Any read or parse failure returns null instead of a partial list, so a missing or
            // broken file can be told apart from a file with no exams.
            try
            {
                XmlNodeList nodelit = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath);

                foreach (XmlNode item in nodelit)
                {
                    // Numeric fields are converted here. The list fields stay raw strings, to be
                    // split later by CurPaperService.
                    int enoID = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(item, "eNo"));
                    Examination sub = new Examination()
                    {
                        eNo = enoID,
                        eName = XMLHelper.GetSonStringByXpath(item, "eName"),
                        eNum = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(item, "eNum")),
                        eQNoList = XMLHelper.GetSonStringByXpath(item, "eQNoList"),
                        eClassList = XMLHelper.GetSonStringByXpath(item, "eClassList"),
                        eValueList = XMLHelper.GetSonStringByXpath(item, "eValueList"),
                        eTime = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(item, "eTime")),
                        eTypeList = XMLHelper.GetSonStringByXpath(item, "eTypeList"),
                        eTypeNum = XMLHelper.GetSonStringByXpath(item, "eTypeNum"),
                    };
                    allexam.Add(sub);
                }
            }
            catch { return null; };//文件缺失或格式错误
            return allexam;
        }

        /// <summary>
        /// 根据考试编号获取详细的考试对象信息
        /// </summary>
        /// <param name="eNo"></param>
        /// <returns></returns>
        public Examination GetExamByNo(int eNo)
        {
            // The special numbers are checked first, so 400, 300 and 500 never reach the uSelf
            // setting or the list lookup.
            if (eNo == 400)
            {
                return GetExamDataBySelf(400);
            }
            if (eNo == 300)            //简式式的成绩评定
            {
                return new ExamDataService().GetExamByJiaoShi();
            }
            if (eNo == 500)            //带题号和班编号直接练习 
            {
                // tmpString carries classes in braces and numbers in brackets, for example
                // "{C,D}[5,12]".
                string qclasss = StringOper.GetMidStr(CommonData.tmpString, "{", "}");
                string qnos = StringOper.GetMidStr(CommonData.tmpString, "[", "]");
                return GetExamDataByClassNo(qclasss, qnos);
            }
            //自由考试模式
            if (SysParaService.GetSysValue("uSelf") == "1")
            {
                // With uSelf set to "1", every other exam number builds a paper from the
                // configured classes, using the number as the offset for question selection.
                return GetExamDataBySelf(eNo);
            }

            // Otherwise eNo is a zero-based index into the loaded list rather than a match on the
            // eNo field, and an index past the end gives null.
            if (CommonData.AllExamList == null)
                return null;
            if (eNo >= CommonData.AllExamList.Count)
                return null;
            return CommonData.AllExamList[eNo];
        }

        /// <summary>
        /// 根据单元明细获取模拟练习题
        /// </summary>
        /// <param name="uDetail"></param>
        /// <returns></returns>
        public Examination GetExamByUnitDetail(UnitDetail uDetail)
        {
            // The question count is the number of commas plus one, so "3,8,15" gives 3.
            Examination item = new Examination
            {
                eNo = uDetail.uDNo,
                eName = uDetail.uName,
                eNum = StringOper.AppearTimes(uDetail.uQNoList, ',') + 1,
                eQNoList = uDetail.uQNoList,
                eClassList = uDetail.uClass,
            };
            // A unit detail has one class, so the paper gets a single score and a single section
            // covering all questions; CurPaperService pads the score to each question.
            QuesClass one = QuesClassService.GetQuesClassInfoByClass(uDetail.uClass);
            item.eValueList = one.qScore.ToString();
            item.eTime = one.qTime;
            item.eTypeList = one.qClass;
            item.eTypeNum = item.eNum.ToString();
            return item;
        }

        /// <summary>
        /// 直接根据题目编号班编号匹配题目进行练习
        /// </summary>
        private Examination GetExamDataByClassNo(string qclasss, string qnos)
        {
            // The count comes from the class list, so the class and number strings are expected to
            // have the same number of entries.
            int qcount = StringOper.AppearTimes(qclasss, ',') + 1;
            Examination curtExaminationState = new Examination();
            curtExaminationState.eNo = 500;
            curtExaminationState.eName = "收藏题练习";
            curtExaminationState.eNum = qcount;
            curtExaminationState.eQNoList = qnos;
            curtExaminationState.eClassList = qclasss;
            List<string> qclist = StringOper.StrToList(qclasss, 0, ',');
            StringBuilder sbscorelist = new StringBuilder();
            // One score per class, in the same order as the classes, so scores stay aligned with
            // questions.
            foreach (string item in qclist)
            {
                sbscorelist.Append(QuesClassService.GetQuesClassInfoByClass(item).qScore);
                sbscorelist.Append(",");
            }
            curtExaminationState.eValueList = StringOper.DelRightChar(sbscorelist.ToString(), ',');
            // Practice from saved questions gets a fixed 3600 seconds and one "R" section covering
            // every question.
            curtExaminationState.eTime = 3600;
            curtExaminationState.eTypeList = "R";
            curtExaminationState.eTypeNum = qcount.ToString();
            curtExaminationState.eLastTime = "";
            curtExaminationState.eGoodScore = 0.0;
            curtExaminationState.eLastScore = 0.0;
            curtExaminationState.eDoTimes = 0;
            return curtExaminationState;
        }

        /// <summary>
        /// 根据Ini/程序题及班设定参数处理生成自由考试试题
        /// </summary>
        /// <param name="examNo">考试编号</param>
        /// <returns></returns>
        private Examination GetExamDataBySelf(int examNo)
        {
            // Settings come from the local system values, and in teacher server mode they are
            // replaced by the values stored in the database.
            List<string> qclasslist = StringOper.StrToList(SysParaService.GetSysValue("uClassList"), 0, ',');
            List<string> qtypenumlist = StringOper.StrToList(SysParaService.GetSysValue("uTypeNum"), 0, ',');
            List<string> qvaluelist = StringOper.StrToList(SysParaService.GetSysValue("uValueList"), 0, ',');
            int qtimeOnekStype = StringOper.ObjectToInt(SysParaService.GetSysValue("uTime"));
            //教师服务端模式下从数据库读取参数设置
            if (CommonData.isSerTeacher)
            {
                qclasslist = StringOper.StrToList(SysParaDataService.GetSysValueFromData("uClassList"), 0, ',');
                qtypenumlist = StringOper.StrToList(SysParaDataService.GetSysValueFromData("uTypeNum"), 0, ',');
                qvaluelist = StringOper.StrToList(SysParaDataService.GetSysValueFromData("uValueList"), 0, ',');
                qtimeOnekStype = StringOper.ObjectToInt(SysParaDataService.GetSysValueFromData("uTime"));
            }
            int qcount = 0;
            string qnolist = "";
            string classlist = "";
            string scorelist = "";
            int whclassqcount = 0;           //选择类总数量
            // The user number seeds the generator. The generator is only drawn from for exam 400,
            // which reseeds with the current millisecond (0 to 999), so its choices vary between
            // runs.
            int uno = StringOper.ObjectToInt(CommonData.curUser.userNo);
            if (examNo == 400)
            {
                //随机种子重置为毫秒数
                uno = DateTime.Now.Millisecond;
            }
            Random rand = new Random(uno);
            //初始化题目班和题目分数以及需要设定的题目编号
            for (int i = 0; i < qclasslist.Count; i++)
            {
                string qclassName = qclasslist[i];
                int qmaxitem = QuesClassService.GetQuesClassInfoByClass(qclassName).qNumber;
                int qitemCount = StringOper.ObjectToInt(qtypenumlist[i]);
                qcount = qcount + qitemCount;
                if (QuesClassService.IsChoiceQues(qclassName))         //累计选择题数量
                {
                    whclassqcount = whclassqcount + qitemCount;
                }
                for (int j = 0; j < qitemCount; j++)
                {
                    // Spreads the numbers evenly through the class's range, starting from the exam
                    // number. With qmaxitem 100, 4 questions and examNo 7, the step is 25, giving
                    // 8, 33, 58 and 83. The same exam number always gives the same paper.
                    int qnoOne = (examNo + j * (qmaxitem / qitemCount)) % qmaxitem + 1;
                    if (examNo == 400)
                    {
                        //自由随机所选择的题号取值范围大一些，减少重复概率
                        qnoOne = (rand.Next(99, 29939) % qmaxitem + 1);
                    }
                    qnolist = qnolist + qnoOne + ",";
                    classlist = classlist + qclassName + ",";
                    // Each question gets its class's configured score, so uValueList must have an
                    // entry for every class in uClassList.
                    scorelist = scorelist + qvaluelist[i] + ",";
                }
            }
            Examination curtExaminationState = new Examination();
            curtExaminationState.eNo = examNo;
            // Only the random exam gets a name; other numbers leave eName unset.
            if (examNo == 400)
            {
                curtExaminationState.eName = "随机考试";
            }
            curtExaminationState.eNum = qcount;
            curtExaminationState.eQNoList = StringOper.DelRightChar(qnolist, ',');
            curtExaminationState.eClassList = StringOper.DelRightChar(classlist, ',');
            curtExaminationState.eValueList = StringOper.DelRightChar(scorelist, ',');
            // uTime is in minutes, so 90 becomes 5400 seconds.
            curtExaminationState.eTime = qtimeOnekStype * 60;
            curtExaminationState.eTypeList = "R";
            curtExaminationState.eTypeNum = qcount.ToString();
            curtExaminationState.eLastTime = "";
            curtExaminationState.eGoodScore = 0.0;
            curtExaminationState.eLastScore = 0.0;
            curtExaminationState.eDoTimes = 0;
            return curtExaminationState;
        }
    }
}
