/*
 * Static helpers load XML files or take existing nodes, run XPath queries with up to four
 * prefix/namespace-URI pairs, read text and attributes, and write elements or attributes back to
 * the same file. getNameSpace builds the namespace manager, and GetNodeListByXpath and
 * GetNodeByXpath run the query. The public file readers load with XmlResolver set to null and then
 * delegate to these two. The "Son" methods first copy the father node's OuterXml into a new
 * document, so their queries and results belong to that copy. Read failures come back as null or
 * as sentinel strings that begin with "NULL_", which ResultIsNULL and ResultIsNULLOrSpace
 * recognise.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

namespace Common
{
    /// <summary>
    /// XML相关操作的帮助类
    /// </summary>
    /// <访问类型>XMLHelper</访问类型>
    /// <创建日期>20111202</创建日期>
    public class XMLHelper
    {
        /// <summary>
        /// 根据xml描述和xml文档
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private static XmlNamespaceManager getNameSpace(XmlDocument xmlDoc,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {
            // The manager shares the document's NameTable, so the prefixes it registers resolve
            // against the same name table that SelectNodes and SelectSingleNode use for this
            // document.
            XmlNamespaceManager namespaceMgr = new XmlNamespaceManager(xmlDoc.NameTable);

            try
            {
                // The pairs are nested, and "0" marks an unused slot. A later pair is only
                // registered when every earlier prefix was given. For example, na="a", na2="0",
                // na3="c" registers only "a".
                if (na != "0")
                {
                    // A prefix the manager already reports as known is left with its existing URI
                    // and is not added again.
                    if (!namespaceMgr.HasNamespace(na))
                    {
                        namespaceMgr.AddNamespace(na, nSt);
                    }


                    if (na2 != "0")
                    {
                        if (!namespaceMgr.HasNamespace(na2))
                        {
                            namespaceMgr.AddNamespace(na2, nSt2);
                        }

                        if (na3 != "0")
                        {
                            if (!namespaceMgr.HasNamespace(na3))
                            {
                                namespaceMgr.AddNamespace(na3, nSt3);
                            }

                            if (na4 != "0")
                            {
                                if (!namespaceMgr.HasNamespace(na4))
                                {
                                    namespaceMgr.AddNamespace(na4, nSt4);
                                }

                            }

                        }

                    }

                }

            }
            catch (System.Exception)
            {
                // Any exception while registering, such as AddNamespace rejecting a prefix or URI,
                // yields null instead of a partially filled manager.
                return null;
            }

            return namespaceMgr;
        }

        /// <summary>
        /// 通过XPATH获取节点List
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <returns></returns>
        private static XmlNodeList GetNodeListByXpath(XmlDocument xmlDoc, string xPath,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {


            try
            {
                // A malformed XPath or an unresolved prefix throws inside SelectNodes and ends up
                // as null. A valid query that matches nothing returns an empty list instead.
                XmlNamespaceManager namespaceMgr = getNameSpace(xmlDoc, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);


                return xmlDoc.SelectNodes(xPath, namespaceMgr);

            }
            catch (System.Exception)
            {
                return null;
            }


        }

        private static XmlNode GetNodeByXpath(XmlDocument xmlDoc, string xPath,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {

            try
            {
                XmlNamespaceManager namespaceMgr = getNameSpace(xmlDoc, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);
                // SelectSingleNode gives the first match in document order, or null when nothing
                // matches. Query errors also become null through the catch.
                return xmlDoc.SelectSingleNode(xPath, namespaceMgr);

            }
            catch (System.Exception)
            {
                return null;
            }

            
        }

        public static XmlNode GetRootNodeByFile(string xmlFileName)
        {
            // Loads the whole file and hands back its document element. The returned element stays
            // attached to that loaded document, and a load failure returns null.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // during Load.
            xmlDoc.XmlResolver = null;
            try { xmlDoc.Load(xmlFileName); } catch { return null; }
            return xmlDoc.DocumentElement;
        }

        /// <summary>
        /// 通过XPATH获取节点List
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <returns></returns>
        public static XmlNodeList GetXmlNodeListByXpath(string xmlFileName, string xPath,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {
            // A missing file returns null without trying to load it. Callers therefore get null
            // for a missing file, a parse error or a bad query, and an empty list only when the
            // query ran and matched nothing.
            if (File.Exists(xmlFileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                try { xmlDoc.Load(xmlFileName); } catch { return null; }


                return GetNodeListByXpath(xmlDoc, xPath, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

            }
            return null;
        }



        public static XmlNode GetXmlNodeByXpath(string xmlFileName, string xPath,
           string na = "0", string nSt = "0",
           string na2 = "0", string nSt2 = "0",
           string na3 = "0", string nSt3 = "0",
           string na4 = "0", string nSt4 = "0"
           )
        {
            if (File.Exists(xmlFileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Same loading path as GetXmlNodeListByXpath, but it returns a single node through
                // GetNodeByXpath.
                xmlDoc.XmlResolver = null;

                try { xmlDoc.Load(xmlFileName); } catch { return null; }

                return GetNodeByXpath(xmlDoc, xPath, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

            }
            return null;
        }


        public static string GetXmlNodeTextByXPath(string xmlFileName, string xPath,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {


            // A missing file, a load or query failure, and no match all collapse into the single
            // sentinel "NULL_Node".
            XmlNode xNode = GetXmlNodeByXpath(xmlFileName, xPath, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

            if (xNode == null)
            {
                return "NULL_Node";
            }


            // InnerText concatenates the text of every descendant, not just the node's direct text
            // children.
            return xNode.InnerText;

        }


        /// <summary>
        /// 通过XPATH获取节点List
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <returns></returns>
        public static XmlNodeList GetSonNodeListByXpath(XmlNode fatherNode, string xPath,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {

            // Returns the matches inside fatherNode's subtree. The path is turned into a
            // descendant search rooted at a private copy of the node.
            if (fatherNode == null)
            {
                return null;
            }



            string xpNew = StringOper.DelRightChar(xPath, '/');
            // If DelRightChar with '/' leaves nothing, there is no path to search and null is
            // returned.
            if (xpNew == "")
            {
                return null;
            }
            // Prefixing "//" searches at any depth in the copy, including its root element. Each
            // Replace pass collapses one surplus slash. For example, "//a" becomes "////a", then
            // "///a", then "//a" after the first two passes, and the third pass covers one more
            // leading slash.
            xpNew = ("//" + xpNew).Replace("///", "//");
            xpNew = xpNew.Replace("///", "//");
            xpNew = xpNew.Replace("///", "//");



            if (fatherNode.NodeType != XmlNodeType.Element)
            {
                return null;
            }




            // The copy's root element is the father itself, so "//" can only reach nodes inside
            // that subtree. Nodes in the returned list belong to the copy, so editing them does
            // not change the original document.
            XmlDocument xmlDoc = new XmlDocument(); //另建文档，不改动父节点所在的文档
            xmlDoc.InnerXml = fatherNode.OuterXml;

            return GetNodeListByXpath(xmlDoc, xpNew, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

        }


        /// <summary>
        /// 通过XPATH获取节点
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <returns></returns>
        public static XmlNode GetSonNodeByXpath(XmlNode fatherNode, string xPath,
             string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {

         


            // Without '|', the path goes straight to GetSonNodeBySimXpath, which also handles a
            // null father.
            if (xPath.IndexOf("|") < 0)
            {
                return GetSonNodeBySimXpath(fatherNode, xPath, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);
            }

            XmlNode n = null;

            // Each '|'-separated alternative is tried in order, and the first one that finds a
            // node wins. This is a preference order, not an XPath union taken in document order.
            // For "a|b", b is only used when a finds nothing.
            foreach (string xp in StringOper.StrToList(xPath, 0, '|'))
            {
                n = GetSonNodeBySimXpath(fatherNode, xp, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

                if (n != null)
                {
                    break;
                }
           }


            return n;
        }




        /// <summary>
        /// 通过XPATH获取节点
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <returns></returns>
        public static XmlNode GetSonNodeByXpath0(XmlNode fatherNode, string xPath,
             string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {

            // Unlike GetSonNodeBySimXpath, the path is used exactly as given, without "//" being
            // added. An absolute path therefore starts at the copy's document node, whose only
            // element is the father. A non-element father is returned as the result itself.
            if (fatherNode.NodeType != XmlNodeType.Element)
            {
                return fatherNode;
            }

            XmlDocument xmlDoc = new XmlDocument(); //另建文档，不改动父节点所在的文档
            xmlDoc.InnerXml = fatherNode.OuterXml;

            return GetNodeByXpath(xmlDoc, xPath, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

        }



        private static XmlNode GetSonNodeBySimXpath(XmlNode fatherNode, string xPath,
             string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {



            // This is the single-path worker behind GetSonNodeByXpath. It differs from
            // GetSonNodeListByXpath in returning the father itself, rather than null, for an empty
            // path or a non-element father.
            if (fatherNode == null)
            {
                return null;
            }



            string xpNew = StringOper.DelRightChar(xPath, '/');
            // An empty path means the father itself is the answer, so GetSonStringByXpath with a
            // blank path reads the father's own text.
            if (xpNew == "")
            {
                return fatherNode;
            }
            xpNew = ("//" + xpNew).Replace("///", "//");
            xpNew = xpNew.Replace("///", "//");
            xpNew = xpNew.Replace("///", "//");



            if (fatherNode.NodeType != XmlNodeType.Element)
            {
                return fatherNode;
            }



            XmlDocument xmlDoc = new XmlDocument(); //另建文档，不改动父节点所在的文档
            xmlDoc.InnerXml = fatherNode.OuterXml;

            return GetNodeByXpath(xmlDoc, xpNew, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

        }



        /// <summary>
        /// 根据节点名称获取子节点
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="sonName">节点名称</param>
        /// <returns></returns>
        public static XmlNode GetChildNodeByName(XmlNode fatherNode, string sonName)
        {

            // Only direct children are checked, and they are checked in order; deeper descendants
            // are never reached.
            if (fatherNode == null)
            {
                return null;
            }


            if (fatherNode.NodeType != XmlNodeType.Element)
            {
                return null;
            }

            foreach (XmlNode subNode in fatherNode.ChildNodes)
            {
                // An exact match on either the local name or the qualified name (prefix:local)
                // returns that child, so both "t" and "w:t" find a child named w:t.
                if (subNode.LocalName == sonName || subNode.Name == sonName)
                {
                    return subNode;
                }
                else
                {
                    // With '*' in sonName, every '*' is removed and the child matches if its
                    // LocalName contains what is left. For example, "*Table*" matches
                    // "DataTable1". A bare "*" leaves an empty string, which every LocalName
                    // contains, so the first child of any node type, including text, is returned.
                    if (sonName.IndexOf('*') >= 0)
                    {
                        if (subNode.LocalName.IndexOf(sonName.Replace("*", "")) >= 0)
                        {
                            return subNode;
                        }
                        
                    }
                }

            }


            return null;
        }


        /// <summary>
        /// 获取文本节点参数节点
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static string GetXmlStringByNode(XmlNode xmlNode)
        {
            // InnerXml is the markup of the node's content without its own start and end tags.
            // GetXmlStringOutByNode below returns OuterXml, which includes them.
            if (xmlNode == null)
            {
                return "NULL_Node";
            }

            return xmlNode.InnerXml;
        }

        /// <summary>
        /// 获取文本节点参数节点
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static string GetXmlStringOutByNode(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return "NULL_Node";
            }

            return xmlNode.OuterXml;
        }

        /// <summary>
        /// 获取文本节点属性节点
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static string GetXmlStringAttrByNode(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return "NULL_Node";
            }

            //属性获得
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            // Each attribute is written as name="value" followed by a space. For example, id="1"
            // type="x" gives `id="1" type="x" ` with a trailing space. Values are appended exactly
            // as stored, without escaping quotes.
            foreach (XmlAttribute a in xmlNode.Attributes)
            {
                str.Append(a.Name);
                str.Append("=");
                str.Append("\"");
                str.Append(a.Value);
                str.Append("\"");
                str.Append(" ");



            }

            return str.ToString();
        }

        /// <summary>
        /// 获取节点的属性
        /// </summary>
        /// <param name="fatherNode">父节点</param>
        /// <param name="sonName">子节点名称</param>
        /// <param name="sonAttr">子节点属性名称</param>
        /// <returns></returns>
        public static string GetTextChildNodeAttr(XmlNode fatherNode, string sonName, string sonAttr)
        {

            // The sentinels differ by cause. "NULL_Father" means a null father, "NULL_N" a
            // non-element father, and "NULL_SA" a matching child without the attribute. Plain null
            // means no child has that LocalName, and ResultIsNULL also treats null as empty.
            if (fatherNode == null)
            {
                return "NULL_Father";
            }



            if (fatherNode.NodeType != XmlNodeType.Element)
            {
                return "NULL_N";
            }

            foreach (XmlNode subNode in fatherNode.ChildNodes)
            {
                //添加命名空间判断 20140619

                if (subNode.LocalName == sonName)
                {
                    XmlAttribute ax = subNode.Attributes[sonAttr];

                    if (ax == null)
                    {
                        return "NULL_SA";
                    }
                    else
                    {
                        return ax.Value;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// 获取节点的属性值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xmlAttributeName"></param>
        /// <returns></returns>
        public static string GetTextAttrByNameAndNode(XmlNode node, string xmlAttributeName)
        {
            // Both a null node and a non-element node give "NULL_N", and a missing attribute gives
            // "NULL_A". An attribute that is present but empty returns "", which only
            // ResultIsNULLOrSpace reports as empty.
            if (node == null) { return "NULL_N"; }

            if (node.NodeType != XmlNodeType.Element) { return "NULL_N"; }

            XmlAttribute ax = node.Attributes[xmlAttributeName];

            if (ax == null)
            {
                return "NULL_A";
            }
            else
            {
                return ax.Value;
            }
        }

        /// <summary>
        /// 获取节点的属性值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static string GetSonStringByXpath(XmlNode fatherNode, string xPath,
            string na = "0", string nSt = "0",
            string na2 = "0", string nSt2 = "0",
            string na3 = "0", string nSt3 = "0",
            string na4 = "0", string nSt4 = "0"
            )
        {

            // The sentinels here are swapped compared with GetTextChildNodeAttr: a null father
            // gives "NULL_N" and a non-element father gives "NULL_Father".
            if (fatherNode == null)
            {
                return "NULL_N";
            }

            if (fatherNode.NodeType != XmlNodeType.Element)
            {
                return "NULL_Father";
            }


            XmlNode snode = GetSonNodeByXpath(fatherNode, xPath, na, nSt, na2, nSt2, na3, nSt3, na4, nSt4);

            string sRe = "NULL_N";
            // The InnerXml set here only survives when the search returns null. If a node is
            // found, the assignments below overwrite it with that node's text.
            if (xPath.Trim() == "")
            {
                sRe = GetXmlStringByNode(fatherNode);
            }
            // "@" after the first character, as in "item/@id", makes a failed lookup report
            // "NULL_A" instead of "NULL_N". A path that begins with "@" keeps "NULL_N".
            if (xPath.IndexOf("@") > 0)
            {
                sRe = "NULL_A";
            }

            if (snode == null)
            {
                return sRe;
            }

            // An attribute match returns its Value, and any other node returns InnerText, which
            // includes all descendant text.
            if (snode.NodeType == XmlNodeType.Attribute)
            {
                sRe = snode.Value;
            }
            else
            {
                sRe = snode.InnerText;
            }
            return sRe;
        }


        /// <summary>
        /// 读取节点文本
        /// </summary>
        /// <param name="node">xml节点</param>
        /// <param name="split">分隔符</param>
        /// <returns></returns>
        public static string ReadNodeText(XmlNode node, string split = "")
        {

            // Text is flattened recursively, and only element children are visited. Text sitting
            // directly under node is therefore skipped, and only text inside child elements is
            // collected. Children are switched on LocalName, so prefixed names such as w:t or w:p
            // are handled the same way.
            if (node == null || node.NodeType != XmlNodeType.Element)
            {

                return "";
            }

            StringBuilder strValue = new StringBuilder(1024);
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element)
                {

                    continue;
                }

                switch (child.LocalName)
                {
                    case "t":
                        // Trailing whitespace of a "t" element is trimmed before the separator is
                        // added.
                        strValue.Append(child.InnerText.TrimEnd() + split);

                        //保留空格不截取
                        string attr = (child as XmlElement).GetAttribute("xml:space");
                        // The continue moves to the next child. Only an exact xml:space="preserve"
                        // reaches the next line, which puts back a single space plus separator.
                        // For example, "Hi  " becomes "Hi| |" when split is "|".
                        if (string.IsNullOrEmpty(attr) || attr != "preserve")
                            continue;
                        strValue.Append(" " + split);
                        break;

                    case "cr":
                    case "br":
                        strValue.Append("<br>" + split);
                        break;

                    case "tab":
                        strValue.Append("<t>" + split);
                        break;

                    // A paragraph is read recursively and then closed with "<br>". For example,
                    // calling this on a parent of <p><t>Hi</t><br/><t>there</t></p> with split "|"
                    // gives "Hi|<br>|there|<br>|".
                    case "p":
                        strValue.Append(ReadNodeText(child, split));
                        strValue.Append("<br>" + split);
                        break;

                    default:
                        //递归读文字
                        strValue.Append(ReadNodeText(child, split));
                        break;
                }
            }

            return strValue.ToString();
        }


        /// <summary>
        /// 根据XML字符串和某一层的标志提取部分字符串
        /// 当前代码仅支持相同的keyword，如果不同的，则不需要考虑去掉属性的功能，可以删掉代码中的判断keyword的那段代码
        /// Add==>实际去掉属性，可以判断属性
        /// </summary>
        /// <param name="xmlStr">xml字符串</param>
        /// <param name="keys">需要提取的标志符，以表格为例，key为tr，则标志开头为<tr>，结尾为</tr></param>
        /// <returns></returns>
        public static string GetLayerTxtByXmlKeys(string xmlStr, string keys, bool delAttribute = true)
        {
            string begintag = "<" + keys + ">";
            string endtag = "</" + keys + ">";
            string keywords = "";

            string sourceText = xmlStr;
            StringBuilder sb = new StringBuilder(1024);            

            // The loop repeats while the remaining text still contains an end tag. Each pass moves
            // sourceText past a begin tag, appends what GetLeftStr returns before the end tag, and
            // then moves past that end tag. The pieces are joined with no separator between them.
            while (sourceText.IndexOf(endtag) >= 0)
            {
                if (delAttribute)
                {
                    // The begin tag is rebuilt on every pass from what GetMidStr returns between
                    // "<"+keys and ">". This lets a start tag that carries attributes, such as <tr
                    // class="a">, be matched as the begin tag.
                    keywords = StringOper.GetMidStr(sourceText, "<" + keys, ">");
                    begintag = "<" + keys + keywords + ">";
                }

                sourceText = StringOper.GetRightStr(sourceText, begintag);

                sb.Append(StringOper.GetLeftStr(sourceText, endtag));

                sourceText = StringOper.GetRightStr(sourceText, endtag);
            }

            return sb.ToString();

        }

        /// <summary>
        /// 通过关键字获取数据
        /// </summary>
        /// <param name="sourceText"></param>
        /// <param name="id"></param>
        /// <param name="endStr"></param>
        /// <returns></returns>
        public static string ReadTextById(string sourceText, string id, string endStr = " ")
        {
            StringBuilder sb = new StringBuilder();

            int idLength = id.Length;

            // start is always an offset into the current remainder, not into the original
            // sourceText, because the search is repeated on sourceTextCopy after each cut.
            int start = sourceText.IndexOf(id);

            string sV;

            string sourceTextCopy = sourceText;

            while (start >= 0)
            {
                // Each pass cuts the remainder to just after the found id and takes the piece
                // GetLeftStr returns up to endStr. It then appends that piece and a "-" separator
                // and continues from GetRightStrDel's remainder. The result therefore carries one
                // "-" per occurrence found.
                sourceTextCopy = sourceTextCopy.Substring(start + idLength);
                sV = StringOper.GetLeftStr(sourceTextCopy, endStr);
                sb.Append(sV);
                sb.Append("-");
                sourceTextCopy = StringOper.GetRightStrDel(sourceTextCopy, endStr);
                start = sourceTextCopy.IndexOf(id);
            }

            return sb.ToString();
        }

        public static string getXpathByNode(XmlNode xmlNode)
        {
            // The path is built upward by putting each ancestor's Name in front. The document node
            // is named "#document", so <root><a/></root> gives "#document/root/a" for a. An
            // attribute has no ParentNode, so only its own name is returned.
            string xPath = "";

            if (xmlNode == null)
            {
                return xPath;
            }

            try
            {
                
                xPath = xmlNode.Name;

                XmlNode mynode = xmlNode;

                while (true)
                {

                    if (mynode.ParentNode != null)
                    {
                        xPath = string.Format("{0}/{1}", mynode.ParentNode.Name, xPath);
                    }
                    else
                    {
                        return xPath;
                    }
                    mynode = mynode.ParentNode;
                }
            }
            catch
            {
                
            }
            return xPath;
        }






        /// <summary> 
        /// 设置XML文档节点的值
        /// 调用示列：SetNodeTxt(@"K:\test\myCon.xml","//DataBase/Connection0/network/port","1522");
        /// </summary>
        /// <param name="xmlFileName">要编辑的XML文档名称,绝对路径名</param>
        /// <param name="xmlPath">节点的XPath路径</param>
        /// <param name="nodeValue">将节点的值设置成为该值</param>
        /// <returns>操作是否成功的标志，正确执行返回１　错误执行返回０</returns>
        public int SetNodeTxt(string xmlFileName, string xmlPath, string nodeValue)
        {
            // This is an instance method, unlike the rest of the class, so an XMLHelper object is
            // needed to call it. The query uses no namespace manager, so the path cannot use
            // prefixes.
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;

            try
            {
                try { xdoc.Load(xmlFileName); }
                catch { return (0); }

                // If nothing matches, xNode is null and setting InnerText throws. The outer catch
                // then returns 0 before Save runs, so the file stays unchanged.
                XmlNode xNode = xdoc.SelectSingleNode(xmlPath);
                xNode.InnerText = nodeValue;

                // The whole document is written back over the file it was loaded from.
                xdoc.Save(xmlFileName);

                return (1);
            }
            catch (System.Exception)
            {
                return (0);
            }
        }

        /// <summary>
        /// 获取节点绝对路径
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private static string getXMLAbsolutePath(XmlNode e)
        {
            // The recursion reaches the top node first. That node contributes its LocalName, which
            // is "#document" for a loaded document, and each node below adds "/" plus its
            // qualified Name.
            if (e.ParentNode != null)
            {
                return getXMLAbsolutePath(e.ParentNode) + "/" + e.Name;
            }
            else
            {
                return e.LocalName;
            }


        }
        /// <summary>
        /// 获取节点绝对路径
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static string GetXMLAbsolutePath(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return "noPath";
            }

            // Removing "#document/" turns "#document/root/a" into "root/a". A detached node or an
            // attribute has no parent and returns just its own name. A null node gives "noPath",
            // which ResultIsNULL does not recognise as empty.
            return getXMLAbsolutePath(xmlNode).Replace("#document/", "");
        }

        /// <summary>
        /// 根据Id属性获取根节点下的子元素
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static XmlElement GetElementById(XmlDocument xmlDocument,string id)
        {
            // Only direct element children of the root are searched, because "*" selects elements
            // only and makes the cast valid. The attribute name "Id" must match exactly, including
            // case, and the first match is returned.
            foreach (XmlElement node in xmlDocument.DocumentElement.SelectNodes("*"))
            {
                XmlAttribute xa = node.Attributes["Id"];
                if (xa != null && xa.Value == id)
                {
                    return node;
                }
            }
            // Unlike the sentinel-returning readers, a missing id throws ArgumentException, and
            // the message includes the id that was requested.
            throw new ArgumentException("xml 文档中无此标识: " + id);
        }


        /// <summary>
        /// XML信息返回是否为空
        /// </summary>
        /// <param name="myValue0"></param>
        /// <returns></returns>
        public static bool ResultIsNULL(string myValue0)
        {
            // Returns true for null or for any value whose trimmed text starts with "NULL_". That
            // covers "NULL_Node", "NULL_N", "NULL_A", "NULL_SA" and "NULL_Father", and also any
            // real value that happens to begin with "NULL_".
            if (myValue0 == null)
            {
                return true;
            }

            if (myValue0.Trim().IndexOf("NULL_") == 0)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// 返回xml字符串是否为空、null或者空白
        /// </summary>
        /// <param name="myValue0"></param>
        /// <returns></returns>
        public static bool ResultIsNULLOrSpace(string myValue0)
        {
            // The null case is handled here first, so the Trim below never runs on null.
            if (XMLHelper.ResultIsNULL(myValue0))
            {
                return true;
            }

            if (myValue0.Trim() == "")
            {

                return true;
            }

            return false;
        }



        /// <summary>
        /// 创建一个XML文档
        /// </summary>
        /// <param name="xmlFileName">XML文件名</param>
        /// <param name="rootNodeName">根节点名称</param>
        /// <param name="version">XML版本</param>
        /// <param name="encoding">文档编码如："UTF-8"、"GB2312"等</param>
        /// <param name="standalone">例："yes"</param>
        /// <returns></returns>
        public static bool CreateXmlDocument(string xmlFileName, string rootNodeName, string version, string encoding, string standalone)
        {
            bool myReturn = false;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();//创建XML文档

                XmlDeclaration xmldecl;

                // CreateXmlDeclaration takes version, encoding and standalone strings; it is shown
                // with "UTF-8" and "yes" in this method's documentation.
                xmldecl = xmlDoc.CreateXmlDeclaration(version, encoding, standalone);
                //创建版本、编码节点

                XmlNode root = xmlDoc.CreateElement(rootNodeName);//创建根节点
                // The declaration is appended before the root so that it is the document's first
                // node, as XML requires.
                xmlDoc.AppendChild(xmldecl);//新创建的版本、编码节点作为子节点加入到XML文档中
                xmlDoc.AppendChild(root);//新创建的根节点作为子节点加入到XML文档中
                // Save overwrites any existing file at this path. Any exception is rethrown, so
                // the method either returns true or throws.
                xmlDoc.Save(xmlFileName);
                myReturn = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return myReturn;
        }

        /// <summary>
        /// 根据路径创建XML结构
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <param name="xpath">XML路径</param>
        /// <param name="xmlNodeName">节点名称</param>
        /// <param name="innerText">节点文本</param>
        /// <param name="xmlAttributeName">属性名称</param>
        /// <param name="value">属性值</param>
        /// <returns></returns>
        public static bool CreateXmlNodeByXPath(string xmlFileName, string xpath, string xmlNodeName, string innerText = "", string xmlAttributeName = "", string value = "")
        {
            bool myReturn = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                try { xmlDoc.Load(xmlFileName); }

                catch { return false; }

                // The path is queried without a namespace manager. If nothing matches, no element
                // is added, but the file is still saved and true is returned.
                XmlNode node = xmlDoc.SelectSingleNode(xpath);

                if (node != null)
                {
                    XmlElement xmlElem = xmlDoc.CreateElement(xmlNodeName);
                    xmlElem.InnerText = innerText;
                    // An attribute is only created when both its name and its value are non-empty.
                    // A name with an empty value adds nothing.
                    if (!String.IsNullOrEmpty(xmlAttributeName) && !String.IsNullOrEmpty(value))
                    {
                        XmlAttribute xmlAttr = xmlDoc.CreateAttribute(xmlAttributeName);
                        xmlAttr.Value = value;
                        xmlElem.Attributes.Append(xmlAttr);
                    }
                    // The new element becomes the last child of the first matching node.
                    node.AppendChild(xmlElem);
                }
                xmlDoc.Save(xmlFileName);
                myReturn =  true;
            }
            catch (Exception ex)
            {
                throw ex;
                
            }

            return myReturn;
        }


        /// <summary>
        /// 根据路径创建XML结构
        /// object 转 string(innerText0 到innerText)，在string参数后加空串“”以便兼容（临时方法）
        /// </summary>
        /// <param name="xmlFileName">XML文件全路径</param>
        /// <param name="xpath">XML路径</param>
        /// <param name="xmlNodeName">节点名称</param>
        /// <param name="innerText0">节点文本</param>
        /// <param name="xmlAttributeName">属性名称</param>
        /// <param name="value0">属性值</param>
        /// <returns></returns>
        public static bool CreateXmlNodeByXPath(string xmlFileName, string xpath, string xmlNodeName, object innerText0 = null, string xmlAttributeName = "", object value0 = null)
        {
            // Null objects become "" and other objects are converted with ToString.
            string innerText = "";

            if (innerText0 != null)
            {
                innerText = innerText0.ToString();
            }

            string value = "";
            if (value0 != null)
            {
                value = value0.ToString();
            }


            // All six arguments are now strings, so overload resolution picks the string overload
            // instead of calling this method again.
            return CreateXmlNodeByXPath(xmlFileName, xpath, xmlNodeName, innerText, xmlAttributeName, value);
        }

        /// <summary>
        /// 如果元素不存在，则创建，如果存在，则修改元素节点内容
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xpath"></param>
        /// <param name="xmlNodeName"></param>
        /// <param name="innerText0"></param>
        /// <returns></returns>
        public static bool CreateOrUpdateXmlNodeByXPath(string xmlFileName, string xpath, string xmlNodeName, object innerText0)
        {

            // innerText0 must not be null, because ToString is called on it before the file is
            // even loaded.
            string innerText = innerText0.ToString();

            bool myReturn = false;
            bool myResturnExist = false;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                try { xmlDoc.Load(xmlFileName); }

                catch { return false; }

                XmlNode node = xmlDoc.SelectSingleNode(xpath);

                if (node != null)
                {

                    // Only direct children are compared, including non-element children such as
                    // text nodes (named "#text"). Names are compared after lowercasing, so "Port"
                    // updates an existing <port>. Only the first such child is changed.
                    foreach (XmlNode xa in node.ChildNodes)
                    {
                        if (xa.Name.ToLower() == xmlNodeName.ToLower())
                        {
                            xa.InnerText = innerText;
                            myResturnExist = true;
                            break;
                        }
                    }

                    // When no child matched, a new element with the given name and text is
                    // appended as the last child.
                    if (!myResturnExist)
                    {
                        XmlElement xmlElem = xmlDoc.CreateElement(xmlNodeName);
                        xmlElem.InnerText = innerText;
                        node.AppendChild(xmlElem);
                    }
                }
                xmlDoc.Save(xmlFileName);
                myReturn = true;
            }
            catch (Exception ex)
            {
                throw ex;

            }

            return myReturn;
        }

        /// <summary>
        /// 如果元素不存在，则创建，如果存在，则修改元素节点并修改或创建属性
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xpath"></param>
        /// <param name="xmlAttributeName"></param>
        /// <param name="value0"></param>
        /// <returns></returns>
        public static bool CreateOrUpdateXmlAttributeByXPath(string xmlFileName, string xpath, string xmlAttributeName, object value0)
        {

            // value0 must not be null, because ToString is called on it first.
            string value = value0.ToString();

            bool myReturn = false;
            bool myResturnExist = false;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                try { xmlDoc.Load(xmlFileName); }

                catch { return false; }

                XmlNode node = xmlDoc.SelectSingleNode(xpath);

                if (node != null)
                {

                    // Attribute names are compared after lowercasing. A matching attribute keeps
                    // its original spelling and only its value changes, and an attribute is only
                    // created when none matched.
                    foreach (XmlAttribute xa in node.Attributes)
                    {
                        if (xa.Name.ToLower() == xmlAttributeName.ToLower())
                        {
                            xa.Value = value;
                            myResturnExist = true;
                            break;
                        }
                    }

                    if (!myResturnExist)
                    {
                        XmlAttribute xmlAttr = xmlDoc.CreateAttribute(xmlAttributeName);
                        xmlAttr.Value = value;
                        node.Attributes.Append(xmlAttr);
                    }
                }
                // The file is saved whether or not the path matched a node. The unchanged document
                // is written back when nothing matched.
                xmlDoc.Save(xmlFileName);
                myReturn = true;
            }
            catch (Exception ex)
            {
                throw ex;

            }

            return myReturn;
        }


    }
}
