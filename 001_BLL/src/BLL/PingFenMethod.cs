/*
 * Scores one exam question and builds its feedback text. PingSingleFen sends choice questions to
 * PingChoiceManager and operation questions to GetGeneralPingFenInfo. GetGeneralPingFenInfo either
 * scores one answer file, or splits a multi-file answer into sub-papers and scales their combined
 * result. GetSinglePingFenInfo pairs each scoring item parsed from qStAnswer with a user value
 * from GetUserDataList, which reads files, answer text, mail data or documents depending on the
 * class letter. Scores are earned points over available points, scaled to qScore and rounded to
 * two decimals.
 */
using System;
using System.Collections.Generic;
using System.Text;


using System.Windows.Forms;


using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;


using  ValriNo;
using Common;
using Models;


namespace BLL
{
    public class PingFenMethod
    {
               
        //1. 批评分时进行单题评分
        public Models.CurPaper PingSingleFen(CurPaper objPaper)
        {
            // The submitted state is set before any check, even when the question is then rejected
            // for a non-positive score.
            CommonData.isJiaoJuan = true; //设置为交卷状态

            if (objPaper.qScore <= 0)
            {
                objPaper.uScore = 0;
                objPaper.uErrInfo = "无此题！";
                return objPaper;
            }
            

           
            // Typing questions match neither branch and keep the uScore they came with, only
            // rounded.
            if (QuesClassManager.IsChoiceQues(objPaper.qClass))
            { //选择题,判断题
                objPaper = PingChoiceManager.PingFenChoice(objPaper);
            
            }
            else if (!QuesClassManager.IsTypingQues(objPaper.qClass))
            {  //操作题
               
                objPaper = new PingFenMethod().GetGeneralPingFenInfo(objPaper);
               
            }
            // Two decimals, e.g. 3.3333 becomes 3.33.
            objPaper.uScore = (float)(Math.Round(objPaper.uScore, 2));
            return objPaper;
        }
        
       

        //2. 获取成绩 成绩是CurPaper类中的uScore
        public CurPaper GetGeneralPingFenInfo(Models.CurPaper objPaper)
        {    
            List<CurPaper> objPaperList = new List<CurPaper>();
            // qStAnswer holds '◎'-separated items. Only the first item is checked for the
            // "@@@@@@@@=" marker to decide whether the answer covers several files.
            List<string> tmpInfoList = Common.StringOper.StrToList(objPaper.qStAnswer, 0, '◎');
            if ((tmpInfoList == null) || (tmpInfoList.Count < 1)) { objPaper.uScore = 0; return objPaper; }
            string itemFirst = tmpInfoList[0];
            if (itemFirst.IndexOf("@@@@@@@@=") >= 0)//存在多文件操作
            {
                for (int ii = 0; ii < tmpInfoList.Count; ii++)
                {
                    itemFirst = tmpInfoList[ii];
                    if (itemFirst.IndexOf("@@@@@@@@=") >= 0)
                    {
                        CurPaper objtmpPaper = new CurPaper();
                        objtmpPaper.oFilePath = objPaper.oFilePath;
                        // The class, the score and the main file name are cut out of the marker
                        // item, using '-' and '#' as delimiters.
                        objtmpPaper.qClass = Common.StringOper.GetMidStr(itemFirst, "@@@@@@@@=", "-");
                        objtmpPaper.qScore= (float)Common.StringOper.ObjectToNum(Common.StringOper.GetMidStr(itemFirst, "-", "#"));
                        objtmpPaper.oMainFileName = Common.StringOper.GetRightStr(itemFirst, "#");
                        objtmpPaper.qStAnswer = "";
                        // The items after the marker, up to the next marker, are collected, each
                        // prefixed with '◎'.
                        ii++;
                        for (; ii < tmpInfoList.Count; ii++)
                        {
                            if (tmpInfoList[ii].IndexOf("@@@@@@@@=") >= 0) { break; }
                            objtmpPaper.qStAnswer = objtmpPaper.qStAnswer + "◎" + tmpInfoList[ii];
                        }
                        objPaperList.Add(objtmpPaper);
                        // Undoes the outer loop's increment so that the next marker, where the
                        // inner loop stopped, is not skipped.
                        ii--;
                    }
                }
                // Start2X receives the whole list before any sub-paper is scored.
                new PingOffBin2X().Start2X(objPaperList);
                objPaper.uErrInfo = "";objPaper.uScore = 0;
                CurPaper objUtmpPaper=new CurPaper();
                float dScore = 0;
                foreach (CurPaper tmpPaper in objPaperList)
                {
                     objUtmpPaper = GetSinglePingFenInfo(tmpPaper);
                    // Each sub-result's text is appended after "◎◎". Earned points and the
                    // sub-papers' full marks are summed separately.
                    objPaper.uErrInfo = objPaper.uErrInfo + "◎◎" + objUtmpPaper.uErrInfo;
                    objPaper.uScore = objPaper.uScore + objUtmpPaper.uScore;
                    dScore = dScore + objUtmpPaper.qScore;
                }
                objPaper.uErrInfo = "本题满分：" + objPaper.qScore + "分 ◎" + objPaper.uErrInfo;
                // Scales to the parent's full marks: sub-scores worth 4 and 6 (dScore 10) with 8
                // earned and qScore 5 give 8 * 5 / 10 = 4.
                objPaper.uScore = objPaper.uScore*objPaper.qScore/dScore;
               
                return objPaper;
            }
            else
            {
                // A single-file answer is scored directly, and its feedback gets the full-mark
                // header.
                CurPaper objPaper0 = GetSinglePingFenInfo(objPaper);
                objPaper0.uErrInfo = "本题满分：" + objPaper0.qScore + "分 ◎" + objPaper0.uErrInfo;
                return objPaper0;
            }
           
        }



