/*
 * Loads exam questions for a question class, either from packaged files under CommonData.dataPath
 * or, when CommonData.isSerTeacher is set, from a MySQL database, and turns them into QChoice and
 * QOperation objects. Choice questions come from one XML file per class, read with the XPath
 * "Choices/Choice". Operation questions come from a line-based text file whose marker lines decide
 * which field the following lines are appended to, with "◎" joining the lines. FormatOperation is
 * the shared clean-up step for operation questions from either source, and it also fills
 * qFileList. The instance methods copy file content into the database and add up the results for
 * the files each question refers to.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Models;
using Common;


namespace BLL.TDAL
{
    public class QuestionService
    {
        #region getQuestionXmlFile
        /// <summary>
        /// Builds the choice-file path from the class's qNumCode, or returns "" for an unknown
        /// class. If the file is absent and isSerTeacher is set, it asks DataFileService to create
        /// it first, but it returns the path whether or not that worked.
        /// </summary>
        public static string getChoiceXmlFile(string qClass)
        {
            QuesClass qc = QuesClassService.GetQuesClassInfoByClass(qClass);
            if (qc == null)
            {
                return "";//没有这个题型
            }
            string qpath = CommonData.dataPath + "\\zxrditdata\\2891" + qc.qNumCode + ".rar";
            if ((!System.IO.File.Exists(qpath)) && CommonData.isSerTeacher)
            {
                DataFileService.initFileFromDataOrWeb("2891" + qc.qNumCode, 0);
            }
            return qpath;
        }
        /// <summary>
        /// The question code is qNumCode followed by StringOper.GetRightFixLength(qNo, 2), and the
        /// file name adds "01". The class lookup is used directly, so the class must exist.
        /// </summary>
        public static string getOperaXmlFile(string qClass, int qNo)
        {
            string qCode = QuesClassService.GetQuesClassInfoByClass(qClass).qNumCode + StringOper.GetRightFixLength(qNo, 2);
            string qpath = CommonData.dataPath + "\\zxrditdata\\" + qCode + "01.rar";
            if ((!System.IO.File.Exists(qpath)) && CommonData.isSerTeacher)
            {
                DataFileService.initFileFromDataOrWeb(qCode + "01", 0);
            }
            return qpath;
        }
        #endregion

        #region Question errList
        /// <summary>
        /// 获得题目简要列表
        /// </summary>
        /// <param name="qClass"></param>
        /// <returns></returns>
        public static List<Question> GetQuestionLightList(string qClass)
        {
            // Choice classes give one light Question per Choice node; every other class gets a
            // full QOperation for each number from 1 through qNumber.
            List<Question> objList = new List<Question>();
            if(QuesClassService.IsChoiceQues(qClass)){                
                List<UnitDetail> objUDList = UnitInfoService.GetUnitDetailByClass(qClass);
                string qpath = getChoiceXmlFile(qClass);
                string path = "Choices/Choice";
                XmlNodeList listNode = XMLHelper.GetXmlNodeListByXpath(qpath, path, "0", "0", "0", "0", "0", "0", "0", "0");
                foreach(XmlNode xn in listNode){
                    Question tmsingle = new Question();
                    tmsingle.qDescription = XMLHelper.GetSonStringByXpath(xn, "qTitle", "0", "0", "0", "0", "0", "0", "0", "0");
                    // When curSubject.specialPar contains "37", the title is passed through
                    // Han2String before it is used.
                    if (CommonData.curSubject.specialPar.IndexOf("37")>=0)
                	{
                        tmsingle.qDescription = Han2String(tmsingle.qDescription);
                	}
                    tmsingle.qNo = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xn, "qNo", "0", "0", "0", "0", "0", "0", "0", "0"));
                    // The unit name is cut with GetRightStr on "." and then GetLeftStr(…, 4), and
                    // the result is put in front of the description with a colon.
                    string tmpuname = getUnitNameByNo(tmsingle.qNo, objUDList);
                    tmpuname = StringOper.GetRightStr(tmpuname,".").Trim();
                    tmsingle.qDescription = StringOper.GetLeftStr(tmpuname, 4) + ":" + tmsingle.qDescription;
                    objList.Add(tmsingle);
                }
            }
            else
            {
                int allnum = QuesClassService.GetQuesClassInfoByClass(qClass).qNumber;
                // The bounds are inclusive, so a qNumber of 0 gives an empty list.
                for (int i = 1; i <= allnum; i++)
                {
                    objList.Add(GetOprationInfoNoFile(qClass, i));
                }
            }
            return objList;
        }
        /// <summary>
        /// Both the number and each unit's uQNoList are wrapped in commas, so only whole items
        /// match: qNo 3 becomes ",3,", which is found in ",1,3,5," but not in ",13,". The first
        /// matching unit wins; no match or a null list gives "".
        /// </summary>
        private static string getUnitNameByNo(int qNo, List<UnitDetail> objUDList)
        {
            if (objUDList == null)
            {
                return "";
            }
            string qn = "," + StringOper.ObjectToString(qNo).Trim()+",";
            foreach (UnitDetail ud in objUDList)
            {
                if (("," + ud.uQNoList+",").IndexOf(qn) >= 0)
                {
                    return ud.uName;
                }
            }
            return "";
        }
        #endregion
        #region oprationINF
        /// <summary>
        /// Picks the database source for isSerTeacher and the file source otherwise;
        /// GetOprationFromData can itself fall back to the file.
        /// </summary>
        public static QOperation GetOprationInfoNoFile(string qClass, int qNo)
        {
            if (CommonData.isSerTeacher)
            {
                return GetOprationFromData(qClass, qNo);
            }
            else
            {
                return GetOprationFromXml(qClass, qNo);
            }
        }

        public static QOperation GetOprationFromData(string qClass, int qNo)
        {
            // Callers that reach this method directly without isSerTeacher get a placeholder
            // question instead of a database read.
            if (!CommonData.isSerTeacher)
            {
                return GetDefaultQOperation(qClass, qNo);
            }
            MySql.Data.MySqlClient.MySqlParameter[] parms = {
                                               new MySql.Data.MySqlClient.MySqlParameter("@q_Class",qClass.ToLower()),
                                               new MySql.Data.MySqlClient.MySqlParameter("@q_No",qNo)
                                           };
            // The stored procedure is given the lower-cased class. A null reader, or a reader with
            // no row, falls back to GetOprationFromXml.
            MySql.Data.MySqlClient.MySqlDataReader dr = MySql_Helper.GetReaderByProcedure(CommonData.conStringJiaoData, "getOperationDataByNo", parms);
            if (dr == null)
            {
                return GetOprationFromXml(qClass, qNo);
            }
            if (dr.Read())
            {
                // qId is built the same way as the file code, so both sources give the same id for
                // a question.
                string qId = QuesClassService.GetQuesClassInfoByClass(qClass).qNumCode + StringOper.GetRightFixLength(qNo, 2);
                QOperation opT = new QOperation();
                opT.qId = qId;
                opT.qNo = qNo;
                opT.qCaption = StringOper.ObjectToString(dr["qCaption"]);
                opT.qClass = qClass;
                opT.qTitle = StringOper.ObjectToString(dr["qTitle"]);
                opT.qDescription = StringOper.ObjectToString(dr["qDescription"]);
                opT.qStAnswer = StringOper.ObjectToString(dr["qStAnswer"]);
                opT.qInit = StringOper.ObjectToString(dr["qInit"]);
                opT.qAnalysis = StringOper.ObjectToString(dr["qAnalysis"]);
                opT.oMainFileName = StringOper.ObjectToString(dr["oMainFileName"]);
                opT.qBack1 = StringOper.ObjectToString(dr["qBack1"]);
                // Both branches close the reader before they return or fall back.
                dr.Close();
                return FormatOperation(opT);
            }
            else
            {
                dr.Close();
                return GetOprationFromXml(qClass, qNo);
            }
        }
        public static QOperation GetOprationFromXml(string qClass, int qNo)
        {
            // An unknown class gives null; callers such as SignQuesService skip null results.
            QuesClass objQClass = QuesClassService.GetQuesClassInfoByClass(qClass);
            if (objQClass == null)
            {
                return null;//没有这个题型
            }
            string qId = objQClass.qNumCode + StringOper.GetRightFixLength(qNo, 2);
            // The whole file is read as GB2312 lines. readstage starts at "oMainFileName", so
            // lines that come before any marker go there, each one overwriting the last.
            List<string> fDetail = FileSystemOperation.ReadMultiFileToList(getOperaXmlFile(qClass, qNo),"GB2312");
            string readstage = "oMainFileName";
            // Every string field starts as "" so that the += appends and the later string calls in
            // FormatOperation work on non-null values.
            QOperation tmpQues = new QOperation { 
                qId = qId,
                qNo=qNo,
                qCaption=objQClass.qCName, 
                qClass=qClass, 
                qTitle="", 
                qStAnswer="",
                qInit="", 
                qAnalysis="", 
                oMainFileName="", 
                qDescription="", 
                qBack1=""
            };
            for (int i = 0; i < fDetail.Count; i++)
            {
                // A marker line is longer than 13 characters and begins with the asterisk-and-dash
                // prefix. The text between that prefix and the closing dashes becomes the new
                // stage.
                if (fDetail[i].Length > 13 && fDetail[i].Substring(0, 13) == "*********----")
                {                
                    readstage = StringOper.GetMidStr(fDetail[i],"*********----","----*******");
                }
                else
                {
                    // A stage name not listed here matches no case, so its lines are dropped. For
                    // example, the lines "a.docx", a qTitle marker, "L1", "L2" give oMainFileName
                    // "a.docx" and qTitle "L1◎L2◎", and FormatOperation removes the trailing "◎".
                    switch (readstage)
                    { 
                        case "oMainFileName":
                            tmpQues.oMainFileName = fDetail[i];
                            break;
                        case "qTitle":
                            tmpQues.qTitle += fDetail[i] + "◎";
                            break;
                        case "qStAnswer":
                            tmpQues.qStAnswer += fDetail[i] + "◎";
                            break;
                        case "qInit":
                            tmpQues.qInit += fDetail[i] + "◎";
                            break;
                        case "qAnalysis":
                            tmpQues.qAnalysis += fDetail[i] + "◎";
                            break;
                        case "qDescription":
                            tmpQues.qDescription += fDetail[i] + "◎";
                            break;
                        case "qBack1":
                            tmpQues.qBack1 += fDetail[i] + "◎";
                            break;                        
                    }
                }
            }
            tmpQues = FormatOperation(tmpQues);
            return tmpQues;
        }
        #endregion
        #region questionChoice
        /// <summary>
        /// Returns the first matching choice, or GetDefaultChoice when nothing matches, so it never
        /// returns null.
        /// </summary>
        public static QChoice GetChoiceByQnoClassXml(string qClass, int qNo)
        {
            List<QChoice> objList = GetChoiceListByXml(qClass, qNo);
            if (objList == null || objList.Count < 1)
            {
                return GetDefaultChoice(qClass, qNo);
            }
            return objList[0];
        }

        public static List<QChoice> GetChoiceListByXml(string qClass, int qNo = -1)
        {
            List<QChoice> objList = new List<QChoice>();
            string qpath = getChoiceXmlFile(qClass);
            // The XPath filters on the text of the child qNo. A qNo of -1 switches to all Choice
            // nodes instead.
            string path = "Choices/Choice[qNo='" + qNo + "']";
            if (qNo == -1)
            {
                path = "Choices/Choice";
            }
            // This caption type is kept for classes whose first letter is neither C nor A.
            string qtype = "多项选择题";
            XmlNodeList listNode = XMLHelper.GetXmlNodeListByXpath(qpath, path, "0", "0", "0", "0", "0", "0", "0", "0");
            // A null node list gives an empty list rather than null.
            if (listNode == null)
            {
                return objList;//没有题库文件
            }
            foreach (XmlNode xn in listNode)
            {

                QChoice objQC = new QChoice()
                {
                    qId = StringOper.ObjectToString(XMLHelper.GetSonStringByXpath(xn, "qId", "0", "0", "0", "0", "0", "0", "0", "0")),
                    qNo = StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(xn, "qNo", "0", "0", "0", "0", "0", "0", "0", "0")),
                    qCaption = XMLHelper.GetSonStringByXpath(xn, "qCaption", "0", "0", "0", "0", "0", "0", "0", "0"),
                    qClass = qClass,
                    qTitle = XMLHelper.GetSonStringByXpath(xn, "qTitle", "0", "0", "0", "0", "0", "0", "0", "0"),
                    qStAnswer = XMLHelper.GetSonStringByXpath(xn, "qStAnswer", "0", "0", "0", "0", "0", "0", "0", "0"),
                    choiceA = StringOper.ZhuanyiXml2Str(XMLHelper.GetSonStringByXpath(xn, "choiceA", "0", "0", "0", "0", "0", "0", "0", "0")),
                    choiceB = StringOper.ZhuanyiXml2Str(XMLHelper.GetSonStringByXpath(xn, "choiceB", "0", "0", "0", "0", "0", "0", "0", "0")),
                    choiceC = StringOper.ZhuanyiXml2Str(XMLHelper.GetSonStringByXpath(xn, "choiceC", "0", "0", "0", "0", "0", "0", "0", "0")),
                    choiceD = StringOper.ZhuanyiXml2Str(XMLHelper.GetSonStringByXpath(xn, "choiceD", "0", "0", "0", "0", "0", "0", "0", "0")),
                    qAnalysis = StringOper.ZhuanyiXml2Str(XMLHelper.GetSonStringByXpath(xn, "qAnalysis", "0", "0", "0", "0", "0", "0", "0", "0")),
                    qDescription = StringOper.ZhuanyiXml2Str(XMLHelper.GetSonStringByXpath(xn, "qTitle", "0", "0", "0", "0", "0", "0", "0", "0"))
                };
                // For a class starting with "C", options A and B are replaced with fixed texts.
                if (qClass.Substring(0, 1) == "C")
                {
                    objQC.choiceA = "正确";
                    objQC.choiceB = "错误";
                    qtype = "判断题";
                }
                if (qClass.Substring(0, 1) == "A")
                {
                    // For a class starting with "A", a Random is seeded from InitRandNum(30),
                    // passed through GetSimpleNum, cut to its first 8 characters and taken modulo
                    // 9877. Next(0, 10000) % 24 then picks one of the 24 orders in Rand1234Num,
                    // and the options are reordered with it.
                    int n = new Random(StringOper.ObjectToInt(StringOper.GetLeftStr(StringOper.GetSimpleNum(StringOper.InitRandNum(30)), 8))
                        % 9877).Next(0, 10000) % 24;
                    objQC = GetChoiceRand(objQC, n);
                    qtype = "选择题";
                }
                // Picture names are read after any reordering, from the title and all four
                // options. qInit holds them as a string and qFileList as a list; the list is null
                // when all that text is empty.
                List<string> picList = getPicName(objQC.qTitle + objQC.choiceA + objQC.choiceB + objQC.choiceC + objQC.choiceD);
                objQC.qInit = StringOper.ListToStr(picList);
                objQC.qFileList = picList;
                if (CommonData.curSubject.specialPar.IndexOf("37")>=0)
                {
                    objQC.qDescription = Han2String(objQC.qDescription);
                }
                if (XMLHelper.ResultIsNULLOrSpace(objQC.qCaption))
                {
                    objQC.qCaption = qtype;
                }
                // An analysis shorter than 2 characters, or one starting with "NULL" in any case,
                // is cleared.
                if (objQC.qAnalysis.Length < 2)
                {
                    objQC.qAnalysis = "";
                }
                if (objQC.qAnalysis.ToUpper().IndexOf("NULL") == 0)
                {
                    objQC.qAnalysis = "";
                }
                objList.Add(objQC);
            }
            return objList;
        }
        #endregion
        #region q2data
        #region all 2data
        /// <summary>
        /// 把xml题库添加到data数据库，qNo为题号，如果为-1，则全部添加
        /// </summary>
        /// <param name="qClass"></param>
        /// <param name="qNo"></param>
        /// <returns></returns>
        public int addUpdataXml2Data(string qClass, int qNo = -1)
        {
            // Instance method. CreateOperation is called first so the per-class operation table
            // exists before any writes. A qNo of -1 covers 1 through qNumber; any other value
            // covers only that question.
            QuesClass objQC = QuesClassService.GetQuesClassInfoByClass(qClass);
            CreateDataTabel ctl = new CreateDataTabel();
            ctl.CreateOperation(qClass);
            int min, max;
            if (qNo == -1)
            {
                min = 1;
                max = objQC.qNumber;
            }
            else
            {
                min = qNo;
                max = qNo;
            }
            int allNum = 0;
            for (int i = min; i <= max; i++)
            {
                // The question and its files are written only when XmlSingleFile2Data for the
                // question file returns less than 10. The value of that call is not added to
                // allNum.
                if (DataFileService.XmlSingleFile2Data(objQC.qNumCode + StringOper.GetRightFixLength(i, 2) + "01",1) < 10)
                {
                    QOperation objQues = GetOprationFromXml(qClass, i);
                    // The result of AddOperationQuestion is ignored, so a failed write does not
                    // change the returned count.
                    AddOperationQuestion(objQues);
                    if (objQues.qFileList != null)
                    {
                        foreach (string s in objQues.qFileList)
                        {
                            allNum += DataFileService.XmlSingleFile2Data(s, 0);
                        }
                    }
                    // qBack1 is split on commas into more file codes, and each is loaded like the
                    // picture files.
                    List<string> tmp = StringOper.StrToList(objQues.qBack1, 0, ',');
                    if (tmp != null)
                    {
                        foreach (string s in tmp)
                        {
                            allNum += DataFileService.XmlSingleFile2Data(s, 0);
                        }
                    }
                }
            }            
            return allNum;
        }
        private int AddOperationQuestion(QOperation objQues)
        {
            try
            {
                // Looks for an existing row with this qNo in operation_<class in lower case> and
                // uses the answer to choose between INSERT and UPDATE. All the field values go in
                // as parameters.
                string strSQL = "SELECT qClass FROM operation_" + objQues.qClass.ToLower() + " WHERE qNo=" + objQues.qNo + "";
                MySql.Data.MySqlClient.MySqlDataReader rdr = MySql_Helper.GetReader(CommonData.conStringJiaoData, strSQL, null);
                if (rdr.Read() == false)
                {
                    strSQL = "INSERT INTO operation_" + (objQues.qClass.ToLower() + "(qNo,qCaption,qClass,qTitle,qDescription,qStAnswer,qAnalysis,oMainFileName,qInit,qBack1) VALUES(@qNo,@qCaption,@qClass,@qTitle,@qDescription,@qStAnswer,@qAnalysis,@oMainFileName,@qInit,@qBack1)");
                }
                else
                {
                    strSQL = "UPDATE operation_" + (objQues.qClass.ToLower() + " SET qCaption=@qCaption,qClass=@qClass,qTitle=@qTitle,qDescription=@qDescription,qStAnswer=@qStAnswer,qAnalysis=@qAnalysis,oMainFileName=@oMainFileName,qInit=@qInit,qBack1=@qBack1 WHERE qNo=@qNo");
                }

                MySql.Data.MySqlClient.MySqlParameter[] parameters={
                                               new MySql.Data.MySqlClient.MySqlParameter("@qNo",objQues.qNo),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qCaption",objQues.qCaption),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qClass",objQues.qClass),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qTitle",objQues.qTitle),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qDescription",objQues.qDescription),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qStAnswer",objQues.qStAnswer),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qAnalysis",objQues.qAnalysis),
                                               new MySql.Data.MySqlClient.MySqlParameter("@oMainFileName",objQues.oMainFileName),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qInit",objQues.qInit),
                                               new MySql.Data.MySqlClient.MySqlParameter("@qBack1",objQues.qBack1)
                                           };
                // The reader is closed before the write runs on the same connection string. Any
                // exception on the way makes the method return 0.
                rdr.Close();
                return MySql_Helper.Update(CommonData.conStringJiaoData, strSQL, parameters);
            }
            catch { return 0; }
        }
        #endregion
        #region choice 2 data
        public int addDataChoiceFile(string qClass)
        {
            int r=0;
            QuesClass objQC = QuesClassService.GetQuesClassInfoByClass(qClass);
            // Unlike addUpdataXml2Data, the first file's result is included in the total, and
            // pictures are loaded only when that result is below 10.
            r = DataFileService.XmlSingleFile2Data("2891" + objQC.qNumCode,1);
            if (r < 10)
            {
                List<string> listPic = choiceXmlGetPicList(qClass);
                if (listPic != null)
                {
                    foreach (string pic in listPic)
                    {
                        r += DataFileService.XmlSingleFile2Data(pic, 0);
                    }
                }
            }
            return r;
        }
        private List<string> choiceXmlGetPicList(string qClass)
        {
            // Gathers picture names from the raw title and option text of every choice, without
            // ZhuanyiXml2Str, into one comma-separated string.
            StringBuilder allStr = new StringBuilder();
            string tmt = "";
            string qpath = getChoiceXmlFile(qClass);
            string path = "Choices/Choice";
            XmlNodeList listNode = XMLHelper.GetXmlNodeListByXpath(qpath, path, "0", "0", "0", "0", "0", "0", "0", "0");
            foreach (XmlNode xn in listNode)
            {
                QChoice objQC = new QChoice()
                {
                    qTitle = XMLHelper.GetSonStringByXpath(xn, "qTitle", "0", "0", "0", "0", "0", "0", "0", "0"),
                    choiceA = XMLHelper.GetSonStringByXpath(xn, "choiceA", "0", "0", "0", "0", "0", "0", "0", "0"),
                    choiceB = XMLHelper.GetSonStringByXpath(xn, "choiceB", "0", "0", "0", "0", "0", "0", "0", "0"),
                    choiceC = XMLHelper.GetSonStringByXpath(xn, "choiceC", "0", "0", "0", "0", "0", "0", "0", "0"),
                    choiceD = XMLHelper.GetSonStringByXpath(xn, "choiceD", "0", "0", "0", "0", "0", "0", "0", "0")
                };
                List<string> picList = getPicName(objQC.qTitle + objQC.choiceA + objQC.choiceB + objQC.choiceC + objQC.choiceD);
                // The snapshot is taken once per choice. A name is added only if it is not found
                // as a substring of the names gathered from earlier choices.
                tmt = allStr.ToString();
                foreach (string pic in picList)
                {
                    if (tmt.IndexOf(pic) < 0)
                    {
                        allStr.Append(pic);
                        allStr.Append(",");
                    }
                }
            }
            return StringOper.StrToList(allStr.ToString(), 0, ',');
        }
        #endregion
        #endregion
        #region pictures
        /// <summary>
        /// 获得图片列表
        /// </summary>
        /// <param name="titleStr"></param>
        /// <returns></returns>
        private static List<string> getPicName(string titleStr)
        {
            // "abcdefg" is appended so that empty or whitespace input can be detected (it returns
            // null) and so that a marker near the end still has characters for Substring.
            string tmpStr = (titleStr??"").Trim() + "abcdefg";
            if (tmpStr == "abcdefg")
            {
                return null;//无图片
            }
            List<string> tmp = new List<string>();
            string tmpPic = "";
            for (int i = 0; i < tmpStr.Length; i++)
            {
                // At each "¤", the six characters starting two places after it are taken as a
                // name, and the index skips past them. For example, in "x¤#ab12cd" the name is
                // "ab12cd".
                if (tmpStr.Substring(i, 1) != "¤")
                {
                    continue;
                }
                tmpPic = tmpStr.Substring(i + 2, 6);
                tmp.Add(tmpPic);
                i += 6;
            }
            return tmp;
        }

        private static List<string> getFilesName(string qInit,string qTitle)
        {
            try
            {
                // Starts from the title's picture names, then adds names found in qInit entries
                // split on "◎".
                List<string> tmp=getPicName(qTitle) ?? new List<string>();
                List<string> tList = StringOper.StrToList(qInit, 0, '◎');
                int n1, n2;
                string fupdate;
                foreach (string s in tList)
                {
                    n1=s.IndexOf("#");
                    n2=s.IndexOf(".rar");
                    // An entry counts only if "#" is after position 0 and ".rar" starts exactly 7
                    // characters later, leaving a six-character name. For example,
                    // "copy#ab12cd.rar" has n1 4 and n2 11, so "ab12cd" is added. Any exception
                    // gives null.
                    if (n1 >0 && n2 - n1 == 7)
                    {
                        fupdate = StringOper.GetMidStr(s, "#", ".rar");
                        tmp.Add(fupdate);
                    }
                }
                return tmp;
            }
            catch { return null; }
        }
        #endregion
        #region choice rand
        public static QChoice GetChoiceRand(QChoice objChoice,int n)
        {
            #region Rand
            // qcNew refers to the same object as objChoice, so the options, answer and analysis of
            // the caller's object are changed in place.
            QChoice qcNew = objChoice;
            // If the answer is not a single letter from A to D, qs is -1, no position matches, and
            // the new answer stays "A".
            int qs = "ABCD".IndexOf(objChoice.qStAnswer.ToUpper());
            int newqs = 0;
            string ans = objChoice.qAnalysis;//解释
            string nans = ans;
            string s = Rand1234Num(n); //随机化
            string[] old = new string[4];
            string[] newc = new string[4];
            old[0] = objChoice.choiceA;
            old[1] = objChoice.choiceB;
            old[2] = objChoice.choiceC;
            old[3] = objChoice.choiceD;
            string m1, m2;
            int m;
            for (int i = 0; i < 4; i++)
            {
                // The permutation digit at position i is read through ObjectToInt as the index of
                // the old option that moves to position i.
                m = StringOper.ObjectToInt(s[i]);
                newc[i] = old[m];
                if (m == qs)
                {
                    newqs = i;//正确
                }
                // Only an analysis longer than 3 characters is rewritten: "[X]" for the old letter
                // becomes the new letter without brackets. With order "2013", new A is old C, so
                // "[C]" becomes "A". Because the brackets are dropped, a later pass cannot rewrite
                // that letter again.
                if ((ans != null) && (ans.Length > 3))//答案解析
                {
                    m1 = "ABCD".Substring(i, 1);
                    m2 = "ABCD".Substring(m, 1);
                    nans = nans.Replace("[" + m2 + "]", m1);
                }
            }
            qcNew.choiceA = newc[0];
            qcNew.choiceB = newc[1];
            qcNew.choiceC = newc[2];
            qcNew.choiceD = newc[3];
            qcNew.qStAnswer = "ABCD".Substring(newqs, 1);
            qcNew.qAnalysis = nans;//答案
            return qcNew;
            #endregion
        }
        //共24种
        private static string Rand1234Num(int n)
        {
            #region qcaseD
            // All 24 orders of the digits 0–3, in ascending order. n % 24 picks one, so n must not
            // be negative, or the index would be out of range.
            string[] C24 = { "0123", "0132", "0213", "0231", "0312", "0321","1023", "1032", "1203", "1230", "1302", "1320",
            "2013", "2031", "2103", "2130", "2301", "2310","3012", "3021", "3102", "3120", "3201", "3210"};
            n = n % 24;
            return C24[n];
            #endregion
        }
        #endregion
        #region 汉义中文字符转为字母
        public static string Han2String(string str)
        {
            StringBuilder sb = new StringBuilder();
            // Empty input gives "".
            if (str.Length < 1)
            {
                return "";
            }
            string cr;
            int n = 0;
            // The first character gives n, through EnToHan modulo 100. Each later character, up to
            // the first "阿", goes through EnToHan, has 101 * n subtracted, and is turned into hex
            // by ZXInt2Hex.
            n = StringOper.ObjectToInt(StringByte.EnToHan(-1, str.Substring(0, 1))) % 100;
            for (int i = 1; i < str.Length; i++)
            {
                if (str.Substring(i, 1) == "阿")
                {
                    break;
                }
                cr = StringByte.ZXInt2Hex(StringOper.ObjectToInt(StringByte.EnToHan(-1, str.Substring(i, 1))) - 101 * n);
                sb.Append(cr);
            }
            // The hex string is turned into bytes, decoded with Encoding.Default, and cut to at
            // most 15 characters.
            byte[] w = StringByte.str2HexByte(sb.ToString());
            string cha = System.Text.Encoding.Default.GetString(w);
            if (cha.Length > 15)
            {
                cha = cha.Substring(0, 15);
            }
            return cha;
        }        
        #endregion
        #region format
        public static QOperation FormatOperation(QOperation tmpQues)
        {
            // null passes through, so a missing class in GetOprationFromXml still gives null.
            if (tmpQues ==null)
            {
                return null;
            }
            // DelRightChar removes the trailing "◎" separators left by the line-by-line appends.
            tmpQues.qTitle = StringOper.DelRightChar(tmpQues.qTitle, '◎');
            tmpQues.qStAnswer = StringOper.DelRightChar(tmpQues.qStAnswer, '◎');
            tmpQues.qInit = StringOper.DelRightChar(tmpQues.qInit, '◎');
            tmpQues.qAnalysis = StringOper.DelRightChar(tmpQues.qAnalysis, '◎');
            // Doubled separators in the analysis are collapsed, and an analysis shorter than 5
            // characters or starting with "NULL" (case-sensitive here) is cleared.
            tmpQues.qAnalysis = tmpQues.qAnalysis.Replace("◎◎", "◎");
            tmpQues.qAnalysis = tmpQues.qAnalysis.Replace("◎ ◎", "◎");
            if (tmpQues.qAnalysis.Length < 5) { tmpQues.qAnalysis = ""; }
            if (tmpQues.qAnalysis.IndexOf("NULL") == 0) { tmpQues.qAnalysis = ""; }
            // If the description is empty once the separators are removed, it takes the first 10
            // characters of the title. A title shorter than 10 leaves it empty.
            tmpQues.qDescription = tmpQues.qDescription.Replace("◎", "");
            if (tmpQues.qDescription == "" && tmpQues.qTitle.Length >= 10)
            {
                tmpQues.qDescription = tmpQues.qTitle.Substring(0, 10);
            }
            // The WPS rewrite runs before getFilesName, so qFileList is read from the rewritten
            // qInit.
            if (CommonData.curSubject.verOff.ToUpper() == "WPS")//增加WPS扩展
            {
                tmpQues = x2wpsextension(tmpQues);
            }
            tmpQues.qBack1 = StringOper.DelRightChar(tmpQues.qBack1, '◎');
            tmpQues.qFileList = getFilesName(tmpQues.qInit,tmpQues.qTitle);
            return tmpQues;
        }

        private static QOperation x2wpsextension(QOperation tmpQues)
        {
            string mainFile ;
            string mainName;
            QOperation tmpQuesNew = tmpQues;
            string ext=".docx";
            string extw=".wps";
            // The first letter of the class picks the extensions: E maps .xlsx to .et, P maps
            // .pptx to .dps, and anything else maps .docx to .wps.
            if (tmpQues.qClass.Substring(0, 1) == "E")
            {
                ext = ".xlsx";
                extw = ".et";
            }
            else if (tmpQues.qClass.Substring(0, 1) == "P")
            {
                ext = ".pptx";
                extw = ".dps";
            }
            mainFile = tmpQues.oMainFileName.ToLower();
            // The last five characters of the lower-cased name are compared, so case does not
            // matter. The original-case stem is kept: "Report.DOCX" becomes "Report.wps", and
            // every occurrence of the old name in qInit is replaced. tmpQuesNew is the same object
            // as tmpQues.
            if (StringOper.GetRightFixLength(mainFile, 5) == ext)
            {
                if (mainFile.Length > 5)
                {
                    mainName = tmpQues.oMainFileName.Substring(0, mainFile.Length - 5) + extw;
                    tmpQuesNew.qInit = tmpQues.qInit.Replace(tmpQues.oMainFileName,mainName);
                    tmpQuesNew.oMainFileName = mainName;
                }
            }
            return tmpQuesNew;
        }
        #endregion
        #region default show
        /// <summary>
        /// Placeholder returned when a choice question is not found; its qId is always "0001".
        /// </summary>
        public static QChoice GetDefaultChoice(string qClass, int qNo)
        {
            return new QChoice { 
                qId = "0001",
                qNo = qNo,
                qCaption = "测试题",
                qClass = qClass,
                qTitle = "没有这个题，请不要选了。下面的选项是网站信息，对你选择没有意义。（   ）",
                qStAnswer = "A",
                choiceA = "www.quizsite.example",
                choiceB = "www.examsite-one.example",
                choiceC = "www.examsite-two.example",
                choiceD = "www.examsite-three.example",
                qAnalysis = "A是示例题库网站，其余都是信息技术考试网站。",
                qInit = ""
            };
        }

        /// <summary>
        /// Placeholder whose title and analysis hold the download address from WebDownService. It
        /// does not go through FormatOperation, so qFileList is not set.
        /// </summary>
        private static QOperation GetDefaultQOperation(string qClass, int qNo)
        {
            return new QOperation
            {
                qId = "0001",
                qNo = qNo,
                qCaption = "这道题目还没有下载",
                qClass = qClass,
                qTitle = "这道题目还没有下载，请到下面的地址下载：◎" + new WebDownService().getDownSoftUrl(1),
                qDescription = "新的题目",
                qStAnswer = "不用评分",
                qInit = "0",
                qAnalysis = "这道题目还没有下载，请到下面的地址下载：◎" + new WebDownService().getDownSoftUrl(1),
                oMainFileName = ""
            };
        }

        #endregion
   
    }
}
