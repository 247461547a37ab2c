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
            Assert.Equal("x", StringOper.GetMidStr("[a]x]", "[a]", "]"));
            Assert.Equal("", StringOper.ListToStr(new string[0].ToList()));
            Assert.Equal("a b", StringOper.ListToStr(new[] { "a", "b" }.ToList(), ' '));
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
            // 取子节点不能改掉调用方的文档
            XmlDocument doc = units[0].OwnerDocument;
            Assert.Equal(2, doc.SelectNodes("Units/Unit").Count);
            Assert.Equal(1, XMLHelper.GetSonNodeListByXpath(units[1], "uName").Count);
            Assert.Equal(2, doc.SelectNodes("Units/Unit").Count);
            Assert.Equal("单元一", XMLHelper.GetSonNodeByXpath0(units[0], "Unit/uName").InnerText);
            Assert.Equal(2, doc.SelectNodes("Units/Unit").Count);
            XmlDocument rels = new XmlDocument();
            rels.LoadXml("<Relationships><!-- c --><Relationship Id=\"rId1\" Target=\"x.xml\"/></Relationships>");
            Assert.Equal("x.xml", XMLHelper.GetElementById(rels, "rId1").GetAttribute("Target"));
            Assert.True(XMLHelper.CreateXmlNodeByXPath(file, "Units", "note", "a & b<c"));
            Assert.Equal("a & b<c", XMLHelper.GetXmlNodeTextByXPath(file, "Units/note"));
            Assert.True(XMLHelper.CreateOrUpdateXmlNodeByXPath(file, "Units", "note", "x<y"));
            Assert.Equal("x<y", XMLHelper.GetXmlNodeTextByXPath(file, "Units/note"));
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
        public void SystemHelpers_OverwriteUnzipDownloadAndListRegistry()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fso_test2");
            FileSystemOperation.DeleteFile(dir);
            Directory.CreateDirectory(dir);
            FileSystemOperation fso = new FileSystemOperation();
            string bin = Path.Combine(dir, "b.bin");
            fso.Bytes2File(bin, new byte[] { 1, 2, 3, 4 });
            fso.Bytes2File(bin, new byte[] { 9 });
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(bin));
            // 解压到已有文件上（走备用的复制），子文件夹中的文件也要更新
            string src = Path.Combine(dir, "src"), to = Path.Combine(dir, "to"), zip = Path.Combine(dir, "t.zip");
            foreach (string d in new[] { src, to })
            {
                Directory.CreateDirectory(Path.Combine(d, "sub"));
                File.WriteAllText(Path.Combine(d, "top.txt"), d == src ? "new" : "old");
                File.WriteAllText(Path.Combine(d, "sub", "a.txt"), d == src ? "new" : "old");
            }
            FileSystemOperation.ZipPath(src, zip);
            fso.UnZipFile(zip, to);
            Assert.Equal("new", File.ReadAllText(Path.Combine(to, "top.txt")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(to, "sub", "a.txt")));
            Assert.Empty(Directory.GetDirectories(dir, "to_bak*"));
            // 服务器不给长度头（分块传送）时也能带进度条下载
            System.Net.Sockets.TcpListener tl = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            tl.Start();
            int port = ((System.Net.IPEndPoint)tl.LocalEndpoint).Port;
            tl.Stop();
            System.Net.HttpListener hl = new System.Net.HttpListener();
            hl.Prefixes.Add("http://127.0.0.1:" + port + "/");
            hl.Start();
            hl.BeginGetContext(ar =>
            {
                try
                {
                    System.Net.HttpListenerContext c = hl.EndGetContext(ar);
                    c.Response.SendChunked = true;
                    byte[] body = Encoding.ASCII.GetBytes("chunked body");
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
                catch (System.Exception) { } // 监听已关闭
            }, null);
            string got = Path.Combine(dir, "dl.txt");
            int rc = fso.DownloadFile("http://127.0.0.1:" + port + "/dl.txt", got, new System.Windows.Forms.ProgressBar());
            hl.Close();
            Assert.Equal(1, rc);
            Assert.Equal("chunked body", File.ReadAllText(got));
            Assert.Empty(new OpertionRegedit().GetRegList("HKEY_CURRENT_USER", "Software\\SydaLinNoSuchKey"));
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