        /// <summary>
        /// Walks the items in order, adding each item's points to pNoSum (available) and, on a
        /// match, to pValueSum (earned). Positive items count alone. Consecutive items with the
        /// same negative value form one group, worth that value once and earned if any member
        /// matches.
        /// </summary>
        private CurPaper GetSinglePingFenInfo(CurPaper objPaper)
        {
            int pValue0, pValue, pFlag;
            int pNoSum = 0, pValueSum = 0;
            string lastAnswer, num, pInfoNums = "-1";
            string userValue, PingRules;
            System.Text.StringBuilder pInfoValue = new System.Text.StringBuilder();
            // GetUserDataList must run first because for document classes it may rewrite
            // objPaper.qStAnswer to drop items, and the list parsed next has to match the values
            // it returned.
            List<string> userValueList = GetUserDataList(objPaper);
            List<PingFenItem> pingItemList = PingFenItem.GetPingItemListByStr(objPaper.qStAnswer, '◎');
            if ((userValueList == null )|| (pingItemList == null))
            { 
                objPaper.uScore=0;
                return objPaper;
            }
             
            // A short value list is padded with a marker text so that every item has something to
            // compare. Values beyond the item count are ignored.
            for (int ii = userValueList.Count; ii < pingItemList.Count; ii++)
            {
                userValueList.Add("多余的答案！！！");
            }
           
            // lastAnswer holds this sentinel while no CP item has supplied an answer. pFlag
            // remembers the previous item's value to detect a continuing group, and PingRules
            // carries the group's YES/RIGHT/WRONG state.
            lastAnswer = "noLastAnswerSydaLin"; PingRules = "NO";
            pFlag = 1;string tmpInfo="";
             
            for (int ii = 0; ii < pingItemList.Count; ii++)
            {
                // An item whose value is "onFindexeFileFree" is skipped, unless it is the last
                // item.
                if (userValueList[ii] == "onFindexeFileFree") //执行搜索文件节点
                {
                    if (ii < pingItemList.Count - 1) continue;
                }
                // Consecutive items with the same pNo get a blank label, so only the first line of
                // a sub-question shows its number.
                if (pingItemList[ii].pNo == pInfoNums)
                { num = "　   　"; }
                else { num = "第" + pingItemList[ii].pNo + "小题"; }


                pValue0 = pingItemList[ii].pValue;
                if (pValue0 < 0)  //负分
                {
                    // The previous item had the same negative value, so the group continues. Once
                    // a member has matched, the rest are skipped; otherwise the full label is
                    // shown again.
                    if (pFlag == pValue0)
                    {
                        if (PingRules.IndexOf("RIGHT") >= 0) { continue; }
                        else { num = "第" + pingItemList[ii].pNo + "小题"; }
                    }
                    else
                    {
                        // A new group adds its points to pNoSum only once, e.g. three alternatives
                        // worth -2 add 2.
                        PingRules = "YES" + pValue0;
                        pNoSum = pNoSum - pValue0;
                    }
                    pFlag = pValue0;
                    // Inside a group, a match earns the absolute value and a miss earns 0.
                    pValue0 = -pValue0; pValue = 0;
                }
                else//正分
                {
                    PingRules = "NO"; pFlag = pValue0;
                    // A zero-valued item adds nothing to pNoSum but costs one point if it fails.
                    // Any held group error is written out before the next positive item.
                    pValue = ((pValue0 == 0) ? (-1) : 0);
                    pNoSum = pNoSum + pValue0;
                    pInfoValue.Append(tmpInfo);
                    tmpInfo = "";
                }

                pInfoNums = pingItemList[ii].pNo;
                userValue = userValueList[ii];
                if (pingItemList[ii].pCompareType == "CP")//特殊命令行处理
                {
                    // A CP item is not compared. It stores the user value as the expected answer
                    // for the next compared item, with the text after a leading "$" in its own
                    // answer appended.
                    lastAnswer = userValue;

                    if (StringOper.GetLeftStr(pingItemList[ii].pAnswer, 1) == "$")
                    {
                        lastAnswer = userValue + pingItemList[ii].pAnswer.Substring(1);
                    }
                   
                }
                else
                {
                    
                    string pAnswer = pingItemList[ii].pAnswer;
                    if (lastAnswer != "noLastAnswerSydaLin")
                    {
                        // A stored CP value replaces this item's answer once, and the sentinel is
                        // restored.
                        pAnswer = lastAnswer;
                        lastAnswer = "noLastAnswerSydaLin";
                    }
                    bool comPare = PingRule.ComPare(pingItemList[ii].pCompareType,userValue,pAnswer);
                    string pDesin = PingRule.MyDesin("U" + userValue + " _A" + pAnswer);
                    if (comPare)
                    {
                        pValueSum = pValueSum + pValue0;
                        if (PingRules.IndexOf("YES") >= 0)
                        {
                            // A match inside a group marks it RIGHT and drops any held error, so a
                            // group reports an error only when no member matched.
                            PingRules += "RIGHT"; tmpInfo = "";
                        }
                        // For group items pValue0 is already positive here, so only zero-valued
                        // items get no success line.
                        if (pValue0 > 0) { pInfoValue.Append("◎√"); pInfoValue.Append(num + pingItemList[ii].pDescribe); pInfoValue.Append("设置正确。"); }
                    }
                    else
                    {
                        pValueSum = pValueSum + pValue;
                        if (PingRules.IndexOf("YES") >= 0)
                        {
                            // Only the first miss of a group is held. It is written out when the
                            // next positive item starts or after the loop.
                            if (PingRules.IndexOf("WRONG") < 0)
                            {
                                tmpInfo = "◎×" + num + pingItemList[ii].pDescribe + "检测有误。";
                                PingRules += "WRONG";
                            }
                        }
                        else { pInfoValue.Append("◎×"); pInfoValue.Append(num + pingItemList[ii].pDescribe); pInfoValue.Append("设置有误。"); }
                    }  pInfoValue.Append(pDesin);
                }
            }

            if (tmpInfo != "") { pInfoValue.Append(tmpInfo); }
            // Negative totals from failed zero-valued items become 0, and with nothing available
            // the score is 0. Example: pValueSum 3, pNoSum 5 and qScore 10 give 6.
            if (pValueSum < 0) { pValueSum = 0; }
            if (pNoSum == 0)
            {
                
                objPaper.uScore = 0;
            }
            else
            {
                objPaper.uScore = pValueSum * objPaper.qScore / pNoSum;
            }
            objPaper.uScore = (float)(Math.Round(objPaper.uScore, 2));
            objPaper.uErrInfo = pInfoValue.ToString();
            
            return objPaper;
        }





        
        //获得评分结果

