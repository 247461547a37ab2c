// 替代品：Common.SgmlReader，代替 SgmlReader 库（MindTouch/Microsoft.Xml.SgmlReader 的 SgmlReader/SgmlParser，
// 原文件未随 SgmlEnums.cs 一起拷入，也没有可用的包）。只有 FileSystemOperation.Convert 使用它把网页转成 XML：
// 用 NuGet 包 HtmlAgilityPack 解析 HTML，写成以 DocType（"HTML" → <html>）为根的规范 XML，
// 再由内部的 XmlReader 读出，XmlReader 的成员都转给这个内部读取器。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using HtmlAgilityPack;

namespace Common
{
    public class SgmlReader : XmlReader
    {
        private XmlReader inner;

        /// <summary>
        /// 文档类型，决定根元素的名称（"HTML" → html）
        /// </summary>
        public string DocType { get; set; }

        /// <summary>
        /// 要读取的 HTML 文本
        /// </summary>
        public TextReader InputStream { get; set; }

        /// <summary>
        /// None 时不读出只含空白的文本
        /// </summary>
        public WhitespaceHandling WhitespaceHandling { get; set; } = WhitespaceHandling.All;

        private XmlReader Inner
        {
            get
            {
                if (inner == null)
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreWhitespace = WhitespaceHandling == WhitespaceHandling.None;
                    inner = XmlReader.Create(new StringReader(HtmlToXml()), settings);
                }
                return inner;
            }
        }

        //HTML 转成规范的 XML 文本
        private string HtmlToXml()
        {
            HtmlDocument html = new HtmlDocument();
            html.Load(InputStream);
            string rootName = string.IsNullOrEmpty(DocType) ? "html" : DocType.ToLower();
            HtmlNode root = html.DocumentNode.SelectSingleNode("/" + rootName) ?? html.DocumentNode;
            StringWriter sw = new StringWriter();
            using (XmlWriter xw = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                xw.WriteStartElement(rootName);
                if (root != html.DocumentNode)
                {
                    WriteAttributes(xw, root);
                }
                foreach (HtmlNode node in root.ChildNodes)
                {
                    WriteNode(xw, node);
                }
                xw.WriteEndElement();
            }
            return sw.ToString();
        }

        private static void WriteNode(XmlWriter xw, HtmlNode node)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Element:
                    xw.WriteStartElement(XmlConvert.EncodeLocalName(node.Name));
                    WriteAttributes(xw, node);
                    foreach (HtmlNode son in node.ChildNodes)
                    {
                        WriteNode(xw, son);
                    }
                    xw.WriteEndElement();
                    break;
                case HtmlNodeType.Text:
                    xw.WriteString(XmlChars(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text)));
                    break;
                case HtmlNodeType.Comment:
                    string comment = ((HtmlCommentNode)node).Comment;
                    if (comment.StartsWith("<!--") && comment.EndsWith("-->") && comment.Length >= 7)
                    {
                        comment = XmlChars(comment.Substring(4, comment.Length - 7)).Replace("--", "- -");
                        xw.WriteComment(comment.EndsWith("-") ? comment + " " : comment);
                    }
                    break;
            }
        }

        private static void WriteAttributes(XmlWriter xw, HtmlNode node)
        {
            HashSet<string> names = new HashSet<string>();
            foreach (HtmlAttribute attr in node.Attributes)
            {
                string name = XmlConvert.EncodeLocalName(attr.Name);
                if (name == "xmlns" || !names.Add(name))
                {
                    continue;
                }
                xw.WriteAttributeString(name, XmlChars(HtmlEntity.DeEntitize(attr.Value ?? "")));
            }
        }

        //去掉 XML 中不允许的控制字符
        private static string XmlChars(string s)
        {
            return Regex.Replace(s ?? "", "[\\x00-\\x08\\x0B\\x0C\\x0E-\\x1F\\uFFFE\\uFFFF]", "");
        }

        public override int AttributeCount { get { return Inner.AttributeCount; } }
        public override string BaseURI { get { return Inner.BaseURI; } }
        public override int Depth { get { return Inner.Depth; } }
        public override bool EOF { get { return Inner.EOF; } }
        public override bool IsEmptyElement { get { return Inner.IsEmptyElement; } }
        public override string LocalName { get { return Inner.LocalName; } }
        public override string NamespaceURI { get { return Inner.NamespaceURI; } }
        public override XmlNameTable NameTable { get { return Inner.NameTable; } }
        public override XmlNodeType NodeType { get { return Inner.NodeType; } }
        public override string Prefix { get { return Inner.Prefix; } }
        public override ReadState ReadState { get { return inner == null ? ReadState.Initial : inner.ReadState; } }
        public override string Value { get { return Inner.Value; } }

        public override void Close()
        {
            if (inner != null)
            {
                inner.Close();
            }
        }

        public override string GetAttribute(int i) { return Inner.GetAttribute(i); }
        public override string GetAttribute(string name) { return Inner.GetAttribute(name); }
        public override string GetAttribute(string name, string namespaceURI) { return Inner.GetAttribute(name, namespaceURI); }
        public override string LookupNamespace(string prefix) { return Inner.LookupNamespace(prefix); }
        public override bool MoveToAttribute(string name) { return Inner.MoveToAttribute(name); }
        public override bool MoveToAttribute(string name, string ns) { return Inner.MoveToAttribute(name, ns); }
        public override bool MoveToElement() { return Inner.MoveToElement(); }
        public override bool MoveToFirstAttribute() { return Inner.MoveToFirstAttribute(); }
        public override bool MoveToNextAttribute() { return Inner.MoveToNextAttribute(); }
        public override bool Read() { return Inner.Read(); }
        public override bool ReadAttributeValue() { return Inner.ReadAttributeValue(); }
        public override void ResolveEntity() { Inner.ResolveEntity(); }
    }
}
