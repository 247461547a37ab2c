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
    // Word、Excel、PowerPoint 操作题：练习随程序发布的单元第1题，改动准备好的文件，交卷评分
    public class OfficeReaderTests
    {
        static string KS = Path.Combine(Path.GetTempPath(), "office_ks");

        public OfficeReaderTests()
        {
            TestEnv.Reset();
            // 封面窗体构造时设置的产品码，读取器据此判断注册状态
            CommonData.frmProductExeCode = "DBED5A323069A3A544114AC99D1E5068";
            CommonData.frmProductGallaroStr = "9FE99BD23D7A08238733D0D010B5BE7614EDDBF49AA21319D3";
        }

        // 像主窗口那样开始某类题的单元，初始化考生文件夹，返回第1题
        static CurPaper Practise(string qClass)
        {
            if (Directory.Exists(KS))
            {
                Directory.Delete(KS, true);
            }
            CommonData.userPath = KS + "\\";
            CommonData.AllUnitList = new UnitInfoManager().GetUnitList();
            int uNo = CommonData.AllUnitList.FindIndex(u => u.uClass == qClass);
            new PaperManager().GetCurPaperDataList(new ExaminationManager().GetExamByUnitDetail(UnitInfoManager.GetUnitDetailByNo(uNo)[0]));
            new PaperManager().initDataFile();
            return CommonData.curPaperList[0];
        }

        // 改写文件包中的一个部件
        static void Edit(CurPaper p, string part, Func<string, string> change)
        {
            string file = Path.Combine(KS, p.oMainFileName);
            string xml;
            using (ZipFile zip = ZipFile.Read(file))
            using (StreamReader r = new StreamReader(zip[part].OpenReader()))
            {
                xml = r.ReadToEnd();
            }
            using (ZipFile zip = ZipFile.Read(file))
            {
                zip.UpdateEntry(part, change(xml), Encoding.UTF8);
                zip.Save();
            }
        }

        static string[] HandIn(CurPaper p)
        {
            new PingFenMethod().PingSingleFen(p);
            return p.uErrInfo.Split('◎').Where(l => l.StartsWith("√") || l.StartsWith("×")).ToArray();
        }

        [Fact]
        public void Word_TitleAndFooterSetMarginNotBodyChanged_ScoresThemLessThePenalty()
        {
            CurPaper p = Practise("W1");
            Assert.Equal("校园生活.docx", p.oMainFileName);
            Edit(p, "word/document.xml", x => x.Replace("w:eastAsia=\"宋体\"/><w:sz w:val=\"21\"/>", "w:eastAsia=\"黑体\"/><w:sz w:val=\"44\"/>")
                .Replace("校园环境优美", "校园很大"));
            // 页脚在 document.xml.rels 指向的 footer1.xml 中
            Edit(p, "word/footer1.xml", x => x.Replace("某某学校", "第一中学"));

            Assert.Equal(new[] { "√第1小题标题字体设置正确。", "√第2小题标题字号设置正确。", "×第3小题左边距设置有误。",
                "√第4小题页脚文字设置正确。", "×第5小题正文内容（扣分项）设置有误。" }, HandIn(p));
            Assert.Equal(7f, p.uScore); // (3+3+2-1)/10
        }

        [Fact]
        public void Excel_FormulaGroup_OneLineWhenNoneMatchesFullMarksForAnyOne()
        {
            CurPaper p = Practise("E1");
            Edit(p, "xl/sharedStrings.xml", x => x.Replace("</sst>", "<si><t>总分</t></si></sst>"));
            // 直接输入结果170，没有用公式
            Edit(p, "xl/worksheets/sheet1.xml", x => x.Replace("<v>2</v></c></row>", "<v>2</v></c><c r=\"D1\" t=\"s\"><v>5</v></c></row>")
                .Replace("<v>90</v></c></row>", "<v>90</v></c><c r=\"D2\"><v>170</v></c></row>"));
            Assert.Equal(new[] { "√第1小题D1单元格内容设置正确。", "×第2小题D2单元格公式检测有误。", "√第3小题D2单元格的值设置正确。" }, HandIn(p));
            Assert.Equal(6f, p.uScore);

            // 组内第二种写法也得满分
            Edit(p, "xl/worksheets/sheet1.xml", x => x.Replace("<c r=\"D2\"><v>", "<c r=\"D2\"><f>B2+C2</f><v>"));
            Assert.Equal(new[] { "√第1小题D1单元格内容设置正确。", "√第2小题D2单元格公式设置正确。", "√第3小题D2单元格的值设置正确。" }, HandIn(p));
            Assert.Equal(10f, p.uScore);
        }

        [Fact]
        public void PowerPoint_LayoutChangedTitleWrong_ScoresLayoutAndCountThenMissingFileScoresNothing()
        {
            CurPaper p = Practise("P1");
            Edit(p, "ppt/slides/slide1.xml", x => x.Replace(">家乡<", ">我的家<"));
            // 版式经 slide1.xml.rels 的 ../slideLayouts/ 目标找到
            Edit(p, "ppt/slides/_rels/slide1.xml.rels", x => x.Replace("slideLayout1.xml", "slideLayout2.xml"));
            Assert.Equal(new[] { "×第1小题标题文字设置有误。", "√第2小题幻灯片版式设置正确。", "√第3小题幻灯片张数设置正确。" }, HandIn(p));
            Assert.Equal(6f, p.uScore);

            File.Delete(Path.Combine(KS, p.oMainFileName));
            Assert.Equal(new[] { "×第1小题标题文字设置有误。", "×第2小题幻灯片版式设置有误。", "×第3小题幻灯片张数设置有误。" }, HandIn(p));
            Assert.Equal(0f, p.uScore);
        }
    }
}