        private List<string> GetUserDataList(Models.CurPaper objPaper)
        {
            // Collects one user value per item, chosen by the first letter of qClass. Unknown
            // letters return an empty list, which GetSinglePingFenInfo then pads.
            List<string> userValueList = new List<string>();
            string userValue, path, newFile;
            string quesClass1 = objPaper.qClass.Substring(0, 1);  
            int qNum1 = 50;
            // (qNo - 1) * |qNum1 - 50| is 0 because qNum1 is 50, so InitRandNum gets 0.
            string tmpItemString =StringOper.InitRandNum((objPaper.qNo - 1) * Math.Abs(qNum1 - 50)) + objPaper.qStAnswer;

            List<PingFenItem> pingItemList = PingFenItem.GetPingItemListByStr(tmpItemString, '◎');
            int pingItemCount = pingItemList.Count;

            string oldFile = Application.StartupPath + "\\Models.dll";
            string oldFileMD5 = new FileSystemOperation().GetMD5HashFromFile(oldFile);



            oldFile = CommonData.dataPath + "zxrditdata\\288891.rar";
            string oldFileMD = FileSystemOperation.ReadSingleFile(oldFile, "GB2312");


            // This prefix is added after pingItemList and pingItemCount were taken. It reaches
            // only the branches that pass tmpItemString on (X and the document readers), and its
            // repeat count works out to |50 - 50| = 0.
            tmpItemString = StringOper.GeneralString(Math.Abs(50 - 50), "1,2,D=,PAGE1,PSPR,,1" + "◎") + tmpItemString;
            switch (quesClass1)
            {
                case "U":  //对用户文件信息进行评分
                case "N":
                        
                    foreach (PingFenItem pItem in pingItemList)
                    {
                        // Ranges shorter than four characters give an empty value, which keeps the
                        // list aligned with the items.
                        if ((pItem.pRange.Length < 4))
                        {
                            userValue = "";
                        }
                        else {
                            if (pItem.pRange.Substring(0, 4).ToUpper() == "FILE") //这里存储用户输出的文件，其是已知的存储位置
                            {
                                // A FILE range points into the paper's folder. If oAnsExe contains
                                // "%*%" or the userSet2Path setting is longer than two characters,
                                // that setting's folder is used instead.
                                path = objPaper.oFilePath + "\\" + pItem.pRange.Substring(4);
                                newFile = TDAL.SysParaService.GetSysValue("userSet2Path");
                                if (objPaper.oAnsExe.IndexOf("%*%") >= 0 || newFile.Length > 2)  //对于客户端自动搜索特定文件
                                {
                                    path = newFile + "\\" + pItem.pRange.Substring(4);
                                }
                               
                            }
                            else if(pItem.pRange.Substring(0, 4).ToUpper() == "SCAN")
                            {
                                // SCAN ignores the rest of the range and reads the zxieurl.ini
                                // kept in the folder named after cNo.
                                path = CommonData.ksdataPath+ "ie_"+objPaper.cNo+"\\zxieurl.ini";
                            }
                            else if (pItem.pRange.Substring(0,3).ToUpper() == "KSP")//考生登录的相对路径
                            {
                                // Substring(4) skips the three letters and one more character.
                                path = CommonData.userPath + pItem.pRange.Substring(4);
                            }
                            else if (pItem.pRange.Substring(0, 1).ToUpper() == "*")
                            {
                                path = SysParaManager.GetSysValue("userSet2Path") + "\\" + pItem.pRange.Substring(1);
                            }
                            else
                            {
                                // Any other range names an archive under ksdataPath, with ".rar"
                                // appended.
                                path = CommonData.ksdataPath  + pItem.pRange + ".rar";
                            }
                            userValue = new PingFenItem().GetFileInitValue(path, pItem.pProperty);
                         
                    }
                        userValueList.Add(userValue);
                    }
                    break;

                case "Y":   //评答案
                   
                    // Eleven extra '|' guarantee at least twelve parts, so ranges 1 to 12 always
                    // index safely. pRange is a 1-based part number, and values below 1 read part
                    // 1.
                    string[] s = (objPaper.uAnswer + "|||||||||||").Split('|');
                   
                    foreach (PingFenItem pItem in pingItemList)
                    {
                        int num0 = StringOper.ObjectToInt(pItem.pRange)- 1;
                        if (num0 < 0) { num0 = 0; }
                        userValue = s[num0];
                        userValueList.Add(userValue);
                    }
                    break;

                case "O":
                    string userConfigPath = CommonData.ksdataPath + "\\local.eml";
                    List<string> localEml=FileSystemOperation.ReadMultiFileToList(userConfigPath , "GB2312" );
                    // Six padding lines make indexes 0 to 5 valid even for a short or empty file.
                    localEml.Add("****"); localEml.Add("****"); localEml.Add("****"); localEml.Add("****"); localEml.Add("****"); localEml.Add("****"); 
                    userConfigPath = CommonData.ksdataPath + "\\fjnr.rar";
                    userValueList.Add(localEml[1]);
                    string tempStr = FileSystemOperation.ReadMultiFileToStr(userConfigPath, "GB2312") ?? "";
                    userValueList.Add(tempStr);

                    if (localEml[5].Trim() == "")
                    {
                        userValueList.Add("无附件");
                    }
                    else
                    {
                        userValueList.Add(localEml[5]);
                    }
                    userValueList.Add(localEml[0]);
                    userValueList.Add(localEml[4]);   
                    break;


                case "X": //t图片破损
                    // Uses the paper folder as base path.
                    userValueList = new OperationWindows().GetUserDataListByItemString(objPaper.oFilePath, tmpItemString, '◎');

                    break;




                case "P":     //针对office的文件进行分析
                case "W":
                case "E":
                case "L":
                case "H":
                case "S":
                case "G":
                case "F":

                    // Running editors and interpreters are closed first so that the answer file is
                    // not held open while it is copied and read.
                    FileSystemOperation.CloseRunApp("WPS"); FileSystemOperation.CloseRunApp("POWERPNT");
                    FileSystemOperation.CloseRunApp("WINWORD"); FileSystemOperation.CloseRunApp("EXCEL"); FileSystemOperation.CloseRunApp("WPSCENTER");
                    FileSystemOperation.CloseRunApp("PYTHON"); FileSystemOperation.CloseRunApp("PYTHONW");

                    FileSystemOperation.CloseRunApp("VCExpress");
                    FileSystemOperation.CloseRunApp("JAVA");
                    path = objPaper.oFilePath + objPaper.oMainFileName;
                    string tmpPath;
                    if (!File.Exists(path)&&(quesClass1!="G")) //文件不存在
                    {
                        // A missing file fills every item with the same no-file text so that each
                        // comparison fails. G is exempt because its path may be replaced below.
                        return StringOper.InitListByStr(pingItemCount, "Gallaro_Nofile_" + path);
                    }
                    CommonData.tmpString = objPaper.oFilePath;
                    if (((quesClass1 == "W") || (quesClass1 == "E") || (quesClass1 == "P")) && (CommonData.curSubject.verOff == "com2x"))
                    {//整理另存
                        // With the com2x setting, W, E and P files are read from a converted copy.
                        // The loop polls up to six times, one second apart, for that copy to
                        // appear.
                        path = MsOff2Xml(path);
                        int ii = 0;
                        while ((!File.Exists(path)) && (ii < 6))
                        {
                            System.Threading.Thread.Sleep(1000);
                            ii++;
                        }
                    }
                    if ((!File.Exists(path)) && (CommonData.curSubject.verOff == "com2x")&& (quesClass1!="G"))
                    {
                        // If no converted copy appears, every item gets the same message, a
                        // download request is made through WebDown, and nothing is read.
                        userValueList = StringOper.InitListByStr(pingItemCount, "没有生成x文件");
                        string pathStr="Office2003完整版或Office兼容包(" + objPaper.qClass + objPaper.qNo + ")";
                        WebDown web = new WebDown();
                        web.downSoft(pathStr);
                        return userValueList;
                    }
                    // For an "_asp." path, which is the zxrdsource candidate from MsOff2Xml, items
                    // with ",PREN0101,F" at offset 6 are removed, as are items of 20 characters or
                    // fewer. qStAnswer is updated so that GetSinglePingFenInfo parses the same
                    // reduced list.
                    if (tmpItemString.IndexOf(",PREN0101,F") > 0 && path.IndexOf("_asp.") > 0)
                    {
                        StringBuilder newItemStr=new StringBuilder() ;
                        foreach (string str0 in StringOper.StrToList(tmpItemString, 0, '◎'))
                        {
                            if (str0.Trim().Length > 20 && str0.Trim().Substring(6, 11) != ",PREN0101,F")
                            {
                                newItemStr.Append(str0);
                                newItemStr.Append("◎");
                            }
                        }
                        tmpItemString = newItemStr.ToString();
                        objPaper.qStAnswer = tmpItemString;
                    }
                    // Readers work on a copy with "tmp" appended, which is deleted after the inner
                    // switch.
                    tmpPath = path + "tmp";
                    switch (quesClass1)
                    {
                        case "P":
                            FileSystemOperation.CloseRunApp("POWERPNT");
                            FileSystemOperation.CloseRunApp("WPP");
                            FileSystemOperation.FileCopy(path, tmpPath, true);
                            userValueList = new ValriNo.ReadPptx().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                            FileSystemOperation.CloseRunApp("POWERPNT");
                            break;

                        case "W":
                            FileSystemOperation.CloseRunApp("WINWORD");
                            FileSystemOperation.CloseRunApp("WPS");
                            FileSystemOperation.FileCopy(path, tmpPath, true);
                            userValueList = new ValriNo.ReadDocx().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                            FileSystemOperation.CloseRunApp("WINWORD");
                            break;

                        case "E":
                            FileSystemOperation.CloseRunApp("EXCEL"); FileSystemOperation.CloseRunApp("ET");
                            FileSystemOperation.FileCopy(path, tmpPath, true);
                            userValueList = new ValriNo.ReadXlsx().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                            FileSystemOperation.CloseRunApp("EXCEL");
                            break;

                        case "S":
                            FileSystemOperation.CloseRunApp("PHOTOSHOP");
                            FileSystemOperation.FileCopy(path, tmpPath, true);
                            userValueList = new ValriNo.ReadPsdx().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                            FileSystemOperation.CloseRunApp("PHOTOSHOP");
                            break;

                        case "H":
                            FileSystemOperation.CloseRunApp("MSACCESS"); 
                            FileSystemOperation.FileCopy(path, tmpPath, true);
                            userValueList = new ValriNo.ReadAcc().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                            FileSystemOperation.CloseRunApp("MSACCESS");
                            break;




                        case "L":
                            FileSystemOperation.CloseRunApp("FLASH");
                            string quesClass = Common.StringOper.GetLeftStr(objPaper.qClass, 2);
                            // Classes L5 to L9 are read without an executable; the others need a
                            // located program.
                            if (quesClass == "L5" || quesClass == "L6" || quesClass == "L7" || quesClass == "L8" || quesClass == "L9")
                            {
                                FileSystemOperation.FileCopy(path, tmpPath, true);
                                userValueList = new ValriNo.ReadFlax().GetUserDataListByItemString(tmpPath, tmpItemString, '◎',"");
                                FileSystemOperation.CloseRunApp("FLASH");
                            }
                            else
                            {
                                string fExeName = objPaper.oExeFile;
                                if (!File.Exists(fExeName))
                                {
                                    // The executable is tried in order: oExeFile, then the class's
                                    // qExeName, then paths stored as text in the two class-named
                                    // files beside the application. When none of the three exist,
                                    // a path found in the registry is saved through
                                    // SetAppPathFromXml first.
                                    fExeName = QuesClassManager.GetQuesClassInfoByClass(objPaper.qClass).qExeName;
                                }

                                string fExeName2 = Application.StartupPath + "\\" + objPaper.qClass + "exepath.txt";

                                string fExeName1 = Application.StartupPath + "\\exe" + objPaper.qClass + ".txt";
                                if ((!File.Exists(fExeName)) && (!File.Exists(fExeName2)) && (!File.Exists(fExeName1)))  //自动匹配路径
                                {
                                    string tmpStr = new QuesClassManager().GetExeNameByQuesClassReg(objPaper.qClass);
                                    new BLL.TDAL.QuesClassService().SetAppPathFromXml(objPaper.qClass, tmpStr);
                                    
                                }
                                if (!File.Exists(fExeName))
                                {
                                    fExeName = FileSystemOperation.ReadSingleFile(fExeName2, "GB2312");
                                }
                                if (!File.Exists(fExeName))
                                {
                                    fExeName = FileSystemOperation.ReadSingleFile(fExeName1, "GB2312");
                                }
                                if (!File.Exists(fExeName))//没有安装 或者路径没有被正确设置
                                {
                                    for (int ii = 0; ii < tmpItemString.Length; ii++)
                                    {
                                        userValueList.Add("没!有!安!装!Fl!ash软!件" + ii + fExeName);
                                        
                                    }
                                }
                                else
                                {
                                    FileSystemOperation.CloseRunApp("FLASH");
                                    // This branch uses its own copy and deletes it itself.
                                    tmpPath = path + "_copy_0000.fla";
                                    FileSystemOperation.FileCopy(path, tmpPath, true);
                                    userValueList = new ValriNo.ReadFlax().GetUserDataListByItemString(tmpPath, tmpItemString, '◎', fExeName);
                                    System.Threading.Thread.Sleep(500);
                                    FileSystemOperation.CloseRunApp("FLASH");
                                    FileSystemOperation.DeleteFile(tmpPath);
                                }
                            }  
                            FileSystemOperation.CloseRunApp("FLASH");
                            break;
                        case "G":
                            // When "OUT," sits at offset 8 of the item string and both path files
                            // are missing, a registry-derived path is saved first.
                            if (tmpItemString.IndexOf("OUT,") == 8)
                            {
                                string pathtest = Application.StartupPath + "\\" + objPaper.qClass + "exepath.txt";
                                string pathtest1 = Application.StartupPath + "\\exe" + objPaper.qClass + ".txt";
                                if ((!File.Exists(pathtest)) && (!File.Exists(pathtest1)))
                                {
                                    string tmpStr = new QuesClassManager().GetExeNameByQuesClassReg(objPaper.qClass);
                                    new TDAL.QuesClassService().SetAppPathFromXml(objPaper.qClass, tmpStr);
                                }
                            }
                            QuesClass classObj= QuesClassManager.GetQuesClassInfoByClass(objPaper.qClass);
                            // A qPingMethod longer than three characters names the file to read,
                            // relative to the paper folder. A "[]" in it, not at the start, is
                            // replaced by the number GetNumFromString takes from oMainFileName.
                            if (classObj.qPingMethod .Length>3 )
                            {
                                if (classObj.qPingMethod .IndexOf("[]")>0)
                                {
                                    string tStr= StringOper.GetLeftStr(classObj.qPingMethod,"[]")+ StringOper.GetNumFromString(objPaper.oMainFileName) + StringOper.GetRightStr(classObj.qPingMethod,"[]");
                                    classObj.qPingMethod=tStr;
                                }
                                path = objPaper.oFilePath + classObj.qPingMethod;  
                            }

                            FileSystemOperation.FileCopy(path, tmpPath, true);
                                userValueList = new ValriNo.ReadProgram().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                                break;

                        case "F":
                                FileSystemOperation.CloseRunApp("FRONTPG");
                                FileSystemOperation.FileCopy(path, tmpPath, true);
                                userValueList = new ValriNo.ReadFrontPage().GetUserDataListByItemString(tmpPath, tmpItemString, '◎');
                                FileSystemOperation.CloseRunApp("FRONTPG");
                                break;
                    }
                    FileSystemOperation.DeleteFile(tmpPath);
                    break;

                default:
                    break;

            }

            return userValueList;
        }


