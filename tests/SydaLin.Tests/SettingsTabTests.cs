using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BLL;
using Common;
using Microsoft.Win32;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // 软件设置、注册、资源下载页：像用户那样改设置，看保存的文件或参数在程序再读时的样子。
    // 总是弹出 MessageBox 的处理（确定、修改、保存姓名、保存播放器、注册）只测其下调用的代码。
    public class SettingsTabTests : IDisposable
    {
        FrmCover cover;
        string appDir = Path.Combine(TestEnv.SP, "apptest");

        public SettingsTabTests()
        {
            TestEnv.Reset();
            if (Directory.Exists(appDir))
            {
                Directory.Delete(appDir, true);
            }
            Directory.CreateDirectory(appDir);
            cover = Start();
        }

        public void Dispose()
        {
            CommonData.isJiaoJuan = true; // 关考试窗口时不再询问交卷
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Close();
            }
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Office\14.0\Word", false);
        }

        static FrmCover Start()
        {
            FrmCover f = new FrmCover(); // 与 Program 相同
            f.Show();
            Application.DoEvents();
            return f;
        }

        static T Ctl<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        static void Call(FrmCover f, string handler, object sender, EventArgs e = null)
        {
            typeof(FrmCover).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new[] { sender, e ?? EventArgs.Empty });
        }

        static void SelectTab(FrmCover f, string page)
        {
            Ctl<TabControl>(f, "tabControl1").SelectedTab = Ctl<TabPage>(f, page);
        }

        static string StartupFile(string name)
        {
            return Path.Combine(TestEnv.SP, name);
        }

        // 可执行的小脚本：把第一个参数写进 outFile
        string Script(string name, string outFile)
        {
            string path = Path.Combine(appDir, name);
            File.WriteAllText(path, "#!/bin/sh\nprintf '%s' \"$1\" > '" + outFile + "'\n");
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        static string WaitFile(string path)
        {
            for (int i = 0; i < 50 && !File.Exists(path); i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllText(path);
        }

        // 随附题库中 Word 题（W1）的注册表位置 Office\14.0\Word\InstallRoot,Path 指向 appDir，其中的 WINWORD.EXE 是脚本
        void InstallWord()
        {
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\14.0\Word\InstallRoot").SetValue("Path", appDir);
            Script("WINWORD.EXE", Path.Combine(appDir, "app.ran"));
        }

        [Fact]
        public void ExamineeFolder_ButtonsFillThePathAndTheSavedFolderAndVirtualDriveAreReadBack()
        {
            SelectTab(cover, "tabPageSet");
            Label txtPath = Ctl<Label>(cover, "txtSetNewUserPath");
            Call(cover, "btnSetPathDefault_Click", null);
            Assert.Equal(CommonData.userDefaultPath, txtPath.Text);
            Call(cover, "btnSetPathDoc_Click", null);
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\itexam", txtPath.Text);

            // “确定”保存的参数（/ 分隔），下次启动读回为 \ 分隔的考生文件夹
            new SysParaManager().SetSysValue("userSetPath", "/tmp/kspath/itexam");
            new InitializationManager().AllInitSet();
            Assert.Equal("\\tmp\\kspath\\itexam", CommonData.userSetPath);
            Assert.Equal("\\tmp\\kspath\\itexam\\", new InitializationManager().GetTrueUserPath());

            // 虚拟盘对话框：先选 P 再改 R，参数名不被旧值替换坏
            foreach (string pan in new[] { "P", "R", "" })
            {
                FrmCovVisual v = new FrmCovVisual();
                v.Show();
                ComboBox cmb = Ctl<ComboBox>(v, "cmbPan");
                cmb.SelectedIndex = Math.Max(0, cmb.Items.IndexOf(pan));
                Ctl<Button>(v, "btnOK").PerformClick();
                Assert.Equal(pan, SysParaManager.GetSysValue("userVisualPan"));
            }
        }

        [Fact]
        public void RandomAndQuestionNumberSwitches_AreSavedAndChangeTheNextPracticeFolder()
        {
            SelectTab(cover, "tabPageSet");
            Ctl<CheckBox>(cover, "chckRndPath").Checked = true;
            Ctl<CheckBox>(cover, "chckContainNo").Checked = true;
            string set = CommonData.userSetPath, root = Regex.Escape(set);
            Assert.Matches("^" + root + @"\\_[0-9A-F]{4}$", new InitializationManager().GetTrueUserPath());
            CommonData.userSetPath += "\\_ABCD"; // 已是随机文件夹时换掉，不再套一层（中间留下两个 \）
            Assert.Matches("^" + root + @"\\+_[0-9A-F]{4}$", new InitializationManager().GetTrueUserPath());
            CommonData.userSetPath = set;

            // 下一次单元练习（Windows 操作题，子文件夹 [quesno]）：随机文件夹下按题号建 01_1…
            SelectTab(cover, "tabPageUnit");
            DataGridView units = Ctl<DataGridView>(cover, "dGridUnitList");
            units.CurrentCell = units.Rows[5].Cells["uName"];
            Call(cover, "dGridUnitList_CellClick", units, new DataGridViewCellEventArgs(units.Columns["uName"].Index, 5));
            DataGridView detail = Ctl<DataGridView>(cover, "dGridUnitDetail");
            Call(cover, "dGridUnitDetail_CellClick", detail, new DataGridViewCellEventArgs(detail.Columns.Count - 1, 0));
            Assert.Matches("^" + root + @"\\_[0-9A-F]{4}$", CommonData.userPath);
            string dir = CommonData.curPaperList[0].oFilePath;
            Assert.Equal(CommonData.userPath + "\\01_1\\", dir);
            Assert.True(File.Exists(dir.Replace('\\', '/') + "草稿.txt"));

            Ctl<CheckBox>(cover, "chckRndPath").Checked = false;
            Ctl<CheckBox>(cover, "chckContainNo").Checked = false;
            Assert.Equal("0", FileSystemOperation.ReadSingleFile(new StartData().getQuesNoFile()));
            Assert.Equal(CommonData.userSetPath + "\\", new InitializationManager().GetTrueUserPath());
        }

        [Fact]
        public void ApplicationPaths_ButtonsDetectTheProgramTestStartsItAndAChangedPathIsSaved()
        {
            InstallWord();
            // “修改”所调用的保存：题库中位置为 W 的类只记 {类}exepath.txt
            string ps = Script("ps.sh", Path.Combine(appDir, "ps.ran"));
            Assert.Equal(1, new QuesClassManager().SetAppPathFromXml("S1", ps));
            Assert.Equal(ps, FileSystemOperation.ReadSingleFile(StartupFile("S1exepath.txt")));

            // 随附题库的八个操作题类各有一个按钮；左击 Word 题按注册表检测到 WINWORD.EXE，“测试”启动它
            SelectTab(cover, "tabPageSet");
            Button[] buttons = Ctl<Panel>(cover, "panSetApp").Controls.OfType<Button>().Where(b => Convert.ToString(b.Tag).Contains("|")).ToArray();
            Assert.Equal(CommonData.AllQClassList.Where(q => "WEPLFGSH".Contains(q.qClass[0])).Select(q => q.qCName), buttons.Select(b => b.Text));
            Call(cover, "appButton_Click", buttons[0], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(appDir + "\\WINWORD.EXE", Ctl<TextBox>(cover, "txtSetAppPath").Text);
            Assert.Equal("W1|Word文档操作题", Ctl<Button>(cover, "btnSetAppPath").Tag);
            Call(cover, "btnSetAppTest_Click", null);
            Assert.Equal("", WaitFile(Path.Combine(appDir, "app.ran")));
        }

        [Fact]
        public void ExamOptionsPlayerAndName_AreReadBackOnTheNextStartAndByTheExamLogin()
        {
            SelectTab(cover, "tabPageSet");
            Ctl<NumericUpDown>(cover, "numFontSize").Value = 12;
            Ctl<CheckBox>(cover, "checkPing").Checked = true;
            Assert.Equal(12, FrmCover.getExamFontSize()); // 考试窗口用的字号
            // “保存播放器位置”“保存姓名”写的文件
            string player = Script("player.sh", Path.Combine(appDir, "played.txt"));
            FileSystemOperation.WriteFile(new StartData().getPlayerFile(), player, "GB2312");
            FileSystemOperation.WriteFile(new StartData().getKsNameFile(), "李雷", "GB2312");

            // 下一次考试的登录窗口显示姓名
            SelectTab(cover, "tabPageExam");
            DataGridView exams = Ctl<DataGridView>(cover, "dGridExamList");
            exams.CurrentCell = exams.Rows[0].Cells[exams.Columns.Count - 1];
            Call(cover, "dGridExamList_CellClick", exams, new DataGridViewCellEventArgs(exams.Columns.Count - 1, 0));
            Form login = Application.OpenForms.Cast<Form>().Single(f => f.Name == "FrmLogin");
            Assert.Equal("考生姓名：李雷", Ctl<Label>(login, "lblKsName").Text);
            Ctl<Button>(login, "btnCancel").PerformClick();

            cover.Close();
            FrmCover next = Start();
            SelectTab(next, "tabPageSet");
            Assert.Equal(12, Ctl<NumericUpDown>(next, "numFontSize").Value);
            Assert.True(Ctl<CheckBox>(next, "checkPing").Checked);
            Assert.Equal(player, Ctl<TextBox>(next, "txtSetVideoPlayer").Text);
            Assert.Equal("李雷", Ctl<TextBox>(next, "txtUserName").Text);
        }

        [Fact]
        public void Registration_RefusesMalformedNumbersAndCodesAndShowsTheOfflineButton()
        {
            SelectTab(cover, "tabPageReg");
            SysRegInfo reg = new SysRegInfo();
            Assert.Equal(0, reg.GetZCMType("12345678", "123456789012345"));   // 校验位、等式不成立
            Assert.Equal(0, reg.GetZCMType(CommonData.freeKhhPre + "12", "123456789012345")); // 免费客户号也要校验
            Assert.Equal(0, reg.GetZCMType("12345678", "1234567"));           // 位数不对
            Assert.Equal(0, reg.GetZCMType("", "QWERTYUIOPASDFGHJKLMNBVCXZQWE")); // 29 个字母但校验字母不对
            Assert.Equal(0, reg.GetZCMType("", "QWERTYUIOP"));                // 字母位数不对

            // 离线注册按钮在注册框右侧，与 Windows 上一样（Mono 中未显示页签的 Panel2.Width 为 0）
            SplitContainer split = Ctl<SplitContainer>(cover, "split6Reg");
            Button offline = Ctl<Button>(cover, "btnOffline");
            Assert.Equal(split.Width - split.SplitterDistance - split.SplitterWidth - offline.Width - 20, offline.Left);
        }

        [Fact]
        public void HelpTab_ColoursTheNeededApplicationsAndPlaysTheDemoVideoWithTheChosenPlayer()
        {
            InstallWord();
            string played = Path.Combine(appDir, "played.txt");
            FileSystemOperation.WriteFile(new StartData().getPlayerFile(), Script("player.sh", played), "GB2312");

            SelectTab(cover, "tabPageHelp");
            Assert.True(Ctl<Button>(cover, "btnDaGang").Visible);
            Control.ControlCollection list = Ctl<SplitContainer>(cover, "split7Help").Panel2.Controls;
            Label[] names = list.OfType<Label>().Where(l => l.Tag != null).ToArray();
            Assert.Equal(new[] { "W1|MS Office 2010", "L5|flash", "F1|frontpg", "G1|python", "S1|photoshop", "H1|msaccess" }, names.Select(l => l.Tag));
            Assert.Equal(new[] { Color.Green }.Concat(Enumerable.Repeat(names[1].Parent.ForeColor, 5)), names.Select(l => l.ForeColor));

            // “安装方法演示”放 2630VW，“打开文件方法”放 2630{qNumCode}：随附的占位视频复制到 videos，交给播放器
            foreach (string[] v in new[] { new[] { "help", "softHelpButton_Click", "2630VW" }, new[] { "useopen", "softUseVButton_Click", "263007" } })
            {
                Button demo = list.OfType<Button>().Single(b => (v[0] + "[W1]").Equals(b.Tag));
                CoverTests.Call(cover, v[1], demo, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                string video = StartupFile("videos/" + v[2] + ".mp4");
                Assert.Equal(File.ReadAllBytes(CommonData.dataPath + "zxrditdata/" + v[2] + ".rar"), File.ReadAllBytes(video));
                Assert.Equal(video, WaitFile(played)); // 播放器收到的是 / 分隔的真实路径
                File.Delete(played);
            }

            // 随程序发布的考试大纲与许可协议：点击后复制出大纲，走到打开文件（Mono 不能打开文本文件，报 Win32Exception）
            Assert.IsType<Win32Exception>(Record.Exception(() => Call(cover, "btnDaGang_Click", null)).InnerException);
            Assert.Equal(File.ReadAllBytes(new StartData().getExamDaGangContFile()), File.ReadAllBytes(StartupFile("考试大纲.txt")));
            Assert.IsType<Win32Exception>(Record.Exception(() => Call(cover, "lblAgreement_Click", null)).InnerException);
        }

        [Fact]
        public void WindowChrome_DragsByTheHeaderAndFillsTheContactLabels()
        {
            SelectTab(cover, "tabPageSet");
            Label move = Ctl<Label>(cover, "lblMove");
            Point at = cover.Location;
            Call(cover, "lblMove_MouseDown", move, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Call(cover, "lblMove_MouseMove", move, new MouseEventArgs(MouseButtons.Left, 0, 60, 30, 0));
            Assert.Equal(new Point(at.X + 50, at.Y + 20), cover.Location);

            Assert.Equal(SysParaManager.GetSysValue("sURL1"), Ctl<Label>(cover, "lblURL1").Tag);
            Assert.Equal(SysParaManager.GetSysValue("sQQ2"), Ctl<Label>(cover, "lblQQ2").Tag);
            Assert.Equal(CommonData.curSubject.sQQQunValue, Ctl<Label>(cover, "lblQQQun").Tag);
            Assert.Equal("电话(不解决问题)：" + SysParaManager.GetSysValue("Phone2"), Ctl<Label>(cover, "lblPhone2").Text);
        }
    }
}
