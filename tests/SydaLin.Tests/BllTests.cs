using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using BLL;
using BLL.TDAL;
using Common;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // BLL 部分：系统参数、组卷、题目初始化、成绩、收藏与选择题评分，走主窗口调用它们的路径
    public class BllTests
    {
        static string ZD = Path.Combine(TestEnv.SP, "zxrddata", "zxrditdata");

        public BllTests()
        {
            TestEnv.Reset();
        }

        // 随程序发布的选择题：题号 → （四个选项，正确选项的文字）
        static Dictionary<int, Tuple<string[], string>> ShippedChoices()
        {
            return XDocument.Load(Path.Combine(ZD, "289101.rar")).Root.Elements("Choice").ToDictionary(
                c => (int)c.Element("qNo"),
                c =>
                {
                    string[] ch = "ABCD".Select(l => (string)c.Element("choice" + l)).ToArray();
                    return Tuple.Create(ch, ch["ABCD".IndexOf((string)c.Element("qStAnswer"))]);
                });
        }

        static List<CurPaper> UnitPaper()
        {
            CommonData.AllUnitList = new UnitInfoManager().GetUnitList();
            UnitDetail detail = UnitInfoManager.GetUnitDetailByNo(0)[0];
            new PaperManager().GetCurPaperDataList(new ExaminationManager().GetExamByUnitDetail(detail));
            return CommonData.curPaperList;
        }

        [Fact]
        public void SysPara_EachKeyIsReadFromTheFileItBelongsTo()
        {
            string f20 = Path.Combine(TestEnv.SP, "289020.rar");
            string f21 = Path.Combine(TestEnv.SP, "289021.rar");
            try
            {
                File.AppendAllText(Path.Combine(ZD, "289023.rar"), "\r\nnotice:N23\r\nsWeiXin1:W23\r\n", Encoding.UTF8);
                File.WriteAllText(f20, "sydalin:289020\r\nnotice:N20\r\nsWeiXin1:W20\r\ntypeTime:99\r\n", Encoding.UTF8);
                File.WriteAllText(f21, "sydalin:289021\r\nnotice:N21\r\nsWeiXin1:W21\r\ntypeTime:98\r\n", Encoding.UTF8);
                Assert.Equal("N20", SysParaManager.GetSysValue("notice"));
                Assert.Equal("W21", SysParaManager.GetSysValue("sWeiXin1"));
                Assert.Equal("30", SysParaManager.GetSysValue("typeTime"));
                Assert.Equal("", SysParaManager.GetSysValue("noSuchKey"));

                // 程序目录下的文件首行没有 sydalin 就不用它：289020 → 289021，程序目录 289021 → zxrditdata 里的
                File.WriteAllText(f20, "other\r\nnotice:N20\r\n", Encoding.UTF8);
                Assert.Equal("N21", SysParaManager.GetSysValue("notice"));
                File.WriteAllText(f21, "other\r\nnotice:N21\r\nsWeiXin1:W21\r\n", Encoding.UTF8);
                Assert.Equal("欢迎使用信息技术考试练习系统！", SysParaManager.GetSysValue("notice"));
                Assert.Equal("gallaro", SysParaManager.GetSysValue("sWeiXin1"));
            }
            finally
            {
                File.Delete(f20);
                File.Delete(f21);
            }
        }

        [Fact]
        public void Paper_FromTheShippedExamAndUnitItem_HasTheQuestionsScoresAndMatchingAnswers()
        {
            Dictionary<int, Tuple<string[], string>> bank = ShippedChoices();
            CommonData.userPath = Path.Combine(Path.GetTempPath(), "bll_ks") + "\\";

            CommonData.AllExamList = new ExaminationManager().GetExamList();
            Assert.Equal(7, new PaperManager().GetCurPaperDataList(new ExaminationManager().GetExamByNo(0)));
            Assert.Equal(600, CommonData.remainingTime);
            Assert.Equal(30, CommonData.remainYpyeTime);
            Assert.True(File.Exists(Path.Combine(TestEnv.SP, "examstart.ini")));
            Assert.Equal(new[] { "B1", "B1", "X1" }, CommonData.curPaperList.Skip(4).Select(p => p.qClass).ToArray());
            CheckPaper(CommonData.curPaperList.Take(4).ToList(), new[] { 2, 4, 6, 8 }, 0, bank, 10f);

            CheckPaper(UnitPaper(), new[] { 1, 2, 3, 4, 5 }, 1000, bank, 20f);

            // 题型表里没有的题型：该题是占位题，仍在自己的位置、大题里，分值不变
            new PaperManager().GetCurPaperDataList(new Examination { eNo = 3000, eQNoList = "1,2", eClassList = "A1,K1", eValueList = "40,60",
                eTime = 600, eTypeList = "A1,K1", eTypeNum = "1,1" });
            CurPaper k = CommonData.curPaperList[1];
            Assert.Equal(new object[] { 1, 1, 1, "操作题", 60f, 3000, "没有这个题目" },
                new object[] { k.cNo, k.qBigNo, k.qHerNo, k.qBigClassName, k.qScore, k.eNo, k.qStAnswer });
        }

        static void CheckPaper(List<CurPaper> paper, int[] qNos, int eNo, Dictionary<int, Tuple<string[], string>> bank, float score)
        {
            Assert.Equal(qNos, paper.Select(p => p.qNo).ToArray());
            for (int i = 0; i < paper.Count; i++)
            {
                CurPaper p = paper[i];
                Assert.Equal(i, p.cNo);
                Assert.Equal(i + 1, p.qHerNo);
                Assert.Equal("A1", p.qClass);
                Assert.Equal("单项选择题", p.qBigClassName);
                Assert.Equal(score, p.qScore);
                Assert.Equal(eNo, p.eNo);
                Assert.Equal(CommonData.userPath, p.oFilePath);
                string[] choices = { p.choiceA, p.choiceB, p.choiceC, p.choiceD };
                Assert.Equal(bank[p.qNo].Item1.OrderBy(c => c), choices.OrderBy(c => c));
                Assert.Equal(bank[p.qNo].Item2, choices["ABCD".IndexOf(p.qStAnswer)]);
                Assert.EndsWith("答案为" + p.qStAnswer + "。", p.qAnalysis);
            }
        }

        [Fact]
        public void InitOperFile_RunsTheQInitCommandsInTheExamineeFolder()
        {
            string ks = Path.Combine(Path.GetTempPath(), "bll_ks");
            if (Directory.Exists(ks))
            {
                Directory.Delete(ks, true);
            }
            File.WriteAllText(Path.Combine(ZD, "289035.rar"), File.ReadAllText(Path.Combine(ZD, "289035.rar")).Replace("</QuesClasss>",
                "<QuesClass><qId>2</qId><qClass>X9</qClass><qCName>Windows操作题</qCName><qAnsExe>0</qAnsExe><qExeName>W</qExeName>"
                + "<qExeShortName>NULL</qExeShortName><qRegKeyPath>0</qRegKeyPath><qExtension>0</qExtension><qPingMethod>0</qPingMethod>"
                + "<qScore>60</qScore><qNumber>1</qNumber><qTime>600</qTime><qSubPath>0</qSubPath><qPrefix>0</qPrefix><qPostfix>0</qPostfix>"
                + "<qNumCode>02</qNumCode><qDemo>0</qDemo></QuesClass></QuesClasss>"), Encoding.UTF8);
            File.WriteAllText(Path.Combine(ZD, "020101.rar"), "*********----qTitle----*******\r\n整理考生文件夹。\r\n"
                + "*********----qInit----*******\r\nMD@新建文件夹\r\nMDsub@深层\r\nMF@说明.txt#第一行|第二行\r\nMFsub@a.txt#内容\r\n"
                + "CF@题库.xml#289101.rar\r\nDE@旧.txt\r\n", Encoding.UTF8);
            CommonData.AllQClassList = new QuesClassManager().GetQClassList();
            CommonData.userPath = ks + "\\";
            Directory.CreateDirectory(ks);
            File.WriteAllText(Path.Combine(ks, "旧.txt"), "x");

            new PaperManager().GetCurPaperDataList(new Examination { eNo = 2000, eQNoList = "1", eClassList = "X9", eValueList = "60",
                eTime = 600, eTypeList = "X9", eTypeNum = "1" });
            new PaperManager().initDataFile();

            Assert.Equal("整理考生文件夹。", CommonData.curPaperList[0].qTitle);
            Assert.True(Directory.Exists(Path.Combine(ks, "新建文件夹")));
            Assert.True(Directory.Exists(Path.Combine(ks, "sub", "深层")));
            Assert.Equal(new[] { "第一行", "第二行" }, FileSystemOperation.ReadMultiFileToList(Path.Combine(ks, "说明.txt")).ToArray());
            Assert.Equal("内容", FileSystemOperation.ReadSingleFile(Path.Combine(ks, "sub", "a.txt")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(ZD, "289101.rar")), File.ReadAllBytes(Path.Combine(ks, "题库.xml")));
            Assert.False(File.Exists(Path.Combine(ks, "旧.txt")));
            Assert.Equal("[finishdatafile]", CommonData.tmpString);

            // 选择题可以没有考生文件夹
            Assert.Equal(1, new InitOperationManager().InitOperFile(new CurPaper { qClass = "A1", oFilePath = "" }));
            Assert.Equal(1, new InitOperationManager().InitOperFile(new CurPaper { qClass = "A1" }));
        }

        [Fact]
        public void Score_SavedTwice_KeepsTheBestAndCountsTheTries()
        {
            string file = CommonData.ksdataPath + "301000.rar";
            File.Delete(file);
            try
            {
                Assert.Equal("还未作答！", UserScoreManager.GetUserScoreByeNo(1000).eLastTime);
                CommonData.examType = examType.单元;
                CommonData.curExamination = new Examination { eNo = 1000, eLastScore = 80 };
                new ExamPub().SaveScore();
                CommonData.curExamination.eLastScore = 60;
                new ExamPub().SaveScore();

                string[] line = FileSystemOperation.ReadSingleFile(file).Split(',');
                Assert.Equal(new[] { "80", "60", "2" }, line.Skip(1));
                UserScore s = UserScoreManager.GetUserScoreByeNo(1000);
                Assert.Equal(line[0], s.eLastTime);
                Assert.Equal(80.0, s.eGoodScore);
                Assert.Equal(60.0, s.eLastScore);
                Assert.Equal(2, s.eDoTimes);
                CommonData.AllUnitList = new UnitInfoManager().GetUnitList();
                Assert.Equal(80.0, UnitInfoManager.GetUnitDetailByNo(0)[0].eGoodScore);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SignQues_MarksAndUnmarksQuestionsAndThePaperShowsTheMarks()
        {
            string file = CommonData.ksdataPath + "5555A1.rar";
            File.Delete(file);
            try
            {
                SignQuesService.AddSignByClass("A1", "3");
                SignQuesService.AddSignByClass("A1", "5");
                SignQuesService.AddSignByClass("A1", "3");
                List<SignQuesSim> all = SignQuesService.getAllSignQuess();
                Assert.Equal(new[] { 3, 5 }, all.Select(q => q.qNo));
                Assert.Equal("1KB等于（   ）字节。", all[0].qTitle);
                Assert.Equal("单项选择题", all[0].qCName);
                Assert.Equal(new[] { false, false, true, false, true }, UnitPaper().Select(p => p.uSign));

                SignQuesService.DelSignByClass("A1", "3");
                Assert.False(SignQuesService.IsSignByClassNo("A1", "3"));
                Assert.Equal(new[] { 5 }, SignQuesService.getAllSignQuess().Select(q => q.qNo));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PingSingleFen_ChoiceQuestion_FullScoreForTheRightAnswerElseZero()
        {
            CurPaper p = UnitPaper()[0];
            string right = p.qStAnswer;
            string wrong = right == "A" ? "B" : "A";

            p.uAnswer = right;
            Assert.Equal(20f, new PingFenMethod().PingSingleFen(p).uScore);
            Assert.StartsWith("√", p.uErrInfo);
            Assert.True(CommonData.isJiaoJuan);

            p.uAnswer = ((int)Math.Pow(2, "ABCD".IndexOf(right))).ToString(); // 界面也可能给位掩码
            Assert.Equal(20f, new PingFenMethod().PingSingleFen(p).uScore);

            p.uAnswer = wrong;
            Assert.Equal(0f, new PingFenMethod().PingSingleFen(p).uScore);
            Assert.Contains("参考答案为：" + right + " 考生答案为：" + wrong, p.uErrInfo);

            p.qScore = 0;
            p.uAnswer = right;
            Assert.Equal("无此题！", new PingFenMethod().PingSingleFen(p).uErrInfo);
            Assert.Equal(0f, p.uScore);

            // 多选题答案存为位掩码：10 = BD
            CurPaper m = new CurPaper { qClass = "B1", qScore = 10, qStAnswer = "10", uAnswer = "DB" };
            Assert.Equal(10f, new PingFenMethod().PingSingleFen(m).uScore);
            m.uAnswer = "D";
            Assert.Contains("参考答案为：BD 考生答案为：D", new PingFenMethod().PingSingleFen(m).uErrInfo);
        }

        [Fact]
        public void PingSingleFen_OperationQuestionWithoutAnswerRules_ScoresZero()
        {
            CurPaper x = new CurPaper { qClass = "X1", qScore = 10, qStAnswer = null };
            Assert.Equal(0f, new PingFenMethod().PingSingleFen(x).uScore);
        }
    }

    // 评分规则的比较，每类比较方式一组
    public class PingRuleTests
    {
        [Theory]
        [InlineData("==", "Word", "Word", true)]
        [InlineData("==", "word", "Word", false)]
        [InlineData("#=", "W o RD", "word", true)]
        [InlineData("#=", "¥5", "￥5", true)]
        [InlineData("#=", "words", "word", false)]
        [InlineData("!=", "a", "b", true)]
        [InlineData("!=", "A", "a", false)]
        [InlineData("IN", "宋体", "黑体~宋体", true)]
        [InlineData("IN", "Arial", "arial~宋体", false)]
        [InlineData("IE", "Arial", "arial~宋体", true)]
        [InlineData("IG", "宋 体", "黑体~宋体", true)]
        [InlineData("IF", "A rial", "arial", true)]
        [InlineData("FE", "[Sheet1]$A$1", "[Sheet2]A1", true)]
        [InlineData("FE", "[Sheet1]A1", "[Sheet1]A2", false)]
        [InlineData("FE", "=SUM(A1:A5)", "=sum(a1:a5)", true)]
        [InlineData("FE", "=[Sheet1]A1", "=A1", true)]
        [InlineData("T=", "x", "x", false)]
        [InlineData("zz", " x ", "x", true)]
        public void Equality(string type, string user, string answer, bool expected)
        {
            Assert.Equal(expected, PingRule.ComPare(type, user, answer));
        }

        [Theory]
        [InlineData("<>", "15", "10::20", true)]
        [InlineData("<>", "25", "10::20", false)]
        [InlineData("<>", "abc", "10::20", false)]
        [InlineData("=2", "Left", "left::right", true)]
        [InlineData("=2", "RIGHT", "left::right", true)]
        [InlineData("=2", "middle", "left::right", false)]
        [InlineData("N=", "20", "10::20", true)]
        [InlineData("N=", "15", "10::20", false)]
        public void Ranges(string type, string user, string answer, bool expected)
        {
            Assert.Equal(expected, PingRule.ComPare(type, user, answer));
        }

        [Theory]
        [InlineData("->", "计算机考试", "考试", true)]
        [InlineData("->", "计算机", "考试", false)]
        [InlineData("!>", "计算机", "考试", true)]
        [InlineData("<-", "考试", "计算机考试", true)]
        [InlineData("<!", "考试", "计算机考试", false)]
        [InlineData("E2", "Red green blue", "RED~blue~pink", true)]
        [InlineData("E3", "Red green blue", "RED~blue~pink", false)]
        [InlineData("F1", "Red Green", "redgreen", true)]
        [InlineData("G1", "Red Green", "redgreen", false)]
        [InlineData("U>", "red green", "blue~pink", true)]
        [InlineData("U>", "red green", "blue~green", false)]
        [InlineData("EU", "red green", "red##blue", true)]
        [InlineData("EU", "red green", "red##green", false)]
        [InlineData("A3", "ababab", "ab", true)]
        [InlineData("B2", "ababab", "ab", true)]
        [InlineData("C2", "ababab", "ab", false)]
        public void Contains(string type, string user, string answer, bool expected)
        {
            Assert.Equal(expected, PingRule.ComPare(type, user, answer));
        }

        [Theory]
        [InlineData("L>", "Hello world", "hello", true)]
        [InlineData("L>", "say hello", "hello", false)]
        [InlineData("R>", "Hello world", "WORLD", true)]
        [InlineData("R>", "world hello", "world", false)]
        [InlineData("R>", "ab", "abc", false)]
        [InlineData("R>", "abab", "ab", true)]
        [InlineData("<L", "hello", "Hello world", true)]
        [InlineData("<R", "world", "Hello world", true)]
        [InlineData("<R", "hello", "Hello world", false)]
        public void StartsAndEnds(string type, string user, string answer, bool expected)
        {
            Assert.Equal(expected, PingRule.ComPare(type, user, answer));
        }

        [Theory]
        [InlineData("N=", "12.0", "12", true)]
        [InlineData("N=", "12.5", "12", false)]
        [InlineData("D=", "100.5", "100", true)]
        [InlineData("D=", "102", "100", false)]
        [InlineData("M=", "104", "100", true)]
        [InlineData("M=", "106", "100", false)]
        [InlineData("<>", "11.5", "10##2", true)]
        [InlineData("<>", "12.5", "10##2", false)]
        [InlineData(">=", "10", "10", true)]
        [InlineData("<=", "11", "10", false)]
        [InlineData("D=", "abc", "100", false)]
        [InlineData("D=", "-100.5", "-100", true)]
        [InlineData("D=", "-105", "-100", false)]
        [InlineData("M=", "-140", "-100", false)]
        [InlineData("M=", "-5", "0", false)]
        public void NumbersWithTolerance(string type, string user, string answer, bool expected)
        {
            Assert.Equal(expected, PingRule.ComPare(type, user, answer));
        }

        [Theory]
        [InlineData("CR", "FF0000", "F00A00", true)]
        [InlineData("CR", "FF0000", "E00000", false)]
        [InlineData("CS", "FF0000", "FC0302", true)]
        [InlineData("CS", "FF0000", "FB0000", false)]
        [InlineData("CM", "00ff01", "FF0000~00FF00", true)]
        [InlineData("CM", "00ff05", "FF0000~00FF00", false)]
        [InlineData("CC", "0#FF0000_1#00FF00_2#0000FF_3#FFFFFF_4#000000", "0#FF0000_1#00FF00_2#0000FF_3#FFFFFF_4#808080", true)]
        [InlineData("CC", "0#FF0000_1#00FF00_2#0000FF_3#FFFFFF_4#000000", "0#FF0000_1#00FF00_2#0000FF_3#000000_4#808080", false)]
        [InlineData("CD", "0#FF0000_1#00FF00_2#0000FF_3#FFFFFF_4#000000", "0#FD0000_1#00FF00_2#0000FF_3#FFFFFF_4#000000", true)]
        [InlineData("CD", "0#FF0000_1#00FF00_2#0000FF_3#FFFFFF_4#000000", "0#FA0000_1#00FF00_2#0000FF_3#FFFFFF_4#000000", false)]
        [InlineData("CD", "0#00003F_1#00FF00_2#0000FF_3#FFFFFF_4#000000", "0#000040_1#00FF00_2#0000FF_3#FFFFFF_4#000000", true)]
        public void Colours(string type, string user, string answer, bool expected)
        {
            Assert.Equal(expected, PingRule.ComPare(type, user, answer));
        }
    }
}