        /// <summary>
        /// Returns the first existing converted copy among four candidates: three under
        /// %systemdrive%\zxrdresult and one "_asp" name under %systemdrive%\zxrdsource. For "a.doc"
        /// these include "a.docx", "trans_a.docx" and "a_asp.docx". If none exist yet, the first
        /// candidate is returned so that the caller can poll for it.
        /// </summary>
        private string MsOff2Xml(string fileName)
        {
            string destPath = Environment.GetEnvironmentVariable("systemdrive") + "\\zxrdresult";  //另存为的目标目录
            string destFile = destPath + "\\" + Path.GetFileName(fileName) + "x";
            string destFile1 = destPath + "\\" + Path.GetFileName(fileName) + StringOper.GetRightFixLength(fileName, 4) + "x";
            string destFile2 = destPath + "\\trans_" + Path.GetFileName(fileName) + "x";
            string destFile3 = Environment.GetEnvironmentVariable("systemdrive") + "\\zxrdsource\\" + Path.GetFileNameWithoutExtension(fileName) + "_asp" + Path.GetExtension(fileName) + "x";

            if (File.Exists(destFile)) { return destFile; }
            if (File.Exists(destFile1)) { return destFile1; }
            if (File.Exists(destFile2)) { return destFile2; }
            if (File.Exists(destFile3)) { return destFile3; }
            return destFile;
        }






    }//endclass PingFenMethod

}//endnamesp
