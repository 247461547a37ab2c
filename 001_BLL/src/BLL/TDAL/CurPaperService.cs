/*
 * Builds the question list for one exam from an Examination record, whose comma lists give each
 * question's number, class and score, plus the name and size of each section.
 * GetCurPaperNoDataList pads short class and score lists and walks the questions in order while
 * moving a section counter. It maps each raw number into its class's range through
 * GetTrueqNoByqClass and fills each item through getPaperComplete. getPaperComplete loads choice
 * or operation details and falls back to a placeholder from getDefaultCurPaper. For operation
 * questions it asks getFullMainFolder to turn the class's sub-path template into a working folder.
 * All class lookups depend on CommonData.AllQClassList, and the final count is stored in
 * CommonData.quesCount.
 */
using Common;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BLL.TDAL
{
    /// <summary>
    /// 当前考试服务类（本类含有大量具体具体考核业务逻辑）
    /// </summary>
    public class CurPaperService
    {
        /// <summary>
        /// 根据题目号返回题目的完整信息
        /// </summary>
        /// <param name="parExamination"></param>
        /// <returns></returns>
        public List<CurPaper> GetCurPaperNoDataList(Examination parExamination)
        {
            // A null exam gives null rather than an empty list, so callers must check before using
            // the result.
            if (parExamination == null)
                return null;
            // The five lists are positional: entry i of the number, class and score lists all
            // describe the i-th question. Splitting always yields at least one entry, even for an
            // empty string.
            var qnoList = new List<string>(parExamination.eQNoList.Split(new char[] { ',' }));
            var qClassList = new List<string>(parExamination.eClassList.Split(new char[] { ',' }));
            var qScoreList = new List<string>(parExamination.eValueList.Split(new char[] { ',' }));
            var qTypeList = new List<string>(parExamination.eTypeList.Split(new char[] { ',' }));
            // eTypeList names the sections in order and eTypeNum gives how many consecutive
            // questions belong to each one.
            var qTypeNumList = new List<string>(parExamination.eTypeNum.Split(new char[] { ',' }));
            #region 补齐类型
            // A class list shorter than the number list is padded with its first entry, so one
            // class applies to the rest; for example, numbers "3,7,9" with classes "C" become
            // "C,C,C".
            if (qClassList.Count < qnoList.Count)
            {
                for (int i = qClassList.Count; i < qnoList.Count; i++)
                {
                    qClassList.Add(qClassList[0]);
                }
            }
            // Scores are padded the same way, so eValueList "2" with three questions becomes
            // "2,2,2".
            if (qScoreList.Count < qnoList.Count)
            {
                for (int i = qScoreList.Count; i < qnoList.Count; i++)
                {
                    qScoreList.Add(qScoreList[0]);
                }
            }
            #endregion
            List<CurPaper> retlist = new List<CurPaper>();
            QuesClass quesclass;
            #region 生成弹出和正常考试的内容
            // bigTypeNo is the zero-based section index and herNo is the 1-based position inside
            // the current section.
            int bigTypeNo = 0;
            int herNo = 1;
            for (int cNo = 0; cNo < qClassList.Count; cNo++)
            {
                // When the questions outrun the listed sections, every remaining question stays in
                // the last section instead of indexing past the end.
                if (bigTypeNo >= qTypeList.Count)
                {
                    bigTypeNo = qTypeList.Count - 1;
                }
                quesclass = QuesClassService.GetQuesClassInfoByClass(qTypeList[bigTypeNo]);
                // This name is used when the section type does not resolve to any known class.
                var classname = "操作题";
                if (quesclass != null)
                {
                    classname = quesclass.qCName;
                }
                CurPaper item = new CurPaper();
                item.cNo = cNo;
                item.qBigNo = bigTypeNo;
                item.qBigClassName = classname;
                item.qHerNo = herNo;
                // The raw number is folded into the class's range here, so later lookups and the
                // sign check use the mapped number.
                item.qNo = GetTrueqNoByqClass(qnoList[cNo], qClassList[cNo]);
                item.qClass = qClassList[cNo];
                item.qScore = (float)StringOper.ObjectToNum(qScoreList[cNo]);
                item.eNo = parExamination.eNo;
                item.uScore = 0;
                item.uAnswer = "";
                item.uState = 0;
                item.uErrInfo = "";
                item.uSign = SignQuesService.IsSignByClassNo(item.qClass, item.qNo.ToString());
                // The result is reassigned because getPaperComplete may return a new placeholder
                // object instead of the filled one.
                item = getPaperComplete(item);
                retlist.Add(item);
                // With eTypeNum "2,3", questions 0 and 1 get section 0 with herNo 1 and 2. When
                // herNo reaches 2 the section advances, and questions 2 to 4 get section 1 with
                // herNo 1 to 3.
                if (herNo >= Common.StringOper.ObjectToInt(qTypeNumList[bigTypeNo]))
                {
                    bigTypeNo++;
                    herNo = 1;
                }
                else
                {
                    herNo++;
                }
            }
            #endregion 生成弹出和正常考试的内容
            // A shared count that other code reads after the paper is built.
            CommonData.quesCount = retlist.Count;
            return retlist;
        }

        /// <summary>
        /// 根据qClass，原始编号获取真实的编号如EXCEL中为501对应501之后因为数量为100道，所xml中为101等
        /// </summary>
        /// <param name="sourceNo0"></param>
        /// <param name="qClass"></param>
        /// <returns></returns>
        private static int GetTrueqNoByqClass(string sourceNo0, string qClass)
        {
            // Example with qNumber 100: 501 gives 501 % 100 = 1, and 200 gives 0, which becomes
            // 100. A value of 50 is not above the range and is kept. A source of 0 also becomes
            // 100 through the zero check.
            int sourceNo = Common.StringOper.ObjectToInt(sourceNo0);
            QuesClass quesclass = QuesClassService.GetQuesClassInfoByClass(qClass);
            int res = sourceNo;
            //真实编号如EXCEL中为501对应501之后因为数量为100道，所xml中为101,
            int itemcount = quesclass == null ? 0 : Common.StringOper.ObjectToInt(quesclass.qNumber);
            // A missing class or a zero qNumber uses 1000 as the range.
            if (itemcount == 0) { itemcount = 1000; }
            if (sourceNo > itemcount)
            {
                res = sourceNo % itemcount;
            }
            if (res == 0)
            {
                res = itemcount;
            }
            return res;
        }

        /// <summary>
        /// 获取默认的考试题目对象，保留该题在试卷中的位置、分值、考生答案和标记
        /// </summary>
        /// <returns></returns>
        private CurPaper getDefaultCurPaper(CurPaper iPaper)
        {
            // Keeps the question's position, section, score, answer, error text and sign, so the
            // slot still counts and displays in order. All content fields are placeholder text,
            // and qClass "A" makes IsChoiceQues treat it as a choice question.
            return new CurPaper
            {
                cNo = iPaper.cNo, eNo = iPaper.eNo, qBigNo = iPaper.qBigNo, qBigClassName = iPaper.qBigClassName, qHerNo = iPaper.qHerNo,
                uAnswer = iPaper.uAnswer, uErrInfo = iPaper.uErrInfo, uSign = iPaper.uSign,
                choiceA = "没有这个题目",
                choiceB = "没有这个题目",
                choiceC = "没有这个题目",
                choiceD = "没有这个题目",
                qTitle = "空白题目,请继续做下一题。这个题号是个占位符",
                qScore = iPaper.qScore,
                qCaption = "没有这个题目，请做下一题",
                qId = "0001",
                qStAnswer = "没有这个题目",
                qAnalysis = "没有这个题目",
                oFilePath = "",
                qInit = "",
                oAnsExe = "",
                oExeFile = "", oMainFileName = "", qClass = "A"
            };
        }

        /// <summary>
        /// 根据题号得到试题的完整信息
        /// </summary>
        /// <param name="iPaper"></param>
        /// <returns></returns>
        private CurPaper getPaperComplete(CurPaper iPaper)
        {
            // Question number 0 marks an empty slot and gets the placeholder.
            if (iPaper.qNo == 0)
            {
                //对于编号为0的试题 认为是空白题目
                return getDefaultCurPaper(iPaper);
            }
            #region 选择题题目信息的补全

            // A class whose first letter is A, B or C is a choice question; every other class
            // takes the operation branch.
            if (QuesClassService.IsChoiceQues(iPaper.qClass))
            {
                // 选择题个性信息的完善
                QChoice choice = QuestionService.GetChoiceByQnoClassXml(iPaper.qClass, iPaper.qNo);
                iPaper.qId = choice.qId;
                iPaper.choiceA = choice.choiceA;
                iPaper.choiceB = choice.choiceB;
                iPaper.choiceC = choice.choiceC;
                iPaper.choiceD = choice.choiceD;
                iPaper.qCaption = choice.qCaption;
                iPaper.qTitle = choice.qTitle;
                iPaper.qStAnswer = choice.qStAnswer;
                iPaper.qAnalysis = choice.qAnalysis;
                // Choice questions use the user's root folder directly, with no per-class
                // subfolder.
                iPaper.oFilePath = CommonData.userPath;
                iPaper.qInit = choice.qInit;
                iPaper.qFileList = choice.qFileList;
            }

            #endregion 选择题题目信息的补全

            #region 建立操作题
            else
            {
                // 非选择题均为操作题
                QOperation question = QuestionService.GetOprationInfoNoFile(iPaper.qClass, iPaper.qNo);
                // A missing operation record or class gives a placeholder that keeps the slot's
                // position and score.
                if (question == null)
                {
                    return getDefaultCurPaper(iPaper);
                }
                QuesClass quesclass = QuesClassService.GetQuesClassInfoByClass(iPaper.qClass);
                if (quesclass == null)
                {
                    return getDefaultCurPaper(iPaper);
                }
                iPaper.qCaption = question.qCaption;
                iPaper.qId = question.qId;
                iPaper.qStAnswer = question.qStAnswer;
                iPaper.qAnalysis = question.qAnalysis;
                iPaper.qInit = question.qInit;
                // The folder is resolved before the title is built, because the %kspath%
                // substitution below uses it.
                iPaper.oFilePath = getFullMainFolder(iPaper);
                iPaper.oExeFile = quesclass.qExeName;
                iPaper.oAnsExe = quesclass.qAnsExe;
                iPaper.qBack1 = question.qBack1;
                string mainFileName = question.oMainFileName;
                iPaper.oMainFileName = mainFileName;
                #region 获取特殊编程题方法
                // A main file name starting with "EX@" and at least 9 characters long names a
                // program. Characters 3 to 8 plus the text read from a data file become the
                // executable, and the main file name becomes "0". That "0" is also what %ksfile%
                // receives.
                if (mainFileName.Length >= 9 && mainFileName.Substring(0, 3) == "EX@")
                {
                    //获取扩展名
                    string extension = FileSystemOperation.ReadSingleFile(CommonData.dataPath + "zxappex.zip", "GB2312");
                    iPaper.oExeFile = mainFileName.Substring(3, 6) + extension;
                    iPaper.oMainFileName = "0";
                }
                #endregion
                #region 获取题目完整信息
                // A class prefix or postfix shorter than 3 characters counts as absent.
                string prefix = quesclass.qPrefix;
                string postfix = quesclass.qPostfix;
                if (quesclass.qPrefix.Length < 3)
                {
                    prefix = "";
                }
                if (quesclass.qPostfix.Length < 3)
                {
                    postfix = "";
                }
                //含有不是后缀和不是前缀的内容，需要替换这两个标识的
                if (question.qTitle.IndexOf("[nopost]") >= 0)
                {
                    postfix = "";
                }
                if (question.qTitle.IndexOf("[nopre]") >= 0)
                {
                    prefix = "";
                }
                // "[nopost]" or "[nopre]" in a title suppresses the class postfix or prefix. The
                // markers are then removed from the loaded question's own title before the parts
                // are joined.
                question.qTitle = question.qTitle.Replace("[nopost]", "").Replace("[nopre]", "");
                string qTitle = prefix + question.qTitle + postfix;
                // %kspath% and %userpath% are filled without their trailing backslash, so
                // templates can add their own separator.
                qTitle = qTitle.Replace("%kspath%", StringOper.DelRightChar(iPaper.oFilePath, '\\'));
                qTitle = qTitle.Replace("%userpath%", StringOper.DelRightChar(CommonData.userPath, '\\'));
                qTitle = qTitle.Replace("%ksfile%", iPaper.oMainFileName);
                // %*% is replaced only when the userSet2Path system value is non-empty; otherwise
                // it stays in the title as written.
                string userSet2Path = SysParaService.GetSysValue("userSet2Path");
                if (userSet2Path != "")
                {
                    qTitle = qTitle.Replace("%*%", userSet2Path);
                }
                iPaper.qTitle = qTitle;
                iPaper.qFileList = question.qFileList;
                #endregion
            }

            #endregion 建立操作题
            return iPaper;
        }

        /// <summary>
        /// 获取操作题完整的目录 兼容【学号】和【考生号】
        /// </summary>
        /// <returns></returns>
        private string getFullMainFolder(CurPaper iPaper)
        {
            string userPath = CommonData.userPath + "\\";
            string folderpath;
            // This assumes the class exists; getPaperComplete checks that before calling.
            string pathstr = QuesClassService.GetQuesClassInfoByClass(iPaper.qClass).qSubPath.Trim();
            #region 处理此目录 如果是$符号开头 则为绝对路径
            // Only the first token found among [rand], [ksno], [examno], [quesno] and [qno] is
            // replaced, in that order of priority. For [rand], the character after the token gives
            // a length: a value of 0 or less becomes 4, and anything above 10 becomes 10. Text
            // after that character is dropped, and the part before the token is followed by
            // StringOper's random value of that length.
            if (pathstr.IndexOf("[rand]") >= 0)
            {
                int num = StringOper.ObjectToInt(StringOper.GetLeftStr(StringOper.GetRightStr(pathstr, "[rand]"), 1));
                if (num <= 0) { num = 4; }
                if (num > 10) { num = 10; }
                pathstr = StringOper.GetLeftStr(pathstr, "[rand]") + StringOper.StrToNum(StringOper.InitRandNum(num));
            }
            else if (pathstr.IndexOf("[ksno]") >= 0)
            {
                pathstr = pathstr.Replace("[ksno]", CommonData.curUser.userNo);
            }
            else if (pathstr.IndexOf("[examno]") >= 0)
            {
                // Uses the current exam number trimmed or padded to 4 characters.
                pathstr = pathstr.Replace("[examno]", StringOper.GetRightFixLength(CommonData.curExamNo, 4));
            }
            else if (pathstr.IndexOf("[quesno]") >= 0)
            {
                // The slot's 1-based position padded to 2 characters, so cNo 4 gives "05".
                pathstr = pathstr.Replace("[quesno]", StringOper.GetRightFixLength(iPaper.cNo + 1, 2));
            }
            else if (pathstr.IndexOf("[qno]") >= 0)                   //qno表示题号的固定长度2位 小于10补0
            {
                pathstr = pathstr.Replace("[qno]", StringOper.GetRightFixLength(iPaper.qNo, 2));
            }
            // An empty sub-path or "0" means the user's root folder. A leading "$" marks an
            // absolute path, so "$D:\work" gives "D:\work\". Anything else is relative to the user
            // folder.
            if (pathstr == null || pathstr == "0" || pathstr.Length < 1)
            {
                folderpath = userPath + "\\";
            }
            else if (pathstr.Substring(0, 1) == "$")
            {
                folderpath = (pathstr.Substring(1) + "\\");
            }
            else
            {
                folderpath = userPath + pathstr + "\\";
            }
            string userSet2Path = SysParaService.GetSysValue("userSet2Path");
            if (userSet2Path != "")
            {
                folderpath = folderpath.Replace("%*%", userSet2Path);
            }
            // Runs twice so that three or four backslashes in a row, such as those from userPath
            // plus an added separator, shrink to one.
            folderpath = folderpath.Replace("\\\\", "\\");
            folderpath = folderpath.Replace("\\\\", "\\");
            //有qnopath.ini且为1 则采用路径中没有_1 则自动添加 这是为了让班编号与题号不一致的时候的处理
            if (FileSystemOperation.ReadSingleFile(Application.StartupPath + "\\qnopath.ini", "GB2312") == "1")
            {
                string nostr = "_" + (iPaper.cNo + 1) + "\\";
                if (folderpath.IndexOf(nostr) < 0)
                {
                    folderpath = StringOper.DelRightChar(folderpath, '\\');
                    folderpath += nostr;
                }
            }
            #endregion
            return folderpath;
        }

    }
}
