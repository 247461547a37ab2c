/*
 * Answers queries about a PowerPoint package by extracting it to a temporary folder and reading
 * its XML parts with XPath. A public entry point calls FileOpen, which unzips the file and builds
 * the slide list. Each query then goes through GetUserValue, which decodes a range code into a
 * slide, master or layout and, optionally, a shape, animation or table. A property code is then
 * handed to one of the Get…Info methods, which maps it to a lookup. Results are strings, and
 * failures come back as marker strings such as "NOSHAPE". The temporary folder, slide arrays and
 * registration state live in fields, so FileOpen must run before any query and FileClose after the
 * last one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Models;
using Common;

namespace ValriNo
{
    //使用03-10格式POWERPOINT文档类
    public class ReadPptx
    {
        /// <summary>
        /// Every XPath below that uses the p, a or r prefixes must pass the matching URI in the
        /// same helper call. The namespace for package relationship (.rels) files is declared
        /// locally at each use instead.
        /// </summary>
        private const string xmlNsDef = "http://schemas.openxmlformats.org/presentationml/2006/main"; //主节点名字空间
        private const string xmlNsA = "http://schemas.openxmlformats.org/drawingml/2006/main"; //A节点名字空间
        private const string xmlNsR = "http://schemas.openxmlformats.org/officeDocument/2006/relationships"; //R节点名字空间
        /// <summary>
        /// Set by FileOpen to a folder beside the source file, with forward slashes and a trailing
        /// slash, so part paths can be built by plain concatenation such as zipFilePath +
        /// "ppt/presentation.xml".
        /// </summary>
        private string zipFilePath = ""; //操作中的临时目录
        /// <summary>
        /// Overwritten by FileOpen, GetSlides and GetLOSlides when a required part is missing.
        /// GetUserDataList repeats it once per requested item when the package cannot be opened.
        /// </summary>
        private string errInfo = "不明错误";
        /// <summary>
        /// The meaning depends on where the Slide comes from. For normal slides sldNo is the
        /// 1-based position in sldIdLst and sldId is the id attribute. For layouts sldNo is the
        /// relationship number and sldId the layout name. For a master, sldId is the master digit
        /// and sldNo is 1.
        /// </summary>
        private class Slide //每个幻灯片的所有有关属性
        {
            public int sldNo { get; set; }
            public string sldId { get; set; }
            public string sldFile { get; set; }
        }
        /// <summary>
        /// Filled by FileOpen through GetSlides. It stays null when presentation.xml lists no
        /// slides or the list cannot be read, and several GetPrenInfo cases loop over it directly.
        /// </summary>
        private Slide[] pptSlides; //ppt文档中的所有幻灯片
        /// <summary>
        /// Lazily built by GetLOSlides and then reused for the lifetime of the instance. FileOpen
        /// does not reset it.
        /// </summary>
        private Slide[] layoutSlides; //所有版式幻灯片
        /// <summary>
        /// spType is one of "Sp", "Pic", "GrpSp" or "GraphicFrame". These strings are spliced into
        /// XPath such as "p:nv" + spType + "Pr", so their exact casing matters. spNode is the live
        /// element from the slide document.
        /// </summary>
        private class Shape //每个Shape的所有属性
        {
            public int spNo { get; set; }
            public string spId { get; set; }
            public string spType { get; set; }
            public string spName { get; set; }
            public string spText { get; set; }
            public string spSize { get; set; }
            public XmlNode spNode { get; set; }
        }
        /// <summary>
        /// One instance per effect node found by GetTimings. start holds the nodeType attribute,
        /// and spid is the id of the shape the effect targets, which GetTimingBySpid and the MSQC
        /// branch compare with Shape.spId.
        /// </summary>
        private class Timing //每个timing的所有属性
        {
            public int timNo { get; set; }
            public string presetSubtype { get; set; }
            public string presetClass { get; set; }
            public string presetID { get; set; }
            public string spid { get; set; }
            public string start { get; set; }
            public string dur { get; set; }
            public string delay { get; set; }
            public XmlNode timNode { get; set; }
        }

        #region 打开与关闭
        /// <summary>
        /// Refreshed from CheckFile on every FileOpen. GetUserValue passes it, together with
        /// shapeNo + 5, to CheckFile.getfunString, and whatever that returns is appended to most
        /// results.
        /// </summary>
        int regState = 0; //0 未查了 1 注册 2 未注册

        /// <summary>
        /// Must succeed before any other private method runs, because zipFilePath and pptSlides are
        /// set only here. It returns false when the extracted package has no ppt/presentation.xml.
        /// </summary>
        private bool FileOpen(string pptFileName)
        {
            regState = new CheckFile().getWinFileString();
            zipFilePath = Path.GetDirectoryName(pptFileName);
            // Builds a folder name from "PPTX", the current minutes and seconds, and 15 random
            // characters. Separate opens of files in the same directory therefore extract into
            // separate folders.
            zipFilePath = zipFilePath.Replace("\\", "/") + "/PPTX" + 
                                DateTime.Now.ToString("mmss") + 
                                StringOper.InitRandNum(15) + "/";
            FileSystemOperation fso = new FileSystemOperation();
            fso.UnZipFile(pptFileName, zipFilePath);
            // Checking this part first lets callers tell a bad package from an empty one.
            // GetSlides is reached only when the main presentation part exists.
            if (!File.Exists(zipFilePath + "ppt/presentation.xml"))
            {
                errInfo = "presentation错误";
                return false;
            }
            // pptSlides may still be null here, for example when sldIdLst is empty, yet FileOpen
            // reports success.
            pptSlides = GetSlides();
            return true;
        }
        /// <summary>
        /// Removes the extracted folder. It must run after the last query, because every lookup
        /// reads files under zipFilePath.
        /// </summary>
        private void FileClose()
        {
            FileSystemOperation.DeleteFile(zipFilePath);
        }

        //DLL 获取ppt的Slides
        private Slide[] GetSlides()
        {
            string tmpFileName = zipFilePath + "ppt/presentation.xml";
            // Each p:sldId child of sldIdLst is one slide, in show order. Its r:id is resolved
            // through presentation.xml.rels to the slide part's path.
            string strXPath = "p:presentation/p:sldIdLst/p:sldId";
            XmlNodeList slides = 
                XMLHelper.GetXmlNodeListByXpath(tmpFileName, strXPath, "p", xmlNsDef);
            if (slides == null)
            {
                errInfo = "presentation—Slides错误";
                return null;
            }
            Slide[] sldArry = new Slide[slides.Count];
            // Switches tmpFileName from presentation.xml to its relationships file, so the loop
            // below queries the .rels part rather than the presentation.
            tmpFileName = FileSystemOperation.GetRelsFile(tmpFileName);
            string xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
            for (int i = 0; i < slides.Count; i++)
            {
                sldArry[i] = new Slide();
                // sldNo is the 1-based position in sldIdLst, not the number in the slide file
                // name. A deck whose first listed slide is slide3.xml still gets sldNo 1 for it.
                sldArry[i].sldNo = i + 1;
                sldArry[i].sldId = 
                    XMLHelper.GetTextAttrByNameAndNode(slides[i], "id");
                string sldRId = 
                    XMLHelper.GetTextAttrByNameAndNode(slides[i], "r:id");
                // The relationship id is inserted into the XPath literally, so the Target is found
                // by exact Id match, for example Relationship[@Id='rId2']/@Target.
                strXPath =
                    "r:Relationships/r:Relationship[@Id='" +
                    sldRId +
                    "']/@Target";
                string targFile = XMLHelper.GetXmlNodeTextByXPath(
                    tmpFileName, strXPath,"r", xmlNS);
                sldArry[i].sldFile = FileSystemOperation.GetTargetFile(
                    tmpFileName, targFile);
                // Collapses a doubled ppt folder segment, in both backslash forms, when the joined
                // relationship path contains one. This keeps sldFile pointing at the real slide
                // part.
                sldArry[i].sldFile = sldArry[i].sldFile.Replace(
                    "\\ppt\\\\ppt\\", "\\ppt\\");
                sldArry[i].sldFile = sldArry[i].sldFile.Replace(
                    "\\ppt\\ppt\\", "\\ppt\\");
            }
            // An empty slide list yields null rather than a zero-length array, so callers must
            // test for null, as the default branch of GetUserValue does.
            if (slides.Count == 0)
            {
                return null;
            }
            return sldArry;
        }

        //DLL 获取所有版式幻灯片
        private Slide[] GetLOSlides()
        {
            // Returns the cached array once it has been built, so the rels file is parsed only on
            // the first layout query.
            if (layoutSlides != null)
            {
                return layoutSlides;
            }
            // Only slideMaster1's relationships are read, so layouts that belong to other masters
            // are not listed.
            string tmpFileName = zipFilePath + "ppt/slideMasters/_rels/slideMaster1.xml.rels";
            string xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
            string strXPath = "rs:Relationships/rs:Relationship[contains(@Target,'slideLayouts')]";
            XmlNodeList slides =
                XMLHelper.GetXmlNodeListByXpath(tmpFileName, strXPath, "rs", xmlNS);
            if (slides == null)
            {
                errInfo = "presentation—Slides错误";
                return null;
            }
            Slide[] sldArry = new Slide[slides.Count];
            for (int i = 0; i < slides.Count; i++)
            {
                sldArry[i] = new Slide();
                string sldId = XMLHelper.GetTextAttrByNameAndNode(slides[i], "Id");
                // The layout's number comes from its relationship id with "rId" removed. "rId3"
                // gives 3, so layout numbers follow relationship ids, not file names or order.
                sldArry[i].sldNo = StringOper.ObjectToInt(sldId.Replace("rId", ""));
                string targFile =
                    XMLHelper.GetTextAttrByNameAndNode(slides[i], "Target");
                sldArry[i].sldFile = FileSystemOperation.GetTargetFile(
                    tmpFileName, targFile);
                // The layout's display name, the cSld name attribute, is read from the layout part
                // itself and stored as sldId. Mode N in GetUserValue matches on this name.
                strXPath = "//p:cSld/@name";
                sldArry[i].sldId = XMLHelper.GetXmlNodeTextByXPath(
                    sldArry[i].sldFile, strXPath, "p", xmlNsDef);
            }
            if (slides.Count == 0)
            {
                return null;
            }
            return sldArry;
        }

        //DLL 根据序号获取对应的sld
        private Slide GetSlideByNo(int sldNo, Slide[] pSlides)
        {
            // Linear search for the first entry whose sldNo equals the argument. For layouts that
            // number is the relationship number, so gaps in the numbering make some values match
            // nothing.
            foreach (Slide sld in pSlides)
            {
                if (sld.sldNo == sldNo)
                {
                    return sld;
                }
            }
            return null;
        }
        //DLL 根据Id获取对应的sld
        private Slide GetSlideById(string sldId, Slide[] pSlides)
        {
            // Unlike GetSlideByNo, this tolerates a null array, which can happen when GetLOSlides
            // or GetSlides found nothing.
            if (pSlides == null)
            {
                return null;
            }
            foreach (Slide sld in pSlides)
            {
                if (sld.sldId == sldId)
                {
                    return sld;
                }
            }
            return null;
        }

        //DLL 获取一个幻灯片上的全部shapes
        private Shape[] GetShapes(string tmpFileName)
        {
            // Selects the four top-level kinds of spTree children: plain shapes, pictures, groups
            // and graphic frames (tables, charts, diagrams). The union returns them in document
            // order, which defines spNo.
            string strXPath =
                "//p:cSld/p:spTree/p:sp|" +
                "//p:cSld/p:spTree/p:pic|" +
                "//p:cSld/p:spTree/p:grpSp|" +
                "//p:cSld/p:spTree/p:graphicFrame";
            XmlNodeList spNodes = XMLHelper.GetXmlNodeListByXpath(tmpFileName, strXPath, "p", xmlNsDef);
            if (spNodes == null)
            {
                return null;
            }

            List<Shape> spList = new List<Shape>();
            for (int i = 0; i < spNodes.Count; i++)
            {
                spList.Add(new Shape());
                // spNo is assigned before the filter at the end of the method. A filtered-out
                // shape leaves a gap, so spNo may differ from the shape's index in the returned
                // array.
                spList[i].spNo = i + 1;
                spList[i].spNode = spNodes[i];
                // "Pic" is the fallback. Each later test overrides it, so any element that is not
                // sp, grpSp or graphicFrame keeps the picture type.
                spList[i].spType = "Pic";
                if (spNodes[i].LocalName == "sp")
                {
                    spList[i].spType = "Sp";
                }
                if (spNodes[i].LocalName == "grpSp")
                {
                    spList[i].spType = "GrpSp";
                }
                if (spNodes[i].LocalName == "graphicFrame")
                {
                    spList[i].spType = "GraphicFrame";
                }
                // Builds the non-visual property path from the type string, for example
                // "p:nvSpPr/p:cNvPr" or "p:nvGraphicFramePr/p:cNvPr". It relies on spType matching
                // the element-name casing.
                strXPath = "p:nv" + spList[i].spType + "Pr/p:cNvPr";
                XmlNode tmpNode = XMLHelper.GetSonNodeByXpath(spNodes[i], 
                    strXPath, "p", xmlNsDef);
                spList[i].spId = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "id");
                spList[i].spName = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "name");
                // When the name is missing, a name is made up, and later rules overwrite earlier
                // ones. An unnamed sp with fromWordArt="1" and prstGeom prst="rect" passes through
                // "Rectangle n" and "WordArt n" and ends as "AutoShape rect".
                if (XMLHelper.ResultIsNULLOrSpace(spList[i].spName))
                {
                    if (spList[i].spType == "Sp")
                    {
                        spList[i].spName = "Rectangle " + spList[i].spNo;
                    }
                    strXPath = "p:txBody/a:bodyPr/@fromWordArt";
                    string isWordArt = XMLHelper.GetSonStringByXpath(spList[i].spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    if (isWordArt == "1")
                    {
                        spList[i].spName = "WordArt " + spList[i].spNo;
                    }
                    if (spList[i].spType == "Pic")
                    {
                        spList[i].spName = "Picture " + spList[i].spNo;
                    }
                    if (spList[i].spType == "Sp")
                    {
                        strXPath = "p:spPr/a:prstGeom/@prst";
                        string autoName = XMLHelper.GetSonStringByXpath(spList[i].spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (!XMLHelper.ResultIsNULLOrSpace(autoName))
                        {
                            spList[i].spName = "AutoShape " + autoName;
                        }
                    }
                }
                //txBody
                tmpNode = XMLHelper.GetSonNodeByXpath(spNodes[i], "p:txBody", "p", xmlNsDef);
                // The whole text body is read into spText with an empty separator. GetShapeByText
                // and the filter below both work on this string.
                spList[i].spText = XMLHelper.ReadNodeText(tmpNode, "");
                //BlipFile
                strXPath = "p:blipFill/a:blip/@r:embed";
                // "-1" marks shapes without an embedded image. For pictures, the value becomes the
                // resolved image path followed by the size string, so GetShapeBySize can match on
                // either part.
                spList[i].spSize = "-1";
                string spRId = XMLHelper.GetSonStringByXpath(spNodes[i], strXPath,
                    "p", xmlNsDef, "a", xmlNsA, "r", xmlNsR);
                // The blip's r:embed id is resolved through the slide's own .rels file, because
                // image targets are relative to the slide part.
                if (!XMLHelper.ResultIsNULLOrSpace(spRId))
                {
                    string relFile = FileSystemOperation.GetRelsFile(tmpFileName);
                    string xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    strXPath =
                        "r:Relationships/r:Relationship[@Id='" +
                        spRId +
                        "']/@Target";
                    string targFile = XMLHelper.GetXmlNodeTextByXPath(
                        relFile, strXPath, "r", xmlNS);
                    string fullFile = FileSystemOperation.GetTargetFile(
                        relFile, targFile);
                    spList[i].spSize = fullFile +
                                       (new FileSystemOperation()).GetPicSizeStr(fullFile);
                }
            }
            // Drops shapes whose text contains the fixed marker string, as well as Date and Footer
            // placeholders of type Sp whose text reduces to "<br>" after DelSpace. Everything else
            // is kept in its original order.
            List<Shape> nList = new List<Shape>();
            foreach (Shape sp in spList)
            {
                if (sp.spText == null || 
                    sp.spText.IndexOf("Created with Aspose.Slides") < 0)
                {
                    if (!(StringOper.DelSpace(sp.spText) == "<br>" && 
                        sp.spName.IndexOf("Date Placeholder") >= 0 && 
                        sp.spType == "Sp"))
                    {
                        if (!(StringOper.DelSpace(sp.spText) == "<br>" &&
                            sp.spName.IndexOf("Footer Placeholder") >= 0 &&
                            sp.spType == "Sp"))
                        {
                            nList.Add(sp);
                        }
                    }
                }
            }
            return nList.ToArray();
        }
        //DLL 根据Id获取对应的shape
        private Shape GetShapeById(string spId, Shape[] shapes)
        {
            // Exact match on the cNvPr id string. It returns the first hit, or null when no shape
            // matches.
            foreach (Shape sp in shapes)
            {
                if (sp.spId == spId)
                {
                    return sp;
                }
            }
            return null;
        }
        //DLL 根据Name获取对应的shape
        private Shape GetShapeByName(string spName, Shape[] shapes)
        {
            // Case-insensitive substring match, so "title" finds "Title 1". It returns the first
            // shape in spTree order.
            foreach (Shape sp in shapes)
            {
                if (sp.spName.ToUpper().IndexOf(spName.ToUpper()) >= 0)
                {
                    return sp;
                }
            }
            return null;
        }
        //DLL 根据Text获取对应的shape
        private Shape GetShapeByText(string spText, Shape[] shapes)
        {
            // Case-insensitive substring match against the whole text body. The first matching
            // shape in document order wins.
            foreach (Shape sp in shapes)
            {
                if (sp.spText.ToUpper().IndexOf(spText.ToUpper()) >= 0)
                {
                    return sp;
                }
            }
            return null;
        }
        //DLL 根据文件大小获取对应的shape
        private Shape GetShapeBySize(string spSize, Shape[] shapes)
        {
            // Case-sensitive substring match on spSize, which holds the image path plus the size
            // text. A keyword can therefore match a file name or a size fragment.
            foreach (Shape sp in shapes)
            {
                if (sp.spSize.IndexOf(spSize) >= 0)
                {
                    return sp;
                }
            }
            return null;
        }
        //DLL 根据形状类型查找shape
        private Shape GetShapeByType(string spType, Shape[] shapes)
        {
            // Exact comparison after trimming and upper-casing both sides, so "pic" and " Pic "
            // both select the first picture.
            foreach (Shape sp in shapes)
            {
                if (sp.spType.ToUpper().Trim() == spType.ToUpper().Trim())
                {
                    return sp;
                }
            }
            return null;
        }
        /// <summary>
        /// Same test as GetShapeByType but collects every match. The G selector in GetUserValue
        /// uses it for the LIST property.
        /// </summary>
        private List<Shape> GetShapeListByType(string spType, Shape[] shapes)
        {
            List<Shape> shpLst = new List<Shape>();
            foreach (Shape sp in shapes)
            {
                if (sp.spType.ToUpper().Trim() == spType.ToUpper().Trim())
                {
                    shpLst.Add(sp);
                }
            }
            return shpLst;
        }

        //DLL 获取一个幻灯片的所有动画
        private Timing[] GetTimings(string tmpFileName)
        {
            // The path walks the main sequence: the root par, the seq, each click group's par, its
            // par, and then each effect's par/cTn. Every match is one animation effect, numbered
            // 1.. in document order.
            string strXPath =
                "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/p:seq/p:cTn/p:childTnLst/p:par/p:cTn/p:childTnLst/p:par/p:cTn/p:childTnLst/p:par/p:cTn";
            XmlNodeList timNodes = XMLHelper.GetXmlNodeListByXpath(tmpFileName, strXPath, "p", xmlNsDef);
            if (timNodes == null)
            {
                return null;
            }
            Timing[] timArry = new Timing[timNodes.Count];
            for (int i = 0; i < timNodes.Count; i++)
            {
                timArry[i] = new Timing();
                // timNo is the effect's 1-based position across all click groups on the slide. The
                // MSQC default branch indexes timings with shapeNo on this same order.
                timArry[i].timNo = i + 1;
                timArry[i].timNode = timNodes[i];
                timArry[i].presetSubtype =
                    XMLHelper.GetTextAttrByNameAndNode(timNodes[i], "presetSubtype");
                timArry[i].presetClass =
                    XMLHelper.GetTextAttrByNameAndNode(timNodes[i], "presetClass");
                timArry[i].presetID =
                    XMLHelper.GetTextAttrByNameAndNode(timNodes[i], "presetID");
                // start holds the nodeType attribute, which tells a click-triggered effect from
                // one that runs with or after the previous effect.
                timArry[i].start =
                    XMLHelper.GetTextAttrByNameAndNode(timNodes[i], "nodeType");
                // The target shape id comes from the first child behaviour's spTgt, whatever the
                // behaviour element is called, which is why the path uses the p:* wildcard.
                strXPath = "p:childTnLst/p:*/p:cBhvr/p:tgtEl/p:spTgt/@spid";
                timArry[i].spid = XMLHelper.GetSonStringByXpath(timNodes[i], strXPath, "p", xmlNsDef);
                // Duration is taken only from children whose element name contains "anim", so set
                // or audio children do not supply it.
                strXPath = "p:childTnLst/p:*[contains(name(),'anim')]/p:cBhvr/p:cTn/@dur";
                timArry[i].dur = XMLHelper.GetSonStringByXpath(timNodes[i], strXPath, "p", xmlNsDef);
                // The delay is the start condition's delay attribute on the effect node.
                strXPath = "p:stCondLst/p:cond/@delay";
                timArry[i].delay = XMLHelper.GetSonStringByXpath(timNodes[i], strXPath, "p", xmlNsDef);
            }
            return timArry;
        }

        //DLL 获取对应的动画效果
        private Timing GetTimingBySpid(string spid, Timing[] curTimings)
        {
            // Returns only the first effect that targets the given shape id. A shape with several
            // effects therefore reports the earliest one in sequence order.
            foreach (Timing tim in curTimings)
            {
                if (tim.spid == spid)
                {
                    return tim;
                }
            }
            return null;
        }
        #endregion 打开与关闭

        #region 获取ppt文件中的内容 外接函数 GetUserValue

        //DLL 根据属性名称获取对应的属性值
        private string GetUserValue(string parYuanRange, string propertyname0)
        {
            // parYuanRange is "code|rest". In the code, characters 0–3 name the function and
            // character 4 picks the mode (M master, L layout, N layout by name, C slide by id, or
            // a digit). Characters 4–5 give the slide number and 6–7 the item number. For
            // "SHAP0103", the slide digits are "01" and the shape digits "03".
            string curResult = "NONE";
            string curRange = StringOper.GetLeftStr(parYuanRange.Trim(), "|");
            string longPath = StringOper.GetRightStrDel(parYuanRange.Trim(),"|");
            string propertyname = propertyname0.Trim().ToUpper();
            // Codes shorter than six characters cannot hold a function name and a slide number, so
            // the default "NONE" is returned.
            if (curRange.Length < 6)
            {
                return curResult;
            }
            string funName = curRange.Substring(0, 4);
            int sldNo = StringOper.ObjectToInt(curRange.Substring(4, 2));
            Slide curSlide = null;
            string curMOC = curRange.Substring(4, 1);
            // Master mode builds a Slide on the fly. "SLIDM1" reads
            // ppt/slideMasters/slideMaster1.xml, and only a single digit is taken for the master
            // number.
            if (curMOC == "M")
            {
                curSlide = new Slide();
                curSlide.sldFile = zipFilePath + "ppt/slideMasters/slideMaster" + 
                                    curRange.Substring(5, 1) + ".xml";
                curSlide.sldId = curRange.Substring(5, 1);
                curSlide.sldNo = 1;
            }
            else if (curMOC == "L")
            {
                layoutSlides = GetLOSlides();
                if (layoutSlides == null || layoutSlides.Length<1)
                {
                    return "NULL_Layout";
                }
                // The layout number is one digit and is clamped into 1..layout count. It is then
                // matched against the relationship-based sldNo, so the clamp limits the value but
                // does not guarantee a match.
                sldNo = StringOper.ObjectToInt(curRange.Substring(5, 1));
                if (sldNo < 1)
                {
                    sldNo = 1;
                }
                if (sldNo > layoutSlides.Length)
                {
                    sldNo = layoutSlides.Length;
                }
                curSlide = GetSlideByNo(sldNo, layoutSlides);
            }
            else if (curMOC == "N" || curMOC == "C")
            {
                // In N and C modes the first segment of the rest is an id, a layout name or a
                // slide id. The remaining segments become the new longPath. "SLIDC000|256|x" looks
                // up slide id 256 and keeps "x".
                string sldId = StringOper.GetLeftStr(longPath, "|");
                longPath = StringOper.GetRightStrDel(longPath, "|");
                if (curMOC == "N")
                {
                    layoutSlides = GetLOSlides();
                    curSlide = GetSlideById(sldId, layoutSlides);
                }
                else
                {
                    curSlide = GetSlideById(sldId, pptSlides);
                }
            }
            else
            {
                // Default mode treats characters 4–5 as a 1-based slide position. Zero or negative
                // values fall back to slide 1, and positions past the end return "NOSlide*" plus
                // the number.
                if (pptSlides == null || sldNo > pptSlides.Length)
                {
                    return "NOSlide*" + sldNo;
                }
                if (sldNo <= 0)
                {
                    sldNo = 1;
                }
                curSlide = pptSlides[sldNo - 1];
            }
            if (curSlide == null)
            {
                return "NULL_Slide";
            }

            int shapeNo;
            //获取shape 大于8位说明指明了Shape
            shapeNo = 1;
            // Without characters 6–7 the item number defaults to 1. It is then forced to at least
            // 1, because the branches below index arrays with shapeNo - 1.
            if (curRange.Length >= 8)
            {
                shapeNo = StringOper.ObjectToInt(curRange.Substring(6, 2));
            }
            if (shapeNo < 1)
            { //不允许小于1
                shapeNo = 1;
            }
            switch (funName)
            {
                // Slide-level properties go to GetSlideInfo. longPath carries any XML sub-path
                // needed by TXML.
                case "SLID": //sld18
                    curResult = GetSlideInfo(curSlide, propertyname, longPath) +
                                    CheckFile.getfunString(shapeNo + 5, regState);
                    break;
                // Shape selection by character 6: A by text, B by name, C or E by id, D by run
                // text, F by image size, G by type. Any other character uses shapeNo as a 1-based
                // index into the filtered shape array.
                case "SHAP":
                    if (curRange.Length < 8)
                    {
                        return "NOSHAPE**";
                    }
                    Shape currentShap;
                    // Character 6 is the selector and everything from character 7 is the keyword.
                    // In "SHAPB5Title", the selector is B and the keyword "Title".
                    string shapType = curRange.Substring(6, 1);
                    string shapWord = curRange.Substring(7);
                    Shape[] shapes = GetShapes(curSlide.sldFile);
                    if (shapes == null)
                    {
                        return "NOSHAPES";
                    }
                    if (shapType == "A")
                    {
                        currentShap = GetShapeByText(shapWord, shapes);
                    }
                    else if (shapType == "B")
                    {
                        currentShap = GetShapeByName(shapWord, shapes);
                    }
                    else if (shapType == "C" || shapType == "E")
                    {
                        currentShap = GetShapeById(shapWord, shapes);
                    }
                    else if (shapType == "D")
                    {
                        // The D selector bypasses the Shape list. The run text is taken from the
                        // full range (before "|") and matched exactly against a:t inside an a:r,
                        // and that run's XML is returned through GetXmlOuterValue.
                        shapWord = parYuanRange.Substring(7);
                        string xpathWord = StringOper.GetLeftStr(shapWord, "|");
                        string xpath = "//a:r[a:t='" + xpathWord + "']";
                        XmlNode outNode = XMLHelper.GetXmlNodeByXpath
                            (curSlide.sldFile, xpath, "p", xmlNsDef,"a", xmlNsA);
                        return GetXmlOuterValue(outNode, longPath) +
                            CheckFile.getfunString(shapeNo + 5, regState);
                    }
                    else if (shapType == "F")
                    {
                        currentShap = GetShapeBySize(shapWord, shapes);
                    }
                    else if (shapType == "G")
                    {
                        // With property LIST the G selector returns a count followed by id, name,
                        // text and size for every shape of that type, for example "2-id4-name…".
                        // In that case getfunString is not appended.
                        currentShap = GetShapeByType(shapWord, shapes);
                        if (propertyname == "LIST")
                        {
                            List<Shape> shapeLst = GetShapeListByType(
                                shapWord, shapes);
                            curResult = shapeLst.Count.ToString();
                            foreach (Shape sp in shapeLst)
                            {
                                curResult += "-id" + sp.spId + "-name" + sp.spName +  
                                            "-txt" + sp.spText + "-size" + sp.spSize;
                            }
                            return curResult;
                        }
                    }
                    else
                    {
                        // This branch indexes the filtered array, so shape 3 here is the third
                        // shape kept, not necessarily the one whose spNo is 3.
                        if (shapeNo > shapes.Length || shapeNo <= 0)
                        {
                            return "NocurShapes";
                        }
                        currentShap = shapes[shapeNo - 1];
                    }
                    if (currentShap == null)
                    {
                        return "NOSHAPE";
                    }
                    curResult = GetShapeInfo(currentShap, propertyname, curSlide.sldFile, longPath) +
                                    CheckFile.getfunString(shapeNo + 5, regState);
                    break;
                // Presentation-wide properties ignore the slide chosen above. They only need
                // propertyname and longPath.
                case "PREN":
                    curResult = GetPrenInfo(propertyname, longPath) +
                                    CheckFile.getfunString(shapeNo + 5, regState);
                    break;
                // Animation lookup. Character 6 chooses how the effect is found, and characters 7
                // onward carry the keyword.
                case "MSQC":
                    if (curRange.Length < 8)
                    {
                        return "NOSHAPE**";
                    }
                    //取得数据
                    Timing currentTim;
                    string timType = curRange.Substring(6, 1);
                    string timShapWord = curRange.Substring(7);
                    Timing[] timings = GetTimings(curSlide.sldFile);
                    shapes = GetShapes(curSlide.sldFile);
                    // SQCT is answered from the timing count before the shape list is checked, so
                    // it works even on a slide where GetShapes returns null.
                    if (propertyname == "SQCT")
                    {
                        return timings == null ? "NoMSQC" : timings.Length.ToString();
                    }
                    if (shapes == null)
                    {
                        return "NOSHAPES";
                    }
                    if (timings == null)
                    {
                        return "NoMSQC";
                    }
                    // A and B first find a shape by text or name, then take the first effect that
                    // targets that shape's id.
                    if (timType == "A" || timType == "B")
                    {
                        if (shapes == null)
                        {
                            return "NOSHAPES";
                        }
                        //根据对象拿
                        if (timType == "A")
                        {
                            currentShap = GetShapeByText(timShapWord, shapes);
                        }
                        else
                        {
                            currentShap = GetShapeByName(timShapWord, shapes);
                        }
                        if (currentShap == null)
                        {
                            return "NOSHAPETIM";
                        }
                        currentTim = GetTimingBySpid(currentShap.spId, timings);
                    }
                    else if (timType == "C")
                    {//直接根据spid进行查找
                        // C skips shape lookup and matches the keyword directly against each
                        // effect's target spid.
                        currentTim = GetTimingBySpid(timShapWord, timings);
                    }
                    else
                    {
                        // Any other selector picks the effect by 1-based position from characters
                        // 6–7, in the order built by GetTimings.
                        if (shapeNo > timings.Length || shapeNo <= 0)
                        {
                            return "NocurTiming";
                        }
                        //直接根据 shapeNo获取
                        currentTim = timings[shapeNo - 1];
                    }
                    //获取timing赋值
                    if (currentTim == null)
                    {
                        return "NocurTiming";
                    }
                    // SQNS reports the shape the chosen effect animates, as
                    // "id…-name…-size…-text…-type…", without the getfunString suffix.
                    if (propertyname == "SQNS")
                    {
                        Shape shap1 = GetShapeById(currentTim.spid, shapes);
                        if (shap1 == null)
                        {
                            return "NOSHAPETIM";
                        }
                        curResult = "id" + shap1.spId + "-name" + shap1.spName + "-size" +
                                               shap1.spSize + "-text" + shap1.spText + "-type" + shap1.spType;
                        return curResult;
                    }
                    curResult = GetTimingInfo(currentTim, propertyname, longPath) +
                                    CheckFile.getfunString(shapeNo + 5, regState);
                    break;
                case "TABL":
                    //这里的tbl不管什么情况都是从幻灯片从取
                    string tabPath = "//a:graphicData/a:tbl";
                    XmlNodeList tabs = XMLHelper.GetXmlNodeListByXpath
                        (curSlide.sldFile, tabPath, "p", xmlNsDef,"a", xmlNsA);
                    int tblCount = tabs.Count;
                    if (propertyname == "TBCT")
                    {
                        curResult = tblCount.ToString();
                        break;
                    }
                    // Out-of-range requests report both the number asked for and the number found.
                    // Asking for table 3 when there are 2 gives "TABLENOTEXIST3/2".
                    if (shapeNo > tblCount)
                    {
                        curResult = "TABLENOTEXIST" + shapeNo + "/" + tblCount;
                        break;
                    }
                    XmlNode tblNode = tabs[shapeNo - 1];
                    curResult=GetTableInfo(tblNode,propertyname,longPath,parYuanRange,curSlide.sldFile);
                    break;
                // Delegates the whole range string to CheckFile.TestFile, and nothing from the
                // opened package is used here.
                case "FILE":
                    curResult = new CheckFile().TestFile(parYuanRange, propertyname);
                    break;
                case "ZIPF":
                    // The text before "[" is a path inside the extracted package, such as
                    // "ppt/slides/slide1.xml". The file is read as GB2312 and the full longPath
                    // goes to CheckFile.getMyValue.
                    string zipPath = StringOper.GetLeftStr(longPath, "[");
                    string zipFullPath = zipFilePath + zipPath;
                    if (!File.Exists(zipFullPath))
                    {
                        return "NO_" + zipFullPath;
                    }
                    curResult = CheckFile.getMyValue(
                        FileSystemOperation.ReadMultiFileToStr(
                        zipFullPath, "GB2312", ""), longPath, propertyname);
                    break;
            }
            return curResult;
        }


        //DLL 获得Xml节点的外部数据
        private string GetXmlOuterValue(XmlNode parNode, string longPath)
        {
            // Thin wrapper that fixes the p prefix and the main namespace, so every TXML-style
            // property in this class selects under the same namespace binding.
            return CheckFile.GetXmlOuterValue(parNode, longPath, "p", xmlNsDef);
        }
        //DLL 获取PPT的Presentation
        private string GetPrenInfo(string propertyname, string longPath)
        {
            //定位默认值 
            string curResult = "NONEPren";
            string tmpFileName = zipFilePath + "ppt/presProps.xml";
            string tmpPresenFile = zipFilePath + "ppt/presentation.xml";
            XmlNode tmpNode;
            string strXPath;
            switch (propertyname)
            {
                case "SCNT": //文稿-幻灯片数量
                    // SCNT and the other loops below dereference pptSlides directly, so they rely
                    // on FileOpen having found at least one slide.
                    curResult = pptSlides.Length.ToString();
                    break;
                // Builds a chain of slide ids, each followed by "-", in show order, for example
                // "256-257-258-".
                case "PIDS": //文稿-幻灯片ID串
                    curResult = "";
                    foreach (Slide curSld in pptSlides)
                    {
                        curResult = curResult + curSld.sldId + "-";
                    }
                    break;
                case "SLYS": //文稿-所有幻灯片版式ID串
                    curResult = "";
                    foreach (Slide curSld in pptSlides)
                    {
                        curResult = curResult + GetSlideInfo(curSld, "STLY", "") + "-";
                    }
                    break;
                // Counts distinct layouts by searching the accumulated "-a-b-" string. A layout
                // string that already appears inside that string as a substring is not counted
                // again.
                case "SLCT": //文稿-所有幻灯片版式ID数量
                    curResult = "-";
                    string layoutid = "";
                    int layCount = 0;
                    foreach (Slide curSld in pptSlides)
                    {
                        layoutid = GetSlideInfo(curSld, "STLY", "");
                        if (curResult.IndexOf(layoutid) < 0)
                        {
                            curResult = curResult + layoutid + "-";
                            layCount = layCount + 1;
                        }
                    }
                    curResult = layCount.ToString();
                    break;
                // HYYS gives per-slide counts of click hyperlinks anywhere in the slide part, as
                // in "2-0-1-". HYCT replaces this with their total, 3 in that example.
                case "HYYS": //文稿-超级链接页数
                case "HYCT": //文稿-超级链接数量
                    curResult = "";
                    int hyCount = 0;
                    int hyCounta = 0;
                    foreach (Slide curSld in pptSlides)
                    {
                        hyCount = XMLHelper.GetXmlNodeListByXpath(curSld.sldFile,
                            "//a:hlinkClick", "p", xmlNsDef,"a", xmlNsA).Count;
                        hyCounta = hyCounta + hyCount;
                        curResult = curResult + hyCount + "-";
                    }
                    if (propertyname == "HYCT")
                    {
                        curResult = hyCounta.ToString();
                    }
                    break;
                // Only the first 12 characters of each transition's XML are compared.
                // "NoTransition" is exactly 12 characters, so slides without a transition are
                // skipped.
                case "EFYS": //文稿-切换效果串
                case "EFCT": //文稿-切换效果数量
                    curResult = "-";
                    int efCounta = 0;
                    string efStr;
                    foreach (Slide curSld in pptSlides)
                    {
                        efStr = GetSlideInfo(curSld, "STEF", "");
                        efStr = StringOper.GetLeftStr(efStr, 12);
                        if (efStr != "NoTransition")
                        {
                            // EFCT counts a prefix only the first time it appears, while EFYS
                            // keeps every non-empty prefix, duplicates included, in slide order.
                            if (curResult.IndexOf(efStr) < 0)
                            {
                                efCounta = efCounta + 1;
                            }
                            curResult = curResult + efStr + "-";
                        }
                    }
                    if (propertyname == "EFCT")
                    {
                        curResult = efCounta.ToString();
                    }
                    break;
                // Uses the same effect path as GetTimings. SQYS lists per-slide effect counts
                // joined by "-", and SQCT their sum.
                case "SQYS": //文稿-SEQ页数 
                case "SQCT": //文稿-序列数量
                    curResult = "";
                    int sqCount = 0;
                    int sqCounta = 0;
                    foreach (Slide curSld in pptSlides)
                    {
                        strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/p:seq/p:cTn/p:childTnLst/p:par/p:cTn/p:childTnLst/p:par/p:cTn/p:childTnLst/p:par/p:cTn";
                        sqCount = XMLHelper.GetXmlNodeListByXpath(
                            curSld.sldFile, strXPath, "p", xmlNsDef).Count;
                        sqCounta = sqCounta + sqCount;
                        curResult = curResult + sqCount.ToString() + "-";
                    }
                    if (propertyname == "SQCT")
                    {
                        curResult = sqCounta.ToString();
                    }
                    break;
                // longPath names the element to count by local name, such as "pic" or "sp". SPYS
                // gives per-slide counts and SPCT the total. An empty longPath counts nothing.
                case "SPYS": //文稿-形状页数 
                case "SPCT": //文稿-形状数量
                    curResult = "";
                    int spCount = 0;
                    int spCounta = 0;
                    foreach (Slide curSld in pptSlides)
                    {
                        strXPath = "//p:cSld/p:spTree/p:sp|" +
                                    "//p:cSld/p:spTree/p:pic|" +
                                    "//p:cSld/p:spTree/p:grpSp|" +
                                    "//p:cSld/p:spTree/p:graphicFrame";
                        XmlNodeList shaps = 
                            XMLHelper.GetXmlNodeListByXpath(curSld.sldFile, 
                            strXPath, "p", xmlNsDef);
                        spCount = 0;
                        foreach (XmlNode sp1 in shaps)
                        {
                            if (sp1.LocalName == longPath)
                            {
                                spCount = spCount + 1;
                            }
                        }
                        spCounta = spCounta + spCount;
                        curResult = curResult + spCount + "-";
                    }
                    if (propertyname == "SPCT")
                    {
                        curResult = spCounta.ToString();
                    }
                    break;
                // longPath is a theme file path here. Anything shorter than 5 characters falls
                // back to theme1.xml in the package, and the theme element's name attribute is
                // returned.
                case "PTTP": //主题名称
                    if (longPath == "" || longPath.Length < 5)
                    {//默认是theme1
                        longPath = zipFilePath + "ppt/theme/theme1.xml";
                    }
                    strXPath = "a:theme";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(longPath, strXPath, "a", xmlNsA);
                    curResult = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "name");
                    break;
                case "PTTS": //主题名称
                case "PTTN": //主题数量
                    // Each theme*.xml file is passed back through PTTP by full path. Names
                    // containing "Office 主题" or already present in the accumulated string are
                    // skipped. PTTS returns "-name1-name2" and PTTN the count.
                    DirectoryInfo TheFolder =
                        new DirectoryInfo(zipFilePath + "ppt/theme");
                    FileInfo[] tmpFileInfos = TheFolder.GetFiles("theme*.xml",
                        SearchOption.TopDirectoryOnly);
                    string allThemes = "";
                    int themeNum = 0;
                    foreach (FileInfo curInfo in tmpFileInfos)
                    {
                        string curTheme = GetPrenInfo("PTTP", curInfo.FullName);
                        if (allThemes.IndexOf(curTheme) < 0 && curTheme.IndexOf("Office 主题") < 0)
                        {
                            allThemes = allThemes + "-" + curTheme;
                            themeNum = themeNum + 1;
                        }
                    }
                    if (propertyname == "PTTS")
                    {
                        curResult = allThemes;
                    }
                    else
                    {
                        curResult = themeNum.ToString();
                    }
                    break;
                // The three checks run in order, and each found element overwrites the previous
                // answer, so kiosk beats browse, which beats present. When none exists, "默认"
                // stays.
                case "FYTP":
                    curResult = "默认";
                    strXPath = "p:presentationPr/p:showPr/p:present";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(tmpFileName, strXPath, "p", xmlNsDef);
                    if (tmpNode != null)
                    {
                        curResult = "演讲者放映";
                    }
                    strXPath = "p:presentationPr/p:showPr/p:browse";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(tmpFileName, strXPath, "p", xmlNsDef);
                    if (tmpNode != null)
                    {
                        curResult = "观众自行浏览";
                    }
                    strXPath = "p:presentationPr/p:showPr/p:kiosk";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(tmpFileName, strXPath, "p", xmlNsDef);
                    if (tmpNode != null)
                    {
                        curResult = "展台浏览";
                    }
                    break;
                // Normalised so that only an explicit "1" gives "1". A missing attribute yields
                // "0", and FYNR below follows the same rule.
                case "FYLP":
                    strXPath = "p:presentationPr/p:showPr/@loop";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpFileName, strXPath,"p", xmlNsDef);
                    curResult = curResult == "1" ? "1" : "0";
                    break;
                case "FYNR":
                    strXPath = "p:presentationPr/p:showPr/@showNarration";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpFileName, strXPath,"p", xmlNsDef);
                    curResult = curResult == "1" ? "1" : "0";
                    break;
                // The opposite normalisation: only an explicit "0" gives "0", so a missing
                // attribute reports "1". FYMD follows the same rule.
                case "FYAN":
                    strXPath = "p:presentationPr/p:showPr/@showAnimation";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpFileName, strXPath,"p", xmlNsDef);
                    curResult = curResult == "0" ? "0" : "1";
                    break;
                // Reports the slide range as "st-end", for example "2-5". When sldAll is present
                // the answer is "ALL" instead.
                case "FYRG":
                    strXPath = "p:presentationPr/p:showPr/p:sldRg/@st";
                    string st = XMLHelper.GetXmlNodeTextByXPath(tmpFileName, strXPath,"p", xmlNsDef);
                    strXPath = "p:presentationPr/p:showPr/p:sldRg/@end";
                    curResult = st + "-" + XMLHelper.GetXmlNodeTextByXPath(
                        tmpFileName, strXPath, "p", xmlNsDef);
                    strXPath = "p:presentationPr/p:showPr/p:sldAll";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        tmpFileName, strXPath, "p", xmlNsDef);
                    if (tmpNode != null)
                    {
                        curResult = "ALL";
                    }
                    break;
                // Returns the pen colour element's XML string. FECO below reads the laser pointer
                // colour value from the 2010 extension namespace.
                case "FPCO":
                    strXPath = "p:presentationPr/p:showPr/p:penClr";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        tmpFileName, strXPath, "p", xmlNsDef);
                    curResult = XMLHelper.GetXmlStringByNode(tmpNode);
                    break;
                case "FECO":
                    strXPath = "p:presentationPr/p:showPr/p:extLst/p:ext";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        tmpFileName, strXPath, "p", xmlNsDef);
                    string xmlNSA = "http://schemas.microsoft.com/office/powerpoint/2010/main";
                    curResult = XMLHelper.GetSonStringByXpath(tmpNode, "p14:laserClr/a:srgbClr/@val", "p14", xmlNSA, "a", xmlNsA);
                    break;
                case "FYMD":
                    strXPath = "p:presentationPr/p:showPr/@useTimings";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpFileName, strXPath,"p", xmlNsDef);
                    curResult = curResult == "0" ? "0" : "1";
                    break;
                // PGSI, PGWI and PGHI read the slide size type and its width and height. NOWI and
                // NOHI read the notes size, all as raw attribute text from presentation.xml.
                case "PGSI":
                    strXPath = "p:presentation/p:sldSz/@type";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpPresenFile, strXPath,"p", xmlNsDef);
                    break;
                case "PGWI":
                    strXPath = "p:presentation/p:sldSz/@cx";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpPresenFile, strXPath,"p", xmlNsDef);
                    break;
                case "PGHI":
                    strXPath = "p:presentation/p:sldSz/@cy";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpPresenFile, strXPath,"p", xmlNsDef);
                    break;
                case "NOWI":
                    strXPath = "p:presentation/p:notesSz/@cx";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpPresenFile, strXPath,"p", xmlNsDef);
                    break;
                case "NOHI":
                    strXPath = "p:presentation/p:notesSz/@cy";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(tmpPresenFile, strXPath,"p", xmlNsDef);
                    break;
                // Joins each slide's number and full text as "1:…_2:…_", using GetSlideInfo TEXT.
                case "TEXT":
                    System.Text.StringBuilder stb = new System.Text.StringBuilder();
                    foreach (Slide curSld in pptSlides)
                    {
                        stb.Append(curSld.sldNo);
                        stb.Append(":");
                        stb.Append(GetSlideInfo(curSld, "TEXT", ""));
                        stb.Append("_");
                    }
                    curResult = stb.ToString();
                    break;
                case "FYSL":
                    strXPath = "p:presentation/p:custShowLst/p:custShow";
                    // An integer longPath picks the nth custom show (XPath is 1-based). "A"
                    // followed by at least two more characters picks the first show whose name
                    // contains the rest. Otherwise the first custom show is used.
                    if (DataValidate.IsInteger(longPath))
                    {
                        strXPath =
                            "p:presentation/p:custShowLst/p:custShow[" + longPath + "]";
                    }else if (longPath.Length>2 && StringOper.GetLeftStr(longPath, 1) == "A")
                    {
                        string longPath1 = longPath.Substring(1);
                        strXPath =
                            "p:presentation/p:custShowLst/p:custShow[contains(@name,'" + 
                            longPath1 +
                            "')]";
                    }
                    tmpNode = XMLHelper.GetXmlNodeByXpath(tmpPresenFile, strXPath, "p", xmlNsDef);
                    curResult = "name=" + XMLHelper.GetTextAttrByNameAndNode(tmpNode, "name") +
                                "-";
                    XmlNodeList slids = XMLHelper.GetSonNodeListByXpath(tmpNode,
                        "p:sldLst/p:sld", "p", xmlNsDef);
                    // A show without a slide list returns only "name=…-".
                    if (slids == null || slids.Count<1)
                    {
                        return curResult;
                    }
                    curResult = curResult + "count=" + slids.Count + "-";
                    string id = "";
                    string usAll = "";
                    string rId = "";
                    string ids = "pId=";
                    string nos = "pNo=";
                    foreach (XmlNode sld in slids)
                    {
                        // Each custom-show entry refers to a slide by relationship id. That id is
                        // mapped back to the slide's numeric id through sldIdLst.
                        rId = XMLHelper.GetTextAttrByNameAndNode(sld, "r:id");
                        strXPath = "p:presentation/p:sldIdLst/p:sldId[@r:id='" +
                                      rId + "']/@id";
                        id = XMLHelper.GetXmlNodeTextByXPath(
                            tmpPresenFile, strXPath,"p", xmlNsDef, "r", xmlNsR);
                        // Recurses into GetUserValue with a C-mode code to turn the slide id into
                        // its position. The final answer looks like
                        // "name=X-count=2-pId=256|258|pNo=1|3|".
                        usAll = GetUserValue("SLIDC000|" + id, "SPNO");
                        ids = ids + id + "|";
                        nos = nos + usAll + "|";
                    }
                    curResult = curResult + ids + nos;
                    break;
                // SXML and PXML return the root of presProps.xml or presentation.xml through
                // GetXmlOuterValue, with longPath as the sub-selection.
                case "SXML":
                    strXPath = "p:presentationPr";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(tmpFileName, strXPath, "p", xmlNsDef);
                    curResult = GetXmlOuterValue(tmpNode, longPath);
                    break;
                case "PXML":
                    strXPath = "p:presentation";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(tmpPresenFile, strXPath, "p", xmlNsDef);
                    curResult = GetXmlOuterValue(tmpNode, longPath);
                    break;
            }
            return curResult;
        }
        //DLL 获取每个幻灯片的所有内容，默认的格式是xml
        private string GetSlideInfo(Slide pptSlide, string propertyname, string longPath)
        {
            //定位默认值
            string curResult = "NONESLIDE";
            XmlNode tmpNode;
            string strXPath;
            // Each case reads one property from the slide part or a part it references. Unknown
            // codes leave "NONESLIDE".
            switch (propertyname)
            {
                case "SPID":
                    curResult = pptSlide.sldId;
                    break;
                case "SPNO":
                    curResult = pptSlide.sldNo.ToString();
                    break;
                // Speaker notes are found by the notesSlide relationship type, not by file name.
                // The text of the notes' shape tree is then read.
                case "SNPT":
                    string relFile = FileSystemOperation.GetRelsFile(
                        pptSlide.sldFile);
                    string xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    strXPath =
                        "r:Relationships/r:Relationship[@Type='http://" +
                        "schemas.openxmlformats.org/officeDocument" +
                        "/2006/relationships/notesSlide']/@Target";
                    string targFile = XMLHelper.GetXmlNodeTextByXPath(relFile,
                        strXPath, "r", xmlNS);
                    targFile = FileSystemOperation.GetTargetFile(
                        relFile, targFile);
                    strXPath = "p:notes/p:cSld/p:spTree";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        targFile, strXPath, "p", xmlNsDef);
                    curResult = XMLHelper.ReadNodeText(
                        tmpNode, "");
                    break;
                // Returns the whole transition element's XML, or "NoTransition" when it is absent
                // or empty. GetPrenInfo relies on that exact 12-character marker.
                case "STEF":
                    strXPath = "//p:transition"; 
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    if (tmpNode == null)
                    {
                        return "NoTransition";
                    }
                    curResult = XMLHelper.GetXmlStringByNode(tmpNode);
                    if (XMLHelper.ResultIsNULLOrSpace(curResult))
                    {
                        return "NoTransition";
                    }
                    break;
                case "STSP":
                    strXPath = "//p:transition/@spd"; 
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    break;
                case "STCK":
                    strXPath = "//p:transition/@advClick";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    // Any value other than an explicit "0", including a missing attribute, reports
                    // "1".
                    curResult = curResult == "0" ? "0" : "1";
                    break;
                case "STTM":
                    strXPath = "//p:transition/@advTm";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    break;
                case "STUR":
                    string  xmlNSA = "http://schemas.microsoft.com/office/powerpoint/2010/main";
                    strXPath = "//p:transition/@p14:dur";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef, "p14",xmlNSA);
                    break;
                // An end-sound action takes priority and returns "停止前一声音". Otherwise the name of
                // the start sound is returned.
                case "STSN":
                    strXPath = "//p:transition/p:sndAc/p:endSnd";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    if (tmpNode != null)
                    {
                        return "停止前一声音";
                    }
                    strXPath = "//p:transition/p:sndAc/p:stSnd/p:snd/@name";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    break;
                case "STLS":
                    strXPath = "//p:transition/p:sndAc/p:stSnd/@loop";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    break;
                // Follows the slideLayout relationship to the layout part and returns its type
                // attribute and name joined by "-", for example "title-Title Slide". GetPrenInfo
                // uses this for SLYS and SLCT.
                case "STLY":
                    strXPath =
                        "r:Relationships/r:Relationship[@Type='" +
                        "http://schemas.openxmlformats.org/officeDocument/2006/" +
                        "relationships/slideLayout']/@Target";
                    relFile = FileSystemOperation.GetRelsFile(
                        pptSlide.sldFile);
                    xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    targFile = XMLHelper.GetXmlNodeTextByXPath(
                        relFile, strXPath, "r", xmlNS);
                    targFile =
                        FileSystemOperation.GetTargetFile(relFile, targFile);
                    strXPath = "p:sldLayout";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        targFile, strXPath, "p", xmlNsDef);
                    string layname = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "type");
                    strXPath = "p:sldLayout/p:cSld/@name";
                    layname = layname + "-" +XMLHelper.GetXmlNodeTextByXPath(
                        targFile, strXPath, "p", xmlNsDef);
                    curResult =layname;
                    break;
                // Falls back to slideMaster1's background when the slide defines none, so a slide
                // that inherits its background still reports one.
                case "STBP":
                    strXPath = "//p:cSld/p:bg/p:bgPr";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    curResult = XMLHelper.GetXmlStringByNode(tmpNode);
                    if (tmpNode == null)
                    {
                        tmpNode = XMLHelper.GetXmlNodeByXpath(
                            zipFilePath + "ppt/slideMasters/slideMaster1.xml",
                            strXPath, "p", xmlNsDef);
                        curResult = XMLHelper.GetXmlStringByNode(tmpNode);
                    }
                    break;
                // Finds the background picture on the slide or, failing that, on slideMaster1, and
                // resolves its r:embed through that part's .rels. STBW returns the image file size
                // and STBS the picture size string.
                case "STBW":
                case "STBS":
                    string picFile = pptSlide.sldFile;
                    strXPath = "//p:cSld/p:bg/p:bgPr/" +
                        "a:blipFill/a:blip";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(
                        picFile, strXPath, "p", xmlNsDef, "a", xmlNsA);
                    if (tmpNode == null)
                    {
                        picFile = zipFilePath + 
                            "ppt/slideMasters/slideMaster1.xml";
                        tmpNode = XMLHelper.GetXmlNodeByXpath(
                            picFile, strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    string spRId = XMLHelper.GetTextAttrByNameAndNode(
                        tmpNode, "r:embed");
                    relFile = FileSystemOperation.GetRelsFile(picFile);
                    xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    strXPath =
                        "r:Relationships/r:Relationship[@Id='" +
                        spRId +
                        "']/@Target";
                    targFile = XMLHelper.GetXmlNodeTextByXPath(
                        relFile, strXPath, "r", xmlNS);
                    string fullFile = FileSystemOperation.GetTargetFile(
                        relFile, targFile);
                    if (propertyname == "STBW")
                    {
                        curResult = (new FileSystemOperation()).GetFileSize(
                            fullFile);
                    }
                    else
                    {
                        curResult = (new FileSystemOperation()).GetPicSizeStr(
                            fullFile);
                    }
                    break;
                // Counts pictures whose name starts with "图片". EECT below counts shapes whose name
                // starts with "WordArt", so both depend on the names stored in the file.
                case "PICT":
                    strXPath = 
                        "//p:cSld/p:spTree/p:pic/p:nvPicPr/p:cNvPr[starts-with(@name,'图片')]";
                    XmlNodeList tmpNodes = 
                        XMLHelper.GetXmlNodeListByXpath(pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    curResult = tmpNodes.Count.ToString();
                    break;
                case "EECT":
                    strXPath =
                        "//p:cSld/p:spTree/p:sp/p:nvSpPr/p:cNvPr[starts-with(@name,'WordArt')]";
                    tmpNodes = XMLHelper.GetXmlNodeListByXpath
                        (pptSlide.sldFile, strXPath, "p", xmlNsDef);
                    curResult = tmpNodes.Count.ToString();
                    break;
                // The union lets the same case work for normal slides (p:sld) and for the master
                // files built in M mode (p:sldMaster).
                case "TEXT":
                    strXPath = "p:sld|p:sldMaster";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(pptSlide.sldFile, 
                        strXPath, "p", xmlNsDef);
                    curResult = XMLHelper.ReadNodeText(tmpNode, "");
                    break;
                case "TXML":
                    strXPath = "p:sld|p:sldMaster";
                    tmpNode = XMLHelper.GetXmlNodeByXpath(pptSlide.sldFile,
                        strXPath, "p", xmlNsDef);
                    curResult = GetXmlOuterValue(
                        tmpNode, longPath);
                    break;
            }
            return curResult;
        }

        //DLL 根据一个Node进行文字定位
        private XmlNode GetarNodeByPartWords(XmlNode spNode, string partText)
        {
            // Finds the first paragraph whose text, with "|" separators removed, contains
            // partText. It then tries to return the a:r run that holds it.
            XmlNodeList nodes = XMLHelper.GetSonNodeListByXpath(spNode,
                "p:txBody/a:p", "p", xmlNsDef, "a", xmlNsA);
            XmlNode findparNode = null;
            string tmpText = "";
            foreach (XmlNode node in nodes)
            {
                tmpText = XMLHelper.ReadNodeText(node, "|");
                if ((tmpText.Replace("|", "")).IndexOf(partText) >= 0)
                {
                    findparNode = node;
                    break;
                }
            }
            if (findparNode == null)
            {
                return null;
            }
            // When one a:t holds the whole phrase, the run is its parent. The search is inserted
            // literally into the XPath.
            string xpath = "a:r/a:t[contains(text(), '" + partText + "')]";
            XmlNode childNode = XMLHelper.GetSonNodeByXpath(findparNode, xpath,
                "p", xmlNsDef, "a", xmlNsA);
            if (childNode != null)
            {
                return childNode.ParentNode;
            }
            //如果返回的是null可能是分割引起
            int parPos = wordsAtSplitString(tmpText, partText, "|");
            // A phrase that spans runs is found by position instead. wordsAtSplitString returns
            // the index of the "|" segment where the match starts.
            if (parPos < 0)
            {
                return null;
            }
            if (parPos == 0)
            {
                return XMLHelper.GetSonNodeByXpath
                    (findparNode, "a:r", "p", xmlNsDef, "a", xmlNsA);
            }
            // Segment index i maps to the (i+1)th a:r, because XPath positions are 1-based. Index
            // 1 selects a:r[2].
            return XMLHelper.GetSonNodeByXpath(findparNode, "a:r[" + (++parPos) + "]", "p", xmlNsDef, "a", xmlNsA);
        }

        //根据完整的文本中定位对应文本，如果定位第p段，则提到最前天
        private int wordsAtSplitString(string paraTxtStr, string partText,
            string split = "|")
        {
            // Example: in "ab|cd|ef" with partText "de", the joined text "abcdef" gives index 3.
            // Running lengths 2 and then 4 first exceed 3 at segment 1, so 1 is returned. Text not
            // found returns the negative index unchanged.
            int atPos = paraTxtStr.Replace(split, "").IndexOf(partText);
            if (atPos < 0)
            {
                return atPos;
            }
            // Only the first character of split is used as the delimiter, so a multi-character
            // separator would be split on its first character alone.
            string[] paraArray = paraTxtStr.Split(new char[] { split[0] });
            int temPos = 0;
            for (int i = 0; i < paraArray.Length; i++)
            {
                temPos = temPos + paraArray[i].Length;
                if (temPos > atPos)
                {
                    return i;
                }
            }
            return -1;
        }
        //DLL 获取每个Shape中的内容，xml文件，如果错误提出NONESHAP
        private string GetShapeInfo(Shape pptShape, 
            string propertyname, string xmlSlideFile,string longPath0="")
        {
            // A null longPath is treated as empty, which selects whole-shape lookups rather than
            // range lookups in the cases below.
            string longPath = longPath0;
            if (longPath0 == null)
            {
                longPath = "";
            }
            string curResult = "NONESHAP";
            if (pptShape == null)
            {
                return curResult;
            }
            string strXPath;
            XmlNode tmpNode;
            string xmlNSA, tmpRId;
            string xmlNS, relFile, targFile, fullFile;
            xmlNSA = "http://schemas.microsoft.com/office/powerpoint/2010/main";
            //寻找range指定的textrpr
            double tmpPic;
            XmlNode currentNode = null;
            // When longPath is given it is a phrase inside the shape. currentNode becomes that
            // phrase's a:r run (or null), and the TX*, PFLS, BCHA and BNUM cases read from it
            // instead of the whole body.
            if (longPath != "")
            {
                currentNode = GetarNodeByPartWords(pptShape.spNode, longPath);
            }
            switch (propertyname)
            {//获取Shap   所有相对值都减去Range描述的相对值 多于用<br>隔开
                case "SPNO":
                    curResult = pptShape.spNo.ToString();
                    break;
                case "SPTP":
                    curResult = pptShape.spType;
                    break;
                case "NVTP": //没认证
                    strXPath = "p:nvSpPr/p:nvPr/p:ph/@type";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                    strXPath, "p", xmlNsDef);
                    break;
                case "NAME":
                    curResult = pptShape.spName;
                    break;
                case "SPID":
                    curResult = pptShape.spId;
                    break;
                case "SIZE":
                    curResult = pptShape.spSize;
                    break;
                // Text direction is tried in three steps: bodyPr vert, then a vertical placeholder
                // orientation, then a rotation of plus or minus 90 or 270 degrees (in
                // 1/60000-degree units). The last two report "eaVert", and "horizontal" is the
                // fallback.
                case "SPTO":
                    strXPath = "p:txBody/a:bodyPr/@vert";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    if (XMLHelper.ResultIsNULL(curResult))
                    {
                        strXPath = "p:nvSpPr/p:nvPr/p:ph/@orient";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef);
                        if (curResult == "vert" || curResult == "eaVert")
                        {
                            curResult = "eaVert";
                            break;
                        }
                        strXPath = "p:spPr/a:xfrm/@rot";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (curResult == "5400000" || curResult == "-5400000"
                            || curResult == "16200000")
                        {
                            curResult = "eaVert";
                            break;
                        }
                        curResult = "horizontal";
                    }
                    break;
                case "TEXT":
                    curResult = pptShape.spText;
                    break;
                // Without a range, the first run's east-Asian or latin typeface is used, falling
                // back to the list-style level-1 default. With a range, only the selected run's
                // properties are read.
                case "TXFN": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/a:ea/@typeface" +
                            "|p:txBody/a:p/a:r/a:rPr/a:latin/@typeface";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (XMLHelper.ResultIsNULL(curResult))
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                    "/a:defRPr/a:ea/@typeface|p:txBody/a:lstStyle" +
                                    "/a:lvl1pPr/a:defRPr/a:latin/@typeface";
                            curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    {//从range范围获取
                        strXPath = "a:rPr/a:ea/@typeface|a:rPr/a:latin" +
                            "/@typeface";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                case "TXFS": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/@sz";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (XMLHelper.ResultIsNULL(curResult))
                        {
                            strXPath = "p:txBody/a:lstStyle" +
                                "/a:lvl1pPr/a:defRPr/@sz";
                            curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    {//从range范围获取
                        strXPath = "a:rPr/@sz";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                // Line spacing lives on the paragraph, so a selected run is replaced by its parent
                // a:p before a:pPr is read.
                case "PFLS": //ok 行距|aplib中最重要的属性，例如标题必然有如此行距1.2,正文应相对较长
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:pPr/a:lnSpc/a:spcPct/@val";
                        curResult = XMLHelper.GetSonStringByXpath(
                            pptShape.spNode, strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    else
                    {//从range范围获取
                        strXPath = "a:pPr/a:lnSpc/a:spcPct/@val";
                        if (currentNode != null && currentNode.LocalName == "r")
                        {
                            currentNode = currentNode.ParentNode;
                        }
                        curResult = XMLHelper.GetSonStringByXpath(
                            currentNode, strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                // Colour is tried in order: run srgbClr, run schemeClr, list-style srgbClr,
                // list-style schemeClr. The first element found supplies the val attribute, so a
                // theme colour returns its scheme name, such as "tx1".
                case "TXFC": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/a:solidFill" +
                            "/a:srgbClr";
                        tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (tmpNode == null)
                        {
                            strXPath = "p:txBody/a:p/a:r/a:rPr/a:solidFill" +
                                "/a:schemeClr";
                            tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                        if (tmpNode == null)
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                "/a:defRPr/a:solidFill/a:srgbClr";
                            tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                        if (tmpNode == null)
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                "/a:defRPr/a:solidFill/a:schemeClr";
                            tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    { //schemsclr
                        strXPath = "a:rPr/a:solidFill" +
                            "/a:srgbClr";
                        tmpNode = XMLHelper.GetSonNodeByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (tmpNode == null)
                        {
                            strXPath = "a:rPr/a:solidFill" +
                                "/a:schemeClr";
                            tmpNode = XMLHelper.GetSonNodeByXpath(currentNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    curResult = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "val");
                    break;
                // Returns the whole gradient fill XML rather than one value, taken from the first
                // run or from the list-style default.
                case "TXGC": //ok
                    //字体颜色渐变标识
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/a:gradFill";
                        tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (tmpNode == null)
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                "/a:defRPr/a:gradFill";
                            tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    {
                        strXPath = "a:rPr/a:gradFill";
                        tmpNode = XMLHelper.GetSonNodeByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    curResult = XMLHelper.GetXmlStringByNode(tmpNode);
                    break;
                // Shadow colour and, in TXSA, its alpha come only from the body's first run or
                // list style. The range in longPath is not used by these two cases.
                case "TXSD": //ok
                    strXPath = "p:txBody/a:p/a:r/a:rPr/a:effectLst" +
                        "/a:outerShdw/a:srgbClr/@val";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    if (XMLHelper.ResultIsNULL(curResult))
                    {
                        strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                            "/a:defRPr/a:effectLst/a:outerShdw" +
                              "/a:srgbClr/@val";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                case "TXSA": //ok
                    strXPath = "p:txBody/a:p/a:r/a:rPr/a:effectLst" +
                        "/a:outerShdw/a:srgbClr/a:alpha/@val";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    if (XMLHelper.ResultIsNULL(curResult))
                    {
                        strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                            "/a:defRPr/a:effectLst/a:outerShdw" +
                            "/a:srgbClr/a:alpha/@val";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                // TXFB, TXFI and TXUL share one pattern: the first run's b, i or u attribute, then
                // the list-style default, or the selected run when a range is given.
                case "TXFB": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/@b";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (XMLHelper.ResultIsNULL(curResult))
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                "/a:defRPr/@b";
                            curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    {
                        strXPath = "a:rPr/@b";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                case "TXFI": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/@i";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (XMLHelper.ResultIsNULL(curResult))
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                "/a:defRPr/@i";
                            curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    {
                        strXPath = "a:rPr/@i";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                case "TXUL": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/@u";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        if (XMLHelper.ResultIsNULL(curResult))
                        {
                            strXPath = "p:txBody/a:lstStyle/a:lvl1pPr" +
                                "/a:defRPr/@u";
                            curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA);
                        }
                    }
                    else
                    {
                        strXPath = "a:rPr/@u";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                // The hyperlink is read from the shape's own non-visual properties. spType picks
                // the element name, and HMOV switches to the hover link.
                case "HYAD":
                case "HMOV":
                    strXPath = "p:nv" + pptShape.spType +
                        "Pr/p:cNvPr/a:hlinkClick";
                    if (propertyname == "HMOV")
                    {
                        strXPath = "p:nv" + pptShape.spType +
                            "Pr/p:cNvPr/a:hlinkHover";
                    }
                    tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA, "r", xmlNsR);
                    tmpRId = XMLHelper.GetTextAttrByNameAndNode(
                        tmpNode, "r:id");
                    // Links without a relationship id, such as jumps to another slide, have no
                    // target, so the action attribute is returned instead.
                    if (tmpRId.Trim() == "" || XMLHelper.ResultIsNULL(tmpRId))
                    {//有可能会有没有id的情况
                        curResult = XMLHelper.GetTextAttrByNameAndNode(
                            tmpNode, "action");
                        break;
                    }
                    relFile = FileSystemOperation.GetRelsFile(
                        xmlSlideFile);
                    xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    strXPath =
                        "r:Relationships/r:Relationship[@Id='" +
                        tmpRId +
                        "']/@Target";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        relFile, strXPath, "r", xmlNS);
                    break;
                // Text-run hyperlink: from the first run, or from the selected run when a range is
                // given. The target is resolved through the slide's .rels file.
                case "HYTX":
                case "HYTS":
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:r/a:rPr/a:hlinkClick";
                        tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                        tmpRId = XMLHelper.GetTextAttrByNameAndNode(
                            tmpNode, "r:id");
                    }
                    else
                    {
                        strXPath = "a:rPr/a:hlinkClick";
                        tmpNode = XMLHelper.GetSonNodeByXpath(currentNode,
                            strXPath, "a", xmlNsA);
                        tmpRId = XMLHelper.GetTextAttrByNameAndNode(
                            tmpNode, "r:id");
                    }
                    if (tmpRId.Trim() == "" || XMLHelper.ResultIsNULL(tmpRId))
                    {
                        curResult = XMLHelper.GetTextAttrByNameAndNode(
                            tmpNode, "action");
                        break;
                    }                    
                    relFile = FileSystemOperation.GetRelsFile(
                        xmlSlideFile);
                    xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    strXPath =
                        "r:Relationships/r:Relationship[@Id='" +
                        tmpRId +
                        "']/@Target";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(
                        relFile, strXPath, "r", xmlNS);
                    // HYTS appends, in brackets, the text of every run whose hyperlink uses the
                    // same relationship id, giving "target[linked text]".
                    if (propertyname == "HYTS")
                    {
                        strXPath = "a:r/a:rPr/a:hlinkClick[@r:id='" +
                            tmpRId + "']";
                        XmlNodeList tmpNodeList =
                            XMLHelper.GetSonNodeListByXpath(pptShape.spNode,
                                strXPath, "p", xmlNsDef, "a", xmlNsA, "r", xmlNsR);
                        curResult = curResult + "[";
                        foreach (XmlNode itaNode in tmpNodeList)
                        {
                            curResult = curResult + XMLHelper.ReadNodeText(
                                itaNode.ParentNode.ParentNode, "");
                        }
                        curResult = curResult + "]";
                    }
                    break;
                // Combines the shape-level link and the text-run link as "shapeTarget-textTarget".
                case "HYAL":
                    curResult =
                        GetShapeInfo(pptShape, "HYAD", xmlSlideFile, longPath) +
                        "-" +
                        GetShapeInfo(pptShape, "HYTX", xmlSlideFile, longPath);
                    break;
                case "BCHA": //ok
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:pPr/a:buChar/@char";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    else
                    {
                        // The bullet belongs to the paragraph, so a selected run is replaced by
                        // its parent a:p before a:pPr is read. BNUM below does the same.
                        if (currentNode != null)
                        {
                            currentNode = currentNode.ParentNode;
                        }
                        strXPath = "a:pPr/a:buChar/@char";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                case "BNUM": //ok 
                    if (longPath == "")
                    {
                        strXPath = "p:txBody/a:p/a:pPr/a:buAutoNum/@type";
                        curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    else
                    {
                        if (currentNode != null)
                        {
                            currentNode = currentNode.ParentNode;
                        }
                        strXPath = "a:pPr/a:buAutoNum/@type";
                        curResult = XMLHelper.GetSonStringByXpath(currentNode,
                            strXPath, "p", xmlNsDef, "a", xmlNsA);
                    }
                    break;
                case "BCNM":
                    curResult = GetShapeInfo(pptShape, "BCHA", xmlSlideFile, longPath)
                        + "+" + GetShapeInfo(pptShape, "BNUM", xmlSlideFile, longPath);
                    break;
                // Position and size come straight from the shape's xfrm, in EMU: off x and y, ext
                // cx and cy, and rot in LROT.
                case "LOLF": //相对x轴 绝对X轴值 ok
                    strXPath = "p:spPr/a:xfrm/a:off/@x";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                case "LOTP": //ok
                    strXPath = "p:spPr/a:xfrm/a:off/@y";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                case "LOWD": //ok
                    strXPath = "p:spPr/a:xfrm/a:ext/@cx";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                case "LOHG": //ok
                    strXPath = "p:spPr/a:xfrm/a:ext/@cy";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                case "LROT":
                    strXPath = "p:spPr/a:xfrm/@rot";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                // Relative variants: "LALF".Replace("A","O") gives "LOLF", and likewise LATP→LOTP,
                // LAWD→LOWD, LAHG→LOHG, LRAT→LROT.
                case "LALF": //up
                case "LATP":
                case "LAWD":
                case "LAHG":
                case "LRAT":
                    string orPro = propertyname.Replace("A", "O");
                    tmpPic = StringOper.ObjectToNum(
                        GetShapeInfo(pptShape, orPro, xmlSlideFile,""));
                    // longPath0 is itself a range code for a second shape. The result is that
                    // shape's value minus this one's, so x values of 200 and 150 give "50".
                    curResult = StringOper.ObjectToString(
                        StringOper.ObjectToNum(
                        GetUserValue(longPath0, orPro)) - tmpPic);
                    break;
                // FMFC reads the solid fill colour of any kind (srgbClr, schemeClr and so on)
                // through a name match on "Clr". FMFT reads its alpha, and FMLC the outline
                // colour.
                case "FMFC": //填充色ok
                    strXPath = "p:spPr/a:solidFill/a:*[contains(name(),'Clr')]/@val";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                case "FMGC":
                    strXPath = "p:spPr/a:gradFill";
                    tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    curResult = XMLHelper.GetXmlStringByNode(tmpNode);
                    break;
                case "FMFT": //透明度ok
                    strXPath = "p:spPr/a:solidFill" + 
                        "/a:*[contains(name(),'Clr')]/a:alpha/@val";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                case "FMLC":
                    strXPath = "p:spPr/a:ln/a:solidFill" +
                        "/a:*[contains(name(),'Clr')]/@val";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    break;
                // Reports only whether the picture has a grayscale effect: "GRAY" when present,
                // "NONE" otherwise.
                case "GRAY": //ok
                    strXPath = "p:blipFill/a:blip/a:grayscl";
                    tmpNode = XMLHelper.GetSonNodeByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "a", xmlNsA);
                    curResult = tmpNode == null ? "NONE" : "GRAY";
                    break;
                case "ADIN": //ok
                    strXPath = "p:nvPicPr/p:nvPr/p:extLst/p:ext/" +
                        "p14:media/p14:fade/@in";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "p14", xmlNSA);
                    break;
                case "ADOT": //ok
                    strXPath = "p:nvPicPr/p:nvPr/p:extLst/p:ext/" +
                        "p14:media/p14:fade/@out";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "p14", xmlNSA);
                    break;
                // The AD* timing cases search the whole slide part rather than this shape, so on a
                // slide with several media items they read the first match.
                case "ADST": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:seq/p:nextCondLst/p:cond/@evt";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    break;
                case "ADNU": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/@numSld";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    break;
                case "ADBK": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/@showWhenStopped";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    break;
                case "ADFL": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/p:cTn/@fill";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    break;
                // ADFS reads the same attribute as ADBK but normalises it: anything other than
                // "0", including a missing value, becomes "1".
                case "ADFS":
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/@showWhenStopped";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    if (curResult != "0")
                    {//自动前进1/0
                        curResult = "1";
                    }
                    break;
                case "ADRP": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/p:cTn/@repeatCount";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    break;
                case "ADVL": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/@vol";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    // A missing volume is reported as "999999", so callers can tell "not set" from
                    // a real level.
                    if (XMLHelper.ResultIsNULL(curResult))
                    {
                        curResult = "999999";
                    }
                    break;
                case "ADMT": //ok
                    strXPath = "//p:timing/p:tnLst/p:par/p:cTn/p:childTnLst/" +
                    "p:audio/p:cMediaNode/@mute";
                    curResult = XMLHelper.GetXmlNodeTextByXPath
                        (xmlSlideFile, strXPath, "p", xmlNsDef);
                    break;
                case "ADXR": //ok 
                    strXPath = "p:nvPicPr/p:nvPr/p:extLst/p:ext/" +
                        "p14:media/p14:trim/@end";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "p14", xmlNSA);
                    break;
                case "ADXL": //ok
                    strXPath = "p:nvPicPr/p:nvPr/p:extLst/p:ext/p14:media/p14:trim/@st";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef, "p14", xmlNSA);
                    break;
                // For groups, the group's XML string is handed to ReadTextById together with the
                // id delimiters. Other shapes report "NoGroup".
                case "GRUP":
                    if (pptShape.spType == "GrpSp")
                    {
                        curResult = XMLHelper.ReadTextById(
                            XMLHelper.GetXmlStringByNode(pptShape.spNode), " id=\"", "\" ");
                    }
                    else
                    {
                        curResult = "NoGroup";
                    }
                    break;
                //smart
                case "SMDA":
                // Characters 2–3 of the code name the relationship attribute on dgm:relIds:
                // SMDM→dm, SMLO→lo, SMQS→qs, SMCS→cs. SMDA is mapped to dm as well.
                case "SMDM":
                case "SMLO":
                case "SMQS":
                case "SMCS":
                    strXPath = "a:graphic/a:graphicData/dgm:relIds";
                    xmlNSA = 
                        "http://schemas.openxmlformats.org/drawingml/2006/diagram";
                    XmlNode smartNode =
                        XMLHelper.GetSonNodeByXpath(pptShape.spNode, strXPath, "p", 
                        xmlNsDef, "a", xmlNsA, "dgm",xmlNSA);
                    string smAttName = propertyname.Substring(2, 2).ToLower();
                    if (smAttName == "da")
                    {
                        smAttName = "dm";
                    }
                    tmpRId =
                        XMLHelper.GetTextAttrByNameAndNode(smartNode, 
                        "r:" + smAttName);
                    // When the attribute is found, its part is resolved through the slide's .rels
                    // file. SMDA turns the data model into connection text, and the other codes
                    // return the part's raw text.
                    if (!XMLHelper.ResultIsNULLOrSpace(tmpRId))
                    {
                        relFile = FileSystemOperation.GetRelsFile(
                            xmlSlideFile);
                        xmlNS = 
                            "http://schemas.openxmlformats.org/package/2006/relationships";
                        strXPath =
                            "r:Relationships/r:Relationship[@Id='" +
                            tmpRId +
                            "']/@Target";
                        targFile = XMLHelper.GetXmlNodeTextByXPath(
                            relFile, strXPath, "r", xmlNS);
                        fullFile = FileSystemOperation.GetTargetFile(
                            relFile, targFile);
                        if (propertyname == "SMDA")
                        {
                            curResult = getSmartData(fullFile);
                        }else 
                        {
                            curResult = FileSystemOperation.ReadMultiFileToStr(fullFile, "GB2312", "");
                        }
                    }
                    else
                    {
                        curResult = tmpRId;
                    }
                    break;
                // Returns the text found for p:spPr through GetSonStringByXpath.
                case "EFCT":
                    strXPath = "p:spPr";
                    curResult = XMLHelper.GetSonStringByXpath(pptShape.spNode,
                        strXPath, "p", xmlNsDef);
                    break;
                case "TXML":
                    curResult = GetXmlOuterValue(pptShape.spNode, longPath);
                    break;
            }
            return curResult;
        }

        //DLL 获取smart数据
        private string getSmartData(string xmlFile)
        {
            // Turns a diagram data part into "source-target-order=" triples by mapping point model
            // ids to their first text run, for example "Plan-Build-0=".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string strXPath;
            string xmlNSA = "http://schemas.openxmlformats.org/drawingml/2006/diagram";
            string nodeID;
            string nodeVal;
            Dictionary<string, string> prams = new Dictionary<string, string>();
            //获取所有文字信息以及ID
            strXPath = "dgm:dataModel/dgm:ptLst/dgm:pt[dgm:t/a:p/a:r/a:t]";
            // Only points that carry text are mapped. Two points with the same modelId would make
            // Dictionary.Add throw.
            XmlNodeList ptLst = XMLHelper.GetXmlNodeListByXpath(xmlFile,
                strXPath, "dgm", xmlNSA, "a", xmlNsA);
            foreach (XmlNode pt in ptLst)
            {
                strXPath = "dgm:t/a:p/a:r/a:t";
                nodeVal = XMLHelper.GetSonStringByXpath(pt, strXPath, "dgm", xmlNSA, "a", xmlNsA);
                nodeID = XMLHelper.GetTextAttrByNameAndNode(pt, "modelId");
                prams.Add(nodeID, nodeVal);
            }
            //获得号连接信息
            strXPath = "dgm:dataModel/dgm:cxnLst/dgm:cxn" +
                "[starts-with(@srcId,'{') and starts-with(@destId,'{') and @srcOrd]";
            // Connections are kept only when both ends are brace-style model ids and a source
            // order exists.
            XmlNodeList cxnLst = XMLHelper.GetXmlNodeListByXpath(xmlFile,
                strXPath, "dgm", xmlNSA);
            foreach (XmlNode cxn in cxnLst)
            {
                nodeID = XMLHelper.GetTextAttrByNameAndNode(cxn, "srcId");
                // When an id has no text entry, TryGetValue leaves null, and appending null adds
                // nothing, which yields a fragment like "-B-0=".
                prams.TryGetValue(nodeID,out nodeVal);
                sb.Append(nodeVal);
                sb.Append("-");
                nodeID = XMLHelper.GetTextAttrByNameAndNode(cxn, "destId");
                prams.TryGetValue(nodeID, out nodeVal);
                sb.Append(nodeVal);
                sb.Append("-");
                nodeVal = XMLHelper.GetTextAttrByNameAndNode(cxn, "srcOrd");
                sb.Append(nodeVal);
                sb.Append("=");
            }
            return sb.ToString();
        }

        //DLL 获取每个Table的内容，xml文件
        private string GetTableInfo(XmlNode tblNode, 
            string propertyname, string longPath,string parYuanRange,
            string xmlSlideFile)
        {
            // Cell coordinates sit after the table number in the range. In "TABL01010203" table 01
            // is chosen by GetUserValue, and this method reads row 02 and column 03. Shorter codes
            // use cell 1,1.
            string curResult = "NONETable";
            int rowance = 1;
            int colance = 1;
            if (parYuanRange.Length >= 12)
            {
                rowance = StringOper.ObjectToInt(parYuanRange.Substring(8, 2));
                colance = StringOper.ObjectToInt(parYuanRange.Substring(10, 2));
            }
            // Both indices go straight into 1-based XPath positions. Row 2, column 3 becomes
            // a:tr[2]/a:tc[3], and a missing cell leaves curNode null.
            string itemPath = "a:tr[" + rowance + "]/a:tc[" + colance + "]";
            XmlNode curNode = XMLHelper.GetSonNodeByXpath(tblNode, itemPath, "a", xmlNsA);
            string strXPath;
            string xmlNS;
            string relFile;
            switch (propertyname)
            {
                case "TEXT":
                    curResult = XMLHelper.ReadNodeText(curNode, "");
                    break;
                // Same result shape as GetShapeInfo HYTS, "target[linked text]", but limited to
                // the selected cell.
                case "HYTS":
                    strXPath = "a:r/a:rPr/a:hlinkClick";
                    XmlNode tmpNode = XMLHelper.GetSonNodeByXpath(curNode, strXPath, "p", xmlNsDef, "a", xmlNsA);
                    string tmpRId = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "r:id");
                    if (tmpRId.Trim() == "" || XMLHelper.ResultIsNULL(tmpRId))
                    {
                        curResult = XMLHelper.GetTextAttrByNameAndNode(tmpNode, "action");
                        break;
                    }
                    relFile = FileSystemOperation.GetRelsFile(
                        xmlSlideFile);
                    xmlNS = "http://schemas.openxmlformats.org/package/2006/relationships";
                    strXPath =
                        "r:Relationships/r:Relationship[@Id='" +
                        tmpRId +
                        "']/@Target";
                    curResult = XMLHelper.GetXmlNodeTextByXPath(relFile, strXPath, "r", xmlNS);
                    strXPath = "a:r/a:rPr/a:hlinkClick[@r:id='" + tmpRId + "']";
                    XmlNodeList tmpNodeList = XMLHelper.GetSonNodeListByXpath(curNode, strXPath, "p", xmlNsDef, "a", xmlNsA, "r", xmlNsR);
                    curResult = curResult + "[";
                    foreach (XmlNode itaNode in tmpNodeList)
                    {
                        curResult = curResult + XMLHelper.ReadNodeText(itaNode.ParentNode.ParentNode, "");
                    }
                    curResult = curResult + "]";
                    break;
                case "ROCT":
                    strXPath = "a:tr";
                    curResult = XMLHelper.GetSonNodeListByXpath(tblNode, strXPath, "a", xmlNsA).Count.ToString();
                    break;
                // COCT counts the cells of the selected row, so merged layouts can give different
                // counts per row. ROCT counts every row of the table.
                case "COCT":
                    strXPath = "a:tr[" + rowance + "]/a:tc";
                    curResult = XMLHelper.GetSonNodeListByXpath(tblNode, strXPath, "a", xmlNsA).Count.ToString();
                    break;
                case "TBTW":
                    strXPath = "a:tblGrid/a:gridCol[" + colance + "]/@w";
                    curResult = XMLHelper.GetSonStringByXpath(tblNode, strXPath, "a", xmlNsA);
                    break;
                case "TBTH":
                    strXPath = "a:tr[" + rowance + "]/@h";
                    curResult = XMLHelper.GetSonStringByXpath(tblNode, strXPath, "a", xmlNsA);
                    break;
                case "MERG":
                    strXPath = "a:tr[" + rowance + "]/a:tc[" + colance + "]/@rowSpan";
                    curResult = XMLHelper.GetSonStringByXpath(tblNode, strXPath, "a", xmlNsA);
                    break;
                case "MECG":
                    strXPath = "a:tr[" + rowance + "]/a:tc[" + colance + "]/@gridSpan";
                    curResult = XMLHelper.GetSonStringByXpath(tblNode, strXPath, "a", xmlNsA);
                    break;
                case "MERD":
                    strXPath = "a:tr[" + rowance + "]/a:tc[" + colance + "]/@vMerge";
                    curResult = XMLHelper.GetSonStringByXpath(tblNode, strXPath, "a", xmlNsA);
                    break;
                case "MECD":
                    strXPath = "a:tr[" + rowance + "]/a:tc[" + colance + "]/@hMerge";
                    curResult = XMLHelper.GetSonStringByXpath(tblNode, strXPath, "a", xmlNsA);
                    break;
                case "TXML":
                    curResult = XMLHelper.GetXmlStringOutByNode(curNode);
                    break;

            }
            return curResult;
        }
        /// <summary>
        /// Maps an animation property code onto a Timing built by GetTimings. Most codes return a
        /// field captured there, and SQAN, SQND, HIDE and the XML cases read from timNode.
        /// </summary>
        private string GetTimingInfo(Timing curTiming, string propertyname, string longPath)
        {
            string curResult = "NONETimSHAP";
            string strXPath;
            XmlNode tmpNode;
            switch (propertyname)
            {
                case "SQNO": //ok 动画顺序
                    curResult = curTiming.timNo.ToString();
                    break;
                case "SQBH": 
                    curResult = curTiming.presetSubtype;
                    break;
                case "SQAN":
                    curResult = "NoNO";
                    strXPath = "p:childTnLst/p:animEffect";
                    tmpNode = XMLHelper.GetSonNodeByXpath(
                        curTiming.timNode, strXPath, "p", xmlNsDef);
                    if (tmpNode == null)
                    {
                        break;
                    }
                    curResult = XMLHelper.GetTextAttrByNameAndNode(
                        tmpNode, "transition") + "-" +
                        XMLHelper.GetTextAttrByNameAndNode(tmpNode, "filter");
                    break;
                case "SQBD": 
                    curResult = XMLHelper.GetXmlStringByNode(curTiming.timNode);
                    break;
                case "SQET":
                    curResult = curTiming.presetClass;
                    break;
                case "SQDE":
                    curResult = curTiming.presetID;
                    break;
                case "STRT":
                    curResult = curTiming.start;
                    break;
                case "SQNA":
                    curResult = curTiming.spid;
                    break;
                case "SQND":
                    strXPath = "p:subTnLst/p:audio/p:cMediaNode" +
                            "/p:tgtEl/p:sndTgt/@name";
                    curResult = XMLHelper.GetSonStringByXpath(curTiming.timNode,
                        strXPath, "p", xmlNsDef);
                    break;
                // For hide effects it appends the set behaviour's masterRel, giving for example
                // "hidden-sameClick". Other values are returned as read.
                case "HIDE":
                    strXPath = "p:subTnLst/p:set/p:to/p:strVal/@val";
                    curResult = XMLHelper.GetSonStringByXpath(curTiming.timNode,
                        strXPath, "p", xmlNsDef);
                    if (curResult == "hidden")
                    {
                        strXPath = "p:subTnLst/p:set/p:cBhvr" +
                            "/p:cTn/@masterRel";
                        curResult =
                            curResult + "-" + XMLHelper.GetSonStringByXpath(curTiming.timNode,
                            strXPath, "p", xmlNsDef);
                    }
                    break;
                case "TDUR": 
                    curResult = curTiming.dur;
                    break;
                case "DELY": 
                    curResult = curTiming.delay;
                    break;
                case "TXML":
                    curResult = GetXmlOuterValue(curTiming.timNode, longPath);
                    break; 
            }
            return curResult;
        }
        #endregion 获取ppt文件中的内容 

        #region 外接函数
        //DLL 获取PPT的Shap
        public string GetPPTShap(string path, int slideNo)
        {
            // Builds a tab-separated table of one slide's shapes, with a header row followed by
            // one row per filtered shape. slideNo is 1-based.
            System.Text.StringBuilder outResut = new System.Text.StringBuilder();
            if (!FileOpen(path))
            {
                return "出错";
            }
            // Indexes pptSlides directly, so slideNo must lie between 1 and the slide count.
            Slide curSld = pptSlides[slideNo - 1];
            Shape[] curShapes = GetShapes(curSld.sldFile);
            string wordSep = "\t";
            outResut.Append("Xno");
            outResut.Append(wordSep);
            outResut.Append("CId");
            outResut.Append(wordSep);
            outResut.Append("XType");
            outResut.Append(wordSep);
            outResut.Append("BName");
            outResut.Append(wordSep);
            outResut.Append("FSize");
            outResut.Append(wordSep);
            outResut.Append("AText");
            outResut.Append("\r\n");
            foreach (Shape curShape in curShapes)
            {
                outResut.Append(curShape.spNo);
                outResut.Append(wordSep);
                outResut.Append(curShape.spId);
                outResut.Append(wordSep); 
                outResut.Append(curShape.spType);
                outResut.Append(wordSep); 
                outResut.Append(curShape.spName);
                outResut.Append(wordSep); 
                outResut.Append(curShape.spSize);
                outResut.Append(wordSep);
                outResut.Append(curShape.spText);
                outResut.Append("\r\n");
            }
            FileClose();
            return outResut.ToString();
        }
        //DLL 用于读特殊格式
        public string GetMemo(string path, string pRange, string pProperty)
        {
            // Opens the package, answers a single range/property query through GetUserValue and
            // deletes the extracted folder before returning.
            if (!FileOpen(path))
            {
                return "出错！";
            }
            string curResult = GetUserValue(pRange, pProperty);
            FileClose();
            return curResult;
        }
        //DLL
        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList, string path)
        {
            // On a failed open it returns one copy of errInfo per requested item, so the result
            // always lines up with the input list.
            if (!FileOpen(path))
            {
                return StringOper.InitListByStr(paraPingItemList.Count, errInfo);
            }
            List<string> curResult = new List<string>();
            string tmpStr;
            foreach (PingFenItem p in paraPingItemList)
            {
                tmpStr = GetUserValue(p.pRange, p.pProperty);
                curResult.Add(tmpStr);
            }
            FileClose();
            return curResult;
        }
        //DLL
        public List<string> GetUserDataListByItemString(
            string path, string pingItemString, char split = '◎')
        {
            // Items are parsed from one string split on '◎' by default, and each item supplies its
            // own range and property code.
            List<PingFenItem> paraPingItemList =
                PingFenItem.GetPingItemListByStr(pingItemString, split);
            List<string> curResult = GetUserDataList(paraPingItemList, path);
            FileClose();
            return curResult;
        }
        #endregion 外接函数
    }
}
