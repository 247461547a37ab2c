using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Common;
using Xunit;

namespace SydaLin.Tests
{
    // Common 部分：数据格式所依赖的字符串、XML、文件与校验规则
    public class CommonTests
    {
        [Fact]
        public void StringOper_SplitsTheWayTheDataFormatsNeed()
        {
            Assert.Equal("2.1", StringOper.GetMidStr("zxrdver[Ver]2.1[endVer]", "[Ver]", "[endVer]"));
            Assert.Equal("", StringOper.GetMidStr("no markers here", "[Ver]", "[endVer]"));
            Assert.Equal("cde", StringOper.GetMidStr("abcdef", 2, 3));
            Assert.Equal("ef", StringOper.GetMidStr("abcdef", 4, 10));
            Assert.Equal("km", StringOper.GetLeftStr("km:ITKS1001", ":"));
            Assert.Equal("ITKS1001", StringOper.GetRightStr("km:ITKS1001", ":"));
            Assert.Equal("nosplit", StringOper.GetRightStr("nosplit", ":"));
            Assert.Equal("1001", StringOper.GetRightStr("ITKS1001", 4));
            Assert.Equal(new[] { "a", "b", "0", "0" }, StringOper.StrToList("a,b", 4).ToArray());
            Assert.Equal(new[] { "x", "y" }, StringOper.StrToList("x|y", 0, '|').ToArray());
        }

        [Fact]
        public void XmlHelper_ReadsElementsAndMarksMissingOnesNullN()
        {
            string file = Path.Combine(Path.GetTempPath(), "xmlhelper_test.rar");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Units><Unit><uNo>0</uNo><uName>单元一</uName></Unit>"
                + "<Unit><uNo>1</uNo><uName>单元二</uName></Unit></Units>", Encoding.UTF8);
            XmlNodeList units = XMLHelper.GetXmlNodeListByXpath(file, "Units/Unit");
            Assert.Equal(2, units.Count);
            Assert.Equal("单元二", XMLHelper.GetSonStringByXpath(units[1], "uName"));
            Assert.Equal("NULL_N", XMLHelper.GetSonStringByXpath(units[0], "uClass"));
        }

        [Fact]
        public void FileSystemOperation_WritesInTheNamedEncodingAndReadsTheFirstLine()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fso_test");
            string utf = Path.Combine(dir, "u.txt");
            FileSystemOperation.WriteFile(utf, "第一行\r\n第二行", "utf-8");
            Assert.Equal("第一行", FileSystemOperation.ReadSingleFile(utf));
            Assert.Equal(new[] { "第一行", "第二行" }, FileSystemOperation.ReadMultiFileToList(utf).ToArray());
            string uni = Path.Combine(dir, "w.txt");
            FileSystemOperation.WriteFile(uni, "Abc", "unicode");
            Assert.Equal(new byte[] { 0xFF, 0xFE, 0x41, 0 }, File.ReadAllBytes(uni).Take(4));
            Assert.Equal("Abc", FileSystemOperation.ReadSingleFile(uni));
            Assert.Equal("", FileSystemOperation.ReadSingleFile(Path.Combine(dir, "missing.txt")));
        }

        [Fact]
        public void DataValidate_AcceptsRegistrationDigitsAndServerAddresses()
        {
            Assert.True(DataValidate.IsInteger("123456789012345"));
            Assert.True(DataValidate.IsInteger("12345678901234567890123"));
            Assert.False(DataValidate.IsInteger("12a45"));
            Assert.False(DataValidate.IsInteger(""));
            Assert.True(DataValidate.IsNumber("-12.5"));
            Assert.False(DataValidate.IsNumber("1.2.3"));
            Assert.True(DataValidate.IsSymbol('，'));
            Assert.False(DataValidate.IsSymbol('a'));
            DataValidate v = new DataValidate();
            Assert.True(v.IsSerIP("127.0.0.1"));
            Assert.True(v.IsSerIP("teacher-pc"));
            Assert.False(v.IsSerIP(""));
            Assert.False(v.IsSerIP("300.1.1.1"));
            Assert.False(v.IsLocalAddr("127.0.0.1"));
        }

        [Fact]
        public void Convert_TurnsLooseHtmlIntoXml()
        {
            string xml = FileSystemOperation.Convert("<html><head><title>我的网页</title></head><body><p class=a>一<br>二<img src=x.jpg></body></html>");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<zxrdxml>" + xml + "</zxrdxml>");
            Assert.Equal("我的网页", doc.SelectSingleNode("//title").InnerText);
            Assert.Equal("a", doc.SelectSingleNode("//p/@class").Value);
            Assert.Equal("x.jpg", doc.SelectSingleNode("//p/img/@src").Value);
        }
    }
}
