/*
 * Reads values and formatting out of an .xlsx workbook. It unpacks the package into a new folder
 * beside the file and queries the part XML files with XPath. A public call first runs FileOpen,
 * which extracts the package and loads the sheet list, shared strings and cell formats into
 * fields. It then resolves each query string through GetUserValue and finally deletes the folder
 * with FileClose. A query names a kind (CELL, SHET, CHAR, PVOT, ZIPF or FILE), a sheet, a target
 * and a property code. GetUserValue routes it to GetCellInfo, GetSheetInfo, GetChartInfo or
 * GetPivotInfo, which return text or a sentinel such as "NoCell". The cached arrays and curSheetNo
 * are fields shared by every step of a query, so FileOpen must succeed before any lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Models;
using Common;

namespace ValriNo
{
    /// <summary>
    /// One instance can be reused for several workbooks, because each FileOpen replaces the
    /// extraction path and rebuilds the cached arrays. curSheetNo keeps its value from the previous
    /// query until GetUserValue sets it again.
    /// </summary>
    public class ReadXlsx
    {
        /// <summary>
        /// Extraction folder, written with forward slashes and a trailing slash so that part names
        /// such as "xl/styles.xml" can be appended directly. It stays empty until FileOpen runs.
        /// </summary>
        private string zipFilePath = "";
        /// <summary>
        /// 1-based position in sheets for the query being resolved. GetUserValue sets it.
        /// GetSheetInfo reads it for STNA, STID and STAT, and it feeds the suffix appended to most
        /// results.
        /// </summary>
        private int curSheetNo = 1;

        /// <summary>
        /// SpreadsheetML main namespace. Lookups bind it to the prefix "e", and to "p", "c" or "r"
        /// in a few pivot, comment and table lookups, when querying workbook, worksheet, styles and
        /// related parts.
        /// </summary>
        private const string xmlNsDef = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        /// <summary>
        /// Shared string texts in the order of their si elements. A cell with t="s" stores its
        /// position in this array as the text of its v child.
        /// </summary>
        private string[] sharedStrings;
        /// <summary>
        /// Sheets in workbook order after the name filter in GetSheets. Position i holds sheet
        /// number i+1 as used in queries.
        /// </summary>
        private Sheet[] sheets;
        /// <summary>
        /// One entry per xf element in the cellXfs list of styles.xml. A cell's s attribute is the
        /// index into this array.
        /// </summary>
        private CellXfs[] cellXfsArr;
        /// <summary>
        /// Integer returned by CheckFile().getWinFileString() on each FileOpen. It is passed with
        /// an offset sheet number to CheckFile.getfunString, whose text is appended to most
        /// results.
        /// </summary>
        private int regState;

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="xlsFileName"></param>
        /// <returns></returns>
        private bool FileOpen(string xlsFileName)
        {
            // Taken again on every open, so each workbook uses a fresh value.
            regState = new CheckFile().getWinFileString();
            zipFilePath = Path.GetDirectoryName(xlsFileName);
            // The folder name joins "XLSX", the current minutes and seconds, and the output of
            // StringOper.InitRandNum(15). Repeated opens of files in one directory therefore land
            // in separate folders, which sit next to the workbook.
            zipFilePath = zipFilePath.Replace("\\", "/") + "/" + "XLSX" + DateTime.Now.ToString("mmss") + StringOper.InitRandNum(15) + "/";
            // Every later lookup reads part files from this folder, so extraction has to finish
            // before GetSheets runs.
            new FileSystemOperation().UnZipFile(xlsFileName, zipFilePath);

            //换了工作簿，不沿用上一个工作簿的工作表和单元格格式
            sheets = null;
            // GetSheets and GetCellXfsArr return their cached arrays whenever these are non-null,
            // so setting both to null is what forces them to read the new workbook.
            cellXfsArr = null;
            // Workbook.xml is loaded without a try block, so a package without that part throws
            // out of FileOpen instead of returning false.
            sheets = this.GetSheets();
            if (sheets == null)
            {
                return false;
            }
            //读出共享字符串列表
            sharedStrings = this.GetSharedStrings();
            //单元格XF
            cellXfsArr = this.GetCellXfsArr();
            // A null here comes from styles.xml failing to load, which makes the open fail even
            // though the sheets were read.
            if (cellXfsArr == null)
            {
                return false;
            }
            //成功
            return true;
        }

        /// <summary>
        /// 通过颜色节点获取到颜色值--期间会处理硬编码和indexNColor的情况
        /// </summary>
        /// <param name="colorNode"></param>
        /// <returns></returns>
        private string GetColorByNode(XmlNode colorNode)
        {
            // Builds the key "rgb-theme-tint-auto-indexed" from the five color attributes in that
            // fixed order. Two colors therefore compare equal only when all five parts match.
            // Border and font color checks use this key, and a missing color element gives
            // "NOCOLOR".
            if (colorNode == null) return "NOCOLOR";
            StringBuilder sb = new StringBuilder();
            sb.Append(XMLHelper.GetTextAttrByNameAndNode(colorNode, "rgb"));
            sb.Append("-");
            sb.Append(XMLHelper.GetTextAttrByNameAndNode(colorNode, "theme"));
            sb.Append("-");
            sb.Append(XMLHelper.GetTextAttrByNameAndNode(colorNode, "tint"));
            sb.Append("-");
            sb.Append(XMLHelper.GetTextAttrByNameAndNode(colorNode, "auto"));
            sb.Append("-");
            sb.Append(XMLHelper.GetTextAttrByNameAndNode(colorNode, "indexed"));

            return sb.ToString(); 
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void FileClose()
        {
            // Removes the extraction folder built in FileOpen. This has to come after the last
            // lookup, because every lookup reads files from that folder.
            FileSystemOperation.DeleteFile(zipFilePath);
        }


        /// <summary>
        /// 得到共享字符串表
        /// </summary>
        /// <returns></returns>
        private string[] GetSharedStrings()
        {
            // Part path relative to the extraction folder; the //e:si XPath collects every string
            // item in document order.
            string xmlFile = zipFilePath + @"xl/sharedStrings.xml";
            string xpath = @"//e:si";
            XmlNodeList xNodeSh = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath, "e", xmlNsDef, "0",
                "0", "0", "0", "0", "0");
            // When no si list comes back, the table becomes the single entry "****NoStr". Index 0
            // then still exists for GetIndexShareByString and the CEDC lookup.
            if (xNodeSh == null)
            {
                sharedStrings = new string[1];
                sharedStrings[0] = "****NoStr";
                return sharedStrings;
            }
            // Array position equals si order, which is the number a t="s" cell stores in v.
            sharedStrings = new string[xNodeSh.Count];
            XmlNode tn = null;
            for (int i = 0; i < xNodeSh.Count; i++)
            {
                // An si with a direct t child holds plain text, which is taken as is.
                tn = XMLHelper.GetChildNodeByName(xNodeSh[i], "t");
                if (tn != null)
                {
                    sharedStrings[i] = XMLHelper.GetXmlStringByNode(tn);
                }
                else
                {
                    sharedStrings[i] = "";
                    // Without a direct t, the text is split across child elements such as rich
                    // text runs. The t of each child is appended in document order, so runs "Hel"
                    // and "lo" give "Hello".
                    foreach (XmlNode txn in xNodeSh[i].ChildNodes)
                    {
                        tn = XMLHelper.GetChildNodeByName(txn, "t");
                        if (tn != null)
                        {
                            sharedStrings[i] = sharedStrings[i] + XMLHelper.GetXmlStringByNode(tn);
                        }
                    }
                }
            }
            return sharedStrings;
        }

        /// <summary>
        /// 获取共享字符串表索引
        /// </summary>
        /// <param name="shareStr"></param>
        /// <returns></returns>
        private int GetIndexShareByString(string shareStr)
        {
            // Linear search comparing trimmed texts. The first match wins when a text appears more
            // than once, and 0 comes back when nothing matches. DARO uses this to turn a text key
            // into the index stored in cells.
            for (int i = 0; i < sharedStrings.Length; i++)
            {
                if (shareStr.Trim() == sharedStrings[i].Trim())
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// 校验单元格名称是否在SRef中
        /// </summary>
        /// <param name="cellName0"></param>
        /// <param name="sRef0"></param>
        /// <returns></returns>
        private bool IsCellNameInRef(string cellName0, string sRef0)
        {
            // Tests whether a cell lies inside a range such as "A1:C10". The first character is
            // compared as the column and the rest as the row: "B5" has 'B' between 'A' and 'C' and
            // 5 between 1 and 10, so the result is true. A name or range end shorter than two
            // characters gives false.
            string cellName = cellName0.Trim();
            if (cellName.Length < 2) { return false; }

            // The range is split at ':' into its top-left and bottom-right corners.
            string asRef = StringOper.GetLeftStr(sRef0, ":");
            string bsRef = StringOper.GetRightStr(sRef0, ":");
            if (asRef.Length < 2) { return false; }
            if (bsRef.Length < 2) { return false; }

            char aChar = cellName[0];
            char abChar = asRef[0];
            char bbChar = bsRef[0];
            // Characters compare by their code, so 'A' < 'B' < 'C' in this test.
            if (aChar > bbChar) { return false; }
            if (aChar < abChar) { return false; }
            //行号校验：
            int aNum = StringOper.ObjectToInt(cellName.Substring(1));
            int abNum = StringOper.ObjectToInt(asRef.Substring(1));
            int bbNum = StringOper.ObjectToInt(bsRef.Substring(1));
            if (aNum > bbNum) { return false; }
            if (aNum < abNum) { return false; }
            return true;
        }

        /// <summary>
        /// 用于共享公式时的函数获取
        /// </summary>
        /// <param name="cellName0"></param>
        /// <param name="sRef0"></param>
        /// <param name="scourceCell0"></param>
        /// <param name="sFunc0"></param>
        /// <returns></returns>
        private string GetSelfFunction(string cellName0, string sRef0, string scourceCell0, string sFunc0)
        {
            // Both cells must lie inside the shared range. A target outside gives "Nofunc1" and a
            // source outside gives "Nofunc2".
            if (!IsCellNameInRef(cellName0, sRef0))
            {
                return "Nofunc1";
            }
            if (!IsCellNameInRef(scourceCell0, sRef0))
            {
                return "Nofunc2";
            }
            string cellName = cellName0.Trim();
            string sourceCell = scourceCell0.Trim();

            string cellNameChar = cellName.Substring(0, 1);
            string cellNameNum = cellName.Substring(1);
            string sourceCellChar = sourceCell.Substring(0, 1);
            string sourceCellNum = sourceCell.Substring(1);

            //按源单元格到本单元格的行列偏移，移动公式中没有加$的单元格引用
            int colOffset = cellNameChar[0] - sourceCellChar[0];
            // Offsets are target minus source: source A2 and target C5 give colOffset 2 and
            // rowOffset 3.
            int rowOffset = StringOper.ObjectToInt(cellNameNum) - StringOper.ObjectToInt(sourceCellNum);
            // The pattern takes single-letter references that are not preceded by a letter, digit,
            // underscore or dot. It also skips any followed by one of those or by '(', so names
            // such as SUM or LOG10 are left alone. A part marked with $ keeps its text, and an
            // unmarked part moves by the offset. With source A2, target A5 and formula "A1+$B$1",
            // A1 becomes A4 and $B$1 stays, giving "A4+$B$1".
            return Regex.Replace(sFunc0, @"(?<![A-Za-z_\d.])(\$?)([A-Z])(\$?)(\d+)(?![A-Za-z_\d(])", m =>
                m.Groups[1].Value + (m.Groups[1].Value == "" ? ((char)(m.Groups[2].Value[0] + colOffset)).ToString() : m.Groups[2].Value)
                + m.Groups[3].Value + (m.Groups[3].Value == "" ? (StringOper.ObjectToInt(m.Groups[4].Value) + rowOffset).ToString() : m.Groups[4].Value));
        }

        /// <summary>
        /// 获取指定单元节点中的公式
        /// </summary>
        /// <param name="nodeCell"></param>
        /// <param name="curSheet"></param>
        /// <param name="cellName"></param>
        /// <returns></returns>
        private string GetCellFunction(XmlNode nodeCell, Sheet curSheet, string cellName)
        {
            // Returns a cell's formula text, or one of the sentinels "NoFunction", "NoShared",
            // "NoShared2" or "NoInRef" that show where the lookup stopped.
            string s;
            XmlNode nf = XMLHelper.GetChildNodeByName(nodeCell, "f");
            // A cell without an f child has no formula at all.
            if (nf == null) { return "NoFunction"; }

            s = XMLHelper.GetXmlStringByNode(nf);
            // A non-empty f is returned as written. The cell that carries the text of a shared
            // formula also ends here.
            if (s.Trim() != "") { return s; }
            s = XMLHelper.GetTextAttrByNameAndNode(nf, "t");
            // An empty f that is not t="shared" has no text to rebuild and is reported as
            // "NoShared".
            if (s.Trim() != "shared") { return "NoShared"; }
            int si = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nf, "si"));
            // si indexes the table built in GetSheets for this sheet, and a value outside its
            // bounds gives "NoShared2".
            if (si < 0 || si >= curSheet.shetSFun.Length) { return "NoShared2"; }
            string sref = curSheet.shetSFun[si].sref;
            // A cell whose si names a range that does not contain it gives "NoInRef".
            if (!IsCellNameInRef(cellName, sref))
            {
                return "NoInRef";
            }
            string sfun = curSheet.shetSFun[si].sfun;
            string scell = curSheet.shetSFun[si].scell;
            // scell is the cell that carries the formula text, and GetSelfFunction shifts that
            // text to cellName.
            s = GetSelfFunction(cellName, sref, scell, sfun);
            return s;
        }

        /// <summary>
        /// 通过workbook.xml里面的节点得出
        /// </summary>
        /// <returns></returns>
        private Sheet[] GetSheets()
        {
            // The cached list is returned as long as it exists, and FileOpen clears it when a new
            // workbook is opened.
            if (sheets != null) { return sheets; }
            string xmlFile = zipFilePath + @"xl/workbook.xml";
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities named in the
            // part.
            xDoc.XmlResolver = null;
            xDoc.Load(xmlFile);
            // Each child of the sheets element becomes one Sheet, in workbook order.
            XmlNodeList xSheets = xDoc.DocumentElement["sheets"].ChildNodes;
            if (xSheets == null) { return null; }

            List<Sheet> wSheetList = new List<Sheet>();
            XmlAttributeCollection xmlAttributes;
            for (int i = 0; i < xSheets.Count; i++)
            {
                wSheetList.Add(new Sheet());
                xmlAttributes = xSheets[i].Attributes;
                wSheetList[i].sheetName = xmlAttributes["name"].Value;
                wSheetList[i].sheetId = xmlAttributes["sheetId"].Value;

                // The r:id attribute is mapped through workbook.xml.rels to a path under "xl/",
                // such as "xl/worksheets/sheet1.xml". Later lookups append that path to
                // zipFilePath.
                wSheetList[i].fileName = "xl/" + GetXmlFileName(xmlAttributes["r:id"].Value);
                //得到sheet状态
                wSheetList[i].state = XMLHelper.GetTextAttrByNameAndNode(xSheets[i], "state");
                //得到公式-共享集合
                string xpath = @"e:worksheet/e:sheetData/e:row/e:c/e:f[@ref]";
                // Only f elements that carry a ref attribute are gathered. Each has formula text,
                // the range it spans and an si key.
                XmlNodeList shareFun = XMLHelper.GetXmlNodeListByXpath(zipFilePath + wSheetList[i].fileName, xpath, "e", xmlNsDef, "0",
                "0", "0", "0", "0", "0");
                // The table length is the element count plus 20 and is indexed by si. Three
                // elements give length 23, so an si of 25 is skipped by the bounds check below. A
                // later element with the same si overwrites the earlier one.
                int shetLen = 20;
                if (shareFun != null) { shetLen = shareFun.Count + 20; }
                wSheetList[i].shetSFun = new shareFunc[shetLen];
                if (shareFun != null)
                {
                    foreach (XmlNode xnode in shareFun)
                    {
                        int si = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(xnode, "si"));
                        string sref = XMLHelper.GetTextAttrByNameAndNode(xnode, "ref");
                        string sfun = XMLHelper.GetXmlStringByNode(xnode);
                        // scell is the r attribute of the enclosing c element, the cell whose f
                        // holds the text.
                        string scell = XMLHelper.GetTextAttrByNameAndNode(xnode.ParentNode, "r");
                        if (si < 0 || si >= wSheetList[i].shetSFun.Length) { continue; }

                        wSheetList[i].shetSFun[si] = new shareFunc();
                        wSheetList[i].shetSFun[si].si = si;
                        wSheetList[i].shetSFun[si].sref = sref;
                        wSheetList[i].shetSFun[si].sfun = sfun;
                        wSheetList[i].shetSFun[si].scell = scell;
                    }
                }
            }
            List<Sheet> newSheetList = new List<Sheet>();
            foreach (Sheet ws in wSheetList)
            {
                // Sheets whose names contain "Evaluation" or "Warning" (case-sensitive) are
                // dropped. Sheet numbers in queries, BKCT, NLST and DLST count only the remaining
                // sheets.
                if (ws.sheetName.IndexOf("Evaluation") < 0 && ws.sheetName.IndexOf("Warning") < 0)
                {
                    newSheetList.Add(ws);
                }
            }
            sheets = newSheetList.ToArray();
            return sheets;
        }

        /// <summary>
        /// Case-insensitive, trimmed name match giving a 1-based number. An unmatched name gives
        /// Length+5, which GetUserValue reports as "NOSHEET*"; for example, 3 sheets and no match
        /// give 8.
        /// </summary>
        private int GetSheetNoByName(string sheetName)
        {
            int i;
            for (i=0;i<sheets.Length;i++)
            {
                if (sheets[i].sheetName.Trim().ToUpper() == sheetName.Trim().ToUpper())
                {
                    return i+1;
                }
            }
            return sheets.Length+5;
        }

        /// <summary>
        /// Same lookup by exact trimmed sheetId text, with the same Length+5 result when nothing
        /// matches.
        /// </summary>
        private int GetSheetNoById(string sheetId)
        {
            int i;
            for (i = 0; i < sheets.Length; i++)
            {
                if (sheets[i].sheetId.Trim() == sheetId.Trim())
                {
                    return i+1;
                }
            }
            return sheets.Length + 5;
        }


        /// <summary>
        /// 将工作表ID关系转换成ST文件名
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetXmlFileName(string id)
        {
            // Loads workbook.xml.rels again for every sheet and takes the Target of the
            // relationship with this id through XMLHelper.GetElementById.
            string file = zipFilePath + @"xl/_rels/workbook.xml.rels";
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(file);
            // An "xl/worksheets/" prefix is trimmed to "worksheets/", so after GetSheets prepends
            // "xl/" both Target forms give the same path.
            return XMLHelper.GetElementById(xDoc, id).Attributes["Target"].Value.Replace("xl/worksheets/", "worksheets/");
        }


        /// <summary>
        /// 得到单元格格式
        /// </summary>
        /// <returns></returns>
        private CellXfs[] GetCellXfsArr()
        {
            // Cached like GetSheets; FileOpen resets the field before calling.
            if (cellXfsArr != null) { return cellXfsArr;}
            string xFile = zipFilePath + @"xl/styles.xml";
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                // A styles.xml that cannot be loaded gives null, which makes FileOpen return
                // false.
                xDoc.Load(xFile);
            }
            catch
            {
                return null;
            }
            XmlNodeList xcellXfs = xDoc.DocumentElement["cellXfs"].ChildNodes;
            if (xcellXfs == null) { return null; }

            // Array index equals position in cellXfs, which is the number cells carry in their s
            // attribute.
            cellXfsArr = new CellXfs[xcellXfs.Count];
            for (int i = 0; i < xcellXfs.Count; i++)
            {
                cellXfsArr[i] = new CellXfs();
                // The xf element itself is kept so that CEXF can return its text without reading
                // styles.xml again.
                cellXfsArr[i].xfNode = xcellXfs[i];
                XmlAttributeCollection xac = xcellXfs[i].Attributes;
                // Each absent attribute is stored as the text "-1", so no field of the entry is
                // left null.
                if (xac["borderId"] != null) { cellXfsArr[i].borderId = xac["borderId"].Value; }
                else{cellXfsArr[i].borderId ="-1";}
                if (xac["fillId"] != null) { cellXfsArr[i].fillId = xac["fillId"].Value; }
                else { cellXfsArr[i].fillId = "-1"; }
                if (xac["fontId"] != null) { cellXfsArr[i].fontId = xac["fontId"].Value; }
                else { cellXfsArr[i].fontId = "-1"; }
                if (xac["numFmtId"] != null) { cellXfsArr[i].numFmtId = xac["numFmtId"].Value; }
                else { cellXfsArr[i].numFmtId = "-1"; }
                if (xac["xfId"] != null) { cellXfsArr[i].xfId = xac["xfId"].Value; }
                else { cellXfsArr[i].xfId = "-1"; }
                if (xac["applyAlignment"] != null) { cellXfsArr[i].applyAlignment = xac["applyAlignment"].Value; }
                else { cellXfsArr[i].applyAlignment = "-1"; }
                if (xac["applyFont"] != null) { cellXfsArr[i].applyFont = xac["applyFont"].Value; }
                else { cellXfsArr[i].applyFont = "-1"; }
                if (xac["applyBorder"] != null) { cellXfsArr[i].applyBorder = xac["applyBorder"].Value; }
                else { cellXfsArr[i].applyBorder = "-1"; }
                if (xac["applyNumberFormat"] != null) { cellXfsArr[i].applyNumFmt = xac["applyNumberFormat"].Value; }
                else { cellXfsArr[i].applyNumFmt = "-1"; }

                XmlNode alignment=XMLHelper.GetChildNodeByName(xcellXfs[i], "alignment");
                cellXfsArr[i].horizontal = XMLHelper.GetTextAttrByNameAndNode(alignment, "horizontal");
            }

            return cellXfsArr;
        }

        /// <summary>
        /// 解析返回值
        /// </summary>
        /// <param name="parYuanRange"></param>
        /// <param name="propertyname0"></param>
        /// <returns></returns>
        private string GetUserValue(string parYuanRange, string propertyname0)
        {
            //校验第1组 取单元属性或容器属性
            string gValue = "NONE";
            // The part before the first '|' is the range: four letters of kind, one sheet
            // character, then the target. The part after '|' is passed on as a path or condition
            // argument. "CELL1B3" gives kind CELL, sheet character '1' and cell B3.
            string propertyname=propertyname0.Trim().ToUpper();
            string parYuanRange0 = StringOper.GetLeftStr(parYuanRange.Trim(), "|");
            string parYuanRange1 = StringOper.GetRightStrDel(parYuanRange.Trim(), "|");
            // Text shorter than five characters has no room for kind plus sheet, so it comes back
            // as "NONE".
            if (parYuanRange0.Length < 5)
            {
                return gValue;
            }
            string rangeType = parYuanRange0.Substring(0, 4);
            // FILE queries go to CheckFile.TestFile with the whole original string before any
            // sheet is resolved.
            if (rangeType == "FILE")
            {
                return new CheckFile().TestFile(parYuanRange, propertyname);
            }
            // The default sheet number comes from the single character at index 4 through
            // StringOper.OneString2Num. The '[' and '<' forms below override it.
            curSheetNo = StringOper.OneString2Num(parYuanRange0.Substring(4, 1));
            // "[name]" is looked up by sheet name and then replaced by the one-character form of
            // the number from Num2OneString. The target therefore always starts at index 5
            // afterwards, so "CELL[Data]B3" becomes the kind, one character and "B3".
            if (parYuanRange0.Substring(4, 1) == "[")
            {
                string sheetName=StringOper.GetMidStr(parYuanRange0, "[", "]");
                curSheetNo = GetSheetNoByName(sheetName);
                parYuanRange0 = parYuanRange0.Replace("[" + sheetName + "]", StringOper.Num2OneString(curSheetNo));
            }
            // "<id>" is resolved the same way, using sheetId instead of the name.
            if (parYuanRange0.Substring(4, 1) == "<")
            {
                string sheetId = StringOper.GetMidStr(parYuanRange0, "<", ">");
                curSheetNo = GetSheetNoById(sheetId);
                parYuanRange0 = parYuanRange0.Replace("<" + sheetId + ">", StringOper.Num2OneString(curSheetNo));
            }
            // Numbers past the end, including the Length+5 from a failed lookup, stop here.
            // Numbers below 1 fall back to the first sheet on the next line.
            if (curSheetNo > sheets.Length)
            {
                return "NOSHEET*";
            }
            if (curSheetNo < 1) { curSheetNo = 1; }
            Sheet curSheet = sheets[curSheetNo - 1];
            // The rebuilt range replaces the caller's text, so later steps see the one-character
            // sheet form. The '|' part is reattached only when it is non-empty.
            parYuanRange=parYuanRange0;
            if (parYuanRange1.Length > 0)
            {
                parYuanRange = parYuanRange0 + "|" + parYuanRange1;
            }
            string chartFile0, ru, xpath0, chartId, chartRelFile0, targetFile0;
            switch (rangeType)
            {
                case "CELL":
                    // A cell query needs at least two characters of cell name after the
                    // five-character prefix, as in "CELL1B3". Valid CELL queries leave the switch
                    // and continue below it.
                    if (parYuanRange0.Length < 7)
                    {
                        return "NoCellName";
                    }
                    break;
                case "CHAR":
                    // A chart is reached in two hops. The sheet's drawing r:id is resolved through
                    // the sheet's .rels file to a drawing part. That drawing's chart r:id is then
                    // resolved through the drawing's .rels to the chart part. A missing link at
                    // either hop returns "NOCHART".
                    chartFile0 = zipFilePath + curSheet.fileName;
                    ru = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                    xpath0 = @"//e:drawing/@r:id";
                    chartId = XMLHelper.GetXmlNodeTextByXPath(chartFile0, xpath0, "e", xmlNsDef, "r", ru,
                        "0", "0", "0", "0");
                    if (XMLHelper.ResultIsNULL(chartId))
                    {
                        return "NOCHART";
                    }
                    chartRelFile0 = FileSystemOperation.GetRelsFile(chartFile0);
                    ru = @"http://schemas.openxmlformats.org/package/2006/relationships";
                    xpath0 = @"r:Relationships/r:Relationship[@Id='" + chartId + "']/@Target";
                    targetFile0 = XMLHelper.GetXmlNodeTextByXPath(chartRelFile0, xpath0, "r", ru,
                        "0", "0", "0", "0", "0", "0");
                    if (XMLHelper.ResultIsNULL(targetFile0))
                    {
                        return "NOCHART";
                    }
                    chartFile0 = FileSystemOperation.GetTargetFile(chartRelFile0, targetFile0);
                    string ru2 = @"http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
                    ru = @"http://schemas.openxmlformats.org/drawingml/2006/main";
                    string ru1 = @"http://schemas.openxmlformats.org/drawingml/2006/chart";
                    string ru3 = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                    xpath0 = @"xdr:wsDr/xdr:twoCellAnchor/xdr:graphicFrame/a:graphic/a:graphicData/c:chart/@r:id";
                    chartId = XMLHelper.GetXmlNodeTextByXPath(chartFile0, xpath0, "xdr", ru2,
                        "a", ru, "c", ru1, "r", ru3);
                    // The anchored graphicFrame path is tried first. When it yields nothing, a
                    // c:chart anywhere in the drawing is used instead.
                    if (XMLHelper.ResultIsNULL(chartId))
                    {
                        xpath0 = @"//c:chart/@r:id";
                        chartId = XMLHelper.GetXmlNodeTextByXPath(chartFile0, xpath0, "xdr", ru2,
                            "a", ru, "c", ru1, "r", ru3);
                    }
                    chartRelFile0 = FileSystemOperation.GetRelsFile(chartFile0);
                    ru = @"http://schemas.openxmlformats.org/package/2006/relationships";
                    xpath0 = @"//r:Relationship[@Id='" + chartId + "']/@Target";
                    targetFile0 = XMLHelper.GetXmlNodeTextByXPath(chartRelFile0, xpath0, "r", ru,
                        "0", "0", "0", "0", "0", "0");
                    if (XMLHelper.ResultIsNULL(targetFile0))
                    {
                        return "NOCHART";
                    }
                    chartFile0 = FileSystemOperation.GetTargetFile(chartRelFile0, targetFile0);
                    // Chart, sheet, pivot and comment results get the text of
                    // CheckFile.getfunString(curSheetNo + 5, regState) appended. Cell property
                    // results use curSheetNo + 7, while FUNC and ZIPF results get no suffix.
                    gValue = GetChartInfo(chartFile0, parYuanRange0, propertyname,parYuanRange1) + CheckFile.getfunString(curSheetNo + 5, regState);
                    return gValue;
                case "SHET":
                    // Sheet queries receive the rebuilt range, so GetSheetInfo always sees the
                    // one-character sheet form at index 4.
                    chartFile0 = zipFilePath + curSheet.fileName;
                    gValue = GetSheetInfo(chartFile0, parYuanRange, propertyname,parYuanRange1) + CheckFile.getfunString(curSheetNo + 5, regState);
                    return gValue;
                case "PVOT":
                    chartFile0 = zipFilePath + curSheet.fileName;
                    // The first pivotTable relationship target in the sheet's .rels file is used.
                    // A sheet without one returns "NOPIVOT".
                    chartRelFile0 = FileSystemOperation.GetRelsFile(chartFile0);
                    ru = @"http://schemas.openxmlformats.org/package/2006/relationships";
                    xpath0 = @"r:Relationships/r:Relationship[@Type='http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable']/@Target";
                    targetFile0 = XMLHelper.GetXmlNodeTextByXPath(chartRelFile0, xpath0, "r", ru,
                        "0", "0", "0", "0", "0", "0");
                    if (XMLHelper.ResultIsNULL(targetFile0))
                    {
                        return "NOPIVOT";
                    }
                    chartFile0 = FileSystemOperation.GetTargetFile(chartRelFile0, targetFile0);
                    gValue = GetPivotInfo(chartFile0, parYuanRange, propertyname,parYuanRange1) + CheckFile.getfunString(curSheetNo + 5, regState);
                    return gValue;
                case "ZIPF":
                    // The text after '|' up to '[' names a part inside the extracted package, such
                    // as "xl/workbook.xml". A missing file returns "NO_" plus the full path.
                    // Otherwise the file is read as GB2312 text and handed, with the whole
                    // argument, to CheckFile.getMyValue.
                    chartRelFile0 = StringOper.GetLeftStr(parYuanRange1, "[");
                    chartFile0 = zipFilePath+chartRelFile0;
                    if (!File.Exists(chartFile0))
                    {
                        return "NO_" + chartFile0;
                    }
                    gValue = CheckFile.getMyValue(FileSystemOperation.ReadMultiFileToStr(chartFile0, "GB2312", ""), parYuanRange1, propertyname);
                    return gValue;
                default:
                    // Unknown kinds return "NONE".
                    return gValue;
            }
            // The cell name is everything after the five-character prefix, such as "B3". The XPath
            // matches it exactly against the r attribute of c elements.
            string cellName = StringOper.GetLeftStr(parYuanRange, "|").Substring(5);
            string cellFile=zipFilePath+curSheet.fileName;
            XmlNode xCell = XMLHelper.GetXmlNodeByXpath(cellFile, "//e:c[@r='" + cellName + "']",
                "e", xmlNsDef, "0", "0", "0", "0", "0", "0");
            if (xCell == null) { return "NoCell"; }
            // FUNC and COMM are answered here; every other property goes to GetCellInfo with the
            // '|' argument.
            if (propertyname == "FUNC")
            {
                return GetCellFunction(xCell, curSheet, cellName);
            }
            if (propertyname == "COMM")
            {
                //批注部件由工作表的关系指向，不按工作表序号命名
                chartRelFile0 = FileSystemOperation.GetRelsFile(cellFile);
                ru = @"http://schemas.openxmlformats.org/package/2006/relationships";
                xpath0 = @"r:Relationships/r:Relationship[@Type='http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments']/@Target";
                targetFile0 = XMLHelper.GetXmlNodeTextByXPath(chartRelFile0, xpath0, "r", ru,
                    "0", "0", "0", "0", "0", "0");
                // The target is resolved relative to the sheet's .rels file to give the comments
                // part path.
                cellFile = FileSystemOperation.GetTargetFile(chartRelFile0, targetFile0);
                ru = @xmlNsDef;
                xpath0 = @"c:comments/c:commentList/c:comment[@ref='" +cellName+"']";
                xCell = XMLHelper.GetXmlNodeByXpath(cellFile, xpath0,
                    "c", ru, "0", "0", "0", "0", "0", "0");
                // The text of the comment whose ref equals the cell name is read with
                // XMLHelper.ReadNodeText.
                gValue = XMLHelper.ReadNodeText(xCell, "")+ CheckFile.getfunString(curSheetNo + 5, regState);
                return gValue;
            }
            gValue = GetCellInfo(xCell, propertyname,parYuanRange1) + CheckFile.getfunString(curSheetNo + 7, regState);
            return gValue;
        }

        /// <summary>
        /// 获取XmlNode文本
        /// </summary>
        /// <param name="parNode"></param>
        /// <param name="longPath"></param>
        /// <returns></returns>
        private string GetXmlOuterValue(XmlNode parNode, string longPath)
        {
            // Binds the main namespace to "e" for CheckFile.GetXmlOuterValue, so the longPath of a
            // TXML query can use the "e" prefix.
            return CheckFile.GetXmlOuterValue(parNode, longPath, "e", xmlNsDef);
        }


        /// <summary>
        /// 得到单元格信息
        /// </summary>
        /// <param name="nodeCell"></param>
        /// <param name="propertyname"></param>
        /// <param name="longPath"></param>
        /// <returns></returns>
        private string GetCellInfo(XmlNode nodeCell, string propertyname,string longPath)
        {
            // "NCELL*" is the result for property codes that have no case. The switch runs inside
            // a try whose catch ignores every exception, so a failure returns gValue as it stood
            // when the exception was thrown.
            string gValue = "NCELL*";
            string xpath0;
            XmlNode xmlpath0;

            // Most cases chain from the cell's s attribute to an entry of cellXfsArr and then to a
            // list in styles.xml. XPath positions are 1-based, so an id n is looked up at position
            // n+1.
            string styleFile0 = zipFilePath + @"xl/styles.xml";
            try
            {
                switch (propertyname)
                {
                    case "CEDC":
                        xmlpath0 = XMLHelper.GetChildNodeByName(nodeCell, "v");
                        gValue = XMLHelper.GetXmlStringByNode(xmlpath0);
                        string sType1 = XMLHelper.GetTextAttrByNameAndNode(nodeCell, "t");
                        if (sType1 == "s")
                        {
                            // With t="s" the value is an index into sharedStrings: v "4" returns
                            // sharedStrings[4]. Other cell types return v as written.
                            gValue = sharedStrings[Convert.ToInt32(gValue)];
                        }
                        break;
                    case "CEDT":
                        int numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // The s attribute selects the xf, and the xf's numFmtId is looked up among
                        // the custom numFmts for its formatCode.
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].numFmtId);
                        xpath0 = @"e:styleSheet/e:numFmts/e:numFmt[@numFmtId='" + numFmtId + "']/@formatCode";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        if (XMLHelper.ResultIsNULL(gValue))
                        {
                            // When no numFmt entry has that id, the cell style name from CEST is
                            // returned instead.
                            gValue = GetCellInfo(nodeCell, "CEST", "");
                        }
                        break;
                    case "CEDS":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // The result looks like "applyNumFmt1_numFmtId14_"; an absent attribute
                        // shows as -1.
                        gValue = "applyNumFmt" + cellXfsArr[numFmtId].applyNumFmt + "_numFmtId" + cellXfsArr[numFmtId].numFmtId + "_";
                        break;
                    case "CEST":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // The xf's xfId selects the cellStyle with the same xfId attribute, and
                        // that style's name is returned.
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].xfId);
                        xpath0 = @"e:styleSheet/e:cellStyles/e:cellStyle[@xfId='" + numFmtId + "']/@name";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "CEAL":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // CEAL reads the horizontal alignment and CEVL the vertical alignment
                        // straight from the xf at position s+1, so s=3 reads xf[4].
                        xpath0 = @"e:styleSheet/e:cellXfs/e:xf[" + (numFmtId + 1) + "]/e:alignment/@horizontal";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "CEVL":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        xpath0 = @"e:styleSheet/e:cellXfs/e:xf[" + (numFmtId + 1) + "]/e:alignment/@vertical";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "CBSL":
                        // Concatenates, for left, right, top and bottom in that order, a side
                        // letter, that side's style and the GetColorByNode key of its color. The
                        // whole border can then be compared as one string.
                        StringBuilder sb = new StringBuilder();
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].borderId);
                        // borderId n is position n+1 among the borders. The trailing "e:" is
                        // completed with each side name below.
                        string path2 = @"e:styleSheet/e:borders/e:border[" + (numFmtId + 1) + @"]/e:";
                        xpath0 = path2+"left";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "style");
                        sb.Append("L"); sb.Append(gValue);
                        XmlNode xmlpath1 = XMLHelper.GetChildNodeByName(xmlpath0, "color");
                        gValue = GetColorByNode(xmlpath1);
                        sb.Append(gValue);

                        xpath0 = path2 + "right";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "style");
                        sb.Append("R"); sb.Append(gValue);
                        xmlpath1 = XMLHelper.GetChildNodeByName(xmlpath0, "color");
                        gValue = GetColorByNode(xmlpath1);
                        sb.Append(gValue);

                        xpath0 = path2 + "top";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "style");
                        sb.Append("T"); sb.Append(gValue);
                        xmlpath1 = XMLHelper.GetChildNodeByName(xmlpath0, "color");
                        gValue = GetColorByNode(xmlpath1);
                        sb.Append(gValue);

                        xpath0 = path2 + "bottom";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "style");
                        sb.Append("B"); sb.Append(gValue);
                        xmlpath1 = XMLHelper.GetChildNodeByName(xmlpath0, "color");
                        gValue = GetColorByNode(xmlpath1);
                        sb.Append(gValue);

                        gValue = sb.ToString();
                        break;
                    case "BSTL":
                    case "BCLL":
                    case "BSTR":
                    case "BCLR":
                    case "BSTT":
                    case "BCLT":
                    case "BSTB":
                    case "BCLB":
                    case "BSTU":
                    case "BCLU":
                    case "BSTD":
                    case "BCLD":
                        // The fourth character picks the side: L, R, T or B, or U and D for the
                        // diagonal element.
                        string posStr = propertyname.Substring(3, 1);
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].borderId);
                        path2 = @"e:styleSheet/e:borders/e:border[" + (numFmtId + 1) + @"]/e:";
                        xpath0 = path2;
                        if (posStr == "L") { xpath0 = path2 + "left"; }
                        if (posStr == "R") { xpath0 = path2 + "right"; }
                        if (posStr == "T") { xpath0 = path2 + "top"; }
                        if (posStr == "B") { xpath0 = path2 + "bottom"; }
                        if (posStr == "U") { xpath0 = path2 + "diagonal"; }//diagonalUp
                        if (posStr == "D") { xpath0 = path2 + "diagonal"; }//diagonalDown
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef, "0", "0", "0", "0", "0", "0");
                        // For U and D the border element's diagonalUp or diagonalDown attribute
                        // must be "1". Otherwise the result is "NULL_diagonalUp" or
                        // "NULL_diagonalDown" followed by the value found, returned at once.
                        if (posStr == "U")
                        {
                            posStr = XMLHelper.GetTextAttrByNameAndNode(xmlpath0.ParentNode, "diagonalUp");
                            if (posStr != "1") { return "NULL_diagonalUp" + posStr; }
                        }
                        if (posStr == "D")
                        {
                            posStr = XMLHelper.GetTextAttrByNameAndNode(xmlpath0.ParentNode, "diagonalDown");
                            if (posStr != "1") { return "NULL_diagonalDown" + posStr; }
                        }
                        // The first three characters pick the result: BST gives the style
                        // attribute and BCL gives the color key.
                        posStr = propertyname.Substring(0, 3);
                        if (posStr == "BST") { gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "style"); }
                        if (posStr == "BCL")
                        {
                            xmlpath1 = XMLHelper.GetChildNodeByName(xmlpath0, "color");
                            gValue = GetColorByNode(xmlpath1);
                        }
                        break;
                    case "CEFN":
                    case "CEFS":
                    case "CEFC":
                    case "CEFB":
                    case "CEFI":
                    case "CEFU":
                    case "CESU":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // fontId n is position n+1 among the fonts, and a missing font returns
                        // "NoFont".
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].fontId);
                        xpath0 = @"e:styleSheet/e:fonts/e:font[" + (numFmtId + 1) + "]";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef, "0", "0", "0",
                            "0", "0", "0");
                        if (xmlpath0 == null) { return "NoFont"; }
                        if (propertyname == "CEFN")
                        {
                            gValue = XMLHelper.GetTextChildNodeAttr(xmlpath0, "name", "val");
                        }
                        if (propertyname == "CEFS")
                        {
                            gValue = XMLHelper.GetTextChildNodeAttr(xmlpath0, "sz", "val");
                        }
                        if (propertyname == "CEFC")
                        {
                            xmlpath0 = XMLHelper.GetChildNodeByName(xmlpath0, "color");
                            gValue = GetColorByNode(xmlpath0);
                        }
                        if (propertyname == "CEFB")
                        {
                            // Bold, italic and underline are reported as "1" when the b, i or u
                            // child exists and "0" otherwise. CESU instead returns the u element's
                            // val attribute.
                            gValue = (XMLHelper.GetChildNodeByName(xmlpath0, "b") == null ? "0" : "1");
                        }
                        if (propertyname == "CEFI")
                        {
                            gValue = (XMLHelper.GetChildNodeByName(xmlpath0, "i") == null ? "0" : "1");
                        }
                        if (propertyname == "CEFU")
                        {
                            gValue = (XMLHelper.GetChildNodeByName(xmlpath0, "u") == null ? "0" : "1");
                        }
                        if (propertyname == "CESU")
                        {
                            xmlpath0 = XMLHelper.GetChildNodeByName(xmlpath0, "u");
                            gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                        }
                        break;
                    case "WRAP":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // Reads wrapText from the alignment of the xf at position s+1.
                        xpath0 = @"e:styleSheet/e:cellXfs/e:xf[" + (numFmtId + 1) + "]/e:alignment/@wrapText";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "CEXF":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        // Returns the text of the xf node that GetCellXfsArr kept for this s.
                        xmlpath0 = cellXfsArr[numFmtId].xfNode;
                        gValue = XMLHelper.GetXmlStringByNode(xmlpath0);
                        break;
                    case "CEIC":
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].fillId);
                        // fillId n is fill n+1. The result is patternType, then "_", then the
                        // inner XML of patternFill with its color children.
                        xpath0 = @"e:styleSheet/e:fills/e:fill[" + (numFmtId + 1) + "]/e:patternFill";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "patternType");
                        gValue = gValue + "_" + xmlpath0.InnerXml;
                        break;
                    case "CEIS":
                        //shading
                        numFmtId = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(nodeCell, "s"));
                        numFmtId = StringOper.ObjectToInt(cellXfsArr[numFmtId].fillId);
                        // Returns the whole inner XML of the fill, whatever kind of fill element
                        // it holds.
                        xpath0 = @"e:styleSheet/e:fills/e:fill[" + (numFmtId + 1) + @"]";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        gValue = xmlpath0.InnerXml;
                        break;
                    case "TXML":
                        // Passes the c node itself and the '|' argument to GetXmlOuterValue.
                        gValue = GetXmlOuterValue(nodeCell,longPath);
                        break;
                }
            }
            catch
            {
            }
            return gValue;
        }

        /// <summary>
        /// 得到统计项
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <param name="parRange"></param>
        /// <param name="propertyname"></param>
        /// <param name="longPath"></param>
        /// <returns></returns>
        private string GetChartInfo(string xmlFile, string parRange, string propertyname,string longPath)
        {
            // "NOCHART*" is returned for property codes that have no case. Each XPath binds "c" to
            // the chart namespace. Unlike GetCellInfo there is no try block here, so an exception
            // reaches the caller.
            string gValue0 = "NOCHART*";
            string gValue = gValue0;
            string cellName = parRange;
            if (parRange.Length > 5)
            {
                cellName = parRange.Substring(5);
            }
            string ru = @"http://schemas.openxmlformats.org/drawingml/2006/chart";
            string xpath0;
            XmlNodeList xmlpath01;
            XmlNode xmlpath0;
            switch (propertyname)
            {
                case "CHSU":
                    xpath0 = @"//c:f";
                    xmlpath01 = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    if (xmlpath01 == null) { return "NoCharCHSU"; }
                    // Joins the text of the first and last c:f in the chart with "-", so formulas
                    // f1, f2 and f3 give "f1-f3".
                    gValue = XMLHelper.GetXmlStringByNode(xmlpath01[0]) + "-" + XMLHelper.GetXmlStringByNode(xmlpath01[xmlpath01.Count - 1]);
                    break;
                case "CHSC":
                    xpath0 = @"//c:ser/c:cat/c:strRef/c:f";
                    // Builds "cat" plus the first category reference plus "-numRef", then each
                    // series' value reference followed by "|". Two series give
                    // "cat<cat>-numRef<v1>|<v2>|".
                    gValue = "cat" + XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0") + "-numRef";
                    xpath0 = @"//c:ser";
                    xmlpath01 = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    if (xmlpath01 == null) { return "NoCharCHSC"; }
                    foreach (XmlNode xtn in xmlpath01)
                    {
                        xpath0 = @"c:val/c:numRef/c:f";
                        gValue = gValue + XMLHelper.GetSonStringByXpath(xtn, xpath0, "c", ru, "0", "0", "0", "0", "0", "0") + "|";
                    }
                    break;
                case "CHSD":
                    xpath0 = @"//c:ser/c:xVal/c:numRef/c:f";
                    // Scatter references: the first x-value formula and the first y-value formula,
                    // joined as "xVal...-yVal...".
                    gValue = "xVal" + XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    xpath0 = @"//c:ser/c:yVal/c:numRef/c:f";
                    gValue = gValue + "-yVal" + XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "CHTL":
                    string ru2 = @"http://schemas.openxmlformats.org/drawingml/2006/main";
                    xpath0 = @"c:chartSpace/c:chart/c:title/c:tx/c:rich/a:p/a:r";
                    // Title text is the t of each run in each title paragraph, concatenated
                    // without separators.
                    xmlpath01 = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath0, "c", ru, "a", ru2, "0", "0", "0", "0");
                    if (xmlpath01 == null) { return "NoCharCHTL"; }
                    gValue = "";
                    foreach (XmlNode xtn1 in xmlpath01)
                    {
                        gValue = gValue + XMLHelper.GetXmlStringByNode(XMLHelper.GetChildNodeByName(xtn1, "t"));
                    }
                    break;
                case "CHTP":
                    xpath0 = @"c:chartSpace/c:chart/c:plotArea";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    // The plot area is handed to GetXmlOuterValue with ";c;" and the chart
                    // namespace appended to longPath.
                    gValue = GetXmlOuterValue(xmlpath0, longPath + ";c;" + ru);
                    break;
                case "LSER":
                    xpath0 = @"//c:dLbls/c:showSerName";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    // The label codes LSER, LCAT, LVAL, LCEN, LLIN and LPOS read val of the first
                    // matching element anywhere in the chart. With several series or points, only
                    // the first dLbls element that has it counts.
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "LCAT":
                    xpath0 = @"//c:dLbls/c:showCatName";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "LVAL":
                    xpath0 = @"//c:dLbls/c:showVal";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "LCEN":
                    xpath0 = @"//c:dLbls/c:showPercent";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "LLIN":
                    xpath0 = @"//c:dLbls/c:showLeaderLines";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "LPOS":
                    xpath0 = @"//c:dLbls/c:dLblPos";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "ACAP":
                    xpath0 = @"c:chartSpace/c:chart/c:plotArea/c:catAx/c:delete";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    // ACAP and AVAP return the delete flag of the first category axis and of the
                    // first value axis.
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "ACAT":
                    xpath0 = @"c:chartSpace/c:chart/c:plotArea/c:catAx/c:title/c:tx/c:rich";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.ReadNodeText(xmlpath0, "");
                    // If the category axis title is empty or whitespace, the title of the second
                    // valAx is read instead.
                    if (!XMLHelper.ResultIsNULLOrSpace(gValue)) { break; }
                    xpath0 = @"c:chartSpace/c:chart/c:plotArea/c:valAx[2]/c:title/c:tx/c:rich";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.ReadNodeText(xmlpath0, "");
                    break;
                case "AVAP":
                    xpath0 = @"c:chartSpace/c:chart/c:plotArea/c:valAx/c:delete";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "AVAT":
                    xpath0 = @"c:chartSpace/c:chart/c:plotArea/c:valAx/c:title/c:tx/c:rich";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    gValue = XMLHelper.ReadNodeText(xmlpath0, "");
                    break;
                case "LGDP":
                    xpath0 = @"c:chartSpace/c:chart/c:legend/c:legendPos";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    // Legend position val, as written in the chart part.
                    gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "val");
                    break;
                case "TXML":
                    xpath0 = @"c:chartSpace";
                    xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "c", ru, "0", "0", "0", "0", "0", "0");
                    // TXML starts from the chartSpace root.
                    gValue = GetXmlOuterValue(xmlpath0,longPath);
                    break;
            }
            return gValue;
        }

        /// <summary>
        /// 得到透视表项
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <param name="parRange0"></param>
        /// <param name="propertyname"></param>
        /// <param name="longPath"></param>
        /// <returns></returns>
        private string GetPivotInfo(string xmlFile, string parRange0, string propertyname,string longPath)
        {
            // "NOPivot*" is returned for unknown codes. Each lookup binds "p" to the main
            // namespace and reads from the pivotTableDefinition root. The count codes return the
            // count attribute of the named collection as written, and DTFD returns the first data
            // field's name.
            string gValue = "NOPivot*";
            string ru = @xmlNsDef;
            string xpath0 = "";
            switch (propertyname)
            {
                case "RHDC":
                    xpath0 = @"p:pivotTableDefinition/@rowHeaderCaption";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "CHDC":
                    xpath0 = @"p:pivotTableDefinition/@colHeaderCaption";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "DTFD":
                    xpath0 = @"p:pivotTableDefinition/p:dataFields/p:dataField/@name";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "LOCR":
                    xpath0 = @"p:pivotTableDefinition/p:location/@ref";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "FFID":
                    xpath0 = @"p:pivotTableDefinition/p:pivotFields/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "RFID":
                    xpath0 = @"p:pivotTableDefinition/p:rowFields/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "RITM":
                    xpath0 = @"p:pivotTableDefinition/p:rowItems/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "CFID":
                    xpath0 = @"p:pivotTableDefinition/p:colFields/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "CITM":
                    xpath0 = @"p:pivotTableDefinition/p:colItems/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "PFID":
                    xpath0 = @"p:pivotTableDefinition/p:pageFields/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "DFID":
                    xpath0 = @"p:pivotTableDefinition/p:dataFields/@count";
                    gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    break;
                case "TXML":
                    xpath0 = @"p:pivotTableDefinition";
                    XmlNode xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "p", ru, "0", "0", "0", "0", "0", "0");
                    gValue = GetXmlOuterValue(xmlpath0, longPath);
                    break;
            }
            return gValue;
        }
        /// <summary>
        /// 获得sheet信息
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <param name="parRange0"></param>
        /// <param name="propertyname"></param>
        /// <param name="longPath"></param>
        /// <returns></returns>
        private string GetSheetInfo(string xmlFile, string parRange0, string propertyname,string longPath)
        {
            // "NOSheet*" is returned for unknown codes. As in GetCellInfo, any exception is
            // swallowed and the current gValue is returned.
            string gValue = "NOSheet*";
            //yyyyyy|n为电子表格规则引号中的引用范围
            string nRange0 = StringOper.GetLeftStr(parRange0, "|");
            string nRange1 = StringOper.GetRightStrDel(parRange0, "|");
            // nRange1 selects a conditional formatting rule; when the '|' part is empty it means
            // priority "1".
            if (nRange1 == "") { nRange1 = "1"; }
            string s0Range = "";
            // A one-character value is a rule priority and longer text is a range. "|2" reads
            // cfRule[@priority='2'] across all conditionalFormatting blocks. "|A1:A10" reads the
            // rules under the block whose sqref is exactly "A1:A10".
            if (nRange1.Length > 1)
            {
                s0Range = @"e:worksheet/e:conditionalFormatting[@sqref='" + nRange1 + "']/e:cfRule";
            }
            else
            {
                s0Range = @"e:worksheet/e:conditionalFormatting/e:cfRule[@priority='" + nRange1 + @"']";
            }
            string xpath0;
            XmlNode xmlpath0;
            int R1, C1;
            string l1, r1;
            double hh, ww;
            string s, u, v, w, x, y;
            try
            {
                switch (propertyname)
                {
                    case "DARO"://调序号两个一组(只处理行) --值校验很有必要
                        // Looks up a key in one column and returns the cell in the same row of
                        // another column. In the plain form, index 5 is the key column, index 6
                        // the result column and the rest the key, so "SHET1ACSApple" searches
                        // column A and reads column C. Fewer than nine characters return "NoCom".
                        if (nRange0.Length < 9) { return "NoCom"; }

                        l1 = nRange0.Substring(5, 1);
                        r1 = nRange0.Substring(6, 1);
                        string s3 = nRange0.Substring(7);

                        if ((nRange0.IndexOf("[") >= 0) && (nRange0.IndexOf("]") > 0))
                        {
                            // In the bracket form, such as "SHET11[Name-Price]SApple", index 5 is
                            // the header row. The text between '[' and '-' and between '-' and ']'
                            // are header captions. Columns A to T of that row are read, and the
                            // last column whose caption matches (case-insensitive, trimmed)
                            // becomes the key or result column. Without a match the columns stay A
                            // and J.
                            l1 = "A"; r1 = "J";//大于20列表示同一个SHEET内随机出现的变化
                            string color1 = "CELL" + nRange0.Substring(4, 1);
                            string color2 = StringOper.GetMidStr(nRange0, "[", "-");
                            string color3 = StringOper.GetMidStr(nRange0, "-", "]");
                            s3 = StringOper.GetRightStr(nRange0, "]");
                            int ijj = 0;
                            string cellRowS;
                            while (ijj < 20)
                            {
                                cellRowS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Substring(ijj, 1);
                                // This nested GetUserValue reassigns curSheetNo from the same
                                // sheet character, so the field holds the same number afterwards.
                                string sss9 = GetUserValue(color1 + cellRowS + nRange0.Substring(5, 1), "CEDC");
                                if (color2.Trim().ToUpper() == sss9.Trim().ToUpper())
                                {
                                    l1 = cellRowS;
                                }
                                if (color3.Trim().ToUpper() == sss9.Trim().ToUpper())
                                {
                                    r1 = cellRowS;
                                }
                                ijj++;
                            }
                        }
                        
                        string cRow = "";
                        // A key starting with "S" is text. It is turned into its shared string
                        // index and matched against v, because text cells store that index. If
                        // "Apple" is at index 7, the search looks for column A cells with v equal
                        // to "7".
                        if (s3.Substring(0, 1) == "S")
                        {
                            int rowNo = GetIndexShareByString(s3.Substring(1));
                            cRow = rowNo.ToString();
                            xpath0 = @"//e:row/e:c[starts-with(@r,'" + l1 + "') and e:v='" + cRow + "']";
                        }
                        else
                        {
                            // Any other first character marks a number. The text after it is
                            // compared to v within ±0.001, so "N5" matches v between 4.999 and
                            // 5.001.
                            cRow = s3.Substring(1);
                            double rowNo = StringOper.ObjectToNum(cRow);
                            xpath0 = @"//e:row/e:c[starts-with(@r,'" + l1 + "') and e:v>="
                                + (rowNo - 0.001) + "and e:v<=" + (rowNo + 0.001) + "]";
                        }

                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        // The found cell's r has the key column letter replaced by the result
                        // column letter, so "A4" becomes "C4".
                        cRow = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "r").Replace(l1, r1);

                        string cellName = "CELL" + nRange0.Substring(4, 1) + cRow;
                        // That cell's value is read through GetUserValue as a CELL query on the
                        // same sheet character.
                        gValue = GetUserValue(cellName, "CEDC");
                        break;
                    case "CECM":
                        // Exact match on a merge range: "SHET1A1:B2" checks for a mergeCell with
                        // ref "A1:B2".
                        y = nRange0.Substring(5).Trim();
                        xpath0 = @"e:worksheet/e:mergeCells/e:mergeCell[@ref='" + y + "']";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        if(xmlpath0==null){
                            gValue = "NoCell";
                        }
                        else
                        {
                            gValue = "Exist";
                        }
                        break;
                    case "ROHT":
                        // Rows without an ht attribute report 13.5.
                        u = nRange0.Substring(5).Trim();
                        xpath0 = @"e:worksheet/e:sheetData/e:row[@r='" + u + "']/@ht";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        if (XMLHelper.ResultIsNULLOrSpace(gValue))
                        {
                            gValue = "13.5";
                        }
                        break;
                    case "ROHS":
                        // The two characters at index 5 give the first row and the rest the last
                        // row, both through ColAlph2Num, which returns integer text as its value.
                        // Rows without ht count 13.5 each, so rows 3 to 5 with only row 4 at 20
                        // sum to 47.
                        l1 = nRange0.Substring(5, 2).Trim();
                        r1 = nRange0.Substring(7).Trim();
                        R1 = ColAlph2Num(l1);
                        C1 = ColAlph2Num(r1);
                        hh = 0;
                        for (int i = R1; i <= C1; i++)
                        {
                            xpath0 = @"e:worksheet/e:sheetData/e:row[@r='" + i + "']/@ht";
                            gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                                "0", "0", "0", "0", "0");
                            if (XMLHelper.ResultIsNULLOrSpace(gValue))
                            {
                                gValue = "13.5";
                            }
                            hh = hh + StringOper.ObjectToNum(gValue);
                        }
                        gValue = StringOper.ObjectToString(hh);
                        break;
                    case "ROHA":
                        u = nRange0.Substring(5).Trim();
                        xpath0 = @"e:worksheet/e:sheetData/e:row[@r='" + u + "']/@customHeight";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        // A result starting with "N" is reported as "auto".
                        if (gValue.Substring(0, 1) == "N")
                        {
                            gValue = "auto";
                        }
                        break;
                    case "COHD":
                        l1 = nRange0.Substring(5).Trim();
                        // A column is matched by a cols/col element whose min..max span includes
                        // its number. "C" is 3 and matches min=2 max=5; with no match, hidden is
                        // reported as "0".
                        R1 = ColAlph2Num(l1);
                        xpath0 = @"e:worksheet/e:cols/e:col[@min<=" + R1 + " and @max>=" + R1 + "]/@hidden";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        if (XMLHelper.ResultIsNULLOrSpace(gValue))
                        {
                            gValue = "0";
                        }
                        break;
                    case "COWD":
                        l1 = nRange0.Substring(5).Trim();
                        R1 = ColAlph2Num(l1);
                        // Same span match for width; columns with no width report 9.
                        xpath0 = @"e:worksheet/e:cols/e:col[@min<=" + R1 + " and @max>=" + R1 + "]/@width";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        if (XMLHelper.ResultIsNULLOrSpace(gValue))
                        {
                            gValue = "9";
                        }
                        break;
                    case "COWS":
                        // Single letters at index 5 and 6 give the span. Each column's width, or 9
                        // when none is set, is added, so A to C with only B at 20 gives 38.
                        l1 = nRange0.Substring(5, 1).Trim();
                        r1 = nRange0.Substring(6, 1).Trim();
                        R1 = ColAlph2Num(l1);
                        C1 = ColAlph2Num(r1);
                        ww = 0;
                        for (int i = R1; i <= C1; i++)
                        {
                            xpath0 = @"e:worksheet/e:cols/e:col[@min<=" + i + " and @max>=" + i + "]/@width";
                            gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                                "0", "0", "0", "0", "0");
                            if (XMLHelper.ResultIsNULLOrSpace(gValue))
                            {
                                gValue = "9";
                            }
                            ww = ww + StringOper.ObjectToNum(gValue);
                        }
                        gValue = StringOper.ObjectToString(ww);
                        break;
                    case "COWA":
                        l1 = nRange0.Substring(5).Trim();
                        R1 = ColAlph2Num(l1);
                        // bestFit is returned as written, with no default.
                        xpath0 = @"e:worksheet/e:cols/e:col[@min<=" + R1 + " and @max>=" + R1 + "]/@bestFit";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "SORT":
                        xpath0 = @"e:worksheet/e:sortState/@ref";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "SCON":
                        // The number after index 5 selects the sort condition, 1 when absent.
                        // Position 1 uses the unindexed path, whose lookup yields the first
                        // condition.
                        R1 = (nRange0.Length < 6) ? 1 : StringOper.ObjectToInt(nRange0.Substring(5).Trim());
                        xpath0 = @"e:worksheet/e:sortState/e:sortCondition[" + R1 + @"]";
                        if (R1 == 1) { xpath0 = @"e:worksheet/e:sortState/e:sortCondition"; }
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "ref");
                        // The result is the first letter of the condition's ref plus "-1" when
                        // descending, so "B2:B20" descending gives "B-1".
                        gValue = gValue.Substring(0, 1);
                        if (XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "descending") == "1")
                        {
                            gValue += "-1";
                        }
                        break;
                    case "EXTY":
                        s = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main";
                        // Sparklines sit in the x14 extension namespace; EXTY reads the first
                        // sparklineGroup's type.
                        xpath0 = @"e:worksheet/e:extLst/e:ext/x14:sparklineGroups/x14:sparklineGroup/@type";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "x14", s,
                            "0", "0", "0", "0");
                        break;
                    case "EXTL":
                        l1 = nRange0.Substring(5);
                        s = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main";
                        r1 = "http://schemas.microsoft.com/office/excel/2006/main";
                        // The sparkline is matched by an xm:sqref equal to the text after index 5,
                        // such as "F2", and its xm:f source formula is returned.
                        xpath0 = @"e:worksheet/e:extLst/e:ext/x14:sparklineGroups/x14:sparklineGroup/x14:sparklines/x14:sparkline[xm:sqref='"
                            + l1 + "']/xm:f";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "x14",
                            s, "xm", r1, "0", "0");
                        break;
                    case "DBAS":
                        // Returns the sqref of the conditionalFormatting block holding the
                        // selected rule, or "NoConditionalFormatting".
                        xpath0 = s0Range;
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        if (xmlpath0 != null)
                        {
                            gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0.ParentNode, "sqref");
                        }
                        else
                        {
                            gValue = "NoConditionalFormatting";
                        }
                        break;
                    case "DBAR":
                        xpath0 = s0Range + @"/@type";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "DBCE":
                        // Builds "type-operator-formula-dxf" from the selected rule. dxfId n is
                        // dxf n+1 in styles.xml, and that dxf's XML text ends the string.
                        xpath0 = s0Range + @"/@type";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        xpath0 = s0Range + @"/@operator";
                        gValue = gValue + "-" + XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        xpath0 = s0Range + @"/e:formula";
                        gValue = gValue + "-" + XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        xpath0 = s0Range + @"/@dxfId";
                        string sss = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        string styleFile0 = zipFilePath + @"xl/styles.xml";
                        xpath0 = @"e:styleSheet/e:dxfs/e:dxf[" + (StringOper.ObjectToInt(sss) + 1) + "]";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(styleFile0, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        gValue = gValue + "-" + XMLHelper.GetXmlStringByNode(xmlpath0);
                        break;
                    case "DBAC":
                        // Data bar color is the rgb of the rule's dataBar color.
                        xpath0 = s0Range + @"/e:dataBar/e:color/@rgb";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "DCSC":
                        xpath0 = s0Range + @"/e:colorScale/e:color";
                        // Color scale stops appear as "-rgb1-rgb2-", with each rgb followed by
                        // "-".
                        XmlNodeList xmlpath1 = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        gValue = "-";
                        foreach (XmlNode xtn in xmlpath1)
                        {
                            gValue = gValue + XMLHelper.GetTextAttrByNameAndNode(xtn, "rgb") + "-";
                        }
                        break;
                    case "STNA"://sheet名
                        // STNA, STID and STAT read the Sheet entry that GetUserValue chose through
                        // curSheetNo.
                        gValue = sheets[curSheetNo - 1].sheetName;
                        break;
                    case "STID"://sheetId
                        gValue = sheets[curSheetNo - 1].sheetId;
                        break;
                    case "STAT"://state
                        gValue = sheets[curSheetNo - 1].state;
                        break;
                    case "GDLN"://网格线
                        xpath0 = @"e:worksheet/e:sheetViews/e:sheetView/@showGridLines";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        // Any value other than "0", including an absent attribute, is reported as
                        // "1".
                        if (gValue != "0") { gValue = "1"; }
                        break;
                    case "STCR"://颜色
                        xpath0 = @"e:worksheet/e:sheetPr/e:tabColor/@rgb";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "RWBK"://分页设置
                        xpath0 = @"e:worksheet/e:rowBreaks";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        // Concatenates "count=", "mancnt=" and the rowBreaks text without
                        // separators.
                        gValue = "count=" + XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "count");
                        gValue += "mancnt=" + XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "manualBreakCount");
                        gValue += XMLHelper.GetXmlStringByNode(xmlpath0);
                        break;
                    case "DIMS"://Sheet范围
                        xpath0 = @"e:worksheet/e:dimension/@ref";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        break;
                    case "FROZ"://冻结
                        xpath0 = @"e:worksheet/e:sheetViews/e:sheetView/e:pane";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        // The result is "x", xSplit, "y", ySplit, "-", activePane and then state,
                        // all concatenated.
                        gValue = "x" + XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "xSplit") +
                            "y" + XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "ySplit") +
                            "-" + XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "activePane") +
                            XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "state");
                        break;
                    case "FILT":
                        xpath0 = @"e:worksheet/e:autoFilter";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        // FILT returns the text of the autoFilter element.
                        gValue = XMLHelper.GetXmlStringByNode(xmlpath0);
                        break;
                    case "TLVL":
                        u = nRange0.Substring(5).Trim();
                        // TLVL returns the outlineLevel of the row whose number follows index 5,
                        // with no default.
                        xpath0 = @"e:worksheet/e:sheetData/e:row[@r='" + u + "']/@outlineLevel";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "TSUB":
                        // The column comes from Num2ColAlph, so "3" and "C" both mean C. The
                        // values of that column in rows with outlineLevel 1 are joined, each
                        // followed by "#".
                        l1 = Num2ColAlph(nRange0.Substring(5).Trim());
                        xpath0 = @"e:worksheet/e:sheetData/e:row[@outlineLevel='1']/e:c[starts-with(@r,'" + l1 + @"')]/e:v";
                        XmlNodeList xmlpath2 = XMLHelper.GetXmlNodeListByXpath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        gValue = "";
                        foreach (XmlNode xtn2 in xmlpath2)
                        {
                            gValue = gValue + xtn2.InnerText + "#";
                        }
                        break;
                    case "STPT"://单边边距
                        // The six margin codes STPT, STPB, STPL, STPR, STPH and STPF each return
                        // one pageMargins attribute as written.
                        xpath0 = @"e:worksheet/e:pageMargins/@top";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPB"://单边边距
                        xpath0 = @"e:worksheet/e:pageMargins/@bottom";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPL"://单边边距
                        xpath0 = @"e:worksheet/e:pageMargins/@left";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPR"://单边边距
                        xpath0 = @"e:worksheet/e:pageMargins/@right";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPH"://单边边距
                        xpath0 = @"e:worksheet/e:pageMargins/@header";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPF"://单边边距
                        xpath0 = @"e:worksheet/e:pageMargins/@footer";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPS"://纸张大小
                        // paperSize and orientation are returned as their raw attribute text.
                        xpath0 = @"e:worksheet/e:pageSetup/@paperSize";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STPO"://纸张方向
                        xpath0 = @"e:worksheet/e:pageSetup/@orientation";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STHD"://页眉表头
                        xpath0 = @"e:worksheet/e:headerFooter/e:oddHeader";
                        // Header and footer return the odd-page text only.
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STFT"://页脚表尾
                        xpath0 = @"e:worksheet/e:headerFooter/e:oddFooter";
                        gValue = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        break;
                    case "STCT":
                        xpath0 = @"e:worksheet/e:tableParts";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        // STCT returns the count attribute of tableParts.
                        gValue = XMLHelper.GetTextAttrByNameAndNode(xmlpath0, "count");
                        break;
                    case "STYL":
                        s = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                        // Follows the first tablePart id through the sheet's .rels file to the
                        // table part. It returns the table's ref and style name joined with no
                        // separator, such as "A1:D10" followed by the name.
                        xpath0 = @"e:worksheet/e:tableParts/e:tablePart/@r:id";
                        v = XMLHelper.GetXmlNodeTextByXPath(xmlFile, xpath0, "e", xmlNsDef, "r",
                            s, "0", "0", "0", "0");
                        string targetIdFile = FileSystemOperation.GetRelsFile(xmlFile);
                        s = "http://schemas.openxmlformats.org/package/2006/relationships";
                        xpath0 = @"r:Relationships/r:Relationship[@Id='" + v + "']/@Target";
                        w = XMLHelper.GetXmlNodeTextByXPath(targetIdFile, xpath0, "r", s,
                            "0", "0", "0", "0", "0", "0");
                        string realFile = FileSystemOperation.GetTargetFile(targetIdFile, w);

                        s = xmlNsDef;
                        // Here the prefix "r" is bound to the main namespace, because the table
                        // part's elements are in it.
                        xpath0 = @"r:table/@ref";
                        x = XMLHelper.GetXmlNodeTextByXPath(realFile, xpath0, "r", s,
                            "0", "0", "0", "0", "0", "0");
                        xpath0 = @"r:table/r:tableStyleInfo/@name";
                        y = XMLHelper.GetXmlNodeTextByXPath(realFile, xpath0, "r", s,
                            "0", "0", "0", "0", "0", "0");
                        gValue = x + y;
                        break;
                    case "PFMT":
                        string targetRelFile1 = FileSystemOperation.GetRelsFile(xmlFile);
                        s = "http://schemas.openxmlformats.org/package/2006/relationships";
                        // Reads, as GB2312 text, the whole part whose relationship Target contains
                        // "comments".
                        xpath0 = @"r:Relationships/r:Relationship[contains(@Target,'comments')] /@Target";
                        w = XMLHelper.GetXmlNodeTextByXPath(targetRelFile1, xpath0, "r", s, "0",
                            "0", "0", "0", "0", "0");
                        gValue = FileSystemOperation.ReadMultiFileToStr(FileSystemOperation.GetTargetFile(targetRelFile1, w), "GB2312", "");
                        break;
                    case "TXML":
                        xpath0 = @"e:worksheet";
                        xmlpath0 = XMLHelper.GetXmlNodeByXpath(xmlFile, xpath0, "e", xmlNsDef, "0",
                            "0", "0", "0", "0", "0");
                        // TXML starts from the worksheet root of the sheet part.
                        gValue = GetXmlOuterValue(xmlpath0,longPath);
                        break;
                    case "BKCT":
                        // Counts the sheets left after the name filter in GetSheets.
                        int sNo=sheets.Length;
                        gValue = sNo.ToString();
                        break;
                    case "NLST":
                        gValue = "";
                        // NLST lists sheet names and DLST lists sheetIds, each followed by "-".
                        foreach (Sheet aSht in sheets)
                        {
                            gValue = gValue + aSht.sheetName + "-";
                        }
                        break;
                    case "DLST":
                        gValue = "";
                        foreach (Sheet aSht in sheets)
                        {
                            gValue = gValue + aSht.sheetId + "-";
                        }
                        break;
                    case "DEFN":
                        // Defined names come from workbook.xml as "name:formula~" for each.
                        string xFile = zipFilePath+@"xl/workbook.xml";
                        xpath0 = @"e:workbook/e:definedNames/e:definedName";
                        XmlNodeList xNodeRanges=XMLHelper.GetXmlNodeListByXpath(xFile, xpath0, "e", xmlNsDef,
                            "0", "0", "0", "0", "0", "0");
                        gValue = "";
                        foreach (XmlNode xNodeRange in xNodeRanges)
                        {
                            gValue = gValue + XMLHelper.GetTextAttrByNameAndNode(xNodeRange, "name") + ":" + XMLHelper.GetXmlStringByNode(xNodeRange) + "~";
                        }
                        break;
                }
            }
            catch
            {
            }
            return gValue;
        }


        /// <summary>
        /// 根据列名得到列号，从1算起
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        private int ColAlph2Num(string colName)
        {
            // Null or empty text gives 1, and integer text is returned as its value, so row
            // numbers can be passed too. A single letter maps A to 1 through Z to 26 by its
            // position in the alphabet, and text not found there gives 0.
            if (colName == null || colName.Length < 1) { return 1; }
            if (DataValidate.IsInteger(colName)) { return Convert.ToInt32(colName); }
            return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(colName.ToUpper()) + 1;
        }

        private string Num2ColAlph(string colName)
        {
            // Integer text is clamped to 1..26 and mapped to a letter, so "30" gives "Z" and "0"
            // gives "A". Other text gives its first character upper-cased, and null or empty gives
            // "A".
            if (colName == null || colName.Length < 1) { return "A"; }
            if (DataValidate.IsInteger(colName))
            {
                int j = Convert.ToInt32(colName);
                if (j > 26) { j = 26; }
                if (j < 1) { j = 1; }
                return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Substring(j-1, 1);
            }
            return colName.Substring(0, 1).ToUpper();
        }

        /// <summary>
        /// 来自脚本
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pRange"></param>
        /// <param name="pProperty"></param>
        /// <returns></returns>
        public string GetMemo(string path, string pRange, string pProperty)
        {
            //文件打开
            if (!FileOpen(path))
            {
                // A workbook that fails to open returns this fixed error text without running any
                // query.
                return "出错！";
            }

            // One query between open and close; FileClose must follow because the query reads the
            // extracted parts.
            string s = GetUserValue(pRange, pProperty);

            //文件关闭
            FileClose();

            return s;
        }

        /// <summary>
        /// 获取指的数据
        /// </summary>
        /// <param name="paraPingItemList"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList, string path)
        {
            // Opens once and answers every item in list order, so result i belongs to item i. The
            // method returns null when the workbook fails to open.
            if (!FileOpen(path)) { return null; }

            List<string> tmpList = new List<string>();
            string s1;
            foreach (PingFenItem pg in paraPingItemList)
            {
                s1 = GetUserValue(pg.pRange, pg.pProperty);
                tmpList.Add(s1);
            }

            //文件关闭
            FileClose();

            return tmpList;
        }

        public List<string> GetUserDataListByItemString(string path, string pingItemString, char split = '◎')
        {
            // Items come from PingFenItem.GetPingItemListByStr, which splits the string on split
            // ('◎' by default).
            List<PingFenItem> tmpList = PingFenItem.GetPingItemListByStr(pingItemString, split);
            return GetUserDataList(tmpList, path);
        }
     
        /// <summary>
        /// 存放工作表
        /// </summary>
        class Sheet
        {
            /// <summary>
            /// Name attribute from workbook.xml, matched case-insensitively by "[name]" queries.
            /// </summary>
            public string sheetName { get; set; }
            /// <summary>
            /// Part path relative to the extraction folder, starting with "xl/".
            /// </summary>
            public string fileName { get; set; }
            /// <summary>
            /// sheetId text, matched exactly after trimming by "&lt;id&gt;" queries.
            /// </summary>
            public string sheetId { get; set; }
            /// <summary>
            /// state attribute of the sheet element, returned by STAT.
            /// </summary>
            public string state { get; set; }
            /// <summary>
            /// Shared formula table indexed by si, sized by GetSheets; slots for unused si values
            /// stay null.
            /// </summary>
            public shareFunc[] shetSFun { get; set; }
        }

        /// <summary>
        /// 共享公式
        /// </summary>
        class shareFunc
        {
            /// <summary>
            /// Key under which the entry is stored in shetSFun.
            /// </summary>
            public int si { get; set; }
            /// <summary>
            /// Range the shared formula covers, in "A1:C10" form, checked by IsCellNameInRef.
            /// </summary>
            public string sref { get; set; }
            /// <summary>
            /// Formula text written in the source cell, shifted by GetSelfFunction for other cells.
            /// </summary>
            public string sfun { get; set; }
            /// <summary>
            /// Address of the cell whose f holds the text, taken from the enclosing c's r
            /// attribute.
            /// </summary>
            public string scell { get; set; }
        }
        /// <summary>
        /// 单元格的格式信息
        /// </summary>
        class CellXfs
        {
            /// <summary>
            /// Text of the borderId attribute, or "-1" when absent; CBSL and the BST and BCL codes
            /// use it as border n+1.
            /// </summary>
            public string borderId { get; set; }
            /// <summary>
            /// Text of fillId, or "-1"; CEIC and CEIS use it as fill n+1.
            /// </summary>
            public string fillId { get; set; }
            /// <summary>
            /// Text of fontId, or "-1"; the font codes use it as font n+1.
            /// </summary>
            public string fontId { get; set; }
            /// <summary>
            /// Text of numFmtId, or "-1"; CEDT and CEDS read it.
            /// </summary>
            public string numFmtId { get; set; }
            /// <summary>
            /// Text of xfId, or "-1"; CEST matches it against cellStyle xfId.
            /// </summary>
            public string xfId { get; set; }
            public string applyAlignment { get; set; }
            public string applyFont { get; set; }
            public string applyBorder { get; set; }
            /// <summary>
            /// Read from the applyNumberFormat attribute, or "-1"; CEDS reports it.
            /// </summary>
            public string applyNumFmt { get; set; }
            /// <summary>
            /// horizontal attribute of the xf's alignment child.
            /// </summary>
            public string horizontal { get; set; }
            /// <summary>
            /// The xf element itself, returned as text by CEXF.
            /// </summary>
            public XmlNode xfNode { get; set; }
        }
    }
}
