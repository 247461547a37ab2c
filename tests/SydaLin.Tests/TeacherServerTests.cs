using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BLL;
using BLL.TDAL;
using Common;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // 教师机模式：学生机的地址文件指向教师机（stubs/teacher-server，.ci/run 先启动它），
    // 题库由教师端的导入写进教师机数据库，学生机从那里读题型、单元、考场和题目文件，考试记录写回教师机
    public class TeacherServerTests : IDisposable
    {
        static string ZD = Path.Combine(TestEnv.SP, "zxrddata", "zxrditdata");
        static string Shipped = Path.Combine(TestEnv.OutDir, "zxrddata", "zxrditdata");
        static bool imported;
        FrmCover cover;

        public void Dispose()
        {
            if (cover != null)
            {
                CommonData.isJiaoJuan = true; // 关窗口时不再询问交卷
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != cover).ToList())
                {
                    f.Close();
                }
                cover.Close();
            }
        }

        // 教师端导入一次随程序发布的题库；学生机的题库文件夹清空，地址文件写教师机地址，再像程序启动时那样初始化
        static void Client()
        {
            if (!imported)
            {
                TestEnv.Reset();
                CommonData.conStringJiaoData = new StartData().GetConnStr("127.0.0.1");
                CommonData.isSerTeacher = true;
                new XmlToData().Xml2AllData();
                imported = true;
            }
            TestEnv.Reset(false);
            foreach (string f in Directory.GetFiles(ZD))
            {
                File.Delete(f);
            }
            File.WriteAllText(Path.Combine(TestEnv.SP, "serip.ini"), "127.0.0.1");
            new InitializationManager().AllInitSet();
            CommonData.AllQClassList = new QuesClassManager().GetQClassList();
        }

        static IEnumerable<string> ShippedNames(string file, string name)
        {
            return XDocument.Load(Path.Combine(Shipped, file + ".rar")).Root.Elements().Select(e => (string)e.Element(name));
        }

        static byte[] ShippedBytes(string fileCode)
        {
            return File.ReadAllBytes(Path.Combine(Shipped, fileCode + ".rar"));
        }

        static T Ctl<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        // 主窗口：选中表格的一格，再调它的 CellClick 处理
        void ClickCell(string grid, int col, int row)
        {
            DataGridView g = Ctl<DataGridView>(cover, grid);
            g.CurrentCell = g.Rows[row].Cells[col];
            typeof(FrmCover).GetMethod(grid + "_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(cover, new object[] { g, new DataGridViewCellEventArgs(col, row) });
        }

        DataGridView OpenTab(string page, string grid)
        {
            cover = new FrmCover();
            cover.Show();
            Application.DoEvents();
            Ctl<TabControl>(cover, "tabControl1").SelectedTab = Ctl<TabPage>(cover, page);
            return Ctl<DataGridView>(cover, grid);
        }

        static Form OpenForm(string name)
        {
            return Application.OpenForms.Cast<Form>().Single(f => f.Name == name);
        }

        [Fact]
        public void Start_WithTheAddressFile_ReadsClassesUnitsExamsAndSkinFromTheServer()
        {
            Client();
            Assert.True(CommonData.isSerTeacher);
            Assert.Equal("Server=127.0.0.1;Database=zxrdtser;Uid=root;Pwd=;CheckParameters=false;", CommonData.conStringJiaoData);
            Assert.Equal("ftp://127.0.0.1:5168/", CommonData.teacherFtpUrl);
            Assert.Equal("success_serData", new InitializationManager().GetConSuccess(CommonData.conStringJiaoData));

            // 系统参数文件从教师机的 FTP 取来；学生机没有题型、单元、考场文件，列表来自教师机数据库
            Assert.Equal(ShippedBytes("289023"), File.ReadAllBytes(Path.Combine(ZD, "289023.rar")));
            Assert.Equal(ShippedNames("289035", "qClass"), CommonData.AllQClassList.Select(q => q.qClass));
            Assert.Equal(ShippedNames("289036", "uName"), new UnitInfoManager().GetUnitList().Select(u => u.uName));
            Assert.Equal(ShippedNames("289037", "eName"), new ExaminationManager().GetExamList().Select(e => e.eName));
            Assert.DoesNotContain(new[] { "289035", "289036", "289037", "289038" }, f => File.Exists(Path.Combine(ZD, f + ".rar")));

            // 界面样式（考试窗口的颜色、考场的 btnBigList）来自教师机的 sysctrlface
            foreach (XElement x in XDocument.Load(Path.Combine(Shipped, "289038.rar")).Root.Elements())
            {
                SysCtrlFace c = SysCtrlFaceManager.GetCtrlFaceByName((string)x.Element("cName"));
                Assert.Equal((string)x.Element("cBackColor"), c.cBackColor.R + "," + c.cBackColor.G + "," + c.cBackColor.B);
                Assert.Equal((string)x.Element("cForeColor"), c.cForeColor.R + "," + c.cForeColor.G + "," + c.cForeColor.B);
                Assert.Equal((int)x.Element("cLeft"), c.cLeft);
                Assert.Equal((string)x.Element("cTag"), c.cTag);
            }
        }

        [Fact]
        public void PractiseUnit_QuestionsAndTheirFilesComeFromTheServer()
        {
            Client();
            DataGridView units = OpenTab("tabPageUnit", "dGridUnitList");
            Assert.Equal(ShippedNames("289036", "uName"), units.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["uName"].Value));

            // 单选题单元：题库文件 289101 从教师机取到学生机，试卷各题为题库中的题
            ClickCell("dGridUnitList", units.Columns["uName"].Index, 0);
            ClickCell("dGridUnitDetail", Ctl<DataGridView>(cover, "dGridUnitDetail").Columns.Count - 1, 0);
            Assert.Equal(ShippedBytes("289101"), File.ReadAllBytes(Path.Combine(ZD, "289101.rar")));
            Dictionary<int, string> bank = XDocument.Load(Path.Combine(Shipped, "289101.rar")).Root.Elements()
                .ToDictionary(c => (int)c.Element("qNo"), c => (string)c.Element("qTitle"));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, CommonData.curPaperList.Select(p => p.qNo));
            Assert.All(CommonData.curPaperList, p => Assert.Equal(bank[p.qNo], p.qTitle));
            foreach (CurPaper p in CommonData.curPaperList)
            {
                Ctl<CheckBox>(OpenForm("FrmMainExam"), "chk" + p.qStAnswer).Checked = true;
                Ctl<Button>(OpenForm("FrmMainExam"), "btnNext").PerformClick();
            }
            ((IFrmOperaExam)OpenForm("FrmMainExam")).JiaoJuan();
            Assert.Equal("得分：100", Ctl<Label>(OpenForm("FrmMainExam"), "lblScore").Text);
            OpenForm("FrmMainExam").Close();

            // Word 单元：题目来自教师机的 operation_w1，素材文件 070102 从教师机取来，放进考生文件夹
            ClickCell("dGridUnitList", units.Columns["uName"].Index, 6);
            ClickCell("dGridUnitDetail", Ctl<DataGridView>(cover, "dGridUnitDetail").Columns.Count - 1, 0);
            CurPaper w = CommonData.curPaperList[0];
            Assert.Equal("W1", w.qClass);
            Assert.Equal("校园生活.docx", w.oMainFileName);
            Assert.Equal(ShippedBytes("070102"), File.ReadAllBytes(Path.Combine(ZD, "070102.rar")));
            Assert.Equal(ShippedBytes("070102"), File.ReadAllBytes(w.oFilePath.Replace('\\', '/') + "校园生活.docx"));
        }

        [Fact]
        public void MockExamZero_TheKaoshiTableShowsItStartedThenHandedInWithItsScore()
        {
            Client();
            DataGridView exams = OpenTab("tabPageExam", "dGridExamList");
            Ctl<CheckBox>(cover, "chckExamStyle").Checked = false;
            ClickCell("dGridExamList", exams.Columns.Count - 1, 0);
            Ctl<Button>(OpenForm("FrmLogin"), "btnStart").PerformClick();
            Form exam = OpenForm("FrmMainExam");
            Func<Kaoshi> row = () => KaoshiService.GetKaoshiList().Single(k => k.memo == CommonData.curMemoId);

            Kaoshi started = row();
            Assert.Equal(new[] { "开始考试", "模拟考试一", "863170666", CommonData.curPC.pcIP, "", "" },
                new[] { started.state, started.ques, started.userNo, started.pcIP, started.overtime, started.score });
            Assert.True(DateTime.Now - DateTime.Parse(started.starttime) < TimeSpan.FromMinutes(5));

            // 选择题都答对，Windows 操作题不做
            foreach (CurPaper p in CommonData.curPaperList.Take(6))
            {
                foreach (char c in p.qStAnswer)
                {
                    Ctl<CheckBox>(exam, "chk" + c).Checked = true;
                }
                Ctl<Button>(exam, "btnNext").PerformClick();
            }
            ((IFrmOperaExam)exam).JiaoJuan();
            Kaoshi handedIn = row();
            Assert.Equal("得分：" + handedIn.score, Ctl<Label>(exam, "lblScore").Text);
            Assert.Equal(new[] { "已交卷", "70", "A1 40,B1 30,X1 0", started.starttime },
                new[] { handedIn.state, handedIn.score, handedIn.scorelist, handedIn.starttime });
            Assert.True(DateTime.Now - DateTime.Parse(handedIn.overtime) < TimeSpan.FromMinutes(5));

            // 存考试记录的结果：存进教师机为 1，连不上为 0；教师把考试记录转存到历史表
            string conn = CommonData.conStringJiaoData;
            Assert.Equal(1, KaoshiService.SaveKaoshi(handedIn));
            CommonData.conStringJiaoData = conn.Replace("127.0.0.1", "127.0.0.1;Port=1");
            Assert.Equal(0, KaoshiService.SaveKaoshi(handedIn));
            CommonData.conStringJiaoData = conn;
            Assert.Equal(KaoshiService.GetKaoshiList().Count, new KaoshiService().KaoshiToHis());
            Assert.Null(KaoshiService.GetKaoshiList());
            Assert.Contains(new KaoshiService().GetLsKaoshiList(), k => k.memo == CommonData.curMemoId && k.score == "70");
        }

        // 从表格的一行导入考生：姓名带引号也照样存进教师机；按学号删除
        [Fact]
        public void UserFromASpreadsheetRow_IsSavedAsWrittenAndDeletedByNumber()
        {
            Client();
            Assert.Equal(1, new SysUserManager().AddUserFromExcel("900, O'Neil ,初一(1)班,男,"));
            SysUser u = new SysUserManager().GetUserByNo("900");
            Assert.Equal(new[] { "900", "O'Neil", "初一(1)班", "男", "" }, new[] { u.userNo, u.userName, u.userClass, u.userSex, u.userMemo });
            Assert.Equal(1, new SysUserManager().DelUserByNoList("'900'"));
            Assert.Equal("863170666", new SysUserManager().GetUserByNo("900").userNo);
        }

        // 教师端导入：成功后标记完成、数据齐全，不再重复导入；每个单元的题型都导入（B11 之后的 B1 也导入）；
        // 单元文件缺失时报错：不标记完成，可以重新导入；题型、单元文件缺失时不清空教师机的表
        [Fact]
        public void Import_MarksCompletionOnlyWhenItSucceedsAndKeepsTheTablesWhenAFileIsMissing()
        {
            Client();
            string units = Path.Combine(ZD, "289036.rar"), log = Path.Combine(TestEnv.SP, "tinit_data.ini");
            try
            {
                TestEnv.Copy(Shipped, ZD);
                File.WriteAllText(units, File.ReadAllText(units).Replace("<uClass>A1</uClass>", "<uClass>B11</uClass>"), Encoding.UTF8);
                File.Delete(log);
                CommonData.tmpString = "";
                new XmlToData().Xml2AllData();
                new XmlToData().Xml2AllData();
                Assert.Equal("quesstartInitDataCompleted[datafull]", CommonData.tmpString);
                Assert.Contains("添加选择类:_B1_", File.ReadAllText(log));

                File.Delete(units);
                File.Delete(Path.Combine(ZD, "289035.rar"));
                CommonData.tmpString = "";
                new XmlToData().Xml2AllData();
                Assert.Equal("", CommonData.tmpString);
                Assert.Equal(ShippedNames("289035", "qClass"), new QuesClassService().getAllQuesClassDataList().Select(q => q.qClass));
                Assert.Equal(ShippedNames("289036", "uClass").Select(c => c == "A1" ? "B11" : c), new UnitInfoService().GetUnitDataList().Select(u => u.uClass));
            }
            finally
            {
                imported = false; // 下一个测试重新导入随程序发布的题库
            }
        }

        // 查询数据文件数后连接都还回连接池：池里只有 3 个连接也能连查 5 次
        [Fact]
        public void IsInitDataBase_GivesBackItsConnections()
        {
            Client();
            CommonData.conStringJiaoData += "Max Pool Size=3;Connection Timeout=2;";
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(1, new XmlToData().isInitDataBase());
            }
        }

        [Fact]
        public void ThisPC_IsListedInTheServersSyspc()
        {
            Client();
            Assert.Contains(SysCurPCService.GetSysPCList(), p => p.pcIP == CommonData.curPC.pcIP && p.pcName == CommonData.curPC.pcName);
        }

        [Fact]
        public void EmptyAddressFile_TheProgramWorksStandaloneOnItsOwnFiles()
        {
            TestEnv.Reset(false);
            File.WriteAllText(Path.Combine(TestEnv.SP, "serip.ini"), "");
            string units = Path.Combine(ZD, "289036.rar");
            File.WriteAllText(units, File.ReadAllText(units).Replace("单项选择题练习", "本机单元"), Encoding.UTF8);
            File.Delete(Path.Combine(ZD, "289101.rar"));
            new InitializationManager().AllInitSet();

            Assert.False(CommonData.isSerTeacher);
            Assert.Equal("Server=localhost;Database=zxrdtser;Uid=root;Pwd=;CheckParameters=false;", CommonData.conStringJiaoData);
            Assert.Equal("本机单元", new UnitInfoManager().GetUnitList()[0].uName);
            Assert.Equal(0, DataFileService.initFileFromDataOrWeb("289101"));
            Assert.False(File.Exists(Path.Combine(ZD, "289101.rar")));
        }

        // 地址文件首行（去掉空白）是 IPv4 地址或主机名时才连教师机
        [Theory]
        [InlineData(" 192.168.1.20 \r\n第二行", "192.168.1.20")]
        [InlineData("teacher-pc", "teacher-pc")]
        [InlineData("192.168.1", null)]
        [InlineData("teacher pc", null)]
        public void ApplySer_UsesTheAddressFilesFirstLineWhenItIsAnIPv4AddressOrHostName(string content, string server)
        {
            File.WriteAllText(Path.Combine(TestEnv.SP, "serip.ini"), content);
            CommonData.conStringJiaoData = "";
            CommonData.teacherFtpUrl = "";
            Assert.Equal(server != null, new InitializationManager().applySer());
            Assert.Equal(server == null ? "" : "Server=" + server + ";Database=zxrdtser;Uid=root;Pwd=;CheckParameters=false;", CommonData.conStringJiaoData);
            Assert.Equal(server == null ? "" : "ftp://" + server + ":5168/", CommonData.teacherFtpUrl);
            File.Delete(Path.Combine(TestEnv.SP, "serip.ini"));
        }

        // 题目文件：没有就从教师机取；有且不是刚改过（或强制）时比对教师机的 md5，不同（或小于10K）就重取；
        // 数据库里没有的文件从教师机的 FTP 取
        [Fact]
        public void InitFileFromDataOrWeb_FetchesMissingFilesAndRefetchesOnesWhoseMd5Differs()
        {
            Client();
            string file = Path.Combine(ZD, "140102.rar");
            byte[] server = ShippedBytes("140102");
            byte[] changed = server.Take(server.Length - 1).Concat(new byte[] { (byte)(server.Last() ^ 1) }).ToArray();
            DateTime old = DateTime.Today.AddDays(-1);

            Assert.Equal(1, DataFileService.initFileFromDataOrWeb("140102"));
            Assert.Equal(server, File.ReadAllBytes(file));

            File.SetLastWriteTime(file, old);
            Assert.Equal(1, DataFileService.initFileFromDataOrWeb("140102"));
            Assert.Equal(old, File.GetLastWriteTime(file)); // md5 相同，不重取

            File.WriteAllBytes(file, changed);
            Assert.Equal(3, DataFileService.initFileFromDataOrWeb("140102")); // 刚改过的不比对
            Assert.Equal(changed, File.ReadAllBytes(file));
            Assert.Equal(1, DataFileService.initFileFromDataOrWeb("140102", 1));
            Assert.Equal(server, File.ReadAllBytes(file));

            foreach (byte[] local in new[] { changed, new byte[] { 1, 2, 3 } })
            {
                File.WriteAllBytes(file, local);
                File.SetLastWriteTime(file, old);
                Assert.Equal(1, DataFileService.initFileFromDataOrWeb("140102"));
                Assert.Equal(server, File.ReadAllBytes(file));
            }

            Assert.Equal(1, DataFileService.initFileFromDataOrWeb("289021"));
            Assert.Equal(ShippedBytes("289021"), File.ReadAllBytes(Path.Combine(ZD, "289021.rar")));
            Assert.Equal(0, DataFileService.initFileFromDataOrWeb("999999"));
            Assert.False(File.Exists(Path.Combine(ZD, "999999.rar")));
        }
    }
}
