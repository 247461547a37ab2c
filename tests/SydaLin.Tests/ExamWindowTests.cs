using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BLL;
using Common;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // 考试窗口：像考生那样从主窗口的单元页、考场页开始练习或考试，作答、交卷，看成绩文件和表格行
    public class ExamWindowTests : IDisposable
    {
        FrmCover cover;

        public ExamWindowTests()
        {
            TestEnv.Reset();
            foreach (int eNo in new[] { 0, 2000, 3000, 4000, 5000, 6000 })
            {
                File.Delete(ScoreFile(eNo));
            }
            cover = new FrmCover(); // 与 Program 相同
            cover.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            CommonData.isJiaoJuan = true; // 关窗口时不再询问交卷
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != cover).ToList())
            {
                f.Close();
            }
            cover.Close();
        }

        static string ScoreFile(int eNo)
        {
            return CommonData.ksdataPath + (eNo + 300000) + ".rar";
        }

        static T Ctl<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        static Form OpenForm(string name)
        {
            return Application.OpenForms.Cast<Form>().Single(f => f.Name == name);
        }

        // 点表格的一格：先选中该格，再调主窗口的 CellClick 处理
        void ClickCell(string grid, int col, int row)
        {
            DataGridView g = Ctl<DataGridView>(cover, grid);
            g.CurrentCell = g.Rows[row].Cells[col];
            typeof(FrmCover).GetMethod(grid + "_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(cover, new object[] { g, new DataGridViewCellEventArgs(col, row) });
        }

        void SelectTab(string page)
        {
            Ctl<TabControl>(cover, "tabControl1").SelectedTab = Ctl<TabPage>(cover, page);
        }

        // 单元页：选单元，点第一项的“开始练习”
        Form StartUnit(int uNo, string window)
        {
            SelectTab("tabPageUnit");
            ClickCell("dGridUnitList", Ctl<DataGridView>(cover, "dGridUnitList").Columns["uName"].Index, uNo);
            ClickCell("dGridUnitDetail", Ctl<DataGridView>(cover, "dGridUnitDetail").Columns.Count - 1, 0);
            Assert.False(cover.Visible);
            return OpenForm(window);
        }

        // 选择题依次点选各字母，填空题各空以 | 分隔
        static void Answer(Form exam, string ans)
        {
            if (Ctl<FlowLayoutPanel>(exam, "flpBlanks").Visible)
            {
                string[] blanks = ans.Split('|');
                for (int i = 0; i < blanks.Length; i++)
                {
                    Ctl<TextBox>(exam, "txtBlank" + (i + 1)).Text = blanks[i];
                }
            }
            else
            {
                foreach (char c in ans)
                {
                    Ctl<CheckBox>(exam, "chk" + c).Checked = true;
                }
            }
        }

        // 单元练习交卷后：各题得分、窗口上的总分、成绩文件（时间,最高分,最后分,次数）、主窗口表格行，关窗口回到主窗口
        void CheckHandIn(Form exam, float[] scores, int eNo)
        {
            ((IFrmOperaExam)exam).JiaoJuan();
            Assert.Equal(scores, CommonData.curPaperList.Select(p => p.uScore));
            string total = scores.Sum().ToString("0.##");
            Assert.Equal("得分：" + total, Ctl<Label>(exam, "lblScore").Text);
            string[] line = FileSystemOperation.ReadSingleFile(ScoreFile(eNo)).Split(',');
            Assert.Equal(new[] { total, total, "1" }, line.Skip(1));
            DataGridViewRow row = Ctl<DataGridView>(cover, "dGridUnitDetail").Rows[eNo % 1000];
            Assert.Equal(line, new[] { "eLastTime", "eGoodScore", "eLastScore", "eDoTimes" }.Select(c => Convert.ToString(row.Cells[c].Value)));
            exam.Close();
            Assert.True(cover.Visible);
        }

        [Fact]
        public void FrmMainExam_PractisesMultipleChoiceTrueFalseAndFillInUnits()
        {
            // 单元号，各题作答（第4题都空着），各题得分
            var cases = new[]
            {
                Tuple.Create(1, new[] { "DBA", "B", "ACD", "" }, new[] { 25f, 0, 25, 0 }),             // 多选：答案 ABD BC ACD BCD
                Tuple.Create(2, new[] { "BA", "A", "A", "" }, new[] { 25f, 0, 25, 0 }),                // 判断：答案 A B A B，后点的替换先点的
                Tuple.Create(3, new[] { "控制器|内存", "13", "Y", "" }, new[] { 12.5f, 25, 0, 0 }),   // 填空：各空按位置评
            };
            foreach (var c in cases)
            {
                Form exam = StartUnit(c.Item1, "FrmMainExam");
                Assert.Equal("1. " + CommonData.AllUnitList[c.Item1].uName + "一[单元]", exam.Text);
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(i, CommonData.curQuesId);
                    Answer(exam, c.Item2[i]);
                    Ctl<Button>(exam, "btnNext").PerformClick();
                }
                Assert.Equal(new[] { 1, 1, 1, 0 }, CommonData.curPaperList.Select(p => p.uState));
                if (c.Item1 == 2)
                {
                    Assert.Equal("A", CommonData.curPaperList[0].uAnswer);
                    Assert.False(Ctl<CheckBox>(exam, "chkC").Visible);
                }
                CheckHandIn(exam, c.Item3, (c.Item1 + 1) * 1000);
            }
        }

        [Fact]
        public void FrmMTyper_PractisesTheTypingUnit()
        {
            Form exam = StartUnit(4, "FrmMTyper");
            Assert.Contains("Practice makes perfect.", Ctl<RichTextBox>(exam, "rtbQues").Text);
            string[] typed = { "Practice makes perfect.", "信息技术改变了人们的学校和生活方试。", "Knowledge is power.", "" };
            for (int i = 0; i < 4; i++)
            {
                Ctl<TextBox>(exam, "txtTyping").Text = typed[i];
                Ctl<Button>(exam, "btnNext").PerformClick();
            }
            Assert.Equal(3, ExamPub.GetAlreadyCount());
            CheckHandIn(exam, new[] { 25f, 22.22f, 25, 0 }, 5000); // 第2题原文18字错2字
            Assert.Contains("正确16字", CommonData.curPaperList[1].uErrInfo);
        }

        [Fact]
        public void FrmMOpertion_PractisesTheWindowsUnitOnThePreparedFolders()
        {
            Form exam = StartUnit(5, "FrmMOpertion");
            string[] dir = CommonData.curPaperList.Select(p => p.oFilePath.Replace('\\', '/')).ToArray();
            Assert.Equal(CommonData.userPath.Replace('\\', '/') + "01/", dir[0]);
            Assert.True(File.Exists(dir[0] + "草稿.txt") && File.Exists(dir[0] + "临时.tmp"));
            Assert.True(File.Exists(dir[1] + "资料/通知.txt") && Directory.Exists(dir[2] + "垃圾"));

            // 第1题全对；第2题做了新建和复制，没移动；第3题只新建了“音乐”，重命名错了；第4题没做
            Directory.CreateDirectory(dir[0] + "作业");
            File.Move(dir[0] + "草稿.txt", dir[0] + "定稿.txt");
            File.Delete(dir[0] + "临时.tmp");
            File.WriteAllText(dir[1] + "班级.txt", "高一（1）班");
            File.Copy(dir[1] + "资料/通知.txt", dir[1] + "备份/通知.txt");
            Directory.CreateDirectory(dir[2] + "音乐");
            Directory.Move(dir[2] + "旧照片", dir[2] + "相片");
            for (int i = 0; i < 3; i++)
            {
                Ctl<Button>(exam, "btnDone").PerformClick();
                Ctl<Button>(exam, "btnNext").PerformClick();
            }
            Assert.Equal(3, ExamPub.GetAlreadyCount());

            CheckHandIn(exam, new[] { 25f, 20, 5, 0 }, 6000);
            Assert.Contains("×第3小题移动“日记.txt”设置有误", CommonData.curPaperList[1].uErrInfo);
        }

        [Fact]
        public void FrmLogin_TakesMockExamZeroInFullExamModeAndInMockMode()
        {
            SelectTab("tabPageExam");
            DataGridView grid = Ctl<DataGridView>(cover, "dGridExamList");
            ClickCell("dGridExamList", grid.Columns.Count - 1, 0);
            Ctl<Button>(OpenForm("FrmLogin"), "btnCancel").PerformClick();
            Assert.True(cover.Visible);

            int times = 0;
            foreach (examType mode in new[] { examType.kaoshi, examType.moni })
            {
                Ctl<CheckBox>(cover, "chckExamStyle").Checked = mode == examType.kaoshi;
                Ctl<CheckBox>(cover, "checkPing").Checked = mode == examType.moni; // 显示评分详情：全真考试时未勾选
                ClickCell("dGridExamList", grid.Columns.Count - 1, 0);
                Form login = OpenForm("FrmLogin");
                Assert.Equal("考试名称：模拟考试一", Ctl<Label>(login, "lblExam").Text);
                Ctl<Button>(login, "btnStart").PerformClick();
                Form exam = OpenForm("FrmMainExam");
                Assert.Equal(mode, CommonData.examType);
                Assert.Equal(new[] { "A1", "A1", "A1", "A1", "B1", "B1", "X1" }, CommonData.curPaperList.Select(p => p.qClass));

                // 单选 对 错 对 空，多选 对 错，Windows操作题全对：10+10+15+30
                string[] ans = CommonData.curPaperList.Take(6).Select(p => p.qStAnswer).ToArray();
                ans[1] = ans[1] == "A" ? "B" : "A";
                ans[3] = "";
                ans[5] = "A";
                for (int i = 0; i < 6; i++)
                {
                    Answer(exam, ans[i]);
                    Ctl<Button>(exam, "btnNext").PerformClick();
                }
                Assert.True(Ctl<Panel>(exam, "panOper").Visible);
                string dir = CommonData.curPaperList[6].oFilePath.Replace('\\', '/');
                Directory.CreateDirectory(dir + "作业");
                File.Move(dir + "草稿.txt", dir + "定稿.txt");
                File.Delete(dir + "临时.tmp");
                Ctl<Button>(exam, "btnDone").PerformClick();

                ((IFrmOperaExam)exam).JiaoJuan();
                times++;
                Assert.Equal(new[] { 10f, 0, 10, 0, 15, 0, 30 }, CommonData.curPaperList.Select(p => p.uScore));
                Assert.Equal("得分：65", Ctl<Label>(exam, "lblScore").Text);
                Assert.Equal(new[] { "65", "65", times.ToString() }, FileSystemOperation.ReadSingleFile(ScoreFile(0)).Split(',').Skip(1));
                Assert.Equal(times, grid.Rows[0].Cells["eDoTimes"].Value);
                // 全真考试交卷后锁定作答、不显示解析；模拟考试可看解析；勾选了显示评分详情才有评分详情
                bool full = mode == examType.kaoshi;
                Assert.Equal(!full, Ctl<Panel>(exam, "panOper").Enabled);
                Assert.Equal(!full, Ctl<RichTextBox>(exam, "rtbQues").Text.Contains("试题解析"));
                Assert.Equal(!full, Ctl<RichTextBox>(exam, "rtbQues").Text.Contains("【评分详情】"));
                exam.Close();
                Assert.True(cover.Visible);
            }
        }

        [Theory]
        [InlineData("A1", "C", "C", 25f)]
        [InlineData("A1", "C", "D", 0f)]
        [InlineData("B1", "ABD", "DBA", 25f)] // 多选不计顺序
        [InlineData("B1", "ABD", "AB", 0f)]   // 少选、多选都不得分
        [InlineData("B1", "ABD", "ABCD", 0f)]
        [InlineData("C1", "A", "A", 25f)]
        [InlineData("C1", "B", "A", 0f)]
        public void ChoiceGrading_SingleMultipleAndTrueFalse(string qClass, string key, string answer, float score)
        {
            CurPaper p = new CurPaper { qClass = qClass, qStAnswer = key, uAnswer = answer, qScore = 25 };
            Assert.Equal(score, new PingFenMethod().PingSingleFen(p).uScore);
            Assert.StartsWith(score > 0 ? "√" : "×", p.uErrInfo);
        }

        [Theory]
        [InlineData("控制器|CPU", 25f)]
        [InlineData("控制器|中央处理器", 25f)]
        [InlineData("CPU|控制器", 0f)]   // 答案对、位置错
        [InlineData("|cpu", 12.5f)]
        [InlineData("控制器", 12.5f)]
        [InlineData("", 0f)]
        public void FillInGrading_EachBlankIsMatchedByPosition(string answer, float score)
        {
            CurPaper p = new CurPaper { qClass = "Y1", qNo = 1, qScore = 25, uAnswer = answer,
                qStAnswer = "1,1,#=,1,,控制器,填空◎2,1,IF,2,,CPU~中央处理器,填空" };
            Assert.Equal(score, new PingFenMethod().PingSingleFen(p).uScore);
        }

        [Theory]
        [InlineData("Knowledge is power.", "Knowledge is power.", 25f)]
        [InlineData("Knowledge is power.", "Knowledge is powor.", 23.68f)] // 19字对18字
        [InlineData("Knowledge is power.", "Knowledge\r\n is power.", 25f)] // 换行不计
        [InlineData("第一行◎第二行", "第一行第二行", 25f)]                   // 多行原文
        [InlineData("Knowledge is power.", "Knowledge", 11.84f)]
        [InlineData("Knowledge is power.", "", 0f)]
        public void TypingGrading_ShareOfCharactersTypedRight(string text, string typed, float score)
        {
            CurPaper p = new CurPaper { qClass = "Z1", qTitle = text, uAnswer = typed, qScore = 25 };
            typeof(FrmMTyper).GetMethod("PingTyping", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { p });
            Assert.Equal(score, new PingFenMethod().PingSingleFen(p).uScore);
        }
    }
}
