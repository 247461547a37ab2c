/*
 * Unpacks a .docx package into a temporary folder and answers coded queries about it: paragraph
 * text and formatting, styles, sections and page setup, headers and footers, tables and cells,
 * drawings, table-of-contents lines and raw XML. FileOpen extracts the package and fills the
 * paragraphs array. GetUserValue parses each range code and property code and hands off to the
 * Get*Value helpers. FileClose deletes the folder. The folder path, the paragraph array, the
 * lazily built drawing list and regState are shared instance state, so every query must run
 * between FileOpen and FileClose on the same instance. Most lookups report missing data as
 * sentinel strings such as "NoDrwing" or "NTBL".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Common;
using Models;

namespace ValriNo {

    /// <summary>
    /// Holds the state of one opened document at a time; a second FileOpen on the same instance
    /// replaces zipFilePath, paragraphs and the drawing cache.
    /// </summary>
    public class ReadDocx
    {
        /// <summary>
        /// Extraction folder of the current document, with forward slashes and a trailing "/", so
        /// part paths are formed by appending names such as "word/document.xml"; empty until
        /// FileOpen runs.
        /// </summary>
        string zipFilePath = "";
        /// <summary>
        /// Last failure text. It starts as a generic message and is replaced when document.xml is
        /// absent or its paragraphs cannot be read; GetUserDataList copies it into every result
        /// slot when opening fails.
        /// </summary>
        string errInfo = "不明错误";
        /// <summary>
        /// Settings read from one w:sectPr element, kept as raw attribute strings; GetSectPr builds
        /// one of these per section in document order.
        /// </summary>
        private class SectPr {
            public XmlNode SectNode { get; set; }
            /// <summary>
            /// Zero-based position among all w:sectPr nodes, compared with Paragraph.sectNO by the
            /// PSCF and PSCT queries to find a section's paragraphs.
            /// </summary>
            public int sectNO { get; set; }
            /// <summary>
            /// Concatenated text of the paragraphs that belong to this section, or a fixed
            /// placeholder message when fewer section texts were collected than sections exist.
            /// </summary>
            public string sectText { get; set; }
            /// <summary>
            /// May be the very same HFReference instance as the previous section's, shared rather
            /// than copied, when this section declares no header references of its own.
            /// </summary>
            public HFReference Header { get; set; }
            public HFReference Footer { get; set; }
            public string pgSzCode { get; set; }
            public string pgSzW { get; set; }
            public string pgSzH { get; set; }
            /// <summary>
            /// Defaults to "portrait"; recomputed from the page proportions whenever the paper code
            /// had to be inferred.
            /// </summary>
            public string pgSzOrient { get; set; }
            public string pgMarT { get; set; }
            public string pgMarR { get; set; }
            public string pgMarB { get; set; }
            public string pgMarL { get; set; }
            public string pgMarHead { get; set; }
            public string pgMarFoot { get; set; }
            public string pgMarGutter { get; set; }
            public string pgMarAtTop { get; set; }
            public string colsNum { get; set; }
            public string colsSpace { get; set; }
            public string colsWidth { get; set; }
            public string colsSep { get; set; }
            /// <summary>
            /// Holds the string "true" or "false" depending on whether the section has a w:titlePg
            /// child.
            /// </summary>
            public string titlePg { get; set; }
            public string docGridType { get; set; }
            public string docGridLinePitch { get; set; }
            /// <summary>
            /// Outer XML of the whole w:pgNumType element, returned unchanged by the NXML query.
            /// </summary>
            public string pgNumType { get; set; }
            public string pgNumFmt { get; set; }
            public string pgNumStart { get; set; }
            /// <summary>
            /// Outer XML of the matching w:pgBorders side element, or "none" for all four sides
            /// when the section has no w:pgBorders.
            /// </summary>
            public string pgBordersLeft { get; set; }
            public string pgBordersRight { get; set; }
            public string pgBordersTop { get; set; }
            public string pgBordersBottom { get; set; }
        }
        /// <summary>
        /// Relationship ids of the default, first-page and even-page header or footer parts;
        /// GetReference resolves the chosen id through document.xml's relationship part.
        /// </summary>
        private class HFReference {
            public string RDefault { get; set; }
            public string RFirst { get; set; }
            public string REven { get; set; }
        }
        /// <summary>
        /// One paragraph of the body, a header or a footer, together with its XML node and plain
        /// text, as produced by GetParagraphs.
        /// </summary>
        private class Paragraph
        {
            public string paraText { get; set; }
            public XmlNode paraNode { get; set; }
            /// <summary>
            /// One-based ordinal among kept body paragraphs that contain a run drawing, or 0;
            /// GetDrawings pairs the n-th drawing with the paragraph whose picNo is n.
            /// </summary>
            public int picNo { get; set; }
            /// <summary>
            /// Number of section boundaries counted before this paragraph was stored; used to find
            /// the first and last paragraph of a section.
            /// </summary>
            public int sectNO { get; set; }
        }

        /// <summary>
        /// One DrawingML w:drawing or VML w:pict element, with the values GetDrawings extracted so
        /// lookups by picture name, drawing name or id need no further XML work.
        /// </summary>
        private class Drawing
        {
            /// <summary>
            /// docPr id for DrawingML shapes; for VML pictures GetDrawings overwrites it with the
            /// size of the referenced image part, and that is what the "C" lookup then compares
            /// against.
            /// </summary>
            public int drawId { get; set; }
            /// <summary>
            /// One-based index into paragraphs of the paragraph paired with this drawing, or 0 when
            /// no paragraph was paired.
            /// </summary>
            public int drawParaNo { get; set; }
            public string drawName { get; set; }
            public string drawPicName { get; set; }
            public XmlNode drawNode { get; set; }
            /// <summary>
            /// Either the wrap child's local name and its wrapText attribute joined by "-", or the
            /// VML w10:wrap type.
            /// </summary>
            public string drawWrapType { get; set; }
            /// <summary>
            /// Either "anchor" or "inline"; GetDrawingValue builds paths such as
            /// "wp:anchor/wp:extent" from it.
            /// </summary>
            public string drawAnchorType { get; set; }
        }
        /// <summary>
        /// WordprocessingML namespace, bound to the "w" prefix in almost every XPath query below.
        /// </summary>
        const string xmlNsDef = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        const string xmlNsA = "http://schemas.openxmlformats.org/drawingml/2006/main";
        /// <summary>
        /// Body paragraphs filled by FileOpen, with table-of-contents lines and the first
        /// evaluation-banner paragraph removed. Indexes into it are zero-based while query codes
        /// number paragraphs from 1, hence the frequent "doc1 - 1".
        /// </summary>
        private Paragraph[] paragraphs;
        /// <summary>
        /// Drawing list built on the first SHAP query or by GetWordShap and reused for later
        /// queries until the next FileOpen clears it; null when the document has no drawings.
        /// </summary>
        private Drawing[] docDrawings;
        /// <summary>
        /// Value obtained from CheckFile.getWinFileString at each open and passed to
        /// CheckFile.getfunString whenever a result gets a suffix appended.
        /// </summary>
        private int regState;
        /// <summary>
        /// Prepares a document for queries: extracts the package into a new folder beside the
        /// source, then reads the top-level body paragraphs. Returns false, with errInfo set, when
        /// document.xml is absent or cannot be read; after a true result the caller is expected to
        /// call FileClose.
        /// </summary>
        private bool FileOpen(string docFileName) {
           regState = (new CheckFile()).getWinFileString();
            // Clears the drawing cache so drawings of a previously opened document are not reused.
            docDrawings = null;
            zipFilePath = Path.GetDirectoryName(docFileName);
            // The folder name joins "DOCX", the current minutes and seconds and
            // StringOper.InitRandNum(15), so repeated opens of documents in the same directory
            // land in separate folders; backslashes become "/" so later string concatenation gives
            // consistent paths.
            zipFilePath = zipFilePath.Replace("\\", "/") + "/DOCX" + DateTime.Now.ToString("mmss") 
                + StringOper.InitRandNum(15) + "/";
            FileSystemOperation f = new FileSystemOperation();
            // All later reads, including styles.xml, numbering.xml, settings.xml and relationship
            // parts, work on the extracted copy in zipFilePath rather than on the package itself.
            f.UnZipFile(docFileName, zipFilePath);
            string docXml = zipFilePath + "word/document.xml";
            // The package is treated as unusable when extraction did not produce
            // word/document.xml.
            if (!File.Exists(docXml)) {
                errInfo = "document.xml错误";
                return false;
            }
            // Only direct children of w:body are selected, so paragraphs inside tables, text boxes
            // or content controls are not part of paragraphs.
            string xpath = "w:document/w:body/w:p";

            // Passing "body" turns on table-of-contents filtering, picture numbering and section
            // counting in GetParagraphs.
            paragraphs = GetParagraphs(docXml, xpath, "body");
            if (paragraphs == null) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes the whole extraction folder; after this no query may run until FileOpen is
        /// called again, because every helper builds paths from zipFilePath.
        /// </summary>
        private void FileClose() {
            FileSystemOperation.DeleteFile(zipFilePath);
        }
        /// <summary>
        /// Builds one SectPr per w:sectPr anywhere in document.xml, in document order, and pairs
        /// each with its text from GetSectTxtList. Header and footer references are inherited from
        /// the preceding section when missing; page size, margins, page numbering, columns, title
        /// page, grid and borders are read as raw attribute strings. The XML is re-read on every
        /// call, and null is returned only when the node list cannot be obtained.
        /// </summary>
        private SectPr[] GetSectPr()
        {
            string xmlFile = zipFilePath + @"word/document.xml";
            string xpath = "//w:sectPr";
            // The "w" prefix is bound to the WordprocessingML namespace, and the remaining prefix
            // and namespace argument pairs are passed as "0", the same pattern used by every
            // helper call in this class.
            XmlNodeList Nodes = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            if (Nodes == null) return null;
            List<string> ListEachSec = GetSectTxtList(xmlFile);
            // Pads the text list so that every section index has an entry, giving sections without
            // collected text a fixed placeholder message.
            for (int i = ListEachSec.Count; i < Nodes.Count; i++) { ListEachSec.Add("本节没有文字！"); }
            XmlNode n;
            // huanbao and huanbaoF record, per section, whether the whole header or footer
            // reference set is to be shared with the previous section.
            bool huanbao, huanbaoF;
            n = null; huanbao = false; huanbaoF = false;
            // One record per w:sectPr node; sectNO equals the array index.
            SectPr[] sList = new SectPr[Nodes.Count];
            for (int i = 0; i < Nodes.Count; i++)
            {
                sList[i] = new SectPr();
                sList[i].SectNode = Nodes[i];
                sList[i].sectNO = i;
                sList[i].sectText = ListEachSec[i];
                // A continuous section break always gets its own reference set, even when it has
                // no header reference, because huanbao is forced to false below.
                xpath = "w:type[@w:val='continuous']";
                var nType = XMLHelper.GetSonNodeByXpath(Nodes[i], xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                // huanbao becomes true only for a non-continuous section that has no
                // w:headerReference of any type.
                if (nType == null)
                {
                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:headerReference", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null)
                    {
                        huanbao = true;
                    }
                    else
                    {
                        huanbao = false;
                    }
                }
                else
                {
                    huanbao = false;
                }
                // Such a section shares the previous section's HFReference object outright;
                // section 0 never inherits because it has no predecessor.
                if (huanbao && i > 0)
                {
                    sList[i].Header = sList[i - 1].Header;
                }
                else
                {

                    // A fresh reference set is built, and each of the three header types falls
                    // back separately to the previous section's id when this section lacks that
                    // type; for section 0 a missing type is read from a null node through
                    // GetTextAttrByNameAndNode.
                    sList[i].Header = new HFReference();
                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:headerReference[@w:type='default']", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null && i > 0)
                    {
                        // Example: section 2 with only a first-page header keeps RFirst from its
                        // own XML and copies RDefault and REven from section 1.
                        sList[i].Header.RDefault = sList[i - 1].Header.RDefault;
                    }
                    else
                    {
                        sList[i].Header.RDefault = XMLHelper.GetTextAttrByNameAndNode(n, "r:id");
                    }

                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:headerReference[@w:type='first']", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null && i > 0)
                    {
                        sList[i].Header.RFirst = sList[i - 1].Header.RFirst;
                    }
                    else
                    {
                        sList[i].Header.RFirst = XMLHelper.GetTextAttrByNameAndNode(n, "r:id");
                    }

                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:headerReference[@w:type='even']", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null && i > 0)
                    {
                        sList[i].Header.REven = sList[i - 1].Header.REven;
                    }
                    else
                    {
                        sList[i].Header.REven = XMLHelper.GetTextAttrByNameAndNode(n, "r:id");
                    }

                }

                // Footers follow exactly the same inheritance rules as headers, tracked with
                // huanbaoF instead of huanbao.
                if (nType == null)
                {
                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:footerReference", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null)
                    {
                        huanbaoF = true;
                    }
                    else
                    {
                        huanbaoF = false;
                    }
                }
                else
                {
                    huanbaoF = false;
                }
                if (huanbaoF && i > 0)
                {
                    // The footer object is shared by reference, so both sections see the same
                    // three footer ids.
                    sList[i].Footer = sList[i - 1].Footer;
                }
                else
                {
                    sList[i].Footer = new HFReference();
                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:footerReference[@w:type='default']", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null && i > 0)
                    {
                        sList[i].Footer.RDefault = sList[i - 1].Footer.RDefault;
                    }
                    else
                    {
                        sList[i].Footer.RDefault = XMLHelper.GetTextAttrByNameAndNode(n, "r:id");
                    }

                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:footerReference[@w:type='first']", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null && i > 0)
                    {
                        sList[i].Footer.RFirst = sList[i - 1].Footer.RFirst;
                    }
                    else
                    {
                        sList[i].Footer.RFirst = XMLHelper.GetTextAttrByNameAndNode(n, "r:id");
                    }

                    n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:footerReference[@w:type='even']", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (n == null && i > 0)
                    {
                        sList[i].Footer.REven = sList[i - 1].Footer.REven;
                    }
                    else
                    {
                        sList[i].Footer.REven = XMLHelper.GetTextAttrByNameAndNode(n, "r:id");
                    }

                }

                // Width, height and code are kept as the strings written in w:pgSz, without unit
                // conversion.
                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:pgSz", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                sList[i].pgSzCode = XMLHelper.GetTextAttrByNameAndNode(n, "w:code");
                sList[i].pgSzW = XMLHelper.GetTextAttrByNameAndNode(n, "w:w");
                sList[i].pgSzH = XMLHelper.GetTextAttrByNameAndNode(n, "w:h");
                sList[i].pgSzOrient = XMLHelper.GetTextAttrByNameAndNode(n, "w:orient");
                // An absent w:orient is read as portrait.
                if (XMLHelper.ResultIsNULL(sList[i].pgSzOrient))
                {
                    sList[i].pgSzOrient = "portrait";
                }
                // Without a w:code attribute the paper code is inferred: each branch accepts width
                // and height within a tolerance band in either order, so a landscape page gets the
                // same code as its portrait form. Example: w=11880 and h=16820 fall in the first
                // band and give "9", and so do w=16820 and h=11880. Sizes outside every band leave
                // whatever value was read from the attribute.
                if (XMLHelper.ResultIsNULL(sList[i].pgSzCode))
                {
                    // StringOper.ObjectToInt turns the attribute strings into integers for the
                    // band comparisons.
                    int pgW = StringOper.ObjectToInt(sList[i].pgSzW);
                    int pgH = StringOper.ObjectToInt(sList[i].pgSzH);
                    if ((pgW >= 11845 && pgW <= 11910 && pgH >= 16775 && pgH <= 16845) ||
                        (pgH >= 11845 && pgH <= 11910 && pgW >= 16775 && pgW <= 16845))
                        sList[i].pgSzCode = "9";
                    else if ((pgW >= 10255 && pgW <= 10325 && pgH >= 14510 && pgH <= 14580) || (pgH >= 10255 && pgH <= 10325 && pgW >= 14510 && pgW <= 14580))
                        sList[i].pgSzCode = "13";                                                
                    else if((pgW >= 14510 && pgW <= 14580 && pgH >= 20510 && pgH <= 20645) ||(pgH >= 14510 && pgH <= 14580 && pgW >= 20510 && pgW <= 20645))
                        sList[i].pgSzCode = "12";                                            
                    else if ((pgW >= 10372 && pgW <= 10435 && pgH >= 14680 && pgH <= 14745) || (pgH >= 10372 && pgH <= 10435 && pgW >= 14680 && pgW <= 14745))
                       sList[i].pgSzCode = "16";                                               
                    else if ((pgW >= 11847 && pgW <= 11907 && pgH >= 16105 && pgH <= 16160) || (pgH >= 11847 && pgH <= 11907 && pgW >= 16105 && pgW <= 16160))
                       sList[i].pgSzCode = "17";
                    // Orientation is then derived from the proportions, overriding any w:orient
                    // value: height greater than width gives portrait, otherwise landscape, so a
                    // square page counts as landscape.
                    if (pgH > pgW)
                    {
                       sList[i].pgSzOrient = "portrait";
                    }
                    else
                    {
                       sList[i].pgSzOrient = "landscape";
                    }
                }

                // Margins, header distance, footer distance and gutter are stored unconverted, in
                // the units used by the XML.
                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:pgMar", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                sList[i].pgMarT = XMLHelper.GetTextAttrByNameAndNode(n, "w:top");
                sList[i].pgMarR = XMLHelper.GetTextAttrByNameAndNode(n, "w:right");
                sList[i].pgMarB = XMLHelper.GetTextAttrByNameAndNode(n, "w:bottom");
                sList[i].pgMarL = XMLHelper.GetTextAttrByNameAndNode(n, "w:left");
                sList[i].pgMarHead = XMLHelper.GetTextAttrByNameAndNode(n, "w:header");
                sList[i].pgMarFoot = XMLHelper.GetTextAttrByNameAndNode(n, "w:footer");
                sList[i].pgMarGutter = XMLHelper.GetTextAttrByNameAndNode(n, "w:gutter");

                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:pgNumType", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                // pgNumType stores the whole element's XML; start and fmt are also pulled out
                // separately for the NOSN and NONS queries.
                sList[i].pgNumType = XMLHelper.GetXmlStringOutByNode(n);
                sList[i].pgNumStart = XMLHelper.GetTextAttrByNameAndNode(n, "w:start");
                sList[i].pgNumFmt = XMLHelper.GetTextAttrByNameAndNode(n, "w:fmt");

                // Column count, spacing and separator flag come from w:cols; each is whatever
                // GetTextAttrByNameAndNode returns when the attribute or element is absent.
                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:cols", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                sList[i].colsNum = XMLHelper.GetTextAttrByNameAndNode(n, "w:num");
                sList[i].colsSpace = XMLHelper.GetTextAttrByNameAndNode(n, "w:space");
                sList[i].colsSep = XMLHelper.GetTextAttrByNameAndNode(n, "w:sep");


                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:titlePg", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                if (n != null)
                {
                    sList[i].titlePg = "true";
                }
                else
                {
                    sList[i].titlePg = "false";
                }
                // Grid type and line pitch come straight from w:docGrid.
                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:docGrid", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                sList[i].docGridType = XMLHelper.GetTextAttrByNameAndNode(n, "w:type");
                sList[i].docGridLinePitch = XMLHelper.GetTextAttrByNameAndNode(n, "w:linePitch");

                // Each border side holds that side's outer XML; a section without w:pgBorders
                // reports "none" on all four sides.
                n = XMLHelper.GetSonNodeByXpath(Nodes[i], "w:pgBorders", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                if (n != null)
                {
                    sList[i].pgBordersLeft = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(n, "w:left", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"));
                    sList[i].pgBordersRight = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(n, "w:right", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"));
                    sList[i].pgBordersTop = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(n, "w:top", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"));
                    sList[i].pgBordersBottom = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(n, "w:bottom", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"));
                }
                else
                {
                    sList[i].pgBordersLeft = "none";
                    sList[i].pgBordersRight = "none";
                    sList[i].pgBordersTop = "none";
                    sList[i].pgBordersBottom = "none";
                }
            }
            if (Nodes.Count == 0)
            {
                sList[0].SectNode = null;
                sList[0].sectNO = 0;
            }

            return sList;
        }
        /// <summary>
        /// 根据段落文字内容，获得对应的节号
        /// </summary>
        /// <param name="docText">段落文本</param>
        /// <param name="secPr">节数组</param>
        /// <returns>节号为正整数</returns>
        private int GetSecNoByText(string docText, SectPr[] secPr)
        {
            for (int i = 0; i < secPr.Length; i++)
            {
                if (secPr[i].sectText.ToUpper().IndexOf(docText.ToUpper()) >= 0)
                { return i; }
            }
            return 0;
        }
        /// <summary>
        /// Splits the document's text into per-section strings by walking every w:p plus the
        /// body-level w:sectPr in document order, closing a section at each node that is a sectPr
        /// or whose XML contains "w:sectPr". Example: paragraphs A, B (carrying a sectPr) and C
        /// followed by the body sectPr yield ["AB", "C", ""], the last entry coming from the final
        /// Add after the loop.
        /// </summary>
        private List<string> GetSectTxtList(string xmlFileName)
        {
            List<string> sectList = new List<string>();
            // The union returns nodes in document order, so paragraphs and the final body sectPr
            // interleave as they appear; "//w:p" also includes paragraphs nested in tables.
            string xPath = "//w:p|//w:body/w:sectPr";
            XmlNodeList nodeList = XMLHelper.GetXmlNodeListByXpath(xmlFileName, xPath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            StringBuilder curSecText = new StringBuilder();
            bool IsSectPr = false;
            foreach (XmlNode xn in nodeList)
            {
                // The body-level w:sectPr of the last section is matched by its own local name.
                if (xn.LocalName == "sectPr")
                {
                    IsSectPr = true;
                }
                else if (XMLHelper.GetXmlStringByNode(xn).IndexOf("w:sectPr") >= 0)
                {
                    IsSectPr = true;
                }
                else
                {
                    IsSectPr = false;
                }
                // The boundary node's own text is appended before the section is closed, so a
                // paragraph holding a section break belongs to the section it ends.
                curSecText.Append(XMLHelper.ReadNodeText(xn, ""));
                if (IsSectPr)
                {
                    sectList.Add(curSecText.ToString());
                    curSecText = new StringBuilder();
                }
            }
            // Whatever text follows the last boundary forms one more entry, which is why the list
            // is usually one longer than the number of section breaks.
            sectList.Add(curSecText.ToString());
            return sectList;
        }
        /// <summary>
        /// String-based variant of section text extraction: splits the raw XML at each
        /// "&lt;w:sectPr" marker and collects the w:t contents of every piece.
        /// </summary>
        private List<string> GetSectTxtList0(string xmlFile)
        {
            List<string> SectList = GetSectListFromFile(xmlFile);
            List<string> SectTxt = new List<string>();
            foreach (string xmlSec in SectList)
            {
                string stx = GetSectTxtByString(xmlSec);
                SectTxt.Add(stx);
            }
            return SectTxt;
        }

        /// <summary>
        /// Splits the raw UTF-8 text at every "&lt;w:sectPr" occurrence using StringOper.GetLeftStr
        /// and GetRightStr, adding the piece before each marker; text after the last marker is not
        /// added.
        /// </summary>
        private List<string> GetSectListFromFile(string xmlFile)
        {
            string wstx = FileSystemOperation.ReadMultiFileToStr(xmlFile, "UTF-8", "");
            string longPath = "<w:sectPr";
            string SecXml;
            List<string> SectList = new List<string>();
            while (wstx != null && wstx.IndexOf(longPath) >= 0)
            {
                SecXml = StringOper.GetLeftStr(wstx, longPath);
                SectList.Add(SecXml);
                wstx = StringOper.GetRightStr(wstx, longPath);
            }
            return SectList;
        }
        /// <summary>
        /// Concatenates the contents found between each literal "&lt;w:t&gt;" and "&lt;/w:t&gt;"
        /// pair, scanning forward past each closing tag; only the exact opening text "&lt;w:t&gt;"
        /// is recognised.
        /// </summary>
        private string GetSectTxtByString(string secXml)
        {
            StringBuilder sec = new StringBuilder();
            string str1 = "<w:t>";
            string str2 = "</w:t>";
            string secText;
            string xmlsec0 = secXml;
            while (xmlsec0 != null && xmlsec0.IndexOf(str1) >= 0)
            {
                secText = StringOper.GetMidStr(xmlsec0, str1, str2);
                sec.Append(secText);
                xmlsec0 = StringOper.GetRightStr(xmlsec0, str2);

            }
            return sec.ToString();
        }
        /// <summary>
        /// Loads the paragraphs selected by xPath into Paragraph records. With fType "body" it
        /// drops table-of-contents lines, numbers paragraphs containing a run drawing from 1 upward
        /// and counts sections; any other fType keeps every paragraph and leaves picNo at 0.
        /// Afterwards the first paragraph containing the evaluation banner is removed. Returns null
        /// and sets errInfo when the node list cannot be read.
        /// </summary>
        private Paragraph[] GetParagraphs(string tmpFile, string xPath, string fType = "0")
        {
            XmlNodeList nodeList = XMLHelper.GetXmlNodeListByXpath(tmpFile, xPath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            if (nodeList == null) { errInfo = "document.xml错误"; return null; }
            // Allocated for the worst case and trimmed to the n kept paragraphs after the loop.
            Paragraph[] pgphs = new Paragraph[nodeList.Count];
            // picNo counts drawing paragraphs from 1, n counts kept paragraphs and secNO counts
            // section boundaries.
            int picNo = 1;
            int n = 0;
            int secNO = 0;
            for (int i = 0; i < nodeList.Count; i++)
            {
                XMLHelper.GetSonNodeByXpath(nodeList[i], "w:r/w:drawing", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                string tocString = XMLHelper.GetSonStringByXpath(nodeList[i], "w:hyperlink/@w:anchor", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                string instString = XMLHelper.GetSonStringByXpath(nodeList[i], "//w:r/w:instrText", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                // A paragraph is skipped as a table-of-contents line only in body mode, when its
                // hyperlink anchor is longer than five characters and begins with "_Toc".
                if (!(tocString.Length > 5 && tocString.Substring(0, 4) == "_Toc") || fType != "body") //移除《目录》中的行
                {
                    // Second table-of-contents form, also skipped only in body mode: field-code
                    // lines whose instrText is longer than ten characters, begins with "HYPERLINK"
                    // and contains "_Toc" after position 0.
                    if (!(instString.Length > 10 && instString.Substring(0, 9) == "HYPERLINK" && instString.IndexOf("_Toc") > 0) || fType != "body")
                    {
                        pgphs[n] = new Paragraph();
                        pgphs[n].paraNode = nodeList[i];
                        // ReadNodeText with an empty separator gives the paragraph's plain text,
                        // which every text search in this class compares against.
                        pgphs[n].paraText = XMLHelper.ReadNodeText(nodeList[i], "");
                        pgphs[n].picNo = 0;
                        // Drawing paragraphs are numbered only among kept body paragraphs, so
                        // skipped table-of-contents lines never consume a picture number.
                        if (fType == "body" && XMLHelper.GetSonNodeByXpath(nodeList[i], "w:r/w:drawing", "w", xmlNsDef, "0", "0", "0", "0", "0", "0") != null)
                        {
                            pgphs[n].picNo = picNo++;
                        }
                        pgphs[n].sectNO = secNO;
                        n++;
                    }
                }

                // secNO is advanced after the paragraph is stored, so a paragraph whose query
                // finds a sectPr still carries the old section number; the test also runs for
                // skipped paragraphs.
                if (XMLHelper.GetSonNodeByXpath(nodeList[i], "//w:sectPr", "w", xmlNsDef, "0", "0", "0", "0", "0", "0") != null)
                {
                    secNO++;
                }
            }
            // Removes the unused tail of slots left by skipped table-of-contents lines.
            Array.Resize(ref pgphs, n);

            if (nodeList.Count == 0)
            {
                pgphs[0].paraNode = null;
                pgphs[0].paraText = "";
            }
            // Spaces are stripped from both the banner text and each paragraph before comparing,
            // so differently spaced copies of the banner still match.
            string trialstf = StringOper.DelSpace("Evaluation Only. Created with Aspose.Words. Copyright");
            int trialNo = -1;
            for (int j = 0; j < pgphs.Length; j++)
            {
                if (StringOper.DelSpace(pgphs[j].paraText).IndexOf(trialstf) >= 0)
                {
                    trialNo = j;
                    break;
                }
            }
            // Only the first match is removed, and only when it is not the last paragraph; later
            // paragraphs shift down one place and the array shrinks by one. Example: with 5
            // paragraphs and the banner at index 1, entries 2 to 4 move to 1 to 3 and the length
            // becomes 4.
            if (trialNo >= 0 && trialNo < pgphs.Length - 1)
            {
                for (int j = trialNo; j < pgphs.Length - 1; j++)
                {
                    pgphs[j] = pgphs[j + 1];
                }
                Array.Resize(ref pgphs, pgphs.Length - 1);

            }

            return pgphs;
        }
        /// <summary>
        /// 根据段落文字内容，获得对应的段落号
        /// </summary>
        /// <param name="docText">段落文本</param>
        /// <param name="pgphs">段落数组</param>
        /// <returns>段落号为正整数</returns>
        private int GetParaNoByText(string docText, Paragraph[] pgphs)
        {
            for (int i = 0; i < pgphs.Length; i++)
            {
                if (pgphs[i].paraText.ToUpper().IndexOf(docText.ToUpper()) >= 0)
                { return i; }
            }
            return 0;
        }
        /// <summary>
        /// Selects every paragraph anywhere in document.xml that looks like a table-of-contents
        /// line, using the same two patterns GetParagraphs filters out: a hyperlink anchored on a
        /// "_Toc" bookmark, or HYPERLINK field code mentioning "_Toc". Returns null when the query
        /// fails; picNo and sectNO stay 0.
        /// </summary>
        private Paragraph[] Getcatalogues()
        {
            string docXml = zipFilePath + @"word/document.xml";
            string xpath = "//w:p[w:hyperlink[starts-with(@w:anchor,'_Toc')]]|//w:p[w:r[w:instrText[starts-with(text(),'HYPERLINK')]] and w:r[w:instrText[contains(text(),'_Toc')]]]";

            XmlNodeList nodeList = XMLHelper.GetXmlNodeListByXpath(docXml, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            if (nodeList == null) return null;
            Paragraph[] pgphs = new Paragraph[nodeList.Count];
            for (int i = 0; i < nodeList.Count; i++)
            {
                pgphs[i] = new Paragraph();
                pgphs[i].paraNode = nodeList[i];
                pgphs[i].paraText = XMLHelper.ReadNodeText(nodeList[i], "");
            }
            return pgphs;
        }
        /// <summary>
        /// 根据段落文字内容，获得对应的段落号
        /// </summary>
        /// <param name="docText">段落文本</param>
        /// <param name="catas">段落数组</param>
        /// <returns>段落号为正整数</returns>
        private int GetCataNoByText(string docText, Paragraph[] catas)
        {
            for (int i = 0; i < catas.Length; i++)
            {
                if (catas[i].paraText.ToUpper().IndexOf(docText.ToUpper()) >= 0)
                { return i; }
            }
            return 0;
        }
        /// <summary>
        /// Finds a paragraph by node identity rather than equal XML, so the node must come from the
        /// same loaded document; returns 0 when it is not in the array.
        /// </summary>
        private int GetParaNoByPNode(XmlNode pNode, Paragraph[] pgphs)
        {
            for (int i = 0; i < pgphs.Length; i++)
            {
                if (pNode == pgphs[i].paraNode)
                { return i; }
            }
            return 0;
        }
        /// <summary>
        /// Collects every DrawingML w:drawing and every VML w:pict inside a run from xmlFile, in
        /// document order, into Drawing records. For DrawingML it reads docPr id, name and
        /// description from the wp:anchor or wp:inline child; for VML it builds the name from
        /// textbox or text-path content and stores the image part's size as the id. Paragraph
        /// numbers come from the body's paragraphs array regardless of which part xmlFile is.
        /// Returns null for no matches or a failed query.
        /// </summary>
        private Drawing[] GetDrawings(string xmlFile)
        {
            string sonXpathName = "//w:drawing|//w:r/w:pict";
            string NsWp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
            string NsWps = "http://schemas.microsoft.com/office/word/2010/wordprocessingShape";
            string NsPic = "http://schemas.openxmlformats.org/drawingml/2006/picture";
            // Binds "wp" as well as "w", although the union query itself only uses the w prefix.
            XmlNodeList nodeList = XMLHelper.GetXmlNodeListByXpath(xmlFile, sonXpathName, "w", xmlNsDef, "wp", NsWp, "0", "0", "0", "0");
            if (nodeList == null) return null;
            Drawing[] DrList = new Drawing[nodeList.Count];
            for (int j = 0; j < nodeList.Count; j++)
            {
                DrList[j] = new Drawing();
                DrList[j].drawNode = nodeList[j];
                DrList[j].drawParaNo = 0;
                // The j-th drawing is paired with the paragraph whose picNo is j+1, so the pairing
                // is by count rather than by containment; two drawings in one paragraph make the
                // second drawing pair with the next numbered paragraph.
                for (int i = 0; i < paragraphs.Length; i++)
                {
                    // A null slot ends the search, leaving drawParaNo at 0.
                    if (paragraphs[i] == null) break;
                    if (j + 1 == paragraphs[i].picNo)
                    {
                        DrList[j].drawParaNo = i + 1;
                        break;
                    }

                }

                // Floating drawings carry wp:anchor; when it is absent the drawing is treated as
                // inline and the wp:inline child is used for every later lookup.
                var nodeWP = XMLHelper.GetChildNodeByName(nodeList[j], "anchor");
                DrList[j].drawAnchorType = "anchor";
                if (nodeWP == null)
                {
                    nodeWP = XMLHelper.GetChildNodeByName(nodeList[j], "inline");
                    DrList[j].drawAnchorType = "inline";
                }
                var node1 = XMLHelper.GetChildNodeByName(nodeWP, "docPr");
                // docPr's id attribute is converted with StringOper.ObjectToInt so the "C" lookup
                // can compare integers.
                DrList[j].drawId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(node1, "id"));
                DrList[j].drawName = XMLHelper.GetTextAttrByNameAndNode(node1, "name");
                // Text boxes are recognised by a docPr name starting with "文本框" or "Text Box";
                // their name becomes "文本框" followed by the box's text so the "B" lookup can match
                // on content.
                if (DrList[j].drawName.IndexOf("文本框") == 0 || DrList[j].drawName.IndexOf("Text Box") == 0)
                {
                    sonXpathName = "a:graphic/a:graphicData/wps:wsp/wps:txbx/w:txbxContent";
                    var tmpxf = XMLHelper.ReadNodeText(XMLHelper.GetSonNodeByXpath(nodeWP, sonXpathName, "w", xmlNsDef, "a", xmlNsA, "wps", NsWps, "0", "0"), "");
                    DrList[j].drawName = "文本框" + tmpxf;
                }
                // The docPr description becomes the picture name used by the "A" lookup.
                DrList[j].drawPicName = XMLHelper.GetTextAttrByNameAndNode(node1, "descr");
                // VML pictures have no docPr, so name, id and wrap type are rebuilt from the
                // v:shape element.
                if (nodeList[j].LocalName == "pict")
                {
                    sonXpathName = "v:shape/v:textbox/w:txbxContent";
                    const string NSv = "urn:schemas-microsoft-com:vml";
                    var tmpxf = XMLHelper.GetSonNodeByXpath(nodeList[j], sonXpathName, "w", xmlNsDef, "v", NSv, "0", "0", "0", "0");
                    // A shape without a v:textbox falls back to the string attribute of its
                    // v:textpath.
                    if (tmpxf == null)
                    {
                        sonXpathName = "v:shape/v:textpath/@string";
                        DrList[j].drawName = "TextBox" + XMLHelper.GetSonStringByXpath(nodeList[j], sonXpathName, "w", xmlNsDef, "v", NSv, "0", "0", "0", "0");
                    }
                    else
                    {
                        DrList[j].drawName = "TextBox" + XMLHelper.ReadNodeText(tmpxf, "");
                    }
                    // The image is resolved through the relationship part belonging to xmlFile:
                    // r:id to Target to the target file, whose size then replaces drawId.
                    sonXpathName = "v:shape/v:imagedata/@r:id";
                    const string NSr = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                    var rID = XMLHelper.GetSonStringByXpath(nodeList[j], sonXpathName, "v", NSv, "r", NSr, "0", "0", "0", "0");
                    var relsFile = FileSystemOperation.GetRelsFile(xmlFile);
                    sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target";
                    const string NS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    string wingjian = XMLHelper.GetXmlNodeTextByXPath(relsFile, sonXpathName, "r", NS, "0", "0", "0", "0", "0", "0");
                    relsFile = FileSystemOperation.GetTargetFile(relsFile, wingjian);
                    DrList[j].drawId = StringOper.ObjectToInt((new FileSystemOperation()).GetFileSize(relsFile));

                    sonXpathName = "v:shape/w10:wrap/@type";
                    const string wordovr = "urn:schemas-microsoft-com:office:word";
                    DrList[j].drawWrapType = XMLHelper.GetSonStringByXpath(nodeList[j], sonXpathName, "v", NSv, "w10", wordovr, "0", "0", "0", "0");
                }
                // When no description was found, the name on the embedded picture's pic:cNvPr is
                // used instead.
                if (XMLHelper.ResultIsNULL(DrList[j].drawPicName))
                {
                    sonXpathName = "a:graphic/a:graphicData/pic:pic/pic:nvPicPr/pic:cNvPr";
                    var nodePic = XMLHelper.GetSonNodeByXpath(nodeWP, sonXpathName, "a", xmlNsA, "pic", NsPic, "0", "0", "0", "0");
                    DrList[j].drawPicName = XMLHelper.GetTextAttrByNameAndNode(nodePic, "name");
                }

                // The child is requested with the name pattern "wrap*"; when found it replaces any
                // VML wrap type set above.
                node1 = XMLHelper.GetChildNodeByName(nodeWP, "wrap*");
                if (node1 != null)
                {
                    DrList[j].drawWrapType = node1.LocalName + "-" + XMLHelper.GetTextAttrByNameAndNode(node1, "wrapText");
                }
            }
            // An empty result is reported as null, which callers treat as "no drawings".
            if (nodeList.Count == 0) DrList = null;
            return DrList;
        }
        /// <summary>
        /// 根据图片的文件名，获得对应的图片
        /// </summary>
        /// <param name="picName">图片的文件名</param>
        /// <param name="drawings">图片数组</param>
        /// <returns>图片</returns>
        private Drawing GetDrawingByPicName(string picName, Drawing[] drawings)
        {
            if (drawings == null) return null;
            foreach (var drawing in drawings)
            {
                if (drawing.drawPicName.ToUpper().IndexOf(picName.ToUpper()) >= 0)
                { return drawing; }
            }
            return null;
        }
        /// <summary>
        /// Same first-match, case-insensitive containment search as GetDrawingByPicName, but on
        /// drawName, which for text boxes holds their text.
        /// </summary>
        private Drawing GetDrawingByDrName(string picName, Drawing[] drawings)
        {
            if (drawings == null) return null;
            foreach (var drawing in drawings)
            {
                if (drawing.drawName.ToUpper().IndexOf(picName.ToUpper()) >= 0)
                { return drawing; }
            }
            return null;
        }
        /// <summary>
        /// Exact match on drawId; for VML pictures that value is the image size set by GetDrawings.
        /// </summary>
        private Drawing GetDrawingById(int drawId, Drawing[] drawings)
        {
            if (drawings == null) return null;
            foreach (var drawing in drawings)
            {
                if (drawing.drawId == drawId)
                { return drawing; }
            }
            return null;
        }

        /// <summary>
        /// Answers one query. parYuanRange holds a range code, a "|" and an optional argument
        /// pYuan; the first four characters of the range pick the area (PATX, DOCX, SHAP, PAGE,
        /// TABL and so on) and the next three, when present, give a number doc1. propertyname picks
        /// the value. Many successful branches append CheckFile.getfunString(doc1 + 5, regState) to
        /// the result, and misses return sentinel texts.
        /// </summary>
        private string GetUserValue(string parYuanRange, string propertyname0)
        {
            string val = "NONEMyValue";
            // The range code is the part before "|" and pYuan the part after it, split with
            // StringOper.GetLeftStr and GetRightStrDel on the trimmed input.
            string pRange = StringOper.GetLeftStr(parYuanRange.Trim(), "|");
            string pYuan = StringOper.GetRightStrDel(parYuanRange.Trim(), "|");
            // yuan is computed from pYuan before a quoted number is unwrapped below, so unwrapping
            // only changes the text argument.
            int yuan = StringOper.ObjectToInt(pYuan);
            // When pYuan has more than two characters, begins and ends with a double quote and the
            // inside passes DataValidate.IsNumber, the quotes are dropped.
            if (pYuan.Length > 2 && StringOper.GetLeftStr(pYuan, 1) == "\"" && StringOper.GetRightStr(pYuan, 1) == "\"")
            {

                string ststr = pYuan.Substring(1, pYuan.Length - 2);
                if (DataValidate.IsNumber(ststr)) pYuan = ststr;
            }
            // Property codes are compared upper-case, so "text" and "TEXT" are the same query.
            string propertyname = propertyname0.Trim().ToUpper();
            // Range codes shorter than four characters cannot name an area and return the default
            // sentinel.
            if (pRange.Length < 4) { return val; }
            string rangeType = pRange.Substring(0, 4).ToUpper();
            int doc1, tblNo, tRow;
            doc1 = 1;
            // doc1 defaults to 1; with seven or more characters, characters 4 to 6 are parsed as a
            // number, e.g. "PATX012" gives 12 and "TABL305" gives 305.
            if (pRange.Length >= 7) doc1 = StringOper.ObjectToInt(pRange.Substring(4, 3));
            string docXml = zipFilePath + @"word/document.xml";
            string strDoc = "";
            switch (rangeType)
            {
                // Paragraph queries: doc1 is a one-based index into paragraphs or, from 900
                // upward, a marker that the range text after character 7 is a search string.
                case "PATX":
                case "PAPF":

                    if (doc1 <= 0) doc1 = 1;
                    // Indexes beyond the paragraph count but below 900 return "OVERPARA".
                    if (doc1 > paragraphs.Length && doc1 < 900) { return "OVERPARA"; }
                    if (doc1 >= 900)
                    {
                        strDoc = pRange.Substring(7);
                        // An empty search string returns "NoWord".
                        if (strDoc.Length <= 0) { return "NoWord"; }
                        // nostr is the one-based number of the first paragraph containing the
                        // search text; a miss also yields 1.
                        int nostr = GetParaNoByText(strDoc, paragraphs) + 1;
                        // 997 with TEXT joins the text of all paragraphs from the match onward and
                        // returns up to 100 characters starting at the first occurrence. Example:
                        // an occurrence at offset 40 of a 90-character join returns the last 50
                        // characters; an occurrence absent from the join returns "NOFind_Words".
                        if (doc1 == 997 && propertyname == "TEXT")
                        {
                            StringBuilder tmpsb = new StringBuilder();
                            int i, j;
                            for (i = nostr - 1; i < paragraphs.Length; i++)
                            {
                                tmpsb.Append(paragraphs[i].paraText);
                            }
                            i = tmpsb.ToString().IndexOf(strDoc);
                            if (i < 0) { return "NOFind_Words"; }
                            j = tmpsb.ToString().Length - i;
                            if (j > 100) j = 100;
                            val = tmpsb.ToString().Substring(i, j);
                            break;
                        }
                        // 998 with TEXT starts at zero-based index nostr, which is the paragraph
                        // after the match, and keeps appending following paragraphs while they are
                        // blank, "<br>" or "<t>".
                        if (doc1 == 998 && propertyname == "TEXT")
                        {
                            StringBuilder tmpsb = new StringBuilder();
                            int i = nostr;
                            do
                            {
                                if (i < paragraphs.Length) tmpsb.Append(paragraphs[i].paraText);
                                i++;
                            } while (i < paragraphs.Length && (paragraphs[i].paraText.Trim() == "" || paragraphs[i].paraText.Trim() == "<br>" || paragraphs[i].paraText.Trim() == "<t>"));
                            val = tmpsb.ToString();
                            break;
                        }
                        // 998 with any other property moves on to the paragraph after the match,
                        // capped so the index stays inside the array; other codes of 900 or more
                        // use the matching paragraph itself.
                        if (doc1 == 998 && !(propertyname == "TEXT")) nostr = nostr + 1;
                        if (doc1 == 998 && nostr >= paragraphs.Length) nostr = paragraphs.Length - 1;
                        doc1 = nostr;
                    }
                    // PFNO returns the resolved one-based paragraph number without reading the
                    // paragraph.
                    if (propertyname == "PFNO")
                    {
                        return doc1.ToString();
                    }
                    if (propertyname == "TEXT")
                    {
                        // TEXT returns the paragraph's text with the getfunString suffix.
                        return paragraphs[doc1 - 1].paraText + CheckFile.getfunString(doc1 + 5, regState);
                    }
                    // PFSN returns an XPath for the paragraph node built by
                    // XMLHelper.getXpathByNode.
                    if (propertyname == "PFSN")
                    {
                        return XMLHelper.getXpathByNode(paragraphs[doc1 - 1].paraNode);
                    }
                    var docNode = paragraphs[doc1 - 1].paraNode;

                    if (propertyname == "TXML")
                    {
                        // TXML evaluates pYuan against the paragraph node through
                        // CheckFile.GetXmlOuterValue.
                        return GetXmlOuterValue(docNode, pYuan);
                    }
                    // FT codes with a positive numeric argument pick the run containing that
                    // character position; with a text argument, the run containing that text.
                    if (yuan > 0 && propertyname.Substring(0, 2) == "FT")
                    {
                        val = GetWordsValueByNo(doc1, yuan, propertyname) + CheckFile.getfunString(doc1 + 5, regState);
                        break;
                    }
                    if (pYuan != "" && propertyname.Substring(0, 2) == "FT")
                    {
                        val = GetWordsValueByWords(doc1, pYuan, propertyname) + CheckFile.getfunString(doc1 + 5, regState);
                        break;
                    }
                    // Other PF codes read the paragraph's w:pPr through GetParaValue.
                    if (propertyname.Substring(0, 2) == "PF")
                    {
                        var  paraProNode = XMLHelper.GetChildNodeByName(docNode, "pPr");
                        val = GetParaValue(paraProNode, propertyname) + CheckFile.getfunString(doc1 + 5, regState);
                        break;
                    }
                    // Plain FT codes use the first run whose w:t has non-blank text, or the
                    // paragraph mark's w:pPr/w:rPr when there is none.
                    if (propertyname.Substring(0, 2) == "FT")
                    {
                        string xpath = "w:r/w:t[normalize-space(text())!='']";
                        var tmpNode = XMLHelper.GetSonNodeByXpath(docNode, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        if (tmpNode == null)
                        {
                            docNode = XMLHelper.GetSonNodeByXpath(docNode, "w:pPr/w:rPr", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        }
                        else { docNode = XMLHelper.GetChildNodeByName(tmpNode.ParentNode, "rPr"); }
                        val = GetFontValue(docNode, propertyname) + CheckFile.getfunString(doc1 + 5, regState);
                        break;
                    }
                    break;
                // Whole-document queries: TXML evaluates pYuan against w:document; TAML strips
                // leading "/" characters with StringOper.DelLeftChar and prefixes "//", so
                // "/w:tbl" becomes "//w:tbl", and uses the result both to find the node and as the
                // path passed on.
                case "DOCX":
                    if (propertyname == "TXML")
                    {
                        var nodeDoc = XMLHelper.GetXmlNodeByXpath(docXml, "w:document", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");

                        return GetXmlOuterValue(nodeDoc, pYuan);
                    }
                    if (propertyname == "TAML")
                    {
                        pYuan = "//" + StringOper.DelLeftChar(pYuan, '/');
                        var nodeDoc = XMLHelper.GetXmlNodeByXpath(docXml, pYuan, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");

                        return GetXmlOuterValue(nodeDoc, pYuan);
                    }
                    // Any other DOCX property goes to GetDocValue, which ignores doc1 and pYuan.
                    val = GetDocValue(propertyname);
                    break;
                // Header and footer ranges: the fourth character carries the section number and
                // the fifth the header or footer kind, both decoded in GetReference.
                case "FOOT":
                case "FOO1":
                case "FOO2":
                case "FOO3":
                case "FOO4":
                case "FOO5":
                case "FOO6":
                case "FOO7":
                case "FOO8":
                case "FOO9":
                case "HEAD":
                case "HEA1":
                case "HEA2":
                case "HEA3":
                case "HEA4":
                case "HEA5":
                case "HEA6":
                case "HEA7":
                case "HEA8":
                case "HEA9":
                    val = GetReference(pRange, rangeType, propertyname, pYuan)+ CheckFile.getfunString(doc1+5, regState); break;
                // Drawing queries use docDrawings, built on first use. After "SHAP", "A" searches
                // by picture name, "B" by drawing name and "C" by id, each taking the rest of the
                // range as the key; otherwise LIST describes all drawings and any other property
                // uses doc1 as a one-based position.
                case "SHAP":
                    if (docDrawings == null) { docDrawings = GetDrawings(zipFilePath + @"word/document.xml"); }
                    if (docDrawings == null) return "NoDrwingS";
                    if (pRange.Substring(4, 1) == "A")
                    {
                        string tmpstr = pRange.Substring(5);
                        Drawing curDrawing = GetDrawingByPicName(tmpstr, docDrawings);
                        if (curDrawing == null) return "NoDrwing";
                        val = GetDrawingValue(curDrawing, propertyname,pYuan) + CheckFile.getfunString(doc1 + 5, regState); break;
                    }
                    if (pRange.Substring(4, 1) == "B")
                    {
                        string tmpstr = pRange.Substring(5);
                        Drawing curDrawing = GetDrawingByDrName(tmpstr, docDrawings);
                        if (curDrawing == null) return "NoDrwing";
                        val = GetDrawingValue(curDrawing, propertyname,pYuan) + CheckFile.getfunString(doc1 + 5, regState); break;
                    }
                    if (pRange.Substring(4, 1) == "C")
                    {
                        int tmpid = StringOper.ObjectToInt(pRange.Substring(5));
                        Drawing curDrawing = GetDrawingById(tmpid, docDrawings);
                        if (curDrawing == null) return "NoDrwing";
                        val = GetDrawingValue(curDrawing, propertyname,pYuan) + CheckFile.getfunString(doc1 + 5, regState); break;
                    }
                    // LIST concatenates, per drawing, its number, "-id" and id, "-nm" and
                    // StringOper.GetRightStr of the name with 20, "-pic" and the same for the
                    // picture name, "-wt" and the wrap type, each entry closed by "=".
                    if (propertyname == "LIST")
                    {
                        if (docDrawings == null) return "NoShapes!!";
                        StringBuilder mSb = new StringBuilder();
                        for (int k = 0; k < docDrawings.Length; k++)
                        {
                            mSb.Append(k+1);
                            mSb.Append("-id");
                            mSb.Append(docDrawings[k].drawId);
                            mSb.Append("-nm");
                            mSb.Append(StringOper.GetRightStr(docDrawings[k].drawName,20));
                            mSb.Append("-pic");
                            mSb.Append(StringOper.GetRightStr(docDrawings[k].drawPicName,20));
                            mSb.Append("-wt");
                            mSb.Append(docDrawings[k].drawWrapType);
                            mSb.Append("=");
                        }
                        return mSb.ToString();
                    }

                    Drawing curDrawing0;
                    // doc1 above the drawing count gives "NoDrwing"; doc1 is 1 or more here
                    // because it comes from three digits or the default.
                    if (doc1 > docDrawings.Length)
                    {
                        curDrawing0 = null;
                    }
                    else
                    { curDrawing0 = docDrawings[doc1 - 1]; }
                    if (curDrawing0 == null)
                    {
                        return "NoDrwing";
                    }
                    val = GetDrawingValue(curDrawing0, propertyname,pYuan) + CheckFile.getfunString(doc1 + 5, regState);
                    break;
                // VML picture queries: TXML picks the doc1-th w:pict when doc1 is 2 or more and
                // the first one otherwise; every other property evaluates pYuan against w:body.
                case "PICT":
                    if (propertyname == "TXML")
                    {
                        string xpath = "//w:pict";
                        XmlNode node0 = null;
                        if (doc1 >= 2)
                        {
                            var tempList0 = XMLHelper.GetXmlNodeListByXpath(docXml, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                            // Fewer w:pict elements than doc1 leaves node0 null, which is passed
                            // on to GetXmlOuterValue.
                            if (tempList0.Count >= doc1)
                            { node0 = tempList0[doc1 - 1]; }
                            else
                            { node0 = null; }
                        }
                        else
                        {
                            node0 = XMLHelper.GetXmlNodeByXpath(docXml, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        }
                        val = GetXmlOuterValue(node0,pYuan); break;
                    }
                    if (propertyname == "DOCX")
                    {
                        var node0 = XMLHelper.GetXmlNodeByXpath(docXml, "w:document/w:body", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        val = GetXmlOuterValue(node0, pYuan); break;
                    }
                    else
                    {
                        string xpath = "w:document/w:body";
                        var node0 = XMLHelper.GetXmlNodeByXpath(docXml, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        val = GetXmlOuterValue(node0, pYuan); break;
                    }
                // Style queries: the style's display name follows "STYL" in the range; PF codes
                // read its w:pPr and FT codes its w:rPr through the same readers used for
                // paragraphs, without the getfunString suffix.
                case "STYL":
                    string StyleName = pRange.Substring(4);
                    XmlNode StyleNode = GetStlyeNode(StyleName, propertyname);
                    if (propertyname.Substring(0, 2) == "PF")
                    {
                        val = GetParaValue(StyleNode, propertyname); break;
                    }
                    if (propertyname.Substring(0, 2) == "FT")
                    {
                        val = GetFontValue(StyleNode, propertyname); break;
                    }
                    break;
                // Section queries rebuild all SectPr records; 996 selects the first section whose
                // text contains the range text after character 7, otherwise doc1 is a one-based
                // section number.
                case "PAGE":
                    SectPr[] secPr = GetSectPr();
                    if (doc1 == 996)
                    {
                        strDoc = pRange.Substring(7);
                        doc1 = GetSecNoByText(strDoc, secPr) + 1;
                    }
                    // doc1 below 1 is treated as section 1; a number past the last section returns
                    // "NoPage_sec" followed by the number.
                    if (doc1 <= 0) doc1 = 1;
                    if (secPr.Length >= doc1)
                    {
                        SectPr cursecPr = secPr[doc1 - 1];
                        val = GetPGSecValue(cursecPr, propertyname, doc1,pYuan) + CheckFile.getfunString(doc1 + 5, regState);
                        break;
                    }
                    else
                    {
                        return "NoPage_sec" + doc1;
                    }
                // Table queries pack table and row into doc1 and the column into characters 7 and
                // 8: "CELL30502" gives table 305 / 100 = 3, row 305 % 100 = 5 and column 2. Zero
                // values become 1, so "CELL00000" addresses table 1, row 1, column 1.
                case "CELL":
                case "CEPF":
                case "TABL":
                    tblNo = doc1 / 100;
                    // Only top-level body tables are counted; nested tables are not addressable
                    // here.
                    string xpath1 = @"w:document/w:body/w:tbl";
                    var tblNodeList = XMLHelper.GetXmlNodeListByXpath(docXml, xpath1, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (tblNo == 0) tblNo = 1;
                    // A table number larger than the table count returns "NTBL".
                    if (tblNo > tblNodeList.Count) { return "NTBL"; }
                    tRow = doc1 % 100;
                    if (tRow <= 0) tRow = 1;
                    string preXmlPath = "w:document/w:body/w:tbl[" + tblNo + "]";
                    // The column digits are required, so range codes shorter than nine characters
                    // return "NTBL".
                    if (pRange.Length < 9) { return "NTBL"; }
                    int tCol = StringOper.ObjectToInt(pRange.Substring(7, 2));
                    if (tCol <= 0) tCol = 1;
                    // TABL hands off to getTableVlaue before any cell node is looked up, so a row
                    // or column beyond the table does not stop table-level queries.
                    if (rangeType == "TABL")
                    {
                         return getTableVlaue(propertyname,preXmlPath,tblNodeList.Count,tRow,tCol,pYuan);
                    }

                    // XPath positions are one-based, matching tRow and tCol directly.
                    xpath1 = preXmlPath + "/w:tr[" + tRow + "]/w:tc[" + tCol + "]";
                    XmlNode cellNode = XMLHelper.GetXmlNodeByXpath(docXml, xpath1, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (cellNode == null) return "NoCellNode";
                    // CELL reads the cell itself: TEXT gives the first paragraph's text, and other
                    // properties go to GetCellValue together with the full query so border lookups
                    // can retry at table level.
                    if (rangeType == "CELL")
                    {
                        var nodeCel = XMLHelper.GetChildNodeByName(cellNode, "p");
                        if (propertyname == "TEXT")
                        {
                            return XMLHelper.ReadNodeText(nodeCel, "");
                        }
                        val = GetCellValue(cellNode, propertyname, pYuan, parYuanRange); break;
                    }
                    // CEPF reads formatting of the cell's first paragraph, returning "NoPara" when
                    // the cell has none.
                    XmlNode Node1 = XMLHelper.GetChildNodeByName(cellNode, "p");
                    if (Node1 == null) return "NoPara";
                    if (propertyname == "TEXT")
                    {
                        return XMLHelper.ReadNodeText(Node1, "");
                    }
                    if (propertyname.Substring(0, 2) == "PF")
                    {
                        XmlNode paraProNode = XMLHelper.GetChildNodeByName(Node1, "pPr");
                        val = GetParaValue(paraProNode, propertyname); break;
                    }
                    if (propertyname.Substring(0, 2) == "FT")
                    {
                        // FT codes use the run of the first w:r/w:t, or the paragraph mark's
                        // w:pPr/w:rPr when there is none.
                        XmlNode fonNode = XMLHelper.GetSonNodeByXpath(Node1, "w:r/w:t", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        if (fonNode == null)
                        {
                            Node1 = XMLHelper.GetSonNodeByXpath(Node1, "w:pPr/w:rPr", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        }
                        else { Node1 = XMLHelper.GetChildNodeByName(fonNode.ParentNode, "rPr"); }
                        val = GetFontValue(Node1, propertyname); break;
                    }
                    break;
                // Table-of-contents queries: doc1 is clamped to the range 1 to the number of
                // entries, and "NoSDTValue" is returned when there are none.
                case "SDTC":

                    Paragraph[] catalogues = Getcatalogues();
                    val = "NoSDTValue";

                    if (catalogues == null || catalogues.Length == 0) { return val; }
                    if (doc1 <= 0) doc1 = 1;
                    if (doc1 >= catalogues.Length) doc1 = catalogues.Length;
                    if (propertyname == "TEXT")
                    {
                        return catalogues[doc1 - 1].paraText;
                    }
                    if (propertyname == "TXML")
                    {
                        return GetXmlOuterValue(catalogues[doc1 - 1].paraNode, pYuan);
                    }
                    // Other properties read the entry's w:pPr through GetParaValue.
                    val = GetParaValue(XMLHelper.GetChildNodeByName(catalogues[doc1 - 1].paraNode, "pPr"), propertyname);
                    break;
                case "FILE":
                    // File-level checks are delegated to CheckFile.TestFile with the untouched
                    // query string.
                    val = (new CheckFile()).TestFile(parYuanRange, propertyname);
                    break;
                // Reads a part of the extracted package, named by pYuan up to "[", as GB2312 text
                // and passes it with the full argument to CheckFile.getMyValue; an absent part
                // returns "NO_" followed by its path.
                case "ZIPF":
                    string zipSubFilename = StringOper.GetLeftStr(pYuan, "[");
                    string Uzipfile = zipFilePath + zipSubFilename;
                    if (!File.Exists(Uzipfile)) return "NO_" + Uzipfile;
                    string wzStr = FileSystemOperation.ReadMultiFileToStr(Uzipfile, "GB2312", "");
                    val = CheckFile.getMyValue(wzStr, pYuan, propertyname);
                    break;
            }
            return val;
        }
        /// <summary>
        /// Finds the run holding tmpWords in a paragraph and returns a font property of that run.
        /// The paragraph text is read with "|" between pieces, and three searches try in turn: a
        /// single piece containing the words, pieces joined forward from each start until the join
        /// is at least as long as the words, and pieces joined backward from the end. The winning
        /// piece's text then drives an XPath search for the w:t that holds it.
        /// </summary>
        private string GetWordsValueByWords(int trueParaNo, string tmpWords, string propertyname)
        {
            XmlNode paraProNode = paragraphs[trueParaNo - 1].paraNode;
            string strPara = XMLHelper.ReadNodeText(paraProNode, "|");
            // A paragraph with no text, or only trailing white space, returns "NoWords".
            if ((strPara??"").TrimEnd(null)== "") { return "NoWords"; }
            List<string> strParaList = StringOper.StrToList(strPara, 0, '|');
            int wordLong = tmpWords.Length;
            int No0 = -1;
            // Leading white space of the first piece and trailing white space of the last are
            // trimmed so paragraph edges do not block matches.
            strParaList[0] = strParaList[0].TrimStart(null); strParaList[strParaList.Count - 1] = strParaList[strParaList.Count - 1].TrimEnd(null);
            for (int i = 0; i < strParaList.Count; i++)
            {

                // Assigning i past the count ends the loop at the first hit.
                if (strParaList[i].IndexOf(tmpWords) >= 0)
                {

                    No0 = i;
                    i = strParaList.Count + 2;
                }
            }
            string tmpStr = "";
            if (No0 < 0)
            {
                // Forward joining example: pieces "ab" and "cd" with target "bcd" give "abcd" from
                // start 0, which contains the target, so No0 becomes 0. Starts whose own piece
                // begins with "<br>" are never accepted.
                for (int i = 0; i < strParaList.Count; i++)
                {
                    for (int j = i; tmpStr.Length < wordLong && j < strParaList.Count; tmpStr += strParaList[j], j++) { }
                    if (strParaList[i].IndexOf("<br>") != 0 && tmpStr.IndexOf(tmpWords) >= 0)
                    {
                        No0 = i;
                        i = strParaList.Count + 2;
                    }
                    else
                    {
                        tmpStr = "";
                    }

                }
            }
            if (No0 < 0)
            {
                tmpStr = "";
                No0 = -1;
                // Backward joining prepends pieces from the end, so No0 becomes the latest start
                // from which the remaining text still contains the words.
                for (int i = strParaList.Count - 1; i >= 0; i--)
                {
                    tmpStr = strParaList[i] + tmpStr;
                    if (tmpStr.IndexOf(tmpWords) >= 0)
                    {
                        No0 = i;
                        i = -2;

                    }
                }

            }
            // No match in any of the three searches returns "NOFind_Words".
            if (No0 < 0)
            {
                return "NOFind_Words";
            }
            // Only the text of the piece at No0 is searched for in the XML, not the full target
            // words.
            tmpStr = strParaList[No0];
            //文字含单引号时用 concat 拼成 XPath 字符串
            tmpStr = tmpStr.IndexOf('\'') < 0 ? "'" + tmpStr + "'" : "concat('" + tmpStr.Replace("'", "',\"'\",'") + "')";
            string xpath;
            XmlNode paraWRProNode;
            // The first query limits runs by position() >= No0; for example a piece it's is
            // written as concat('it',"'",'s') inside contains(). When that finds nothing the
            // position filter is dropped.
            xpath = "//w:r[position()>=" + No0 + "]/w:t[contains(text()," + tmpStr + ")]";
            paraWRProNode = XMLHelper.GetSonNodeByXpath(paraProNode, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");

            if (paraWRProNode == null)
            {
                xpath = "//w:r/w:t[contains(text()," + tmpStr + ")]";
                paraWRProNode = XMLHelper.GetSonNodeByXpath(paraProNode, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            }
            if (paraWRProNode != null)
            {
                // The formatting comes from the matched run's own w:rPr; when that run has none,
                // the query "//w:rPr" is evaluated from the paragraph instead.
                paraWRProNode = XMLHelper.GetChildNodeByName(paraWRProNode.ParentNode, "rPr");
            }
            else
            {
                return "NOFindWords";
            }
            if (paraWRProNode == null)
            {
                xpath = "//w:rPr";
                paraWRProNode = XMLHelper.GetSonNodeByXpath(paraProNode, xpath, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            }
            return GetFontValue(paraWRProNode, propertyname);

        }
        /// <summary>
        /// Picks the run in which the running total of run text lengths first reaches wordsNo.
        /// Example: runs of 3 and 5 characters with wordsNo 7 give totals 3 and 8, so the second
        /// run is used. When wordsNo exceeds the total length wNode stays null and GetFontValue
        /// returns its default sentinel.
        /// </summary>
        private string GetWordsValueByNo(int trueParaNo, int wordsNo, string propertyname)
        {
            XmlNodeList wlist = XMLHelper.GetSonNodeListByXpath(paragraphs[trueParaNo - 1].paraNode, "w:r", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            int tmpNo;
            int tmpNoIndex = 0;
            XmlNode wNode = null;
            for (int i = 0; i < wlist.Count; i++)
            {
                tmpNo = XMLHelper.ReadNodeText(wlist[i], "").Length;
                tmpNoIndex = tmpNoIndex + tmpNo;
                if (tmpNoIndex >= wordsNo)
                {
                    // The w:rPr is fetched with the query "//w:rPr" evaluated from the chosen run.
                    wNode = wNode = XMLHelper.GetSonNodeByXpath(wlist[i], "//w:rPr", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    i = wlist.Count + 2;
                }
            }
            return GetFontValue(wNode, propertyname);
        }
        /// <summary>
        /// Looks up a style by its display name in styles.xml and returns its w:pPr for PF codes or
        /// its w:rPr for FT codes; null when the style or that child does not exist.
        /// </summary>
        private XmlNode GetStlyeNode(string styleName, string propertyname)
        {
            XmlNode tmpNode = null;
            string styXml = zipFilePath + @"word/styles.xml";
            string sonNodeName = "w:styles/w:style/w:name[@w:val='" + styleName + "']";
            XmlNode sPrNode = XMLHelper.GetXmlNodeByXpath(styXml, sonNodeName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            if (sPrNode == null) { return tmpNode; }
            XmlNode parNode = sPrNode.ParentNode;

            if (propertyname.Substring(0, 2) == "PF")
            {
                tmpNode = XMLHelper.GetChildNodeByName(parNode, "pPr");
            }
            if (propertyname.Substring(0, 2) == "FT")
            {
                tmpNode = XMLHelper.GetChildNodeByName(parNode, "rPr");
            }


            return tmpNode;
        }
        /// <summary>
        /// Resolves a paragraph property through a three-step chain: the given w:pPr, then the pPr
        /// of its own style (or of the style named Normal when none is set), then the pPr of the
        /// style that one is based on. attr "0" treats sonNodeName as an XPath relative to each
        /// node; otherwise sonNodeName names a child element and attr its attribute. Only one
        /// basedOn level is followed.
        /// </summary>
        private string GetStyleParaValue(XmlNode paraNode, string sonNodeName, string attr = "0")
        {
            string val = "NONENormalStylePara";
            if (attr == "0")
            {
                val = XMLHelper.GetSonStringByXpath(paraNode, sonNodeName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
            }
            else
            {
                val = XMLHelper.GetTextChildNodeAttr(paraNode, sonNodeName, attr);
            }
            if (XMLHelper.ResultIsNULL(val))
            {
                string sonXpathName;

                // The paragraph's style id comes from the pStyle child of the given w:pPr.
                string curStyleId = XMLHelper.GetTextChildNodeAttr(paraNode, "pStyle", "w:val");
                string styleFileName = zipFilePath + @"word/styles.xml";
                sonXpathName = "w:styles/w:style[@w:styleId='" + curStyleId + "']/w:pPr";
                // An empty or blank style id switches the second step to the style named Normal.
                if (XMLHelper.ResultIsNULLOrSpace(curStyleId)) sonXpathName = "w:styles/w:style[w:name/@w:val='Normal']/w:pPr";
                var basedOnStyleNode = XMLHelper.GetXmlNodeByXpath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                if (attr == "0")
                {
                    val = XMLHelper.GetSonStringByXpath(basedOnStyleNode, sonNodeName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                }
                else
                {
                    val = XMLHelper.GetTextChildNodeAttr(basedOnStyleNode, sonNodeName, attr);
                }
                if (XMLHelper.ResultIsNULL(val))
                {
                    // The basedOn step looks up the paragraph's own style id, not Normal's.
                    sonXpathName = "w:styles/w:style[@w:styleId='" + curStyleId + "']/w:basedOn";
                    var bbNode = XMLHelper.GetXmlNodeByXpath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    string bbnode = XMLHelper.GetTextAttrByNameAndNode(bbNode, "w:val");
                    sonXpathName = "w:styles/w:style[@w:styleId='" + bbnode + "']/w:pPr";
                    basedOnStyleNode = XMLHelper.GetXmlNodeByXpath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (attr == "0")
                    {
                        val = XMLHelper.GetSonStringByXpath(basedOnStyleNode, sonNodeName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    }
                    else
                    {
                        val = XMLHelper.GetTextChildNodeAttr(basedOnStyleNode, sonNodeName, attr);
                    }
                }

            }
            return val;
        }
        /// <summary>
        /// Resolves a run property: the run's own w:rPr, then the rPr of the paragraph's style (or
        /// of Normal), then the rPr of the style it is based on. attr "YesNo" turns the lookup into
        /// an on/off test in which a present element yields "1" unless its w:val is "0".
        /// </summary>
        private string GetStyleFontValue(XmlNode fontNode, string sonNodeName, string attr)
        {
            string val = "NONENormalStyleFont";
            val = XMLHelper.GetTextChildNodeAttr(fontNode, sonNodeName, attr);


            if (XMLHelper.ResultIsNULL(val))
            {
                string sonXpathName;
                // fontNode is expected to be a w:rPr, so its grandparent is the paragraph whose
                // w:pPr/w:pStyle names the style.
                string curStyle = XMLHelper.GetSonStringByXpath(fontNode.ParentNode.ParentNode, "w:pPr/w:pStyle/@w:val", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                string styleFileName = zipFilePath + @"word/styles.xml";
                sonXpathName = "w:styles/w:style[@w:styleId='" + curStyle + "']/w:rPr";
                if (XMLHelper.ResultIsNULLOrSpace(curStyle)) sonXpathName = "w:styles/w:style[w:name/@w:val='Normal']/w:rPr";
                var styleNode = XMLHelper.GetXmlNodeByXpath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                val = XMLHelper.GetTextChildNodeAttr(styleNode, sonNodeName, attr);
                // In YesNo mode a present element in the paragraph's style ends the search at once
                // with "1" or "0", and an absent one sets "NULL_" followed by the element name.
                if (attr == "YesNo")
                {
                    if (XMLHelper.GetChildNodeByName(styleNode, sonNodeName) == null)
                    {
                        val = "NULL_" + sonNodeName;
                    }
                    else
                    {
                        val = XMLHelper.GetSonStringByXpath(styleNode, "w:" + sonNodeName + "/@w:val", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        if (val != "0") val = "1";
                        return val;
                    }
                }

                if (XMLHelper.ResultIsNULL(val))
                {
                    sonXpathName = "w:styles/w:style[@w:styleId='" + curStyle + "']/w:basedOn";
                    var bbNode = XMLHelper.GetXmlNodeByXpath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    string bbnode = XMLHelper.GetTextAttrByNameAndNode(bbNode, "w:val");
                    sonXpathName = "w:styles/w:style[@w:styleId='" + bbnode + "']/w:rPr";
                    styleNode = XMLHelper.GetXmlNodeByXpath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetTextChildNodeAttr(styleNode, sonNodeName, attr);
                    // At the basedOn level an absent toggle element reads as "0".
                    if (attr == "YesNo")
                    {
                        if (XMLHelper.GetChildNodeByName(styleNode, sonNodeName) == null)
                        {
                            val = "0";
                        }
                        else
                        {
                            val = XMLHelper.GetSonStringByXpath(styleNode, "w:" + sonNodeName + "/@w:val", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                            if (val != "0") val = "1";
                            return val;
                        }
                    }
                }

            }
            return val;
        }
        /// <summary>
        /// Reads a toggle property such as bold or italic. Examples: &lt;w:b/&gt; gives "1",
        /// &lt;w:b w:val="0"/&gt; gives "0", and a w:rPr without w:b defers to the style chain in
        /// GetStyleFontValue.
        /// </summary>
        private string GetYesNo(XmlNode fontNode, string sonNodeName)
        {
            string val;
            if (XMLHelper.GetChildNodeByName(fontNode, sonNodeName) == null)
            {
                val = "0";
                val = GetStyleFontValue(fontNode, sonNodeName, "YesNo");
            }
            else
            {
                val = XMLHelper.GetSonStringByXpath(fontNode, "w:" + sonNodeName + "/@w:val", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                if (val != "0") val = "1";
            }
            return val;
        }

        /// <summary>
        /// Delegates to CheckFile.GetXmlOuterValue with the w prefix bound, passing longPath
        /// unchanged.
        /// </summary>
        private string GetXmlOuterValue(XmlNode parNode, string longPath)
        {
            return CheckFile.GetXmlOuterValue(parNode, longPath, "w", xmlNsDef);
        }
        /// <summary>
        /// Returns the whole node's XML for a blank path; otherwise evaluates longPath relative to
        /// the node. A path written as "xpath;prefix;namespace" supplies an extra namespace binding
        /// in the second prefix and URI slots; with fewer than three ';' parts the whole text is
        /// the XPath.
        /// </summary>
        private string GetXmlInterValue(XmlNode parNode, string longPath)
        {
            string val = "";
            if (longPath.Trim() == "")
            {
                val = XMLHelper.GetXmlStringByNode(parNode);
            }
            else
            {
                List<string> subStr = StringOper.StrToList(longPath, 0, ';');
                string ins = "0", el = "0";
                string tmpLongPath = longPath;
                if (subStr.Count >= 3)
                {
                    tmpLongPath = subStr[0]; ins = subStr[1]; el = subStr[2];
                }
                val = XMLHelper.GetSonStringByXpath(parNode, tmpLongPath, "w", xmlNsDef, ins, el, "0", "0", "0", "0");
            }
            return val;
        }
        /// <summary>
        /// Maps an FT-style property code to a run formatting value read from fontNode, normally a
        /// w:rPr. Attribute values go through GetStyleFontValue so style inheritance applies,
        /// toggles go through GetYesNo, and WORD and TEXT return the text of the enclosing run.
        /// Null input or an unknown code returns "NONENormalFontValue".
        /// </summary>
        private string GetFontValue(XmlNode fontNode, string propertyname)
        {
            string val = "NONENormalFontValue";
            if (fontNode == null) { return val; }
            XmlNode tmpNode = null;
            switch (propertyname)
            {
                case "WORD":
                    val = XMLHelper.ReadNodeText(fontNode.ParentNode, ""); break;
                //Font.NameValue
                case "TEXT":
                    val = XMLHelper.ReadNodeText(fontNode.ParentNode, ""); break;
                //Font.NameValue
                case "FTEN":
                    // FTEN and FTFN read the ASCII and east-Asian font names from rFonts; FTFZ
                    // joins the east-Asian and ASCII names with no separator.
                    val = GetStyleFontValue(fontNode, "rFonts", "w:ascii"); break;
                //Font.NameValue
                case "FTFN":
                    val = GetStyleFontValue(fontNode, "rFonts", "w:eastAsia"); break;
                //Font.NameValue
                case "FTFZ":
                    val = GetStyleFontValue(fontNode, "rFonts", "w:eastAsia") + GetStyleFontValue(fontNode, "rFonts", "w:ascii"); break;
                //Font.NameValue 
                case "FTFS":
                    // Font size, color, underline style and underline color return "normal" when
                    // the style chain yields no value.
                    val = GetStyleFontValue(fontNode, "sz", "w:val");
                    if (XMLHelper.ResultIsNULL(val)) { return "normal"; }
                    break;
                //Font.SizeValue
                case "FTFC":
                    val = GetStyleFontValue(fontNode, "color", "w:val");
                    if (XMLHelper.ResultIsNULL(val)) { return "normal"; }
                    break;
                //Font.ColorValue
                case "FTUN":
                    val = GetStyleFontValue(fontNode, "u", "w:val");
                    if (val == null) { return "normal"; }
                    break; //Single=1
                case "FTUC":
                    val = GetStyleFontValue(fontNode, "u", "w:color");
                    if (val == null) { return "normal"; }
                    break; //Font.ColorValue
                //粗体FontStyleBold FontStyleItalic 
                case "FTFB":
                    // The toggle codes each name one w:rPr element: b, i, strike, dstrike,
                    // outline, emboss, imprint and shadow.
                    val = GetYesNo(fontNode, "b");
                    break;
                //斜体
                case "FTFA":
                    val = GetYesNo(fontNode, "i");
                    break;
                case "FTFK":
                    val = GetYesNo(fontNode, "strike");
                    break;
                //删除线
                case "FTFD":
                    val = GetYesNo(fontNode, "dstrike");
                    break;
                case "FTFO":
                    val = GetYesNo(fontNode, "outline");
                    break;
                //空心
                case "FTFE":
                    val = GetYesNo(fontNode, "emboss");
                    break;
                //浮雕
                case "FTFG":
                    val = GetYesNo(fontNode, "imprint");
                    break;
                //压印
                case "FTFY":
                    val = GetYesNo(fontNode, "shadow");
                    break;
                //阴影
                case "FTFP":
                    // Vertical alignment, character spacing, width scaling and emphasis mark come
                    // from vertAlign, spacing, w and em, each with "normal" when absent.
                    val = GetStyleFontValue(fontNode, "vertAlign", "w:val");
                    if (val == null) { return "normal"; }
                    break;
                //上下标
                case "FTFJ":
                    val = GetStyleFontValue(fontNode, "spacing", "w:val");
                    if (val == null) { return "normal"; }
                    break;
                //字符间距
                case "FTSF":
                    val = GetStyleFontValue(fontNode, "w", "w:val");
                    if (val == null) { return "normal"; }
                    break;
                //缩放
                case "FTEM":
                    val = GetStyleFontValue(fontNode, "em", "w:val");
                    if (val == "" || XMLHelper.ResultIsNULL(val)) { val = "normal"; break; }
                    break;
                //着重点
                //背景色
                case "FTBC":
                    // Run shading falls back to the paragraph's shading: rPr to run to paragraph,
                    // then that paragraph's w:pPr; "NULL_1" and "NULL_2" mark a missing paragraph
                    // or pPr.
                    val = GetStyleFontValue(fontNode, "shd", "w:fill");
                    if (val == "" || XMLHelper.ResultIsNULL(val))
                    {
                        tmpNode = fontNode.ParentNode;
                        tmpNode = tmpNode.ParentNode;
                        if (tmpNode == null) { return "NULL_1"; }
                        tmpNode = XMLHelper.GetChildNodeByName(tmpNode, "pPr");
                        if (tmpNode == null) { return "NULL_2"; }
                        val = GetStyleFontValue(tmpNode, "shd", "w:fill");
                    }
                    break;
                //背景色
                case "FTBT":
                    // Highlight color comes from the highlight element without a "normal" default.
                    val = GetStyleFontValue(fontNode, "highlight", "w:val");
                    break;
                //突出显示
                case "HYTX":
                case "FTHY":
                    // A hyperlink target is found only when the run sits directly inside a
                    // w:hyperlink: its r:id is looked up in document.xml's relationship part and
                    // the Target returned; otherwise "NOhyperlink".
                    XmlNode hyperNode = fontNode.ParentNode.ParentNode;
                    string NS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    if (hyperNode.LocalName == "hyperlink")
                    {
                        string rID = XMLHelper.GetTextAttrByNameAndNode(hyperNode, "r:id");
                        string relsFile = FileSystemOperation.GetRelsFile(zipFilePath + @"word/document.xml");
                        string sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target"; 
                        val = XMLHelper.GetXmlNodeTextByXPath(relsFile, sonXpathName, "r", NS, "0", "0", "0", "0", "0", "0");
                    }
                    else
                    {
                        val = "NOhyperlink";
                    }
                    break;
                // Footnote text: a w:footnoteReference is searched for from the sibling before the
                // run and from the paragraph, and its w:id selects the w:footnote in
                // footnotes.xml, returned as its XML followed by its plain text.
                case "FTNT":
                    tmpNode = fontNode.ParentNode.PreviousSibling;
                    tmpNode = XMLHelper.GetSonNodeByXpath(tmpNode, "//w:footnoteReference", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (tmpNode == null)
                        tmpNode = fontNode.ParentNode.ParentNode;
                    tmpNode = XMLHelper.GetSonNodeByXpath(tmpNode, "//w:footnoteReference", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    string noText = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "w:id");
                    tmpNode = XMLHelper.GetXmlNodeByXpath(zipFilePath + @"word/footnotes.xml", "w:footnotes/w:footnote[@w:id='" + noText + "']",
                        "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetXmlStringByNode(tmpNode) + XMLHelper.ReadNodeText(tmpNode, "");
                    break;
            }
            return val;
        }
        /// <summary>
        /// Maps a PF-style property code to a value read from paraNode, normally a w:pPr. Indents,
        /// spacing, alignment, outline level and shading go through GetStyleParaValue for style
        /// inheritance; keep and suppress flags are "1" or "0" from direct children only; other
        /// codes reach numbering, the previous paragraph, borders, comments or the paragraph's XML.
        /// Null input or an unknown code returns "NONENormalParaValue".
        /// </summary>
        private string GetParaValue(XmlNode paraNode, string propertyname)
        {
            string val = "NONENormalParaValue";
            if(paraNode == null) { return val; }
            string sonXpathName;
            //缩进
            switch (propertyname)
            {
                case "PFLI":
                    // Each indent code reads one attribute of w:ind, with style inheritance; the
                    // combined codes return the character-based value and the absolute value
                    // joined by "~".
                    val = GetStyleParaValue(paraNode, "ind", "w:left"); break;   //Paragraph.LeftIndent  [单位]
                case "PFLC":
                    val = GetStyleParaValue(paraNode, "ind", "w:leftChars"); break;   //Paragraph.LeftIndent  [单位]
                case "PFLA":
                    val = GetStyleParaValue(paraNode, "ind", "w:leftChars") + "~" + GetStyleParaValue(paraNode, "ind", "w:left"); break;   //Paragraph.LeftIndent  [单位]
                case "PFRI":
                    val = GetStyleParaValue(paraNode, "ind", "w:right"); break;   //Paragraph.RightIndent  [单位]
                case "PFRC":
                    val = GetStyleParaValue(paraNode, "ind", "w:rightChars"); break;   //Paragraph.RightIndent  [单位]
                case "PFRA":
                    val = GetStyleParaValue(paraNode, "ind", "w:rightChars") + "~" + GetStyleParaValue(paraNode, "ind", "w:right"); break;   //Paragraph.RightIndent  [单位]
                case "PFFI":
                    val = GetStyleParaValue(paraNode, "ind", "w:firstLine"); break;//Paragraph.FirstIndent  [单位]
                case "PFFC":
                    val = GetStyleParaValue(paraNode, "ind", "w:firstLineChars"); break;//Paragraph.FirstIndent  [单位]
                case "PFFA":
                    val = GetStyleParaValue(paraNode, "ind", "w:firstLineChars") + "~" + GetStyleParaValue(paraNode, "ind", "w:firstLine"); break;//Paragraph.FirstIndent  [单位]
                case "PFXI":
                    val = GetStyleParaValue(paraNode, "ind", "w:hanging"); break;//悬挂缩进
                case "PFXC":
                    val = GetStyleParaValue(paraNode, "ind", "w:hangingChars"); break;//悬挂缩进
                //段间距 Paragraph.LineSpacingRule//ruleSingle 单倍行距ruleLine1_5	ruleDouble
                //段落分布对齐 alignLeft alignCenter alignRight alignJustified alignDistributed
                case "PFBS":
                    // Spacing before prefers w:before on the paragraph, then w:beforeLines
                    // multiplied by 3.12, then the style's w:before, then the style's
                    // w:beforeLines multiplied by 3.12. Example: beforeLines="100" gives "312".
                    val = XMLHelper.GetTextChildNodeAttr(paraNode, "spacing", "w:before");
                    if (!XMLHelper.ResultIsNULL(val)) break;
                    val = XMLHelper.GetTextChildNodeAttr(paraNode, "spacing", "w:beforeLines");
                    if (XMLHelper.ResultIsNULL(val))
                    {
                        val = GetStyleParaValue(paraNode, "spacing", "w:before");
                        if (!XMLHelper.ResultIsNULL(val)) break;
                        val = GetStyleParaValue(paraNode, "spacing", "w:beforeLines");
                        val = (StringOper.ObjectToInt(val) * 3.12).ToString();
                        break;
                    }
                    val = (StringOper.ObjectToInt(val) * 3.12).ToString(); break;

                // Spacing after uses the same order and the same 3.12 factor as PFBS.
                case "PFAS":
                    val = XMLHelper.GetTextChildNodeAttr(paraNode, "spacing", "w:after");
                    if (!XMLHelper.ResultIsNULL(val)) break;
                    val = XMLHelper.GetTextChildNodeAttr(paraNode, "spacing", "w:afterLines");
                    if (XMLHelper.ResultIsNULL(val))
                    {
                        val = GetStyleParaValue(paraNode, "spacing", "w:after");
                        if (!XMLHelper.ResultIsNULL(val)) break;
                        val = GetStyleParaValue(paraNode, "spacing", "w:afterLines");
                        val = (StringOper.ObjectToInt(val) * 3.12).ToString();
                        break;
                    }
                    val = (StringOper.ObjectToInt(val) * 3.12).ToString(); break;
                // Sum of spacing before and after, with any result containing "NONENor" counted as
                // 0; e.g. before "312" and after "0" give "312".
                case "PFPA":
                    string tmpBS = GetParaValue(paraNode, "PFBS");
                    string tmpAS = GetParaValue(paraNode, "PFAS");
                    if (tmpBS.IndexOf("NONENor") >= 0) { tmpBS = "0"; }
                    if (tmpAS.IndexOf("NONENor") >= 0) { tmpAS = "0"; }
                    double ttBS = StringOper.ObjectToNum(tmpBS) + StringOper.ObjectToNum(tmpAS);
                    val = ttBS.ToString();
                    break;
                case "PFLS":
                    // Line spacing, auto-spacing flags, line rule, justification and outline level
                    // are raw attribute strings found through the style chain.
                    val = GetStyleParaValue(paraNode, "spacing", "w:line"); break;
                case "PFHB":
                    val = GetStyleParaValue(paraNode, "spacing", "w:beforeAutospacing"); break;
                case "PFHA":
                    val = GetStyleParaValue(paraNode, "spacing", "w:afterAutospacing"); break;
                case "PFHL":
                    val = GetStyleParaValue(paraNode, "spacing", "w:lineRule"); break;
                case "PFAL":
                    val = GetStyleParaValue(paraNode, "jc", "w:val"); break;
                case "PFHO":
                    val = GetStyleParaValue(paraNode, "outlineLvl", "w:val"); break;


                // These flags look only at direct children of paraNode, with no style lookup, and
                // report presence regardless of any w:val.
                case "PFHC":
                    val = (XMLHelper.GetChildNodeByName(paraNode, "widowControl") == null) ? "0" : "1"; break;
                case "PFHN":
                    val = (XMLHelper.GetChildNodeByName(paraNode, "keepNext") == null) ? "0" : "1"; break;
                case "PFHT":
                    val = (XMLHelper.GetChildNodeByName(paraNode, "keepLines") == null) ? "0" : "1"; break;
                case "PFHP":
                    val = (XMLHelper.GetChildNodeByName(paraNode, "pageBreakBefore") == null) ? "0" : "1"; break;
                case "PFHQ":
                    val = (XMLHelper.GetChildNodeByName(paraNode, "suppressLineNumbers") == null) ? "0" : "1"; break;
                case "PFHH":
                    val = (XMLHelper.GetChildNodeByName(paraNode, "suppressAutoHyphens") == null) ? "0" : "1"; break;
                // Returns the display name of the paragraph style, or of the run style under
                // w:rPr/w:rStyle when no pStyle value is returned; "NoStyler" when neither is set.
                case "PFST":
                    string tmpSTYLE = "NoStyler";
                   
                    string curStyleId = XMLHelper.GetTextChildNodeAttr(paraNode, "pStyle", "w:val");
                    if (curStyleId == null)
                    {
                        XmlNode tmpNode = XMLHelper.GetSonNodeByXpath(paraNode, "w:rPr/w:rStyle", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        if (tmpNode == null)
                        {
                            curStyleId = "-1";
                        }
                        else
                        {
                            curStyleId = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "w:val");
                            if (XMLHelper.ResultIsNULL(curStyleId))
                            { curStyleId = "-1"; }
                        }
                    }
                    if (curStyleId != "-1")
                    {
                        var styleFileName = zipFilePath + @"word/styles.xml";
                        sonXpathName = "w:styles/w:style[@w:styleId='" + curStyleId + "']/w:name/@w:val";
                        tmpSTYLE = XMLHelper.GetXmlNodeTextByXPath(styleFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    }
                    val = tmpSTYLE; break;

                // List numbering: the third character gives the level ("L" means 0) and the fourth
                // what to return; G gives numFmt and start joined by "-", H the lvlText, M the
                // level's XML. Example: "PF1H" reads w:lvl[@w:ilvl='1'] and returns its lvlText.
                // The chain runs from numId (with style inheritance) to abstractNumId to the level
                // in numbering.xml.
                case "PFLG":
                case "PFLH":
                case "PFLM":
                case "PF1G":
                case "PF1H":
                case "PF1M":
                case "PF2G":
                case "PF2H":
                case "PF2M":
                    string levFlag = propertyname.Substring(3, 1);
                    string levelNo = propertyname.Substring(2, 1); if (levelNo == "L") levelNo = "0";
                    string numStlyeStr = GetStyleParaValue(paraNode, "w:numPr/w:numId/@w:val", "0");
                    string numFileName = zipFilePath + @"word/numbering.xml";
                    sonXpathName = "w:numbering/w:num[@w:numId='" + numStlyeStr + "']/w:abstractNumId/@w:val";
                    var anumNode = XMLHelper.GetXmlNodeTextByXPath(numFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    sonXpathName = "w:numbering/w:abstractNum[@w:abstractNumId='" + anumNode + "']/w:lvl[@w:ilvl='" + levelNo + "']";
                    var levNode = XMLHelper.GetXmlNodeByXpath(numFileName, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    paraNode = levNode;
                    if (levFlag == "G")
                    {
                        val = XMLHelper.GetTextChildNodeAttr(paraNode, "numFmt", "w:val") + "-" +
                         XMLHelper.GetTextChildNodeAttr(paraNode, "start", "w:val");
                        break;
                    }
                    if (levFlag == "H")
                    {
                        val = XMLHelper.GetTextChildNodeAttr(paraNode, "lvlText", "w:val");
                        break;
                    }
                    if (levFlag == "M")
                    {
                        val = XMLHelper.GetXmlStringByNode(paraNode);
                        break;
                    }
                    break;
                // Looks at the paragraph before the one owning paraNode, stepping back over at
                // most two non-paragraph siblings, and returns its text, then "_" and a w:position
                // value, then "_" and a w:sz value found under its runs; "NOXA" when it runs out
                // of siblings.
                case "PFXA":
                    XmlNode tmpPNode = paraNode.ParentNode.PreviousSibling;
                    if (tmpPNode == null) { return "NOXA"; }
                    if (tmpPNode.Name != "w:p")
                    {
                        tmpPNode = tmpPNode.PreviousSibling;
                        if (tmpPNode == null) { return "NOXA"; }
                    }
                    if (tmpPNode.Name != "w:p")
                    {
                        tmpPNode = tmpPNode.PreviousSibling;
                        if (tmpPNode == null) { return "NOXA"; }
                    }
                    val = XMLHelper.ReadNodeText(tmpPNode, "");
                    sonXpathName = "w:r/w:rPr/w:position/@w:val";
                    val = val + "_" + XMLHelper.GetSonStringByXpath(tmpPNode, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    sonXpathName = "w:r/w:rPr/w:sz/@w:val";
                    val = val + "_" + XMLHelper.GetSonStringByXpath(tmpPNode, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    break;
                //段落边框：线样式、线粗磅value、线颜色、主题颜色、主题阴影
                case "PFBL":
                case "PFBT":
                case "PFBR":
                case "PFBB":
                    string Border = "left";
                    StringBuilder sbBD = new StringBuilder();
                    if (propertyname == "PFBT") { Border = "top"; }
                    if (propertyname == "PFBR") { Border = "right"; }
                    if (propertyname == "PFBB") { Border = "bottom"; }
                    sonXpathName = "w:pBdr/w:" + Border;
                    var nodePb = XMLHelper.GetSonNodeByXpath(paraNode, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:val"); sbBD.Append("L"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:sz"); sbBD.Append("-S"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:color"); sbBD.Append("-C"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:themeColor"); sbBD.Append("-T"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:themeShade"); sbBD.Append("-H"); sbBD.Append(Border);
                    val = sbBD.ToString();
                    break;
                // Text of the whole paragraph that owns paraNode.
                case "PFNS":
                    paraNode = paraNode.ParentNode;
                    val = XMLHelper.ReadNodeText(paraNode, "");
                    break;
                // Comment text: the id comes from a w:commentRangeStart in the paragraph, else
                // from a w:commentReference, and selects the w:comment in comments.xml.
                case "PFMT":
                    paraNode = paraNode.ParentNode;
                    string tmpID = GetXmlInterValue(paraNode, "w:commentRangeStart/@w:id");
                    if (XMLHelper.ResultIsNULLOrSpace(tmpID))
                    {
                        tmpID = GetXmlInterValue(paraNode, "w:commentReference/@w:id");
                    }
                    string commentsFile = zipFilePath + @"word/comments.xml";
                    sonXpathName = "w:comments/w:comment[@w:id=" + StringOper.ObjectToString(tmpID).Trim() + "]";
                    var comNode = XMLHelper.GetXmlNodeByXpath(commentsFile, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.ReadNodeText(comNode, "");
                    break;
                case "PFBC":
                    // Paragraph shading fill, resolved through the style chain.
                    val = GetStyleParaValue(paraNode, "shd", "w:fill"); break;
                // Raw XML of paraNode itself.
                case "PFXL":
                    val = XMLHelper.GetXmlStringByNode(paraNode); break;
            }
            return val;

        }
        /// <summary>
        /// Returns one setting of a section. Most codes return a stored SectPr string unchanged;
        /// PSCF and PSCT search paragraphs for the first and last paragraph of the section, PSTB
        /// and PSLR compare opposite margins, and GULO, MIRR and PRON read document-wide flags from
        /// settings.xml. Unknown codes and a null section give "NPGF".
        /// </summary>
        private string GetPGSecValue(SectPr curSectPr, string propertyname, int paNo,string longPath)
        {
            if (curSectPr == null) { return "NPGF"; }
            string tmpSecVal = "NPGF";

            switch (propertyname)
            {
                case "PSCN":
                    tmpSecVal = curSectPr.colsNum;
                    break;
                case "TEXT":
                    tmpSecVal = curSectPr.sectText;
                    break;
                // Evaluates longPath against the section's w:sectPr node.
                case "TXML":
                    tmpSecVal = GetXmlOuterValue(curSectPr.SectNode,longPath);
                    break;
                // One-based number of the first body paragraph tagged with this section, or "-1"
                // when none is.
                case "PSCF":
                    for (int j = 0; j < paragraphs.Length; j++)
                    {

                        if (paragraphs[j].sectNO == curSectPr.sectNO)
                        {
                            int Fno = j + 1;
                            return Fno.ToString();
                        }
                    }
                    tmpSecVal = "-1";
                    break;
                // First 255 characters of the section text, padded with spaces when shorter, so
                // the result is always exactly 255 characters long.
                case "PSTF":
                    tmpSecVal = curSectPr.sectText.PadRight(256).Substring(0, 255);
                    break;
                // One-based number of the last body paragraph tagged with this section, searched
                // from the end, or "-1".
                case "PSCT":
                    for (int j = paragraphs.Length - 1; j >= 0; j--)
                    {

                        if (paragraphs[j].sectNO == curSectPr.sectNO)
                        {
                            int Lno = j + 1;
                            return Lno.ToString();
                        }
                    }
                    tmpSecVal = "-1";
                    break;
                // Last 255 characters of the section text via StringOper.GetRightFixLength.
                case "PSTT":
                    tmpSecVal = StringOper.GetRightFixLength(curSectPr.sectText, 255);
                    break;

                case "PSCJ":
                    tmpSecVal = curSectPr.colsSpace;
                    break;
                case "PSCP":
                    tmpSecVal = curSectPr.colsSep;
                    break;
                case "PSPT":
                    tmpSecVal = curSectPr.pgMarT;
                    break;
                case "PSPB":
                    tmpSecVal = curSectPr.pgMarB;
                    break;
                // Compares top and bottom margins numerically: "1" when the top is larger, "-1"
                // when smaller, "0" when equal; e.g. top 1440 and bottom 1080 give "1".
                case "PSTB":
                    double big1, big2;
                    big1 = StringOper.ObjectToNum(curSectPr.pgMarT);
                    big2 = StringOper.ObjectToNum(curSectPr.pgMarB);
                    if (big1 > big2)
                    {
                        tmpSecVal = "1";
                        break;
                    }
                    else if (big1 < big2) { tmpSecVal = "-1"; break; }
                    tmpSecVal="0";break;
                case "PSPL":
                    tmpSecVal = curSectPr.pgMarL;
                    break;
                case "PSPR":
                    tmpSecVal = curSectPr.pgMarR;
                    break;
                // Same comparison for the left and right margins.
                case "PSLR":
                    double big3, big4;
                    big3 = StringOper.ObjectToNum(curSectPr.pgMarL);
                    big4 = StringOper.ObjectToNum(curSectPr.pgMarR);
                    if (big3 > big4)
                    {
                        tmpSecVal = "1";
                        break;
                    }
                    else if (big3 < big4) { tmpSecVal = "-1"; break; }
                    tmpSecVal = "0"; break;
                case "GUTT":
                    tmpSecVal = curSectPr.pgMarGutter;
                    break;
                // Gutter position is "TOP" when settings.xml contains w:gutterAtTop and "LEFT"
                // otherwise; presence alone decides.
                case "GULO":
                    string sonXpathName;
                    string settingsXml = zipFilePath + @"word/settings.xml";
                    sonXpathName = "w:settings/w:gutterAtTop";
                    XmlNode gutNode = XMLHelper.GetXmlNodeByXpath(settingsXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    tmpSecVal = (gutNode == null) ? "LEFT" : "TOP";
                    break;
                // Mirror margins and two-on-one printing are likewise decided by the mere presence
                // of their settings.xml elements.
                case "MIRR":
                    settingsXml = zipFilePath + @"word/settings.xml";
                    sonXpathName = "w:settings/w:mirrorMargins";
                    XmlNode mirNode = XMLHelper.GetXmlNodeByXpath(settingsXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    tmpSecVal = (mirNode == null) ? "noMirror" : "mirrorMargins";
                    break;
                case "PRON":
                    settingsXml = zipFilePath + @"word/settings.xml";
                    sonXpathName = "w:settings/w:printTwoOnOne";
                    XmlNode ponNode = XMLHelper.GetXmlNodeByXpath(settingsXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    tmpSecVal = (ponNode == null) ? "noPrintOnOne" : "printTwoOnOne";
                    break;
                case "PSPS":
                    tmpSecVal = curSectPr.pgSzCode;
                    break;
                case "PSPW":
                    tmpSecVal = curSectPr.pgSzW;
                    break;
                case "PSPH":
                    tmpSecVal = curSectPr.pgSzH;
                    break;
                case "PSPO":
                    tmpSecVal = curSectPr.pgSzOrient;
                    break;
                case "MAHD":
                    tmpSecVal = curSectPr.pgMarHead;
                    break;
                case "MAFT":
                    tmpSecVal = curSectPr.pgMarFoot;
                    break;
                case "GDTP":
                    tmpSecVal = curSectPr.docGridType;
                    break;
                case "GDLP":
                    tmpSecVal = curSectPr.docGridLinePitch;
                    break;
                // Page numbering codes return the stored w:pgNumType XML, its format and its start
                // value.
                case "NXML":
                    tmpSecVal = curSectPr.pgNumType;
                    break;
                case "NONS":
                    tmpSecVal = curSectPr.pgNumFmt;
                    break;
                case "NOSN":
                    tmpSecVal = curSectPr.pgNumStart;
                    break;
                // Page border codes return the stored side XML or "none".
                case "PGBL":
                    tmpSecVal = curSectPr.pgBordersLeft;
                    break;
                case "PGBR":
                    tmpSecVal = curSectPr.pgBordersRight;
                    break;
                case "PGBT":
                    tmpSecVal = curSectPr.pgBordersTop;
                    break;
                case "PGBB":
                    tmpSecVal = curSectPr.pgBordersBottom;
                    break;
            }
            return tmpSecVal;
        }
        /// <summary>
        /// Answers document-wide properties: full text, page background fill, its image size and
        /// color, table-of-contents text, title-page and page-break presence, body page borders,
        /// style defaults and count, media sizes, theme name and view mode. Unknown codes return
        /// "NDOCPRO".
        /// </summary>
        private string GetDocValue(string propertyname)
        {
            string val = "NDOCPRO";
            string sonXpathName;
            string docXml = zipFilePath + @"word/document.xml";
            XmlNode docNode;
            switch (propertyname) {
                // Full text followed by the value of every attribute named "string" anywhere in
                // the document, each followed by "/br"; that node query binds no namespace prefix.
                case "TEXT":
                    val = XMLHelper.ReadNodeText(XMLHelper.GetRootNodeByFile(docXml), "");
                    sonXpathName = "//@string";
                    var nodeList = XMLHelper.GetXmlNodeListByXpath(docXml, sonXpathName, "0","0", "0", "0", "0", "0", "0", "0");
                    foreach (XmlNode no in nodeList)
                    {
                        val += no.InnerText + @"/br";
                    }
                    break;
                // Background fill type and title joined by "-".
                case "STBP":
                    const string NSv = "urn:schemas-microsoft-com:vml";
                    const string Nso = "urn:schemas-microsoft-com:office:office";
                    sonXpathName = "w:document/w:background/v:background/v:fill/@type";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "v", NSv, "0", "0", "0", "0");
                    sonXpathName = "w:document/w:background/v:background/v:fill/@o:title";
                    val += "-" + XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "v", NSv, "o", Nso, "0", "0");
                    break;
                // Background fill title only.
                case "STBT":
                    const string NSv1 = "urn:schemas-microsoft-com:vml";
                    const string Nso1 = "urn:schemas-microsoft-com:office:office";
                    sonXpathName = "w:document/w:background/v:background/v:fill/@o:title";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "v", NSv1, "o", Nso1, "0", "0");
                    break;
                // Background picture size: the fill's r:id is resolved through document.xml's
                // relationship part to the image file, whose size is returned.
                case "STPC":
                    const string NSv2 = "urn:schemas-microsoft-com:vml";
                    const string Nsr = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                    sonXpathName = "w:document/w:background/v:background/v:fill/@r:id";
                    var rID = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "v", NSv2, "r", Nsr, "0", "0");

                    var relsFile = FileSystemOperation.GetRelsFile(docXml);
                    sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target";
                    const string NS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    string wingjian = XMLHelper.GetXmlNodeTextByXPath(relsFile, sonXpathName, "r", NS, "0", "0", "0", "0", "0", "0");
                    relsFile = FileSystemOperation.GetTargetFile(relsFile, wingjian);
                    val = (new FileSystemOperation()).GetFileSize(relsFile);
                    break;
                // Background color from w:background/@w:color; SXML returns the text of the whole
                // w:background element.
                case "STCL":
                    sonXpathName = "/w:document/w:background/@w:color";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    break;
                case "SXML":
                    sonXpathName = "w:document/w:background";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    break;
                // Texts of all table-of-contents lines, trimmed, each followed by "-".
                case "PGTB":
                    Paragraph[] catalogues = Getcatalogues();
                    StringBuilder mSb = new StringBuilder();
                    for (int j = 0; j < catalogues.Length; j++)
                    {
                        var tmpP = catalogues[j];
                        mSb.Append(tmpP.paraText.Trim());
                        mSb.Append("-");
                    }
                    val = mSb.ToString();
                    break;
                // "1" when any section has a title page, else "0".
                case "FIRS":
                    sonXpathName = "//w:sectPr/w:titlePg";
                    val = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0") == null ? "0" : "1";
                    break;
                // "1" when a top-level body paragraph contains an explicit page-break run, else
                // "0"; breaks inside tables are not seen by this path.
                case "PAGE":
                    sonXpathName = "w:document/w:body/w:p/w:r/w:br[@w:type='page']";
                    val = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0") == null ? "0" : "1";
                    break;
                // Page border of the final body-level section only, in the same "L…-S…-C…-T…-H…"
                // form as paragraph borders.
                case "CBSL":
                case "CBST":
                case "CBSR":
                case "CBSB":
                    string Border = "left";
                    StringBuilder sbBD = new StringBuilder();
                    if (propertyname == "CBST") { Border = "top"; }
                    if (propertyname == "CBSR") { Border = "right"; }
                    if (propertyname == "CBSB") { Border = "bottom"; }
                    sonXpathName = "w:document/w:body/w:sectPr/w:pgBorders/w:" + Border;
                    var nodePb = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:val"); sbBD.Append("L"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:sz"); sbBD.Append("-S"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:color"); sbBD.Append("-C"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:themeColor"); sbBD.Append("-T"); sbBD.Append(Border);
                    Border = XMLHelper.GetTextAttrByNameAndNode(nodePb, "w:themeShade"); sbBD.Append("-H"); sbBD.Append(Border);
                    val = sbBD.ToString();
                    break;
                // docDefaults XML followed by "stylecount=" and the number of w:style elements.
                case "STYL":
                    var styleXml = zipFilePath + @"word/styles.xml";
                    sonXpathName = "w:styles/w:docDefaults";
                    var nodeDoc = XMLHelper.GetXmlNodeByXpath(styleXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    sonXpathName = "w:styles/w:style";
                    var nodeStyle = XMLHelper.GetXmlNodeListByXpath(styleXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetXmlStringByNode(nodeDoc) + "stylecount=" + nodeStyle.Count;
                    break;
                // Lists each file in word/media as its name plus the GetPicSizeStr result and "-",
                // writing each full path to the console; "NoMedia" when the folder is absent.
                case "PICT":
                    val = "";
                    const string emfFile = @"word/media";
                    if (!Directory.Exists(zipFilePath + emfFile)) { return "NoMedia"; }
                    DirectoryInfo dirInfoEmf = new DirectoryInfo(zipFilePath + emfFile);
                    FileInfo[] fileEmf = dirInfoEmf.GetFiles("*.*");
                    for (int i = 0; i < fileEmf.Length; i++)
                    {
                        FileInfo temp = fileEmf[i];
                        Console.WriteLine(temp.FullName);
                        val += temp.Name + (new FileSystemOperation()).GetPicSizeStr(temp.FullName) + "-";
                    }
                    break;
                // Reads the name attribute of a:theme in theme1.xml only.
                case "THME":
                    docXml = zipFilePath + @"word/theme/theme1.xml";
                    const string ns = "http://schemas.openxmlformats.org/drawingml/2006/main";
                    sonXpathName = "a:theme";
                    docNode = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "a", ns, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(docNode, "name");
                    break;
                // An absent w:view value is reported as "pageView".
                case "VIEW":
                    docXml = zipFilePath + @"word/settings.xml";
                    sonXpathName = "w:settings/w:view";
                    docNode = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(docNode, "w:val");
                    if (XMLHelper.ResultIsNULL(val)) { val = "pageView"; }
                    break;
            }
            return val;
        }


        /// <summary>
        /// Returns one property of a drawing by probing paths under its wp:anchor or wp:inline
        /// child, chosen by drawAnchorType. Codes not handled by the switch fall through a marker
        /// value to PF and FT lookups on the drawing node, so paragraph and font codes also work on
        /// drawings containing paragraphs. Position and extent values are integer-divided by 3600.
        /// </summary>
        private string GetDrawingValue(Drawing curDrawing, string propertyname,string longpath)
        {
            string val = "NODrawingValue";
            if (curDrawing == null) { return val; }
            string sonXpathName;
            const string NsWp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
            const string NsWps = "http://schemas.microsoft.com/office/word/2010/wordprocessingShape";
            const string NsPic = "http://schemas.openxmlformats.org/drawingml/2006/picture";
            switch (propertyname)
            {
                // EXIS only confirms that a drawing was found, since a null drawing returns
                // earlier.
                case "EXIS": val = "EXIST"; break;
                // Image size: the first a:blip's r:embed is resolved through document.xml's
                // relationship part to the image file, measured by GetPicSizeStr. Relationships
                // come from document.xml even for drawings read from header or footer parts.
                case "SIZE":
                    sonXpathName = "//a:blip/@r:embed";
                    const string NSr = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                    var rID = XMLHelper.GetSonStringByXpath(curDrawing.drawNode, sonXpathName, "a", xmlNsA, "r", NSr, "0", "0", "0", "0");
                    var relsFile = zipFilePath+@"word/document.xml";
                    relsFile = FileSystemOperation.GetRelsFile(relsFile);
                    sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target";
                    const string NS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    string wingjian = XMLHelper.GetXmlNodeTextByXPath(relsFile, sonXpathName, "r", NS, "0", "0", "0", "0", "0", "0");
                    relsFile = FileSystemOperation.GetTargetFile(relsFile, wingjian);
                    val = (new FileSystemOperation()).GetPicSizeStr(relsFile);
                    break;
                // PANO and SPWT return values cached by GetDrawings.
                case "PANO":
                    val = curDrawing.drawParaNo.ToString(); break;
                case "SPWT":
                    val = curDrawing.drawWrapType; break;
                // Height from wp:extent cy, integer-divided by 3600; e.g. cy 914400 gives "254".
                // SPAW does the same with cx.
                case "SPAH":
                    var nodeEX = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "wp:"+curDrawing.drawAnchorType+"/wp:extent", "wp", NsWp, "0", "0", "0", "0", "0", "0");
                    val = (StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeEX, "cy")) / 3600).ToString(); break;
                case "SPAW":
                    var nodeEX1 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "wp:" + curDrawing.drawAnchorType +"/wp:extent", "wp", NsWp, "0", "0", "0", "0", "0", "0");
                    val = (StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeEX1, "cx")) / 3600).ToString(); break;
                // relativeFrom of the horizontal position; SPLP returns the horizontal offset
                // divided the same way, and SPTR and SPTP do both for the vertical position.
                case "SPLR":
                    var nodeEX2 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "wp:" + curDrawing.drawAnchorType + "/wp:positionH", "wp", NsWp, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(nodeEX2, "relativeFrom"); break;
                case "SPLP":
                    var nodeEX3 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "wp:" + curDrawing.drawAnchorType + "/wp:positionH", "wp", NsWp, "0", "0", "0", "0", "0", "0");
                    val = (StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(nodeEX3, "wp:posOffset", "wp", NsWp, "0", "0", "0", "0", "0", "0")) / 3600).ToString(); break;
                case "SPTR":
                    var nodeEX4 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "wp:" + curDrawing.drawAnchorType + "/wp:positionV", "wp", NsWp, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(nodeEX4, "relativeFrom"); break;
                case "SPTP":
                    var nodeEX5 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "wp:" + curDrawing.drawAnchorType + "/wp:positionV", "wp", NsWp, "0", "0", "0", "0", "0", "0");
                    val = (StringOper.ObjectToInt(XMLHelper.GetSonStringByXpath(nodeEX5, "wp:posOffset", "wp", NsWp, "0", "0", "0", "0", "0", "0")) / 3600).ToString(); break;
                
                // "1" when a wps shape has a picture fill, else "0".
                case "BLIP":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/wps:wsp/wps:spPr/a:blipFill";
                    var nodeWP = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "wps", NsWps, "0", "0");
                    val = (nodeWP == null) ? "0" : "1"; break;
                // Soft-edge radius from a picture's effect list; EDTP reports only whether the
                // soft edge exists.
                case "EDGE":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/pic:pic/pic:spPr/a:effectLst/a:softEdge";
                    var nodePIC = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "pic", NsPic, "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(nodePIC, "rad"); break;
                case "EDTP":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/pic:pic/pic:spPr/a:effectLst/a:softEdge";
                    var nodePIC1 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "pic", NsPic, "0", "0");
                    val = (nodePIC1 == null) ? "0" : "softEdge"; break;
                case "NAME": val = curDrawing.drawPicName; break;
                case "TEXT": val = curDrawing.drawName; break;
                // Shape outline: "0" when the outline has a:noFill, "1" otherwise, including
                // shapes with no outline element.
                case "SPSI":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/wps:wsp/wps:spPr/a:ln/a:noFill";
                    var nodeWP1 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "wps", NsWps, "0", "0");
                    val = (nodeWP1 == null) ? "1" : "0"; break;
                case "SPLW":
                    sonXpathName = "//a:ln/@w";//WPS与OFFICE都通用，没有调查到wps与office的区别
                    val = XMLHelper.GetSonStringByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "wps", NsWps, "0", "0"); break;
                // Dash preset of a picture outline, "solid" when none is found.
                case "SPLL":
                    sonXpathName = "//pic:spPr/a:ln/a:prstDash";
                    var nodeWP0 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "pic", NsPic, "a", xmlNsA, "0", "0", "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(nodeWP0, "val");
                    if (!XMLHelper.ResultIsNULL(val)) break;
                    val = "solid"; break;
                case "SPLF":
                    // First solid outline color found anywhere under the drawing node.
                    sonXpathName = "//a:ln/a:solidFill/a:srgbClr/@val";
                    val = XMLHelper.GetSonStringByXpath(curDrawing.drawNode, sonXpathName, "pic", NsPic, "a", xmlNsA, "0", "0", "0", "0"); break;
                // Shape fill: "0" when the shape properties hold a:noFill, "1" otherwise; SPFF
                // returns the solid fill color.
                case "SPSH":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/wps:wsp/wps:spPr/a:noFill";
                    var nodeWP2 = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "wps", NsWps, "0", "0");
                    val = (nodeWP2 == null) ? "1" : "0"; break;
                case "SPFF":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/wps:wsp/wps:spPr/a:solidFill/a:srgbClr/@val";
                    val = XMLHelper.GetSonStringByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "wps", NsWps, "0", "0"); break;
                // Diagram parts: characters 2 and 3 of the code, lower-cased, name the r:
                // attribute of dgm:relIds, so GFDM reads r:dm, GFLO r:lo, GFQS r:qs and GFCS r:cs;
                // the referenced part's root XML is returned, or "NOTUSHI" when the drawing holds
                // no diagram.
                case "GFDM": case "GFLO": case "GFQS": case "GFCS":
                    const string NsDGM = "http://schemas.openxmlformats.org/drawingml/2006/diagram";
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/dgm:relIds";
                    var nodeTUS = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "dgm", NsDGM, "0", "0");
                    if (nodeTUS == null)
                    { return "NOTUSHI"; }
                    else
                    {
                         string NsTUSHI = "r:" + propertyname.Substring(2, 2).ToLower();
                        rID = XMLHelper.GetTextAttrByNameAndNode(nodeTUS, NsTUSHI);
                        var relsFilet = zipFilePath + @"word/document.xml";
                        relsFilet = FileSystemOperation.GetRelsFile(relsFilet);
                        sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target";
                        const string NSr2 = "http://schemas.openxmlformats.org/package/2006/relationships";
                        string wingjiant = XMLHelper.GetXmlNodeTextByXPath(relsFilet, sonXpathName, "r", NSr2, "0", "0", "0", "0", "0", "0");
                        relsFilet = FileSystemOperation.GetTargetFile(relsFilet, wingjiant);
                        nodeTUS = XMLHelper.GetRootNodeByFile(relsFilet);
                        val = XMLHelper.GetXmlStringByNode(nodeTUS);

                    }
                    break;
                // Chart part: the c:chart r:id is resolved through document.xml's relationship
                // part and the chart part's root XML returned, or "NOCHART" when the drawing holds
                // no chart.
                case "CHAR":
                    const string NsChar = "http://schemas.openxmlformats.org/drawingml/2006/chart";
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/c:chart";
                    var nodeCHAR= XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "c", NsChar, "0", "0");
                    if (nodeCHAR == null)
                    { return "NOCHART"; }
                    else
                    {
                        const string NsTUSHI = "r:id";
                        rID = XMLHelper.GetTextAttrByNameAndNode(nodeCHAR, NsTUSHI);

                        var relsFileChart = zipFilePath+@"word/document.xml";
                        relsFileChart = FileSystemOperation.GetRelsFile(relsFileChart);
                        sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target"; 
                        const string NSr2 = "http://schemas.openxmlformats.org/package/2006/relationships";
                        string wingjiant = XMLHelper.GetXmlNodeTextByXPath(relsFileChart, sonXpathName, "r", NSr2, "0", "0", "0", "0", "0", "0");
                        relsFileChart = FileSystemOperation.GetTargetFile(relsFileChart, wingjiant);
                        nodeCHAR = XMLHelper.GetRootNodeByFile(relsFileChart);
                        val = XMLHelper.GetXmlStringByNode(nodeCHAR);

                    }       
                    break;
                // Picture shape properties, evaluated with longpath through GetXmlOuterValue.
                case "EFCT":
                    sonXpathName = "wp:" + curDrawing.drawAnchorType + "/a:graphic/a:graphicData/pic:pic/pic:spPr";
                    var nodeEFCT = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, sonXpathName, "wp", NsWp, "a", xmlNsA, "pic", NsPic, "0", "0");
                    val = GetXmlOuterValue(nodeEFCT, longpath);
                    break;
                // Climbs to the enclosing w:p, at most two levels up, so the result covers the
                // paragraph containing the drawing; otherwise the drawing node itself is used.
                case "TXML":
                    nodeWP = curDrawing.drawNode;
                    if (nodeWP.ParentNode != null)
                    {
                        if (nodeWP.ParentNode.LocalName == "p")
                        {
                            nodeWP = nodeWP.ParentNode;
                        }else if (nodeWP.ParentNode.ParentNode != null)
                        {
                            if (nodeWP.ParentNode.ParentNode.LocalName == "p")
                            {
                                nodeWP = nodeWP.ParentNode.ParentNode;
                            }

                        }
                    }

                    val = GetXmlOuterValue(nodeWP, longpath);
                    break;
                // SXML evaluates longpath against the drawing node itself.
                case "SXML":
                    nodeWP = curDrawing.drawNode;
                    val = GetXmlOuterValue(nodeWP, longpath);
                    break;
                // Marker for codes not handled above; replaced by the PF or FT lookups below, or
                // returned unchanged for other prefixes.
                default: val = "zxrdelseconditon"; break;
            }
            // PF codes read a w:pPr found below the drawing node.
            if (val == "zxrdelseconditon" && propertyname.Substring(0, 2) == "PF")
            {
                XmlNode paraProNode = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "w:pPr", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                val = GetParaValue(paraProNode, propertyname);
            }

            // FT codes pick the first run with non-blank text below the drawing node, or a
            // paragraph mark's w:pPr/w:rPr.
            if (val == "zxrdelseconditon" && propertyname.Substring(0, 2) == "FT")
            {
                XmlNode nodeWP;
                XmlNode fonNode = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "w:r/w:t[normalize-space(text())!='']",  "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                if (fonNode == null)
                {
                    nodeWP = XMLHelper.GetSonNodeByXpath(curDrawing.drawNode, "w:pPr/w:rPr", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                }
                else { nodeWP = XMLHelper.GetChildNodeByName(fonNode.ParentNode, "rPr"); }
                val = GetFontValue(nodeWP, propertyname);
            }
            return val;
       }

        /// <summary>
        /// Resolves a header or footer part for a query. rangeType4 splits into a three-letter kind
        /// ("HEA" or "FOO") and a section digit; e.g. "FOO2" selects section 2, while "FOOT" and
        /// "HEAD" fall back to section 1 when their fourth character does not give a positive
        /// number. The fifth character of parRange picks the first-page ("1") or even-page ("2")
        /// reference, anything else the default. The id is mapped through document.xml's
        /// relationship part to the part file, returned whole for TXML or handed to
        /// GetHeadFootInfo.
        /// </summary>
        private string GetReference(string parRange, string rangeType4, string propertyname,string longPath)
        {

            string sonXpathName;
            string docXml = zipFilePath + @"word/document.xml";
            XmlNode Node;
            string rdType = rangeType4.Substring(0, 3); int rdSec = StringOper.ObjectToInt(rangeType4.Substring(3, 1));
            if (rdSec <= 0) rdSec = 1;
            SectPr[] secPr = GetSectPr();
            var curSecPr = new SectPr();
            // Asking for a section beyond the document's count returns "NoReference_sec" followed
            // by the number.
            if (secPr.Length >= rdSec)
            {
                curSecPr = secPr[rdSec - 1];
            }
            else
            {
                return "NoReference_sec" + rdSec;
            }

          
            HFReference curFoot = new HFReference();
            curFoot = curSecPr.Footer;
            // Footers are the default; only the "HEA" kind switches to the header references.
            if (rdType == "HEA") { curFoot = curSecPr.Header; }
            var rID = curFoot.RDefault;
            if (parRange.Substring(4, 1) == "1") { rID = curFoot.RFirst; }
            if (parRange.Substring(4, 1) == "2") { rID = curFoot.REven; }
            var relsFile = FileSystemOperation.GetRelsFile(docXml);
            const string NS = "http://schemas.openxmlformats.org/package/2006/relationships";
            sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target";
            string wingjian = XMLHelper.GetXmlNodeTextByXPath(relsFile, sonXpathName, "r", NS, "0", "0", "0", "0", "0", "0");
            relsFile = FileSystemOperation.GetTargetFile(relsFile, wingjian);
            // TXML evaluates longPath against the part's root w:hdr or w:ftr element.
            if (propertyname=="TXML")
            {
                sonXpathName="w:ftr";
                if (rdType == "HEA") { sonXpathName = "w:hdr"; }
                Node = XMLHelper.GetXmlNodeByXpath(relsFile, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                return GetXmlOuterValue(Node, longPath);
            }
            // Sub-queries need at least four characters after the five-character prefix; e.g.
            // "FOO10PATXPage" uses the default footer of section 1 and hands "PATXPage" on.
            if (parRange.Length < 9) { return "TOOSHORT"; }
            parRange = parRange.Substring(5);
            return GetHeadFootInfo(relsFile, parRange, propertyname, rdType, longPath);
        }
        /// <summary>
        /// Answers a sub-query inside one header or footer part. The text before "|" starts with a
        /// four-letter area: SHAP queries drawings of that part, PAGE checks page-number fields,
        /// PATX reads a paragraph found by text, and MARK and MPRK read a VML picture in the part.
        /// Unknown areas return "NOSheet*".
        /// </summary>
        private string GetHeadFootInfo(string xmlFile, string parRange0, string propertyname, string rangeHead,string longPath)
        {
            string val = "NOSheet*";
            string tmpStr = StringOper.GetLeftStr(parRange0, "|");
            string tmpRange = tmpStr.Substring(0, 4);
            string sonXpathName;
            switch (tmpRange)
            {
                case "SHAP":
                    Drawing[] drs = GetDrawings(xmlFile);
                    Drawing curDrawing;
                    // "A" selects a drawing by picture name; any other fifth character is parsed
                    // together with the rest as an id, e.g. "SHAP12" gives id 12.
                    if (tmpStr.Substring(4, 1) == "A")
                    {
                        string tmpstr = tmpStr.Substring(5);
                        curDrawing = GetDrawingByPicName(tmpstr, drs);
                    }
                    else
                    {
                        int tmpid = StringOper.ObjectToInt(tmpStr.Substring(4));
                        curDrawing = GetDrawingById(tmpid, drs);
                    }
                    if (curDrawing == null) return "NoHeadShap";
                    val = GetDrawingValue(curDrawing, propertyname, longPath);
                    break;
                case "PAGE":
                    switch (propertyname)
                    {
                        // Page-number presence: the docPartGallery value of a document-part block
                        // when present, else a fixed label when the space-stripped XML contains a
                        // PAGE field instruction followed by MERGEFORMAT; the label names top or
                        // bottom of page depending on whether the part is a header.
                        case "EXIS":
                            sonXpathName = "//w:docPartObj/w:docPartGallery/@w:val";
                            val = XMLHelper.GetXmlNodeTextByXPath(xmlFile, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                            if (XMLHelper.ResultIsNULL(val) &&StringOper.DelSpace(FileSystemOperation.ReadMultiFileToStr(xmlFile, "GB2312", "")).IndexOf(@">PAGE\*MERGEFORMAT</w:instrText>")>0)
                            {
                                val = "Page Numbers (Bottom of Page)";
                                if (rangeHead == "HEA") { val = "Page Numbers (Top of Page)"; }
                            }
                            break;
                        // Page-number alignment: justification of a paragraph inside a content
                        // control, else the horizontal align of an anchored drawing, else "left".
                        case "ALIG":
                            sonXpathName = "//w:sdtContent/w:p/w:pPr/w:jc/@w:val";
                            val = XMLHelper.GetXmlNodeTextByXPath(xmlFile, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                            if (XMLHelper.ResultIsNULL(val))
                            {
                                sonXpathName = "//w:drawing/wp:anchor/wp:positionH/wp:align";
                                const string NsWp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
                                val = XMLHelper.GetXmlNodeTextByXPath(xmlFile, sonXpathName, "w", xmlNsDef, "wp", NsWp, "0", "0", "0", "0");
                            }
                            if (XMLHelper.ResultIsNULLOrSpace(val)) val = "left";
                            break;
                    }
                    break;
                // Paragraph lookup inside the part: the rest of the area text is searched for,
                // falling back to the first paragraph. The XPath depends on whether the part's
                // path contains "header", and GetParagraphs runs without body mode, so no
                // table-of-contents filtering or picture numbering happens.
                case "PATX":

                    string strDoc = tmpStr.Substring(4);
                    Paragraph[] nodeList;
                    if (xmlFile.IndexOf("header") >= 0)
                    {
                        sonXpathName = "//w:hdr/w:p";
                    }
                    else
                    {
                        sonXpathName = "//w:ftr/w:p";
                    }
                    nodeList = GetParagraphs(xmlFile, sonXpathName);
                    if (nodeList == null) { return "NoHFTEXTS"; }
                    Paragraph curPara = nodeList[GetParaNoByText(strDoc, nodeList)];
                    if (curPara == null) { return "NoHFTEXT"; }
                    XmlNode tmpNode = curPara.paraNode;
                    if (tmpNode == null) { return "NoWPNode"; }
                    if (propertyname == "TEXT")
                    {
                        return curPara.paraText;
                    }
                    if (propertyname.Substring(0, 2) == "PF")
                    {
                        var paraProNode = XMLHelper.GetChildNodeByName(tmpNode, "pPr");
                        val = GetParaValue(paraProNode, propertyname);
                    }
                    // FT codes use the rPr of the run holding the first w:t, returning
                    // "NoParentNode" when the paragraph has no text run.
                    if (propertyname.Substring(0, 2) == "FT")
                    {
                        tmpNode = XMLHelper.GetSonNodeByXpath(tmpNode, "w:r/w:t", "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        if (tmpNode == null) { return "NoParentNode"; }
                        tmpNode = XMLHelper.GetChildNodeByName(tmpNode.ParentNode, "rPr");
                        val = GetFontValue(tmpNode, propertyname);
                    }
                    break;
                // Outer XML of the v:shape inside the first header w:pict.
                case "MARK":
                    sonXpathName = "//w:hdr/w:p/w:r/w:pict";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(xmlFile, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    tmpNode = XMLHelper.GetChildNodeByName(tmpNode, "shape");
                    val = XMLHelper.GetXmlStringOutByNode(tmpNode);
                    break;
                // Size of the image referenced by the first VML w:pict in the part, resolved
                // through that part's own relationship file.
                case "MPRK":
                    sonXpathName = "//w:pict/v:shape/v:imagedata/@r:id";
                    const string NSv = "urn:schemas-microsoft-com:vml";
                    const string NSr = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                    var rID = XMLHelper.GetXmlNodeTextByXPath(xmlFile, sonXpathName, "w", xmlNsDef, "v", NSv, "r", NSr, "0", "0");

                    var relsFile = FileSystemOperation.GetRelsFile(xmlFile);
                    sonXpathName = "r:Relationships/r:Relationship[@Id='" + rID + "']/@Target";
                    const string NS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    string wingjian = XMLHelper.GetXmlNodeTextByXPath(relsFile, sonXpathName, "r", NS, "0", "0", "0", "0", "0", "0");
                    relsFile = FileSystemOperation.GetTargetFile(relsFile, wingjian);
                    val = (new FileSystemOperation()).GetFileSize(relsFile);

                    break;
            }
            return val;
        }
        /// <summary>
        /// Returns one property of a table cell: alignment, vertical alignment, width, merge state,
        /// XML, row height, shading or one border attribute. Border codes carry the attribute in
        /// the third character (S style, W size, C color) and the side in the fourth (L, R, T, B);
        /// when the cell defines no such border the same code is asked again at table level.
        /// Unknown codes return "NCEL".
        /// </summary>
        private string GetCellValue(XmlNode cellNode, string propertyname,string longPath,string parYuanRange)
        {
            string val = "NCEL";
            switch (propertyname)
            {
                case "CETB":
                    // Horizontal alignment comes from the first paragraph's w:jc, vertical
                    // alignment from w:tcPr/w:vAlign and width from w:tcW/@w:w.
                    val = XMLHelper.GetTextAttrByNameAndNode(XMLHelper.GetSonNodeByXpath(cellNode, "w:p/w:pPr/w:jc", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"), "w:val"); break;
                case "CETC":
                    val = XMLHelper.GetTextAttrByNameAndNode(XMLHelper.GetSonNodeByXpath(cellNode, "w:tcPr/w:vAlign", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"), "w:val"); break;
                case "CETW":
                    val = XMLHelper.GetTextAttrByNameAndNode(XMLHelper.GetSonNodeByXpath(cellNode, "w:tcPr/w:tcW", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"), "w:w"); break;

                // "1" when the cell has any w:vMerge, else "0"; MGST returns its w:val.
                case "MERG":
                    val = XMLHelper.GetSonNodeByXpath(cellNode, "w:tcPr/w:vMerge", "w", xmlNsDef, "0", "0", "0", "0", "0", "0") == null ? "0" : "1"; break;
                case "MGST":
                    val = XMLHelper.GetTextAttrByNameAndNode(XMLHelper.GetSonNodeByXpath(cellNode, "w:tcPr/w:vMerge", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"), "w:val"); break;
                case "PROP":
                    val = XMLHelper.GetXmlStringByNode(cellNode); break;
                case "TXML":
                    val = GetXmlOuterValue(cellNode, longPath); break;
                case "CETH":
                    // Row height is read from the cell's parent row.
                    val = XMLHelper.GetTextAttrByNameAndNode(XMLHelper.GetSonNodeByXpath(cellNode.ParentNode, "w:trPr/w:trHeight", "w", xmlNsDef, "0", "0", "0", "0", "0", "0"), "w:val"); break;
                case "CETE":
                    // Cell shading is returned as the outer XML of w:tcPr/w:shd.
                    val = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(cellNode, "w:tcPr/w:shd", "w", xmlNsDef, "0", "0", "0", "0", "0", "0")); break;
                case "CBSL": case "CBSR": case "CBST": case "CBSB": case "CBWL": case "CBWR": case "CBWT": case "CBWB": case "CBCL": case "CBCR": case "CBCT": case "CBCB":
                    string cbsAttr = "val";
                    if (propertyname.Substring(2, 1) == "W") { cbsAttr = "sz"; }
                    if (propertyname.Substring(2, 1) == "C") { cbsAttr = "color"; }
                    string cbsBorder = "left";
                    if (propertyname.Substring(3, 1) == "R") { cbsBorder = "right"; }
                    if (propertyname.Substring(3, 1) == "T") { cbsBorder = "top"; }
                    if (propertyname.Substring(3, 1) == "B") { cbsBorder = "bottom"; }
                    string sonXpathName = "w:tcPr/w:tcBorders/w:" + cbsBorder;
                    var bordNode = XMLHelper.GetSonNodeByXpath(cellNode, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetTextAttrByNameAndNode(bordNode, "w:" + cbsAttr);
                    if (bordNode ==null || XMLHelper.ResultIsNULL(val))
                    {
                        // Example: "CELL30502|x" with CBWL becomes "TABL30502|x", which
                        // getTableVlaue answers from the tblBorders of table 3.
                        string tmpYuan2 = parYuanRange.Replace("CELL", "TABL");
                        val = GetUserValue(tmpYuan2, propertyname);
                    }
                    break;
            }
            return val;
        }
        /// <summary>
        /// Answers table-level queries against the w:tbl addressed by preXmlPath. Values come
        /// straight from the table grid, rows, tblPr or the style XML; COEQ and COEH compare two
        /// column widths or row heights through recursive GetUserValue calls. Unknown codes return
        /// "NoTableInfo".
        /// </summary>
        private string getTableVlaue(string propertyname,string preXmlPath,int tblCount, int tRow,int tCol,string longPath)
        {
            string val = "NoTableInfo";
            string sonXpathName = "";
            string docXml = zipFilePath + @"word/document.xml"; XmlNode Node = null;
            switch (propertyname) {
                // Number of top-level body tables, not a property of the addressed table.
                case "TBCT":val=tblCount.ToString();break;
                case "PROP":
                    sonXpathName = preXmlPath;
                    Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetXmlStringByNode(Node);break;
                case "TXML":
                    sonXpathName = preXmlPath;
                    Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = GetXmlOuterValue(Node, longPath);break;
                // Grid width of column tCol from w:tblGrid.
                case "TBTW":
                    sonXpathName = preXmlPath + "/w:tblGrid/w:gridCol[" + tCol + "]/@w:w";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0"); break;
                // Compares grid widths of columns tRow and tCol of the same table by building two
                // TABL queries with row 1 and those column numbers; when GetRightFixLength gives
                // two digits, table 2 with tRow 3 and tCol 5 yields "TABL20103" and "TABL20105".
                // Differences under 10, or under 0.5% of the first width, give "0"; otherwise "1"
                // when the first is wider and "-1" when narrower, e.g. 2000 against 2100 gives
                // "-1".
                case "COEQ":
                    int pre2 = StringOper.ObjectToInt(StringOper.GetMidStr(preXmlPath, "[", "]"));
                    string tmpYuan1 = "TABL" + pre2 + "01" + StringOper.GetRightFixLength(tRow, 2);
                    string tmpYuan2 = "TABL" + pre2 + "01" + StringOper.GetRightFixLength(tCol,2);
                    double zb1 = StringOper.ObjectToNum(GetUserValue(tmpYuan1, "TBTW"));
                    double zb2 = StringOper.ObjectToNum(GetUserValue(tmpYuan2, "TBTW"));
                    // A zero or unparsable first width becomes 100 so the ratio below never
                    // divides by zero.
                    if (zb1 ==0) zb1 = 100;
                    double cazb = Math.Abs(zb1 - zb2);
                    if (cazb < 10 || cazb / zb1 < 0.005)
                    {
                        val = "0"; break;
                    }
                    if (zb1 > zb2) { val = "1"; break; }
                    val = "-1"; break;
                // Height of row tRow from w:trPr/w:trHeight.
                case "TBTH":
                    sonXpathName = preXmlPath + "/w:tr[" + tRow + "]/w:trPr/w:trHeight/@w:val";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0"); break;
                // Same comparison for row heights: the built queries address rows tRow and tCol,
                // each in column 1, and ask for TBTH.
                case "COEH":
                    int pre1 = StringOper.ObjectToInt(StringOper.GetMidStr(preXmlPath, "[", "]"));
                    string tmpYuanh1 = "TABL" + pre1 + StringOper.GetRightFixLength(tRow, 2) + "01";
                    string tmpYuanh2 = "TABL" + pre1 + StringOper.GetRightFixLength(tCol,2) + "01";
                    double zbh1 = StringOper.ObjectToNum(GetUserValue(tmpYuanh1, "TBTH"));
                    double zbh2 = StringOper.ObjectToNum(GetUserValue(tmpYuanh2, "TBTH"));
                    if (zbh1 == 0) zbh1 = 100;
                    double cazbh = Math.Abs(zbh1 - zbh2);

                    if (cazbh < 10 || cazbh / zbh1 < 0.005)
                    {
                        val = "0"; break;
                    }
                    if (zbh1 > zbh2) { val = "1"; break; }
                    val = "-1"; break;
                // Table justification from w:tblPr/w:jc.
                case "TBAL":
                    sonXpathName = preXmlPath + "/w:tblPr/w:jc/@w:val";
                    val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0"); break;
                // "1" when any row of the table carries w:tblHeader, else "0".
                case "HEAD":
                    sonXpathName = preXmlPath + "/w:tr/w:trPr/w:tblHeader";
                    Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    if (Node == null) { val = "0"; break; }
                    val = "1"; break;
                case "BORD":
                    sonXpathName = preXmlPath + "/w:tblPr/w:tblBorders";
                    Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetXmlStringByNode(Node); break;
                // Table border attribute from w:tblBorders, using the same code letters as cell
                // borders.
                case "CBSL": case "CBSR": case "CBST": case "CBSB": case "CBWL": case "CBWR": case "CBWT": case "CBWB": case "CBCL": case "CBCR": case "CBCT": case "CBCB":
                    string tblBorderAttr = "val";
                    if (propertyname.Substring(2, 1) == "W") { tblBorderAttr = "sz"; }
                    if (propertyname.Substring(2, 1) == "C") { tblBorderAttr = "color"; }
                    string tblBorder = "left";
                    if (propertyname.Substring(3, 1) == "R") { tblBorder = "right"; }
                    if (propertyname.Substring(3, 1) == "T") { tblBorder = "top"; }
                    if (propertyname.Substring(3, 1) == "B") { tblBorder = "bottom"; }
                    sonXpathName = preXmlPath + "/w:tblPr/w:tblBorders/w:" + tblBorder + "/@w:" + tblBorderAttr;
                    Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetXmlStringByNode(Node);
                    break;
                // Display name of the table's style, looked up in styles.xml by its style id.
                case "STYL": {
                        sonXpathName = preXmlPath + "/w:tblPr/w:tblStyle";
                        Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        string styVal = XMLHelper.GetTextAttrByNameAndNode(Node, "w:val");
                        docXml = zipFilePath + @"word/styles.xml";
                        sonXpathName = "w:styles/w:style[@w:styleId='" + styVal + "']/w:name/@w:val";
                        val = XMLHelper.GetXmlNodeTextByXPath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0"); break;
                    }
                // Table shading returned as the XML of w:tblPr/w:shd.
                case "TBTE":
                    sonXpathName = preXmlPath + "/w:tblPr/w:shd";
                    Node = XMLHelper.GetXmlNodeByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0");
                    val = XMLHelper.GetXmlStringByNode(Node); break;
                // ROCT counts the table's rows; COCT counts the cells in row tRow.
                case "ROCT":
                    sonXpathName = preXmlPath + "/w:tr";
                    val = XMLHelper.GetXmlNodeListByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0").Count.ToString(); break;
                case "COCT":
                    sonXpathName = preXmlPath + "/w:tr[" + tRow + "]/w:tc";
                    val = XMLHelper.GetXmlNodeListByXpath(docXml, sonXpathName, "w", xmlNsDef, "0", "0", "0", "0", "0", "0").Count.ToString(); break;
            }
            return val;
        }
       
        /// <summary>
        /// Opens the document, lists every drawing as a tab-separated row under a header row of
        /// column titles, and deletes the extraction folder; returns a fixed error text when the
        /// document cannot be opened.
        /// </summary>
        public string GetWordShap(string path)
        {
            StringBuilder strbd = new StringBuilder();
            strbd.Append("序号"); strbd.Append("\t"); strbd.Append("CID"); strbd.Append("\t"); strbd.Append("B图名"); strbd.Append("\t"); strbd.Append("A原名"); strbd.Append("\t"); strbd.Append("段落号"); strbd.Append("\t");

            strbd.Append("环绕方式"); strbd.Append("\r\n");
            if (!FileOpen(path))
            {
                return "错误！";
            }
            // The drawing list may already have been built by an earlier SHAP query only if
            // FileOpen had not cleared it, so after a fresh open it is always built here.
            if (docDrawings == null) { docDrawings = GetDrawings(zipFilePath + @"word/document.xml"); }
            for (int i = 0; docDrawings != null && i < docDrawings.Length; i++)
            {
                strbd.Append(i + 1); strbd.Append("\t");
                strbd.Append(docDrawings[i].drawId); strbd.Append("\t");
                strbd.Append(docDrawings[i].drawName); strbd.Append("\t");
                strbd.Append(docDrawings[i].drawPicName); strbd.Append("\t");
                strbd.Append(docDrawings[i].drawParaNo); strbd.Append("\t");
                strbd.Append(docDrawings[i].drawWrapType); strbd.Append("\r\n");

            }
            FileClose();
            return strbd.ToString();
        }
        /// <summary>
        /// Runs a single query between FileOpen and FileClose, so each call extracts and deletes
        /// the package once.
        /// </summary>
        public string GetMemo(string path, string pRange, string pProperty)
        {
            if (!FileOpen(path))
            {
                return "错误！";
            }
            string tmpStr0 = GetUserValue(pRange, pProperty);
            FileClose();
            return tmpStr0;
        }
        /// <summary>
        /// Answers many queries with one extraction, keeping results in the same order as the
        /// items; when opening fails, every slot holds errInfo.
        /// </summary>
        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList, string path)
        {
            if (!FileOpen(path))
            {
                return StringOper.InitListByStr(paraPingItemList.Count, errInfo);
            }
            List<string> tmpList = new List<string>();
            string tmpStr0;
            foreach (var tpingItem in paraPingItemList)
            {
                tmpStr0 = GetUserValue(tpingItem.pRange, tpingItem.pProperty);
                tmpList.Add(tmpStr0);
            }

            FileClose();
            return tmpList;
        }
        /// <summary>
        /// 一次解析，多项输出
        /// </summary>
        /// <param name="path">文档路径</param>
        /// <param name="pingItemString">评分项字符串</param>
        /// <param name="split">分隔符，缺省为'◎'</param>
        /// <returns></returns>
        public List<string> GetUserDataListByItemString(string path, string pingItemString,char split='◎')
        {
            List<PingFenItem> paraPingItemList = PingFenItem.GetPingItemListByStr(pingItemString,split);
            return GetUserDataList(paraPingItemList, path);
        }


    }   
}
