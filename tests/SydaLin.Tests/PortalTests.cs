using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BLL;
using Common;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // 考试门户替身（stubs/portal/portal.py）在空闲端口上启动；它也当 HTTP 代理用，程序请求的每个主机都走到它
    public sealed class Portal : IDisposable
    {
        public static readonly string Root = FindRoot(TestEnv.OutDir);
        public readonly string LogDir = Path.Combine(Path.GetTempPath(), "portal-" + Guid.NewGuid().ToString("N"));
        public readonly string Site = Path.Combine(Root, "stubs", "portal", "site");
        readonly Process proc;
        readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;

        // fileAndText：成对的“site 下的文件, 新内容”，给出时用 site 的一个副本（在日志目录里，停止时删去）
        public Portal(params string[] fileAndText)
        {
            if (fileAndText.Length > 0)
            {
                string shipped = Site;
                Site = Path.Combine(LogDir, "site");
                TestEnv.Copy(shipped, Site);
                for (int i = 0; i < fileAndText.Length; i += 2)
                {
                    File.WriteAllText(Path.Combine(Site, fileAndText[i]), fileAndText[i + 1]);
                }
            }
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "portal", "portal.py") + "\" --port 0 --log-dir \"" + LogDir
                + "\" --site \"" + Site + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            proc = Process.Start(psi);
            proc.ErrorDataReceived += (s, e) => { };
            proc.BeginErrorReadLine();
            int port = int.Parse(Regex.Match(proc.StandardOutput.ReadLine(), @"127\.0\.0\.1:(\d+)/").Groups[1].Value);
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        public void Stop()
        {
            if (!proc.HasExited) { proc.Kill(); proc.WaitForExit(); }
        }

        public void Dispose()
        {
            Stop();
            WebRequest.DefaultWebProxy = oldProxy;
            if (Directory.Exists(LogDir)) { Directory.Delete(LogDir, true); }
        }

        static string FindRoot(string dir)
        {
            while (!File.Exists(Path.Combine(dir, "stubs", "portal", "portal.py"))) { dir = Path.GetDirectoryName(dir); }
            return dir;
        }
    }

    // 经考试门户的各项工作：正式题库下载、应用软件下载、检查升级、联系文件、注册/单号/错误日志，及替身停止时
    public class PortalTests
    {
        static readonly string SP = TestEnv.SP;
        static readonly string[] ContactFiles = { "289020.rar", "289021.rar", "289022.rar", "itdata.ico" };

        static void DeleteSP(params string[] names)
        {
            foreach (string n in names) { File.Delete(Path.Combine(SP, n)); }
        }

        static object Invoke(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        // 处理函数里弹出的模态对话框（MessageBox）在测试中会一直等：关掉它并记下标题和文字，测试就失败而不卡住
        static List<string> Dialogs(Action handler)
        {
            List<string> shown = new List<string>();
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 })
            {
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown.Add(f.Text + ":" + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f));
                        f.Close();
                    }
                };
                t.Start();
                handler();
            }
            return shown;
        }

        static string Gbk(string s)
        {
            return BitConverter.ToString(Encoding.GetEncoding("GBK").GetBytes(s)).Replace("-", "");
        }

        [Fact]
        public void OfficialBank_ProvinceListsItsCitiesAndLevelsAndOneDownloadsBesideTheExe()
        {
            string saved = Path.Combine(SP, "北京市（初中）.exe");
            File.Delete(saved);
            TestEnv.Reset(false);
            try
            {
                using (Portal portal = new Portal())
                using (FrmCover cover = new FrmCover())
                {
                    cover.Show();
                    CoverTests.SelectTab(cover, "tabPageSign");
                    DataGridView sign = CoverTests.Field<DataGridView>(cover, "dGridSign");
                    Assert.Equal("北京", sign.Rows[0].Cells["areaName0"].Value);
                    Assert.Empty(Dialogs(() => CoverTests.Call(cover, "dGridSign_CellClick", sign, new DataGridViewCellEventArgs(sign.Columns["areaName0"].Index, 0))));

                    DataGridView area = CoverTests.Field<DataGridView>(cover, "dGridAreaSoft");
                    Assert.Equal(new[] { "北京市（初中）", "北京市（高中）" }, area.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["areaName"].Value).ToArray());
                    Assert.Contains("sydalin_start$", File.ReadAllText(Path.Combine(SP, "proCity110000.ini")));

                    // 下载后运行安装程序：替身给的不是 Windows 程序，Process.Start 失败，异常出了处理函数（程序里由 Program 的 ThreadException 对话框报告）
                    TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() =>
                        CoverTests.Call(cover, "dGridAreaSoft_CellClick", area, new DataGridViewCellEventArgs(area.Columns.Count - 1, 0)));
                    Assert.IsType<Win32Exception>(ex.InnerException);
                    byte[] setup = File.ReadAllBytes(Path.Combine(portal.Site, "files", "bank-setup.exe"));
                    Assert.Equal(setup, File.ReadAllBytes(saved));
                    ProgressBar bar = CoverTests.Field<ProgressBar>(cover, "progressBar2");
                    Assert.Equal(setup.Length, bar.Maximum);
                    Assert.Equal(setup.Length, bar.Value);
                }
            }
            finally
            {
                File.Delete(saved);
            }
        }

        [Fact]
        public void Applications_HelpTabFetchesEachInstallerAddressAndTheAddressDownloads()
        {
            TestEnv.Reset(false);
            using (Portal portal = new Portal())
            using (FrmCover cover = new FrmCover())
            {
                cover.Show();
                CoverTests.SelectTab(cover, "tabPageHelp");
                // 随附题库的应用软件各一行（Office 只列 Word）；“自动下载并安装”按钮（softDownButton_Click）：tmp\{类}.txt 里的地址 → DownloadFile → tmp\s{软件名}.exe
                Button[] downs = CoverTests.Field<SplitContainer>(cover, "split7Help").Panel2.Controls.OfType<Button>().Where(b => b.Text == "自动下载并安装").ToArray();
                string[] urls = downs.Select(b => File.ReadAllText(Path.Combine(SP, "tmp", StringOper.GetMidStr(b.Tag.ToString(), "[", "]") + ".txt"))).ToArray();
                Assert.Equal(6, urls.Length);
                Assert.All(urls, u => Assert.StartsWith("http://www.exam-portal.example", u));
                string tag = downs[0].Tag.ToString(), url = urls[0];
                string path = Path.Combine(SP, "tmp", "s" + StringOper.GetRightStr(tag, "]").ToLower());
                ProgressBar bar = CoverTests.Field<ProgressBar>(cover, "progressBar1");
                Assert.Equal(1, new FileSystemOperation().DownloadFile(url, path, bar));
                byte[] setup = File.ReadAllBytes(Path.Combine(portal.Site, "files", "soft-setup.exe"));
                Assert.Equal(setup, File.ReadAllBytes(path));
                Assert.Equal(setup.Length, bar.Value);
            }
        }

        [Fact]
        public void Update_SameVersionIsUpToDateAndKeepsTheSmallUpdateInfo_NewerIsOfferedWithItsInstaller()
        {
            string updata = Path.Combine(SP, "updata");
            DeleteSP("updata/urlsver.ini", "updata/urlbver.ini");
            TestEnv.Reset(false);
            using (Portal portal = new Portal())
            using (FrmCover cover = new FrmCover())
            {
                // 关闭时的自动检查（btnClose_Click → UpdataBigVer(1)）：已是最新版本时不提示
                string ver = null;
                Assert.Empty(Dialogs(() => ver = (string)Invoke(cover, "UpdataBigVer", 1)));
                Assert.Equal("V20240101", ver);
                Assert.Equal("20240101", File.ReadAllText(Path.Combine(updata, "urlbver.ini")));
                string small = File.ReadAllText(Path.Combine(updata, "urlsver.ini"));
                Assert.Equal("20240315", StringOper.GetMidStr(small, "[Ver]", "[endVer]"));
                Assert.EndsWith("/files/100120240315.zip", StringOper.GetMidStr(small, "[addr]", "[endaddr]"));
                Assert.False(File.Exists(Path.Combine(SP, "tmp", "zxrdexam.txt")));
            }

            // 替身的版本文件较新：UpdataBigVer 提示“已有新版本”（对话框），其下的 BLL 调用记下新安装程序的地址
            using (Portal portal = new Portal("Itexam/Ver/1001.txt", "20250101"))
            {
                Assert.Equal("N20250101", new InitializationManager().getNewVerInfo(0));
                Assert.EndsWith("/files/itks-setup.exe", File.ReadAllText(Path.Combine(SP, "tmp", "zxrdexam.txt")));
            }
        }

        [Fact]
        public void ContactFiles_ClosingSavesThemAndTheNextStartShowsThem()
        {
            DeleteSP(ContactFiles);
            TestEnv.Reset(false);
            CommonData.tmpPcString = "";
            try
            {
                using (Portal portal = new Portal("Itexam/weixinqun/1001.txt", "sydalin:289022|" + DateTime.Today.ToString("yyyy-MM-dd") + "|http://www.exam-portal.example/weixinqun/today"))
                {
                    string site = portal.Site;
                    using (FrmCover cover = new FrmCover())
                    {
                        cover.Show();
                        Assert.Empty(Dialogs(() => CoverTests.Call(cover, "btnClose_Click", null, EventArgs.Empty)));
                    }
                    // preLoadDataFromUri 在后台线程里，四个文件存完后记下 [startUpContus]
                    for (int i = 0; i < 200 && CommonData.tmpPcString.IndexOf("[startUpContus]") < 0; i++) { Thread.Sleep(50); }
                    Assert.Equal(File.ReadAllLines(Path.Combine(site, "Itexam", "qqqun", "1001.txt")), File.ReadAllLines(Path.Combine(SP, "289020.rar")));
                    Assert.Equal(File.ReadAllLines(Path.Combine(site, "source", "289021.txt")), File.ReadAllLines(Path.Combine(SP, "289021.rar")));
                    Assert.Equal(File.ReadAllLines(Path.Combine(site, "source", "itdata.txt")), File.ReadAllLines(Path.Combine(SP, "itdata.ico")));
                    Assert.Equal(File.ReadAllText(Path.Combine(site, "Itexam", "weixinqun", "1001.txt")), File.ReadAllText(Path.Combine(SP, "289022.rar")));
                }

                TestEnv.Reset(false); // 下次启动
                using (FrmCover cover = new FrmCover())
                {
                    cover.Show();
                    CoverTests.Call(cover, "tabPageIntroduction_MouseMove", null, null);
                    Assert.Equal("QQ群：20001001 (密码:gallaro)", CoverTests.Field<Label>(cover, "lblQQQun").Text);
                    Assert.Equal("欢迎使用信息技术考试练习系统！交流群号已更新为 20001001。", CoverTests.Field<Label>(cover, "lblNotice").Text);
                    Assert.Equal("客服QQ：10001", CoverTests.Field<Label>(cover, "lblQQ2").Text);
                    Assert.Equal(150, CoverTests.Field<PictureBox>(cover, "picWeiXin").Image.Width); // 7 天内的微信群码
                    cover.Close();
                }
            }
            finally
            {
                DeleteSP(ContactFiles);
            }
        }

        [Fact]
        public void Stopped_UpdateCheckStaysSilentAndNoFileIsWrittenOrDownloaded()
        {
            string saved = Path.Combine(SP, "tmp", "bank.exe");
            DeleteSP(ContactFiles);
            DeleteSP("updata/urlsver.ini");
            TestEnv.Reset(false);
            CommonData.tmpPcString = "";
            using (Portal portal = new Portal())
            using (FrmCover cover = new FrmCover())
            {
                portal.Stop();
                Assert.Empty(Dialogs(() => CoverTests.Call(cover, "picUpdata_Click", null, EventArgs.Empty)));
                Assert.False(File.Exists(Path.Combine(SP, "updata", "urlsver.ini")));
                Assert.DoesNotContain("sydalin_start$", FileSystemOperation.GetTxtFromUri(CommonData.itexamUrl + "Itexam/DownCityTxt/110000", "GB2312"));
                Assert.Equal(0, new FileSystemOperation().DownloadFile(CommonData.itexamUrl + "files/bank-setup.exe", saved, null));
                Assert.False(File.Exists(saved));
                CoverTests.Call(cover, "preLoadDataFromUri");
                Assert.DoesNotContain(ContactFiles, f => File.Exists(Path.Combine(SP, f)));
            }
        }

        [Fact]
        public void Services_RegistrationRefusesOrderIsUnpaidAndErrorLogIsRecorded()
        {
            DeleteSP("289080.rar", "errlog.txt");
            TestEnv.Reset();
            try
            {
                using (Portal portal = new Portal())
                {
                    // 取免费授权码：服务器的拒绝被缓存，读不出授权码
                    new SysRegInfo().getFreezcmFromWeb();
                    string cached = File.ReadAllText(Path.Combine(SP, "289080.rar"));
                    Assert.StartsWith("sydalinresult[ERROR]", cached);
                    Assert.DoesNotContain("success![", cached);

                    // btnReg_Click 客户号 89945166 时查商户单号：没有 gallaro_zcm:，授权码仍是“没有查询到这个商户单号！”，判为错误
                    string back = FileSystemOperation.GetTxtFromUri("http://wx.vendor.example/wxchabyorderno.php?orderno=4200001234567890", "GB2312");
                    Assert.Contains("未支付", back);
                    Assert.DoesNotContain("gallaro_zcm:", back);
                    Assert.Equal(0, new SysRegInfo().GetZCMType("89945166", "没有查询到这个商户单号！"));

                    FileSystemOperation.WriteLog(SP + "\\errlog.txt", "PortalTest", "boom", "khh1", CommonData.kmdm);
                    Assert.Contains("{\"lbl\": \"PortalTest\", \"log\": \"boom\", \"fulkhh\": \"khh1\", \"kmdm\": \"1001\"",
                        File.ReadAllText(Path.Combine(portal.LogDir, "errlog.log")));
                }
            }
            finally
            {
                DeleteSP("289080.rar", "errlog.txt");
            }
        }

        // 地区列表（proCity{省码}.ini 缓存三天内不再请求）：名称是 GBK 十六进制，C/G 为初中/高中（仅省码 < 900000），地址不超过 10 个字符的项略去
        [Fact]
        public void CityList_GbkHexNamesLevelsOnlyBelow900000AndShortAddressesSkipped()
        {
            TestEnv.Reset(false);
            string url = "http://www.exam-portal.example/files/bank-setup.exe";
            File.WriteAllText(Path.Combine(SP, "proCity110000.ini"), "sydalin_start$" + Gbk("海淀区A1") + "~C~" + url + "$" + Gbk("朝阳区") + "~G~" + url + "$" + Gbk("西城区") + "~C~http://x/");
            File.WriteAllText(Path.Combine(SP, "proCity990000.ini"), "sydalin_start$" + Gbk("全国") + "~G~" + url);
            using (FrmCover cover = new FrmCover())
            using (DataGridView provinces = new DataGridView())
            {
                cover.Show();
                provinces.Columns.Add("code", "code");
                provinces.Columns.Add("name", "name");
                provinces.Rows.Add("110000", "北京");
                provinces.Rows.Add("990000", "全国");
                DataGridView area = CoverTests.Field<DataGridView>(cover, "dGridAreaSoft");
                Func<int, object[]> click = row =>
                {
                    Assert.Empty(Dialogs(() => CoverTests.Call(cover, "dGridSign_CellClick", provinces, new DataGridViewCellEventArgs(1, row))));
                    return area.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["areaName"].Value).ToArray();
                };
                Assert.Equal(new[] { "海淀区A1（初中）", "朝阳区（高中）" }, click(0));
                Assert.Equal(new[] { "全国" }, click(1));
                Assert.Single(area.Columns.Cast<DataGridViewColumn>(), c => c is DataGridViewButtonColumn); // 换省份不重复添加下载列
                Assert.Equal(url, area.Rows[0].Cells["areaInfo"].Value);
            }
        }

        // 联系文件只在 "sydalin" 出现在前 6 个字符内（位置 ≤ 5）时保存；◎ 分隔的各行存成多行
        [Fact]
        public void ContactFile_SavedOnlyWithTheSydalinMarkerAtPositionFiveOrLess()
        {
            DeleteSP(ContactFiles);
            TestEnv.Reset(false);
            CommonData.tmpPcString = "";
            try
            {
                using (Portal portal = new Portal("source/itdata.txt", "12345SYDALIN:itdata\nmainQQ:1", "source/289021.txt", "123456sydalin:289021\nmainQQ:1"))
                using (FrmCover cover = new FrmCover())
                {
                    CoverTests.Call(cover, "preLoadDataFromUri");
                    Assert.Equal(new[] { "12345SYDALIN:itdata", "mainQQ:1" }, File.ReadAllLines(Path.Combine(SP, "itdata.ico")));
                    Assert.False(File.Exists(Path.Combine(SP, "289021.rar")));
                }
            }
            finally
            {
                DeleteSP(ContactFiles);
            }
        }
    }
}
