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
        public void Word_TextBoxTocLineQuotedRunAndMissingText_ReadTheirOwnValues()
        {
            CurPaper p = Practise("W1");
            string box = "<w:r><w:drawing xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" "
                + "xmlns:wps=\"http://schemas.microsoft.com/office/word/2010/wordprocessingShape\"><wp:inline><wp:docPr id=\"1\" name=\"文本框 1\"/><a:graphic><a:graphicData><wps:wsp><wps:txbx><w:txbxContent>"
                + "<w:p><w:r><w:rPr><w:b/></w:rPr><w:t>框</w:t></w:r></w:p></w:txbxContent></wps:txbx></wps:wsp></a:graphicData></a:graphic></wp:inline></w:drawing></w:r>";
            // 目录行在正文前；正文段落前加一个带撇号的粗体文字和一个粗体文字的文本框；删去“校园环境优美”
            Edit(p, "word/document.xml", x => x.Replace("<w:body>", "<w:body><w:p><w:pPr><w:jc w:val=\"center\"/></w:pPr><w:hyperlink w:anchor=\"_Toc100001\"><w:r><w:t>目录</w:t></w:r></w:hyperlink></w:p>")
                .Replace("<w:r><w:t>我们的", "<w:r><w:rPr><w:b/></w:rPr><w:t>Tom's</w:t></w:r>" + box + "<w:r><w:t>我们的").Replace("校园环境优美", "校园很大"));
            p.qStAnswer = "1,1,==,SHAPC001,FTFB,1,文本框文字加粗◎2,1,==,SDTC001,PFAL,center,目录行居中◎3,1,==,PATX002|Tom's,FTFB,1,引号文字加粗"
                + "◎4,1,->,PATX997校园环境优美,TEXT,校园环境优美,正文内容";
            Assert.Equal(new[] { "√第1小题文本框文字加粗设置正确。", "√第2小题目录行居中设置正确。", "√第3小题引号文字加粗设置正确。", "×第4小题正文内容设置有误。" }, HandIn(p));

            // 同一个读取器再读去掉了文本框的文件，不沿用上一个文件的图形
            ValriNo.ReadDocx reader = new ValriNo.ReadDocx();
            string file = Path.Combine(KS, p.oMainFileName);
            Assert.Equal("EXIST", reader.GetMemo(file, "SHAPC001", "EXIS"));
            Edit(p, "word/document.xml", x => x.Replace(box, ""));
            Assert.Equal("NoDrwingS", reader.GetMemo(file, "SHAPC001", "EXIS"));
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
        public void Excel_SecondWorkbookSharedFormulaAndComment_ReadFromItsOwnParts()
        {
            CurPaper p = Practise("E1");
            string file = Path.Combine(KS, p.oMainFileName), first = Path.Combine(KS, "原样.xlsx");
            File.Copy(file, first);
            // 工作表改名；D3 沿用 D2 的共享公式；A2 的批注在 sheet1.xml.rels 指向的 comments2.xml 中
            Edit(p, "xl/workbook.xml", x => x.Replace("成绩表", "总分表"));
            Edit(p, "xl/worksheets/sheet1.xml", x => x.Replace("<v>90</v></c></row>",
                "<v>90</v></c><c r=\"D2\"><f t=\"shared\" ref=\"D2:D3\" si=\"0\">SUM(B2:C2)*2</f><v>340</v></c></row>")
                .Replace("<v>85</v></c></row>", "<v>85</v></c><c r=\"D3\"><f t=\"shared\" si=\"0\"/><v>310</v></c></row>"));
            using (ZipFile zip = ZipFile.Read(file))
            {
                zip.AddEntry("xl/worksheets/_rels/sheet1.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments\" Target=\"../comments2.xml\"/></Relationships>", Encoding.UTF8);
                zip.AddEntry("xl/comments2.xml", "<comments xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><authors><author>t</author></authors>"
                    + "<commentList><comment ref=\"A2\" authorId=\"0\"><text><t>班长</t></text></comment></commentList></comments>", Encoding.UTF8);
                zip.Save();
            }

            // 同一个读取器先读另一个工作簿
            ValriNo.ReadXlsx reader = new ValriNo.ReadXlsx();
            Assert.Equal(new[] { "成绩表" }, reader.GetUserDataListByItemString(first, "1,1,#=,SHET1,STNA,成绩表,表名"));
            Assert.Equal(new[] { "总分表", "SUM(B3:C3)*2", "班长" }, reader.GetUserDataListByItemString(file,
                "1,1,#=,SHET1,STNA,总分表,表名◎2,1,#=,CELL1D3,FUNC,SUM(B3:C3)*2,公式◎3,1,#=,CELL1A2,COMM,班长,批注"));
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

            // 动画的目标形状（id 4）已删除：序列信息读作没有形状，而不是出错
            Edit(p, "ppt/slides/slide1.xml", x => x.Replace("</p:sld>", "<p:timing><p:tnLst><p:par><p:cTn id=\"1\"><p:childTnLst><p:seq><p:cTn id=\"2\">"
                + "<p:childTnLst><p:par><p:cTn id=\"3\"><p:childTnLst><p:par><p:cTn id=\"4\"><p:childTnLst><p:par><p:cTn id=\"5\"><p:childTnLst><p:set><p:cBhvr>"
                + "<p:cTn id=\"6\"/><p:tgtEl><p:spTgt spid=\"4\"/></p:tgtEl></p:cBhvr></p:set></p:childTnLst></p:cTn></p:par></p:childTnLst></p:cTn></p:par>"
                + "</p:childTnLst></p:cTn></p:par></p:childTnLst></p:cTn></p:seq></p:childTnLst></p:cTn></p:par></p:tnLst></p:timing></p:sld>"));
            Assert.Equal(new[] { "NOSHAPETIM" }, new ValriNo.ReadPptx().GetUserDataListByItemString(Path.Combine(KS, p.oMainFileName),
                "1,1,#=,MSQC0101,SQNS,x,序列"));

            // 删去了全部幻灯片：每项都错，而不是交卷出错
            Edit(p, "ppt/presentation.xml", x => x.Replace("<p:sldIdLst><p:sldId id=\"256\" r:id=\"rId2\"/></p:sldIdLst>", ""));
            Assert.Equal(new[] { "×第1小题标题文字设置有误。", "×第2小题幻灯片版式设置有误。", "×第3小题幻灯片张数设置有误。" }, HandIn(p));

            File.Delete(Path.Combine(KS, p.oMainFileName));
            Assert.Equal(new[] { "×第1小题标题文字设置有误。", "×第2小题幻灯片版式设置有误。", "×第3小题幻灯片张数设置有误。" }, HandIn(p));
            Assert.Equal(0f, p.uScore);
        }
    }
}
