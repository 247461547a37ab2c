using System;
using System.IO;
using System.Linq;
using System.Text;
using BLL;
using Ionic.Zip;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // Flash、网页、程序、Photoshop、Access 操作题：练习随程序发布的单元第1题，改动准备好的文件，交卷评分
    public class FileReaderTests
    {
        static string KS = Path.Combine(Path.GetTempPath(), "reader_ks");

        public FileReaderTests()
        {
            TestEnv.Reset();
        }

        // 像主窗口那样开始某类题的单元（界面传 uNo），初始化考生文件夹，返回第1题
        static CurPaper Practise(string qClass)
        {
            if (Directory.Exists(KS))
            {
                Directory.Delete(KS, true);
            }
            CommonData.userPath = KS + "\\";
            CommonData.AllUnitList = new UnitInfoManager().GetUnitList();
            UnitInfo unit = CommonData.AllUnitList.Single(u => u.uClass == qClass);
            new PaperManager().GetCurPaperDataList(new ExaminationManager().GetExamByUnitDetail(UnitInfoManager.GetUnitDetailByNo(unit.uNo)[0]));
            new PaperManager().initDataFile();
            CurPaper p = CommonData.curPaperList[0];
            Assert.Equal(qClass, p.qClass);
            return p;
        }

        static string[] HandIn(CurPaper p)
        {
            new PingFenMethod().PingSingleFen(p);
            return p.uErrInfo.Split('◎').Where(l => l.StartsWith("√") || l.StartsWith("×")).ToArray();
        }

        [Fact]
        public void Flash_RenamedLayerAndAnAddedLayer_ScoresTheNameLessThePenalty()
        {
            CurPaper p = Practise("L5");
            string fla = Path.Combine(KS, "动画.fla");
            string dom;
            using (ZipFile zip = ZipFile.Read(fla))
            using (StreamReader r = new StreamReader(zip["DOMDocument.xml"].OpenReader()))
            {
                dom = r.ReadToEnd();
            }
            // 改了图层名，没有延长帧，还多加了一个有两个关键帧的图层，第11帧放元件“Ball”的实例
            dom = dom.Replace("name=\"图层 1\"", "name=\"背景\"").Replace("</layers>", "<DOMLayer name=\"图层 2\"><frames><DOMFrame index=\"0\" duration=\"10\"/>"
                + "<DOMFrame index=\"10\" duration=\"10\"><elements><DOMSymbolInstance libraryItemName=\"Ball\"/></elements></DOMFrame></frames></DOMLayer></layers>");
            using (ZipFile zip = ZipFile.Read(fla))
            {
                zip.UpdateEntry("DOMDocument.xml", dom, Encoding.UTF8);
                zip.Save();
            }

            Assert.Equal(new[] { "√第1小题图层名称设置正确。", "×第2小题图层帧数设置有误。", "×第3小题图层个数（扣分项）设置有误。" }, HandIn(p));
            Assert.Equal(4f, p.uScore);

            // 各图层的关键帧数；按库中名称找实例，名称区分大小写
            Assert.Equal(new[] { "1", "2", "Ball" }, new ValriNo.ReadFlax().GetUserDataListByItemString(fla,
                "1,1,N=,LAYR00,KCNT,1,关键帧◎2,1,N=,LAYR01,KCNT,2,关键帧◎3,1,#=,INST0111|ABall,NAME,Ball,实例"));
        }

        [Fact]
        public void WebPage_TitleAndParagraphEdited_ScoresThoseTwo()
        {
            CurPaper p = Practise("F1");
            string htm = Path.Combine(KS, "主页.htm");
            File.WriteAllText(htm, File.ReadAllText(htm).Replace("<title>我的主页", "<title>美丽校园")
                .Replace("这是我的第一个网页。", "校园风光无限好。"), Encoding.UTF8);

            Assert.Equal(new[] { "√第1小题网页标题设置正确。", "×第2小题一级标题文字设置有误。", "√第3小题段落文字设置正确。" }, HandIn(p));
            Assert.Equal(7f, p.uScore);
        }

        [Fact]
        public void Program_FoundLineFixedButOutputChanged_ScoresTheFoundLine()
        {
            CurPaper p = Practise("G1");
            string py = Path.Combine(KS, "求和.py");
            File.WriteAllText(py, File.ReadAllText(py).Replace("s = 1", "s=0").Replace("print(s)", "print(i)"), Encoding.UTF8);

            Assert.Equal(new[] { "√第1小题改正累加初值设置正确。", "×第2小题输出语句设置有误。" }, HandIn(p));
            Assert.Equal(6f, p.uScore);

            // 程序题不先查文件是否存在：文件不在时照样读，每项都错
            File.Delete(py);
            Assert.Equal(new[] { "×第1小题改正累加初值设置有误。", "×第2小题输出语句设置有误。" }, HandIn(p));
            Assert.Equal(0f, p.uScore);
        }

        [Fact]
        public void Photoshop_LayerRenamedButStillHidden_ScoresTheName()
        {
            CurPaper p = Practise("S1");
            string psd = Path.Combine(KS, "风景.psd");
            // 图层记录中的名称是补齐到4字节的 Pascal 串："图层 1"（8字节）与"红太阳"（9字节）都占12字节
            byte[] b = File.ReadAllBytes(psd);
            byte[] from = new byte[] { 8 }.Concat(Encoding.UTF8.GetBytes("图层 1")).ToArray();
            byte[] to = new byte[] { 9 }.Concat(Encoding.UTF8.GetBytes("红太阳")).ToArray();
            int at = Enumerable.Range(0, b.Length - from.Length).First(i => b.Skip(i).Take(from.Length).SequenceEqual(from));
            to.CopyTo(b, at);
            File.WriteAllBytes(psd, b);

            Assert.Equal(new[] { "√第1小题图层名称设置正确。", "×第2小题图层可见设置有误。" }, HandIn(p));
            Assert.Equal(5f, p.uScore);
        }

        [Fact]
        public void Access_ReplacedByAnotherDatabase_ScoresItsTablesAndColumns()
        {
            CurPaper p = Practise("H1");
            // 随题发布的起始库是共享测试库中较小的 queryTestV2003.mdb；考生交上来的换成 indexTestV2003.mdb：
            // 同样3个表，Table1 有 id、data 但共5个字段
            string shared = Path.Combine(TestEnv.OutDir, "../../../../../../shared/test-data/access/");
            File.Copy(shared + "indexTestV2003.mdb", Path.Combine(KS, "数据.mdb"), true);

            Assert.Equal(new[] { "√第1小题数据表个数设置正确。", "√第2小题添加字段id设置正确。", "√第3小题添加字段data设置正确。",
                "×第4小题Table1的字段个数设置有误。" }, HandIn(p));
            Assert.Equal(8f, p.uScore);

            // 转换程序在当前目录中找不到（程序不是从它的目录启动的）：每项都错，而不是交卷出错
            string cd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = KS;
                Assert.Equal(4, HandIn(p).Count(l => l.StartsWith("×")));
                Assert.Equal(0f, p.uScore);
            }
            finally
            {
                Environment.CurrentDirectory = cd;
            }

            // 库文件不在时单独查一项也不出错
            Assert.Equal("NoExistsFile", new ValriNo.ReadAcc().GetMemo(Path.Combine(KS, "无此库.mdb"), "BASE", "TCUT"));
        }
    }
}
