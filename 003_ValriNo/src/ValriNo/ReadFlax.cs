/*
 * Answers coded queries about an XFL animation document by reading its DOMDocument.xml. FileOpen
 * produces that XML in a newly named folder beside the .fla, either by unzipping the .fla or by
 * having an external executable run a generated JSFL script that saves it, and then caches the
 * timeline layers in Layers. GetUserValue decodes a range string and a four-letter property code,
 * resolves a layer, frame and element, and returns an attribute, a computed number or a short
 * status text such as NoFrame. The public methods call FileOpen, run one or many queries against
 * the shared fields, and finish with FileClose.
 */
namespace ValriNo
{
    using Common;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// An instance keeps the state of one opened document in its fields. Opening another file
    /// replaces zipFilePath, flashXmlFile, isXmlFlash and Layers, so one instance serves one
    /// document at a time, and queries read whatever the last open stored.
    /// </summary>
    public class ReadFlax
    {
        /// <summary>
        /// Holds the same namespace text as the literal passed in most XPath calls below; in every
        /// call in this class the namespace is bound to the prefix f, which the built-in XPath
        /// expressions use.
        /// </summary>
        private const string xmlNsDef = "http://ns.adobe.com/xfl/2008/";
        /// <summary>
        /// Layer records in XML order, so Layers[i].layNo equals i. FileOpen sets it through
        /// GetLayers. It is null when the layer query returns null or finds no layers, and
        /// GetUserValue reports that as NoLayers.
        /// </summary>
        private Layer[] Layers;
        /// <summary>
        /// Recursion guard for the ALPH/ALPS and SLFT/STOP fallbacks. A case sets it before falling
        /// back, and ALPH, ALPS, SLFT and STOP fall back only while it is false. So when ALPH and
        /// ALPS fall back to each other, the chain stops after one extra call. GetUserDataList
        /// clears it before each item.
        /// </summary>
        private bool isSecond;
        /// <summary>
        /// Full path of DOMDocument.xml inside zipFilePath. Whether this file exists decides
        /// whether FileOpen succeeds, and most categories query it again by path.
        /// </summary>
        private string flashXmlFile = "";
        /// <summary>
        /// True after the unzip route and false after the executable route. Several SHAP, INST and
        /// TEXT cases use it to choose between matrix attributes (tx, ty, a, d) and other
        /// attributes such as left, top, l, t, w and h.
        /// </summary>
        private bool isXmlFlash = true;
        /// <summary>
        /// Working folder, written with forward slashes and a trailing slash. It receives the
        /// extracted or generated files and is the base path for the LIBR and FILE categories.
        /// </summary>
        private string zipFilePath = "";

        /// <summary>
        /// Prepares DOMDocument.xml for flaFileName and loads Layers. It returns true only when the
        /// XML file exists afterwards and no exception was raised. An empty flashExe selects the
        /// unzip route; any other value is started as the executable for the script route.
        /// </summary>
        private bool FileOpen(string flaFileName, string flashExe = "")
        {
            try
            {
                this.zipFilePath = Path.GetDirectoryName(flaFileName);
                // Builds a new folder name next to the source file. For D:\work\a.fla the result
                // is D:/work/FLAX, followed by the current minutes and seconds, the
                // StringOper.InitRandNum(15) text and a final slash.
                this.zipFilePath = this.zipFilePath.Replace(@"\", "/") + "/FLAX" + DateTime.Now.ToString("mmss") + StringOper.InitRandNum(15) + "/";
                this.flashXmlFile = this.zipFilePath + "DOMDocument.xml";
                if (flashExe == "")
                {
                    // The .fla is extracted as an archive straight into zipFilePath.
                    // DOMDocument.xml is then expected at the root of that folder, which is where
                    // flashXmlFile points.
                    new FileSystemOperation().UnZipFile(flaFileName, this.zipFilePath);
                    this.isXmlFlash = true;
                }
                else
                {
                    this.isXmlFlash = false;
                    // The script route writes its .jsfl file into this folder, so the folder has
                    // to exist before WriteFile runs.
                    FileSystemOperation.CreateFolderIfNotExist(this.zipFilePath);
                    string path = this.zipFilePath + "/fls2xml.jsfl";
                    // The lines of this template file become the body of the generated script. The
                    // template is read with the GB2312 encoding, and the script is written with
                    // the same encoding.
                    string templateFile = CommonData.dataPath + @"\zxrditdata\370089.rar";
                    StringBuilder builder = new StringBuilder();
                    // The order of the script matters. Its first statement opens the source
                    // document, the template lines follow, and its last statement saves the output
                    // panel text to flashXmlFile. The XML file is therefore the last thing the
                    // script writes.
                    builder.Append("fl.openDocument('");
                    builder.Append(WinFileName2JsflFile(flaFileName));
                    builder.Append("'); ");
                    builder.Append("\r\n");
                    List<string> list = FileSystemOperation.ReadMultiFileToList(templateFile, "GB2312");
                    for (int i = 0; i < (list.Count - 1); i++)
                    {
                        builder.Append(list[i]);
                        builder.Append("\r\n");
                    }
                    builder.Append("fl.outputPanel.save('");
                    builder.Append(WinFileName2JsflFile(this.flashXmlFile));
                    builder.Append("'); ");
                    FileSystemOperation.WriteFile(path, builder.ToString(), "GB2312");
                    // AdminRun starts the executable with the script path as its argument and
                    // returns without waiting for it. That is why the loop below polls for the
                    // output file.
                    AdminRun(flashExe, path);
                    int waitCount = 0;
                    // Polls once a second, at most 20 times, and then waits one more second in
                    // every case. If the file appears after 7 seconds, about 8 seconds pass here.
                    // If it never appears, about 21 seconds pass and the check below returns
                    // false.
                    while (!File.Exists(this.flashXmlFile) && (waitCount < 20))
                    {
                        waitCount++;
                        System.Threading.Thread.Sleep(1000);
                    }
                    System.Threading.Thread.Sleep(1000);
                }
                // Both routes meet here. A missing DOMDocument.xml means failure, and Layers is
                // not assigned on that path.
                if (!File.Exists(this.flashXmlFile))
                {
                    return false;
                }
                // Layers is filled only after the XML file exists, because GetLayers reads
                // flashXmlFile directly.
                this.Layers = this.GetLayers();
                return true;
            }
            catch
            {
            }
            return false;
        }

        private static string WinFileName2JsflFile(string winFile)
        {
            string fileName = winFile.Replace(":", "|").Replace(@"\", "/");
            return ("file:///" + fileName);
        }

        /// <summary>
        /// Starts appExe, adding args only when it is not empty, and does not wait for the process
        /// to finish. A start failure is shown in a message box and otherwise ignored, so FileOpen
        /// notices it only because the output file never appears.
        /// </summary>
        private static void AdminRun(string appExe, string args = "")
        {
            Process process = new Process();
            try
            {
                process.StartInfo.FileName = appExe;
                if (args != "")
                {
                    process.StartInfo.Arguments = args;
                }
                process.Start();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Ends a session. With noDel 0 it deletes zipFilePath through
        /// FileSystemOperation.DeleteFile; any other value keeps the folder. In both cases it calls
        /// CloseRunApp with flash. GetUserDataList passes 0, while GetFlaLayers and GetMemo pass 1.
        /// </summary>
        private void FileClose(int noDel = 0)
        {
            if (noDel == 0)
            {
                FileSystemOperation.DeleteFile(this.zipFilePath);
            }
            FileSystemOperation.CloseRunApp("flash");
        }

        /// <summary>
        /// Reads the DOMLayer elements into Layer records. Each record gets its position as layNo,
        /// plus copies of the name, color, locked, autoNamed, layerType and animationType
        /// attributes. Layers of every DOMTimeline under timelines are joined in document order, so
        /// with more than one timeline layNo keeps counting across them.
        /// </summary>
        private Layer[] GetLayers()
        {
            string xpath = "f:DOMDocument/f:timelines/f:DOMTimeline/f:layers/f:DOMLayer";
            XmlNodeList list = XMLHelper.GetXmlNodeListByXpath(this.flashXmlFile, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
            if (list == null)
            {
                return null;
            }
            Layer[] layerArray = new Layer[list.Count];
            // Holds the final type of the previous layer, including inferred types, so the
            // inference below looks back exactly one layer.
            string lastLayerType = "normal";
            for (int i = 0; i < list.Count; i++)
            {
                layerArray[i] = new Layer();
                layerArray[i].layNode = list[i];
                layerArray[i].layNo = i;
                layerArray[i].layName = XMLHelper.GetTextAttrByNameAndNode(list[i], "name");
                layerArray[i].layColor = XMLHelper.GetTextAttrByNameAndNode(list[i], "color");
                layerArray[i].layLocked = XMLHelper.GetTextAttrByNameAndNode(list[i], "locked");
                // When ResultIsNULL reports no locked value, false is stored, so LOCK queries and
                // the GetFlaLayers table still get text.
                if (XMLHelper.ResultIsNULL(layerArray[i].layLocked))
                {
                    layerArray[i].layLocked = "false";
                }
                layerArray[i].layAutoNamed = XMLHelper.GetTextAttrByNameAndNode(list[i], "autoNamed");
                layerArray[i].layType = XMLHelper.GetTextAttrByNameAndNode(list[i], "layerType");
                // A layer without layerType is normal, unless the previous layer is a guide or
                // mask and this layer names that previous layer as its parent. For example, layer
                // 2 has layerType mask, and layer 3 has no layerType and parentLayerIndex 2, so
                // layer 3 becomes masked. Layer 4 with parentLayerIndex 2 stays normal, because
                // lastLayerType is then masked, not mask.
                if (XMLHelper.ResultIsNULL(layerArray[i].layType))
                {
                    string parentIndex = XMLHelper.GetTextAttrByNameAndNode(list[i], "parentLayerIndex");
                    layerArray[i].layType = "normal";
                    if (lastLayerType == "guide")
                    {
                        // parentLayerIndex is compared with i - 1 as text, so only the exact
                        // decimal form of the previous index matches.
                        if (parentIndex == (i - 1).ToString())
                        {
                            layerArray[i].layType = "guided";
                        }
                    }
                    if (lastLayerType == "mask")
                    {
                        if (parentIndex == (i - 1).ToString())
                        {
                            layerArray[i].layType = "masked";
                        }
                    }
                }
                lastLayerType = layerArray[i].layType;
                layerArray[i].layAnimationType = XMLHelper.GetTextAttrByNameAndNode(list[i], "animationType");
            }
            // An empty node list yields null rather than an empty array, so callers detect the
            // no-layer case with a single null test on Layers.
            if (list.Count == 0)
            {
                return null;
            }
            return layerArray;
        }

        /// <summary>
        /// Returns the first layer whose name, after StringOper.DelSpace, equals lyName0 after the
        /// same treatment. Duplicate names resolve to the lowest layNo, and null is returned when
        /// nothing matches.
        /// </summary>
        private Layer GetLayerByName(string lyName0)
        {
            string str = StringOper.DelSpace(lyName0);
            foreach (Layer layer in this.Layers)
            {
                if (StringOper.DelSpace(layer.layName) == str)
                {
                    return layer;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the DOMFrame children of the layer node again on every call and returns them in
        /// XML order, with fmArrId as the position. It returns null for a null layer or a null node
        /// list; an empty list gives an empty array.
        /// </summary>
        private Frame[] GetFrames(Layer tmpLayer)
        {
            if (tmpLayer == null)
            {
                return null;
            }
            XmlNodeList list = XMLHelper.GetSonNodeListByXpath(tmpLayer.layNode, "f:frames/f:DOMFrame", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
            if (list == null)
            {
                return null;
            }
            Frame[] frameArray = new Frame[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                frameArray[i] = new Frame();
                frameArray[i].fmNode = list[i];
                frameArray[i].fmArrId = i;
                frameArray[i].fmIndex = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(list[i], "index"));
                frameArray[i].fmDuration = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(list[i], "duration"));
                // A duration of zero or less is stored as 1, so every frame covers at least the
                // timeline position at its own index.
                if (frameArray[i].fmDuration <= 0)
                {
                    frameArray[i].fmDuration = 1;
                }
            }
            return frameArray;
        }

        /// <summary>
        /// Convenience overload that parses the layer's frames afresh and searches them; nothing is
        /// cached between calls.
        /// </summary>
        private Frame GetFrameByNo(int fmNo, Layer tmpLayer)
        {
            Frame[] frames = this.GetFrames(tmpLayer);
            return this.GetFrameByNo(fmNo, frames);
        }

        /// <summary>
        /// Returns the first frame whose span contains fmNo. A frame with index 10 and duration 5
        /// covers positions 10 to 14, so fmNo 14 matches it and fmNo 15 moves on to the next frame
        /// or ends as null. fmNo is zero-based, like the index attribute.
        /// </summary>
        private Frame GetFrameByNo(int fmNo, Frame[] frames)
        {
            if (frames == null)
            {
                return null;
            }
            foreach (Frame frame in frames)
            {
                if ((fmNo >= frame.fmIndex) && (fmNo < (frame.fmIndex + frame.fmDuration)))
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// Evaluates one query. parRange starts with a four-letter category, followed by two layer
        /// digits at positions 4-5 and two frame characters at 6-7. When position 4 holds A, M or
        /// N, a layer name follows from position 8. Text after a bar selects an instance or gives a
        /// path. propertyname0 is a code of at least four letters. Failures come back as status
        /// text, and combinations without a case return the initial NONE.
        /// </summary>
        private string GetUserValue(string parRange, string propertyname0)
        {
            string tempValue;
            string result = "NONE";
            // rangeHead and rangeTail are the two sides of the bar, as produced by
            // StringOper.GetLeftStr and GetRightStrDel. INST uses rangeTail as a library item
            // name, and the TXML cases pass it as a path to GetXmlOuterValue.
            string rangeHead = StringOper.GetLeftStr(parRange.Trim(), "|");
            string rangeTail = StringOper.GetRightStrDel(parRange.Trim(), "|");
            string instanceKey = "0";
            // instanceKey stays 0 unless the bar appears after the first character. It is
            // uppercased, so the A and R prefixes match in either case, while rangeTail keeps its
            // original case for name matching.
            if (parRange.IndexOf("|") > 0)
            {
                instanceKey = StringOper.GetRightStr(parRange.Trim().ToUpper(), "|");
            }
            string category = (rangeHead.Length >= 4) ? rangeHead.Substring(0, 4) : "";
            string property = propertyname0.Trim().ToUpper();
            // The early exits run in this order: a property shorter than four characters gives
            // NONE, a missing layer array gives NoLayers, and a head shorter than four characters
            // gives NONE.
            if (property.Length < 4)
            {
                return result;
            }
            if (this.Layers == null)
            {
                return "NoLayers";
            }
            if (rangeHead.Length < 4)
            {
                return result;
            }
            int layerNo = 0;
            int frameNo = 0;
            // Layer digits are read only when the head is longer than five characters; otherwise
            // layer 0 is used. For example, LAYR03 selects layer 3, and if only three layers exist
            // the result is NOLayer*3.
            if (rangeHead.Length > 5)
            {
                layerNo = StringOper.ObjectToInt(rangeHead.Substring(4, 2));
                if (layerNo >= this.Layers.Length)
                {
                    return ("NOLayer*" + layerNo);
                }
            }
            // This is the layer every category uses unless the A, M or N form below replaces it.
            Layer layer = this.Layers[layerNo];
            // Form A selects a layer by its name, read from position 8, and records that layer's
            // number. In FRAMA012Title the name is Title and the frame characters are 12. An
            // unknown name gives NOLayerByName.
            if ((rangeHead.Length > 7) && (rangeHead.Substring(4, 1) == "A"))
            {
                string lyName0 = rangeHead.Trim().Substring(8);
                layer = this.GetLayerByName(lyName0);
                if (layer == null)
                {
                    return "NOLayerByName";
                }
                layerNo = layer.layNo;
            }
            // Form M finds the named layer and then uses the layer one index before it; a named
            // layer at index 0 gives NOLayerByNameM. If Title is layer 4, FRAMM001Title queries
            // layer 3.
            if ((rangeHead.Length > 7) && (rangeHead.Substring(4, 1) == "M"))
            {
                string nextLayerName = rangeHead.Trim().Substring(8);
                layer = this.GetLayerByName(nextLayerName);
                if (layer == null)
                {
                    return "NOLayerByName";
                }
                layerNo = layer.layNo - 1;
                if (layerNo < 0)
                {
                    return "NOLayerByNameM";
                }
                layer = this.Layers[layerNo];
            }
            // Form N uses the layer one index after the named layer, and gives NOLayerByNameN when
            // the named layer is the last one in Layers.
            if ((rangeHead.Length > 7) && (rangeHead.Substring(4, 1) == "N"))
            {
                string prevLayerName = rangeHead.Trim().Substring(8);
                layer = this.GetLayerByName(prevLayerName);
                if (layer == null)
                {
                    return "NOLayerByName";
                }
                layerNo = layer.layNo + 1;
                if (layerNo >= this.Layers.Length)
                {
                    return "NOLayerByNameN";
                }
                layer = this.Layers[layerNo];
            }
            // Only heads longer than seven characters carry frame characters. Two digits give
            // frames 1 to 99 directly. A letter A to N at position 6 maps to 100, 110 and so on up
            // to 230, and the digit at position 7 is added, so 12 gives 12 and B4 gives 100 + 10 +
            // 4 = 114.
            if (rangeHead.Length > 7)
            {
                frameNo = StringOper.ObjectToInt(rangeHead.Substring(6, 2));
                int letterIndex = "ABCDEFGHIJKLMN".IndexOf(rangeHead.Substring(6, 1));
                if (letterIndex >= 0)
                {
                    frameNo = 100 + (letterIndex * 10) + StringOper.ObjectToInt(rangeHead.Substring(7, 1));
                }
            }
            if (layerNo <= 0)
            {
                layerNo = 0;
            }
            // The range counts frames from 1, while the DOMFrame index counts from 0, so frame 12
            // becomes position 11. A missing or zero frame number also ends up at position 0 after
            // the clamp.
            frameNo--;
            if (frameNo < 0)
            {
                frameNo = 0;
            }
            // frameByNo can be null. FRAM, SHAP, INST and TEXT test it and return their own status
            // text; the other categories never read it.
            Frame frameByNo = this.GetFrameByNo(frameNo, layer);
            string xpath = "";
            XmlNode node = null;
            string attrName = "";
            double numValue = 0.0;
            switch (category)
            {
                case "HEAD":
                    xpath = "f:DOMDocument";
                    // HEAD reads the document root element once, for the attribute codes below.
                    // LIBR, LYCT and LAYS do not use this node.
                    node = XMLHelper.GetXmlNodeByXpath(this.flashXmlFile, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                    switch (property)
                    {
                        // Lists the library as one string: each bitmap name is prefixed with -M_
                        // and each symbol include href with -S_. One bitmap and one symbol might
                        // give -M_bg.png-S_Ball.xml.
                        case "LIBR":
                            {
                                StringBuilder builder = new StringBuilder();
                                xpath = "f:DOMDocument/f:media/f:DOMBitmapItem";
                                XmlNodeList bitmapNodes = XMLHelper.GetXmlNodeListByXpath(this.flashXmlFile, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                foreach (XmlNode bitmapNode in bitmapNodes)
                                {
                                    string bitmapName = XMLHelper.GetTextAttrByNameAndNode(bitmapNode, "name");
                                    builder.Append("-M_" + bitmapName);
                                }
                                xpath = "f:DOMDocument/f:symbols/f:Include";
                                XmlNodeList symbolNodes = XMLHelper.GetXmlNodeListByXpath(this.flashXmlFile, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                foreach (XmlNode symbolNode in symbolNodes)
                                {
                                    string href = XMLHelper.GetTextAttrByNameAndNode(symbolNode, "href");
                                    builder.Append("-S_" + href);
                                }
                                result = builder.ToString();
                                break;
                            }
                        case "TXML":
                            result = this.GetXmlOuterValue(node, rangeTail);
                            break;

                        // When ResultIsNULL reports no value, these codes fall back to fixed
                        // texts: 400 for height, 550 for width, #FFFFFF for the background and 24
                        // for the frame rate. So they return something even when the root has no
                        // such attribute.
                        case "HIGT":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "height");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "400";
                            }
                            break;

                        case "WITH":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "width");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "550";
                            }
                            break;

                        case "CLOR":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "backgroundColor");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "#FFFFFF";
                            }
                            break;

                        case "RATE":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "frameRate");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "24";
                            }
                            break;

                        // Layer count as cached at open time, which includes layers from every
                        // timeline that GetLayers read.
                        case "LYCT":
                            result = this.Layers.Length.ToString();
                            break;

                        // Layer names, each followed by a dash; two layers give Layer 1-Layer 2-.
                        case "LAYS":
                            {
                                result = "";
                                Layer[] layers = this.Layers;
                                for (int i = 0; i < layers.Length; i++)
                                {
                                    Layer listedLayer = layers[i];
                                    result = result + listedLayer.layName + "-";
                                }
                                break;
                            }
                    }
                    break;

                case "LAYR":
                    switch (property)
                    {
                        // Failed lookups by name, or by a number beyond the array, return a status
                        // string before this point, so EXIST indicates that a layer was resolved.
                        case "EXIS":
                            result = "EXIST";
                            break;

                        case "TYPE":
                            result = layer.layType;
                            break;

                        case "LYNO":
                            result = layer.layNo.ToString();
                            break;

                        case "VISB":
                            result = XMLHelper.GetTextAttrByNameAndNode(layer.layNode, "visible");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "true";
                            }
                            break;

                        // Length of the layer's timeline: start index plus duration of its last
                        // DOMFrame, so index 20 with duration 4 gives 24. No frame list, or an
                        // empty one, gives 0.
                        case "FRCT":
                            {
                                Frame[] layerFrames = this.GetFrames(layer);
                                if (layerFrames == null)
                                {
                                    return "0";
                                }
                                if (layerFrames.Length < 1)
                                {
                                    return "0";
                                }
                                Frame lastFrame = layerFrames[layerFrames.Length - 1];
                                result = (lastFrame.fmIndex + lastFrame.fmDuration).ToString();
                                break;
                            }
                        // Compares this layer's FRCT with the FRCT of another layer. That layer's
                        // number is taken from positions 6-7 of parRange, or 01 when parRange is
                        // six characters or shorter, so LAYR0305 compares layer 3 with layer 5.
                        // The result is 1, -1 or 0 when the first timeline is longer, shorter or
                        // equal.
                        case "COCT":
                            {
                                string compareRange = parRange.Substring(0, 4) + "01";
                                if (parRange.Length > 6)
                                {
                                    compareRange = parRange.Substring(0, 4) + parRange.Substring(6, 2);
                                }
                                // Both counts come from recursive GetUserValue calls, so they go
                                // through the same parsing and early exits as a direct FRCT query.
                                int ownCount = StringOper.ObjectToInt(this.GetUserValue(parRange, "FRCT"));
                                int otherCount = StringOper.ObjectToInt(this.GetUserValue(compareRange, "FRCT"));
                                if (ownCount > otherCount)
                                {
                                    result = "1";
                                }
                                else if (ownCount < otherCount)
                                {
                                    result = "-1";
                                }
                                else
                                {
                                    result = "0";
                                }
                                break;
                            }
                        case "NAME":
                            result = layer.layName;
                            break;

                        case "LOCK":
                            result = layer.layLocked;
                            break;

                        case "CLOR":
                            result = layer.layColor;
                            break;

                        case "PLNO":
                            result = XMLHelper.GetTextAttrByNameAndNode(layer.layNode, "parentLayerIndex");
                            break;

                        case "ANIM":
                            result = layer.layAnimationType;
                            break;

                        // Counts DOMFrame elements rather than timeline positions. Frames at index
                        // 0 with duration 10 and at index 10 with duration 5 give KCNT 2 but FRCT
                        // 15.
                        case "KCNT":
                            result = XMLHelper.GetSonNodeListByXpath(layer.layNode, "f:frames/f:DOMFrame", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0").Count.ToString();
                            break;

                        case "TXML":
                            result = this.GetXmlOuterValue(layer.layNode, rangeTail);
                            break;
                    }
                    break;

                case "FRAM":
                    // FRAM needs a frame that covers the requested position; otherwise NoFrame is
                    // returned before any property code is examined.
                    if (frameByNo == null)
                    {
                        return "NoFrame";
                    }
                    switch (property)
                    {
                        case "INFO":
                            // A fixed label followed by fmArrId, a comma and fmIndex; the third
                            // frame, starting at position 30, ends in 2,30.
                            result = "帧名称" + frameByNo.fmArrId + "," + frameByNo.fmIndex;
                            break;

                        case "TYPE":
                            result = layer.layType;
                            break;

                        case "SDNA":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "soundName");
                            break;

                        case "SDEF":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "soundEffect");
                            break;

                        case "SDSY":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "soundSync");
                            break;

                        case "SDLM":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "soundLoopMode");
                            break;

                        case "SDLP":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "soundLoop");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "false";
                            }
                            break;

                        case "ARNO":
                            result = frameByNo.fmArrId.ToString();
                            break;

                        case "SCPT":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "actionScript");
                            break;

                        case "ANTP":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "tweenType");
                            break;

                        // Reduced to True or False. It is True when the acceleration attribute has
                        // a value that is neither 0 nor false, whatever its letter case.
                        case "CUEA":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "acceleration");
                            if ((!XMLHelper.ResultIsNULL(result) && (result != "0")) && (result.ToLower() != "false"))
                            {
                                result = "True";
                            }
                            else
                            {
                                result = "False";
                            }
                            break;

                        // Returns the acceleration with its sign flipped after
                        // StringOper.ObjectToInt, so 40 gives -40 and -25 gives 25.
                        case "TWEA":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "acceleration");
                            result = (0 - StringOper.ObjectToInt(result)).ToString();
                            break;

                        case "STBL":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "shapeTweenBlend");
                            break;

                        case "ROTA":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "motionTweenRotate");
                            break;

                        case "ROTM":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "motionTweenRotateTimes");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "0";
                            }
                            break;

                        case "MTSC":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "motionTweenScale");
                            break;

                        case "TOTP":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "motionTweenOrientToPath");
                            break;

                        case "SYNC":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "motionTweenSync");
                            break;

                        case "MTSN":
                            result = XMLHelper.GetTextAttrByNameAndNode(frameByNo.fmNode, "motionTweenSnap");
                            break;

                        case "ANST":
                            result = frameByNo.fmIndex.ToString();
                            break;

                        case "ANDU":
                            result = frameByNo.fmDuration.ToString();
                            break;

                        // Reads the strength attribute of the TimeMap in the frame's motion XML;
                        // no default is applied.
                        case "TSTR":
                            xpath = "f:motionObjectXML/f:AnimationCore/f:TimeMap/@strength";
                            result = XMLHelper.GetSonStringByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                            break;

                        // Returns the frame's script after StringOper.DelSpecialChar and then
                        // DelSpace have been applied, in that order.
                        case "CODE":
                            result = XMLHelper.GetSonStringByXpath(frameByNo.fmNode, "f:Actionscript/f:script", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                            result = StringOper.DelSpace(StringOper.DelSpecialChar(result));
                            break;

                        // ELST and ELEM both begin with elementcount: and the child count of the
                        // frame's elements node. ELST then appends each child's element name and
                        // ELEM each child's XML text, all separated by dashes, for example
                        // elementcount:2-DOMShape-DOMSymbolInstance.
                        case "ELST":
                            {
                                xpath = "f:elements";
                                XmlNode elementsNode = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                result = "elementcount:" + elementsNode.ChildNodes.Count;
                                foreach (XmlNode element in elementsNode.ChildNodes)
                                {
                                    result = result + "-" + element.Name;
                                }
                                break;
                            }
                        case "ELEM":
                            {
                                xpath = "f:elements";
                                XmlNode elementsNode = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                result = "elementcount:" + elementsNode.ChildNodes.Count;
                                foreach (XmlNode element in elementsNode.ChildNodes)
                                {
                                    result = result + "-" + XMLHelper.GetXmlStringOutByNode(element);
                                }
                                break;
                            }
                        case "TXML":
                            result = this.GetXmlOuterValue(frameByNo.fmNode, rangeTail);
                            break;
                    }
                    break;

                // SHAP works on the first DOMShape among the frame's elements and returns NoFrame4
                // or NoShape when the frame or the shape is missing. Before the property switch it
                // derives a bounding box from the edges text, which LEFT, TOPP, WITH and HIGT use.
                case "SHAP":
                    {
                        if (frameByNo == null)
                        {
                            return "NoFrame4";
                        }
                        xpath = "f:elements/f:DOMShape";
                        node = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                        if (node == null)
                        {
                            return "NoShape";
                        }
                        numValue = 0.0;
                        string edges = XMLHelper.GetSonStringByXpath(node, "f:edges/f:Edge/@edges", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                        // The edges text is turned into a bar-separated list. Double spaces are
                        // replaced by single ones in one pass, S2 is removed, and spaces and !
                        // become bars. For !100 200|300 400 this gives an empty first part
                        // followed by 100, 200, 300 and 400, which is why coordinates are read
                        // from index 1.
                        string[] edgeParts = edges.Replace("  ", " ").Replace("S2", "").Replace(" ", "|").Replace("!", "|").Split(new char[] { '|' });
                        int minX = 0;
                        int maxX = 0;
                        int minY = 0;
                        int maxY = 0;
                        // The box is computed only when there are at least 15 parts; otherwise all
                        // four bounds stay 0. Odd indices are taken as x and the following even
                        // index as y, each converted with StringOper.ObjectToInt.
                        if (edgeParts.Length >= 15)
                        {
                            minX = StringOper.ObjectToInt(edgeParts[1]);
                            maxX = minX;
                            minY = StringOper.ObjectToInt(edgeParts[2]);
                            maxY = minY;
                            for (int j = 1; j < edgeParts.Length; j += 2)
                            {
                                int coord = StringOper.ObjectToInt(edgeParts[j]);
                                if (coord < minX)
                                {
                                    minX = coord;
                                }
                                if (coord > maxX)
                                {
                                    maxX = coord;
                                }
                                if ((j + 1) < edgeParts.Length)
                                {
                                    coord = StringOper.ObjectToInt(edgeParts[j + 1]);
                                    if (coord < minY)
                                    {
                                        minY = coord;
                                    }
                                    if (coord > maxY)
                                    {
                                        maxY = coord;
                                    }
                                }
                            }
                        }
                        switch (property)
                        {
                            case "CLOR":
                                result = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(node, "f:fills", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0"));
                                break;

                            case "STRK":
                                result = XMLHelper.GetXmlStringOutByNode(XMLHelper.GetSonNodeByXpath(node, "f:strokes/f:StrokeStyle", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0"));
                                break;

                            // The matrix codes take the attribute name from the end of the code
                            // through StringOper.GetRightStr: MATX and MATY use two characters and
                            // the others one, lowercased, so the names read are tx, ty, a, b, c or
                            // d. When ResultIsNULL reports no value the answer is 0.
                            case "MATX":
                            case "MATY":
                            case "MATA":
                            case "MATB":
                            case "MATC":
                            case "MATD":
                                if ((property == "MATX") || (property == "MATY"))
                                {
                                    attrName = StringOper.GetRightStr(property, 2).ToLower();
                                }
                                else
                                {
                                    attrName = StringOper.GetRightStr(property, 1).ToLower();
                                }
                                result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + attrName, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "0";
                                }
                                break;

                            case "TXML":
                                result = this.GetXmlOuterValue(node, rangeTail);
                                break;

                            // With more than 15 edge parts on the unzip route, LEFT is the
                            // smallest x divided by 20.0 plus the matrix tx, taken as 0 when
                            // absent. minX 200 and tx 15.5 give 10 + 15.5 = 25.5. Exactly 15
                            // parts, or the script route, read the left attribute instead, and an
                            // empty result becomes 0.
                            case "LEFT":
                                if ((edgeParts.Length > 15) && this.isXmlFlash)
                                {
                                    tempValue = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@tx", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                    if (XMLHelper.ResultIsNULL(tempValue))
                                    {
                                        numValue = 0.0;
                                    }
                                    else
                                    {
                                        numValue = StringOper.ObjectToNum(tempValue);
                                    }
                                    result = ((minX / 20.0) + numValue).ToString();
                                }
                                else
                                {
                                    result = XMLHelper.GetTextAttrByNameAndNode(node, "left");
                                }
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "0";
                                }
                                break;

                            // TOPP mirrors LEFT with the smallest y, the matrix ty and the top
                            // attribute.
                            case "TOPP":
                                if ((edgeParts.Length > 15) && this.isXmlFlash)
                                {
                                    tempValue = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@ty", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                    if (XMLHelper.ResultIsNULL(tempValue))
                                    {
                                        numValue = 0.0;
                                    }
                                    else
                                    {
                                        numValue = StringOper.ObjectToNum(tempValue);
                                    }
                                    result = ((minY / 20.0) + numValue).ToString();
                                }
                                else
                                {
                                    result = XMLHelper.GetTextAttrByNameAndNode(node, "top");
                                }
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "0";
                                }
                                break;

                            // Centre point from two recursive queries on the same range: a LEFT of
                            // 25.5 and a WITH of 50 give 25.5 + 25 = 50.5. CTOP does the same with
                            // TOPP and HIGT.
                            case "CLFT":
                                numValue = StringOper.ObjectToNum(this.GetUserValue(parRange, "LEFT")) + (StringOper.ObjectToNum(this.GetUserValue(parRange, "WITH")) / 2.0);
                                result = numValue.ToString();
                                break;

                            case "CTOP":
                                numValue = StringOper.ObjectToNum(this.GetUserValue(parRange, "TOPP")) + (StringOper.ObjectToNum(this.GetUserValue(parRange, "HIGT")) / 2.0);
                                result = numValue.ToString();
                                break;

                            // Width is the x extent divided by 20.0 and multiplied by the matrix
                            // scale a, taken as 1.0 when absent. minX 200, maxX 2200 and a of 0.5
                            // give 2000 / 20 * 0.5 = 50. Without more than 15 parts, or on the
                            // script route, it is the width attribute with no default.
                            case "WITH":
                                if ((edgeParts.Length > 15) && this.isXmlFlash)
                                {
                                    result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@a", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                    if (XMLHelper.ResultIsNULL(result))
                                    {
                                        result = "1.0";
                                    }
                                    numValue = StringOper.ObjectToNum(result);
                                    result = (((maxX - minX) / 20.0) * numValue).ToString();
                                }
                                else
                                {
                                    result = XMLHelper.GetTextAttrByNameAndNode(node, "width");
                                }
                                break;

                            // HIGT mirrors WITH with the y extent, the matrix d and the height
                            // attribute.
                            case "HIGT":
                                if ((edgeParts.Length > 15) && this.isXmlFlash)
                                {
                                    result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@d", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                    if (XMLHelper.ResultIsNULL(result))
                                    {
                                        result = "1.0";
                                    }
                                    numValue = StringOper.ObjectToNum(result);
                                    result = (((maxY - minY) / 20.0) * numValue).ToString();
                                }
                                else
                                {
                                    result = XMLHelper.GetTextAttrByNameAndNode(node, "height");
                                }
                                break;
                        }
                        break;
                    }

                // INST works on one symbol or bitmap instance in the frame. It returns NoFrame5
                // when no frame covers the position and NoInstance5 when the selection below finds
                // nothing.
                case "INST":
                    {
                        if (frameByNo == null)
                        {
                            return "NoFrame5";
                        }
                        // instanceKey selects the instance. A key of 0 or one starting with R
                        // queries every DOMSymbolInstance and DOMBitmapInstance in the elements.
                        // An A prefix matches libraryItemName against rangeTail without its first
                        // character, so a tail of ABall matches Ball. Any other key is placed as
                        // an XPath predicate, so 2 becomes
                        // DOMSymbolInstance[2]|DOMBitmapInstance[2].
                        if ((instanceKey == "0") || (instanceKey.Substring(0, 1) == "R"))
                        {
                            xpath = "f:elements/f:DOMSymbolInstance|f:elements/f:DOMBitmapInstance";
                        }
                        else if (instanceKey.Substring(0, 1) == "A")
                        {
                            xpath = "f:elements/f:DOMSymbolInstance[@libraryItemName='" + rangeTail.Substring(1) + "']|f:elements/f:DOMBitmapInstance[@libraryItemName='" + rangeTail.Substring(1) + "']";
                        }
                        else
                        {
                            xpath = "f:elements/f:DOMSymbolInstance[" + instanceKey + "]|f:elements/f:DOMBitmapInstance[" + instanceKey + "]";
                        }
                        numValue = 0.0;
                        node = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                        // libraryItemName is read up front because INFO, NAME and the bitmap
                        // lookup in WITH and HIGT need it.
                        string itemName = XMLHelper.GetTextAttrByNameAndNode(node, "libraryItemName");
                        if (node == null)
                        {
                            return "NoInstance5";
                        }
                        switch (property)
                        {
                            case "INFO":
                                result = itemName;
                                break;

                            case "MATX":
                            case "MATY":
                            case "MATA":
                            case "MATB":
                            case "MATC":
                            case "MATD":
                                if ((property == "MATX") || (property == "MATY"))
                                {
                                    attrName = StringOper.GetRightStr(property, 2).ToLower();
                                }
                                else
                                {
                                    attrName = StringOper.GetRightStr(property, 1).ToLower();
                                }
                                result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + attrName, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "0";
                                }
                                break;

                            // Position comes from the instance matrix: tx or ty on the unzip
                            // route, l or t on the script route. When ResultIsNULL reports no
                            // value the answer is 0.
                            case "LEFT":
                            case "TOPP":
                                if (this.isXmlFlash)
                                {
                                    attrName = (property == "LEFT") ? "tx" : "ty";
                                }
                                else
                                {
                                    attrName = (property == "LEFT") ? "l" : "t";
                                }
                                result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + attrName, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "0";
                                }
                                break;

                            // Centre point of the instance: position plus half the size, each from
                            // a recursive query on the same range.
                            case "CLFT":
                            case "CTOP":
                                {
                                    string posProperty = (property == "CLFT") ? "LEFT" : "TOPP";
                                    string sizeProperty = (property == "CLFT") ? "WITH" : "HIGT";
                                    numValue = StringOper.ObjectToNum(this.GetUserValue(parRange, posProperty)) + (StringOper.ObjectToNum(this.GetUserValue(parRange, sizeProperty)) / 2.0);
                                    result = numValue.ToString();
                                    break;
                                }
                            // On the unzip route, size is frameRight or frameBottom of a library
                            // bitmap, times quality / 1000, times the instance scale a or d (1.0
                            // when absent); a quality below 1 counts as 50. frameRight 4000,
                            // quality 50 and scale 1.0 give 4000 * 50 / 1000 * 1.0 = 200. On the
                            // script route it is the matrix w or h.
                            case "WITH":
                            case "HIGT":
                                if (this.isXmlFlash)
                                {
                                    string sizeAttr = (property == "WITH") ? "frameRight" : "frameBottom";
                                    string scaleAttr = (property == "WITH") ? "a" : "d";
                                    result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + scaleAttr, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                    if (XMLHelper.ResultIsNULL(result))
                                    {
                                        result = "1.0";
                                    }
                                    // The bitmap is searched in the whole document by substring
                                    // match on its name, so a name containing either the
                                    // instance's item name or the layer name qualifies, and the
                                    // node GetXmlNodeByXpath returns is used.
                                    xpath = "f:DOMDocument/f:media/f:DOMBitmapItem[contains(@name,'" + itemName + "') or contains(@name,'" + layer.layName + "')]";
                                    XmlNode bitmapNode = XMLHelper.GetXmlNodeByXpath(this.flashXmlFile, xpath, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                    int quality = StringOper.ObjectToInt(XMLHelper.GetTextAttrByNameAndNode(bitmapNode, "quality"));
                                    if (quality < 1)
                                    {
                                        quality = 50;
                                    }
                                    double size = StringOper.ObjectToNum(XMLHelper.GetTextAttrByNameAndNode(bitmapNode, sizeAttr));
                                    size = size * quality / 1000.0 * StringOper.ObjectToNum(result);
                                    result = StringOper.ObjectToString(size);
                                }
                                else
                                {
                                    attrName = (property == "WITH") ? "w" : "h";
                                    result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + attrName, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                }
                                break;

                            // Raw scale factor a or d from the instance matrix, 1.0 when absent;
                            // RWTH and RHGT divide these values.
                            case "OWTH":
                            case "OHGT":
                                attrName = (property == "OWTH") ? "a" : "d";
                                result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + attrName, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "1.0";
                                }
                                break;

                            // Ratio of two scale factors. The numerator queries rangeHead without
                            // a bar, so the default instance is used. The denominator queries a
                            // range made from rangeHead's first five characters,
                            // StringOper.GetRightFixLength of the key after its first letter with
                            // length 3, and rangeHead from position 8. A zero divisor becomes 1,
                            // so 1.5 over 0.75 gives 2 and 1.5 over 0 gives 1.5.
                            case "RWTH":
                            case "RHGT":
                                {
                                    string originProperty = (property == "RWTH") ? "OWTH" : "OHGT";
                                    result = this.GetUserValue(rangeHead, originProperty);
                                    tempValue = StringOper.GetRightFixLength(instanceKey.Substring(1), 3);
                                    tempValue = rangeHead.Substring(0, 5) + tempValue + rangeHead.Substring(8);
                                    tempValue = this.GetUserValue(tempValue, originProperty);
                                    double divisor = StringOper.ObjectToNum(tempValue);
                                    if (divisor == 0.0)
                                    {
                                        divisor = 1.0;
                                    }
                                    result = (StringOper.ObjectToNum(result) / divisor).ToString();
                                    break;
                                }
                            case "TYPE":
                                result = node.Name;
                                break;

                            case "NAME":
                                result = itemName;
                                break;

                            // Tries alphaMultiplier first and, if it is a number, returns it times
                            // 100 straight away, so 0.35 gives 35. Otherwise colorAlphaPercent is
                            // used. If that is not a number either and isSecond is still false,
                            // the flag is set and the motion-based ALPS value is returned instead.
                            case "ALPH":
                                result = XMLHelper.GetSonStringByXpath(node, "f:color/f:Color/@alphaMultiplier", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                if (DataValidate.IsNumber(result))
                                {
                                    numValue = StringOper.ObjectToNum(result) * 100.0;
                                    return numValue.ToString();
                                }
                                result = XMLHelper.GetSonStringByXpath(node, "f:color/f:Color/@colorAlphaPercent", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                if (!DataValidate.IsNumber(result) && !this.isSecond)
                                {
                                    this.isSecond = true;
                                    result = this.GetUserValue(parRange, "ALPS");
                                }
                                break;

                            case "OPCT":
                                // Diagnostic text joining alphaMultiplier, colorMode and
                                // colorAlphaPercent with dashes; attributes that are absent
                                // contribute whatever GetSonStringByXpath returns.
                                result = ((XMLHelper.GetSonStringByXpath(node, "f:color/f:Color/@alphaMultiplier", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0") + "-" + XMLHelper.GetSonStringByXpath(node, "f:color/f:Color/@colorMode", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0")) + "-" + XMLHelper.GetSonStringByXpath(node, "f:color/f:Color/@colorAlphaPercent", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0"));
                                break;

                            case "ALPR":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorRedPercent");
                                break;

                            case "ALPG":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorGreenPercent");
                                break;

                            case "ALPB":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorBluePercent");
                                break;

                            // Reads the anchor of the Alpha_Amount keyframe at time 0 in the
                            // frame's motion XML. If that is not a number and the guard is still
                            // clear, it falls back to ALPH, whose own fallback the flag then
                            // blocks.
                            case "ALPS":
                                xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer/f:PropertyContainer[@id='Colors']/f:PropertyContainer[@id='Alpha_ColorXform']/f:Property[@id='Alpha_Amount']/f:Keyframe[@timevalue=0]";
                                result = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                if (!DataValidate.IsNumber(result) && !this.isSecond)
                                {
                                    this.isSecond = true;
                                    result = this.GetUserValue(parRange, "ALPH");
                                }
                                break;

                            // Uses the first Alpha_Amount keyframe after time 0 and gives 100 when
                            // no number is found there.
                            case "ALPE":
                                xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer/f:PropertyContainer[@id='Colors']/f:PropertyContainer[@id='Alpha_ColorXform']/f:Property[@id='Alpha_Amount']/f:Keyframe[@timevalue>0]";
                                result = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                if (!DataValidate.IsNumber(result))
                                {
                                    result = "100";
                                }
                                break;

                            // Works only for keys starting with R. The number after R selects a
                            // window of three either side, scaled by 1000, on the keyframe
                            // timevalue, so R5 searches timevalue 2000 to 8000. XPath turns the
                            // quoted bounds into numbers for the >= and <= tests. Other keys leave
                            // NONE.
                            case "ALPZ":
                                {
                                    if (instanceKey.Substring(0, 1) != "R")
                                    {
                                        break;
                                    }
                                    int keyTime = StringOper.ObjectToInt(instanceKey.Substring(1));
                                    int fromTime = (keyTime - 3) * 1000;
                                    int toTime = (keyTime + 3) * 1000;
                                    xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer/f:PropertyContainer[@id='Colors']/f:PropertyContainer[@id='Alpha_ColorXform']/f:Property[@id='Alpha_Amount']/f:Keyframe[@timevalue>='" + fromTime + "' and @timevalue<='" + toTime + "']";
                                    result = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                    break;
                                }
                            case "CLAR":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorRedAmount");
                                break;

                            case "CLAG":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorGreenAmount");
                                break;

                            case "CLAB":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorBlueAmount");
                                break;

                            case "CLAA":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "colorAlphaAmount");
                                break;

                            case "BLMD":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "blendMode");
                                break;

                            case "CBMP":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "cacheAsBitmap");
                                break;

                            case "FRAM":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "firstFrame");
                                break;

                            case "BTTR":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "buttonTracking");
                                break;

                            case "LOOP":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "theElem.loop");
                                break;

                            // Start position: the matrix tx or ty plus the anchor of the Motion_X
                            // or Motion_Y keyframe at time 0, so tx 100 and an anchor of 12 give
                            // 112. Without a numeric keyframe, the first attempt falls back to
                            // LEFT or TOPP, and a call made with the guard already set returns
                            // NoKeyframe.
                            case "SLFT":
                            case "STOP":
                                {
                                    string fallbackProperty;
                                    string axis;
                                    if (property == "SLFT")
                                    {
                                        attrName = "x";
                                        fallbackProperty = "LEFT";
                                        axis = "X";
                                    }
                                    else
                                    {
                                        attrName = "y";
                                        fallbackProperty = "TOPP";
                                        axis = "Y";
                                    }
                                    xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Basic_Motion']/f:Property[@id='Motion_" + axis + "']/f:Keyframe[@timevalue=0]";
                                    tempValue = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                    if (DataValidate.IsNumber(tempValue))
                                    {
                                        result = (StringOper.ObjectToNum(XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@t" + attrName, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0")) + StringOper.ObjectToNum(tempValue)).ToString();
                                    }
                                    else if (!this.isSecond)
                                    {
                                        this.isSecond = true;
                                        result = this.GetUserValue(parRange, fallbackProperty);
                                    }
                                    else
                                    {
                                        result = "NoKeyframe";
                                    }
                                    break;
                                }
                            // End position: like SLFT, but it uses the first keyframe after time 0
                            // and has no fallback, so a missing keyframe gives NoKeyframe.
                            case "ELFT":
                            case "ETOP":
                                {
                                    string axis;
                                    if (property == "ELFT")
                                    {
                                        attrName = "x";
                                        axis = "X";
                                    }
                                    else
                                    {
                                        attrName = "y";
                                        axis = "Y";
                                    }
                                    xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Basic_Motion']/f:Property[@id='Motion_" + axis + "']/f:Keyframe[@timevalue>0]";
                                    tempValue = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                    if (DataValidate.IsNumber(tempValue))
                                    {
                                        result = (StringOper.ObjectToNum(XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@t" + attrName, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0")) + StringOper.ObjectToNum(tempValue)).ToString();
                                    }
                                    else
                                    {
                                        result = "NoKeyframe";
                                    }
                                    break;
                                }
                            // Position near a given time, for R keys only. The anchor found in the
                            // same window as ALPZ is divided by the xformPtXOffsetPct or
                            // xformPtYOffsetPct setting, taken as 1 when zero or less, and added
                            // to tx or ty. tx 100, anchor 50 and offset 25 give 102. A non-numeric
                            // result, including NoNO, falls back to LEFT or TOPP without using the
                            // guard.
                            case "ZLFT":
                            case "ZTOP":
                                {
                                    string fallbackProperty;
                                    string axis;
                                    if (property == "ZLFT")
                                    {
                                        attrName = "x";
                                        fallbackProperty = "LEFT";
                                        axis = "X";
                                    }
                                    else
                                    {
                                        attrName = "y";
                                        fallbackProperty = "TOPP";
                                        axis = "Y";
                                    }
                                    if (instanceKey.Substring(0, 1) != "R")
                                    {
                                        break;
                                    }
                                    int keyTime = StringOper.ObjectToInt(instanceKey.Substring(1));
                                    int fromTime = (keyTime - 3) * 1000;
                                    int toTime = (keyTime + 3) * 1000;
                                    xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Basic_Motion']/f:Property[@id='Motion_" + axis + "']/f:Keyframe[@timevalue>='" + fromTime + "' and @timevalue<='" + toTime + "']";
                                    tempValue = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                    result = "NoNO";
                                    if (DataValidate.IsNumber(tempValue))
                                    {
                                        xpath = "f:motionObjectXML/f:AnimationCore/f:metadata/f:Settings";
                                        XmlNode settingsNode = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                        double offsetPct = StringOper.ObjectToNum(XMLHelper.GetTextAttrByNameAndNode(settingsNode, "xformPt" + axis + "OffsetPct"));
                                        if (offsetPct <= 0.0)
                                        {
                                            offsetPct = 1.0;
                                        }
                                        result = (StringOper.ObjectToNum(XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@t" + attrName, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0")) + (StringOper.ObjectToNum(tempValue) / offsetPct)).ToString();
                                    }
                                    if (!DataValidate.IsNumber(result))
                                    {
                                        result = this.GetUserValue(parRange, fallbackProperty);
                                    }
                                    break;
                                }
                            // Scale ratio along X or Y. The numerator is the keyframe scale inside
                            // the R window, or the first keyframe after time 0 for other keys. The
                            // denominator is the scale at time 0, taken as 1 when zero or less.
                            // 150 over 100 gives 1.5.
                            case "ZRWH":
                            case "ZRHT":
                                {
                                    string axis = (property == "ZRWH") ? "X" : "Y";
                                    if (instanceKey.Substring(0, 1) == "R")
                                    {
                                        int keyTime = StringOper.ObjectToInt(instanceKey.Substring(1));
                                        int fromTime = (keyTime - 3) * 1000;
                                        int toTime = (keyTime + 3) * 1000;
                                        xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Transformation']/f:Property[@id='Scale_" + axis + "']/f:Keyframe[@timevalue>='" + fromTime + "' and @timevalue<='" + toTime + "']";
                                    }
                                    else
                                    {
                                        xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Transformation']/f:Property[@id='Scale_" + axis + "']/f:Keyframe[@timevalue>0]";
                                    }
                                    double endScale = StringOper.ObjectToNum(this.GetAnchorRight(frameByNo.fmNode, xpath));
                                    xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Transformation']/f:Property[@id='Scale_" + axis + "']/f:Keyframe[@timevalue=0]";
                                    double startScale = StringOper.ObjectToNum(this.GetAnchorRight(frameByNo.fmNode, xpath));
                                    if (startScale <= 0.0)
                                    {
                                        startScale = 1.0;
                                    }
                                    result = (endScale / startScale).ToString();
                                    break;
                                }
                            // Anchor of the first Rotation_Z keyframe after time 0; RANZ below
                            // searches the same property inside the R window, as ALPZ does.
                            case "RANL":
                                xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Basic_Motion']/f:Property[@id='Rotation_Z']/f:Keyframe[@timevalue>0]";
                                result = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                break;

                            case "RANZ":
                                {
                                    if (instanceKey.Substring(0, 1) != "R")
                                    {
                                        break;
                                    }
                                    int keyTime = StringOper.ObjectToInt(instanceKey.Substring(1));
                                    int fromTime = (keyTime - 3) * 1000;
                                    int toTime = (keyTime + 3) * 1000;
                                    xpath = "f:motionObjectXML/f:AnimationCore/f:PropertyContainer[@id='headContainer']/f:PropertyContainer[@id='Basic_Motion']/f:Property[@id='Rotation_Z']/f:Keyframe[@timevalue>='" + fromTime + "' and @timevalue<='" + toTime + "']";
                                    result = this.GetAnchorRight(frameByNo.fmNode, xpath);
                                    break;
                                }
                            // Same cleanup as the FRAM CODE case, but the script is read from
                            // under the instance node.
                            case "CODE":
                                result = XMLHelper.GetSonStringByXpath(node, "f:Actionscript/f:script", "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                result = StringOper.DelSpace(StringOper.DelSpecialChar(result));
                                break;

                            case "TXML":
                                result = this.GetXmlOuterValue(node, rangeTail);
                                break;
                        }
                        break;
                    }

                // TEXT prefers a DOMStaticText element and falls back to DOMTLFText. It returns
                // NoFrame or NOText when there is no frame or no text element.
                case "TEXT":
                    {
                        if (frameByNo == null)
                        {
                            return "NoFrame";
                        }
                        xpath = "f:elements/f:DOMStaticText";
                        node = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                        if (node == null)
                        {
                            xpath = "f:elements/f:DOMTLFText";
                            node = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                        }
                        if (node == null)
                        {
                            return "NOText";
                        }
                        // Character attributes come from the first text run under DOMStaticText,
                        // whichever text element was chosen above; FONT, SIZE, CLOR and the other
                        // run codes read this node.
                        xpath = "f:elements/f:DOMStaticText/f:textRuns/f:DOMTextRun/f:textAttrs/f:DOMTextAttrs";
                        XmlNode textAttrsNode = XMLHelper.GetSonNodeByXpath(frameByNo.fmNode, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                        switch (property)
                        {
                            case "MATX":
                            case "MATY":
                            case "MATA":
                            case "MATB":
                            case "MATC":
                            case "MATD":
                                if ((property == "MATX") || (property == "MATY"))
                                {
                                    attrName = StringOper.GetRightStr(property, 2).ToLower();
                                }
                                else
                                {
                                    attrName = StringOper.GetRightStr(property, 1).ToLower();
                                }
                                result = XMLHelper.GetSonStringByXpath(node, "f:matrix/f:Matrix/@" + attrName, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "0";
                                }
                                break;

                            // On the unzip route the position is the matrix tx or ty; on the
                            // script route it is the element's left or top attribute. No default
                            // is applied.
                            case "LEFT":
                            case "TOPP":
                                if (this.isXmlFlash)
                                {
                                    attrName = (property == "LEFT") ? "tx" : "ty";
                                    xpath = "f:matrix/f:Matrix/@" + attrName;
                                    result = XMLHelper.GetSonStringByXpath(node, xpath, "f", xmlNsDef, "0", "0", "0", "0", "0", "0");
                                }
                                else
                                {
                                    attrName = (property == "LEFT") ? "left" : "top";
                                    result = XMLHelper.GetTextAttrByNameAndNode(node, attrName);
                                }
                                break;

                            case "HIGT":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "height");
                                break;

                            case "WITH":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "width");
                                break;

                            // Joins the text that GetLayerTxtByXmlKeys finds for characters
                            // elements and then for span elements in the inner XML of the chosen
                            // text node.
                            case "TEXT":
                                result = XMLHelper.GetLayerTxtByXmlKeys(node.InnerXml, "characters", true) + XMLHelper.GetLayerTxtByXmlKeys(node.InnerXml, "span", true);
                                break;

                            case "TYPE":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "textType");
                                break;

                            case "FONT":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "face");
                                break;

                            case "SIZE":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "size");
                                break;

                            // When ResultIsNULL reports no fill color for the run, #000000 is
                            // returned.
                            case "CLOR":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "fillColor");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "#000000";
                                }
                                break;

                            case "BOLD":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "bold");
                                break;

                            case "ITAL":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "italic");
                                break;

                            case "ALIG":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "alignment");
                                break;

                            case "PFFI":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "indent");
                                break;

                            case "LEAD":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "lineSpacing");
                                break;

                            case "PFLI":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "leftMargin");
                                break;

                            case "PFRI":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "rightMargin");
                                break;

                            case "HOVE":
                                result = XMLHelper.GetTextAttrByNameAndNode(node, "orientation");
                                break;

                            case "ROTA":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "rotation");
                                if (XMLHelper.ResultIsNULL(result))
                                {
                                    result = "false";
                                }
                                break;

                            case "FTFJ":
                                result = XMLHelper.GetTextAttrByNameAndNode(textAttrsNode, "letterSpacing");
                                break;

                            case "TXML":
                                result = this.GetXmlOuterValue(node, rangeTail);
                                break;
                        }
                        break;
                    }
                case "SYMB":
                    xpath = "f:DOMDocument";
                    node = XMLHelper.GetXmlNodeByXpath(this.flashXmlFile, xpath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                    switch (property)
                    {
                        case "01":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "height");
                            break;

                        case "02":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "width");
                            break;

                        case "03":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "backgroundColor");
                            if (XMLHelper.ResultIsNULL(result))
                            {
                                result = "#FFFFFF";
                            }
                            break;

                        case "04":
                            result = XMLHelper.GetTextAttrByNameAndNode(node, "frameRate");
                            break;
                    }
                    break;

                // LIBR reads a file under the LIBRARY folder of the working folder, named by
                // parRange after its category. For example, LIBRsym/Ball.xml opens zipFilePath +
                // LIBRARY/sym/Ball.xml. Heads of four characters return NoFile.
                case "LIBR":
                    {
                        if (rangeHead.Length < 5)
                        {
                            return "NoFile";
                        }
                        string path = this.zipFilePath + "LIBRARY/" + parRange.Substring(4);
                        if (property == "TEXT")
                        {
                            // Property TEXT returns the whole file read as GB2312; any other
                            // property is used as an XPath into that file.
                            result = FileSystemOperation.ReadMultiFileToStr(path, "GB2312", "");
                        }
                        else
                        {
                            // propertyname0 is trimmed but not uppercased here, because XPath
                            // names are case sensitive; only the switch codes use the uppercased
                            // form.
                            node = XMLHelper.GetXmlNodeByXpath(path, propertyname0.Trim(), "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
                            result = XMLHelper.GetXmlStringOutByNode(node);
                        }
                        break;
                    }
                // FILE passes StringOper.DelRightStr over the working folder path twice, then
                // appends a slash and parRange after its category. PingFenItem.GetFileInitValue
                // evaluates the uppercased property code against that path.
                case "FILE":
                    {
                        if (rangeHead.Length < 5)
                        {
                            return "NoFile";
                        }
                        string filePath = StringOper.DelRightStr(this.zipFilePath, '/');
                        filePath = StringOper.DelRightStr(filePath, '/');
                        filePath = filePath + "/" + parRange.Substring(4);
                        PingFenItem item = new PingFenItem();
                        result = item.GetFileInitValue(filePath, property);
                        break;
                    }
            }
            // NONE is also the result when the category or the property code has no matching case.
            return result;
        }

        /// <summary>
        /// Finds the node for xPath below fmNode, reads its anchor attribute and keeps what
        /// StringOper.GetRightStr returns for the comma. For an anchor of 0,45.5 the motion cases
        /// then test that value with DataValidate.IsNumber.
        /// </summary>
        private string GetAnchorRight(XmlNode fmNode, string xPath)
        {
            string anchor = XMLHelper.GetTextAttrByNameAndNode(XMLHelper.GetSonNodeByXpath(fmNode, xPath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0"), "anchor");
            return StringOper.GetRightStr(anchor, ",");
        }

        /// <summary>
        /// Delegates to CheckFile.GetXmlOuterValue with the f prefix bound to the XFL namespace;
        /// the TXML cases pass rangeTail as longPath.
        /// </summary>
        private string GetXmlOuterValue(XmlNode parNode, string longPath)
        {
            return CheckFile.GetXmlOuterValue(parNode, longPath, "f", "http://ns.adobe.com/xfl/2008/");
        }

        /// <summary>
        /// Reads a string by XPath below parNode with the same namespace binding as the calls
        /// written out inline.
        /// </summary>
        private string GetXmlValue(XmlNode parNode, string xPath)
        {
            return XMLHelper.GetSonStringByXpath(parNode, xPath, "f", "http://ns.adobe.com/xfl/2008/", "0", "0", "0", "0", "0", "0");
        }

        /// <summary>
        /// Opens the file and returns a tab-separated table: a header row, then one CRLF-terminated
        /// row per layer, such as 0, Layer 1, normal, a color and false. It returns an empty string
        /// when opening fails. FileClose receives 1, so the working folder is kept.
        /// </summary>
        public string GetFlaLayers(string path, string flashExe = "")
        {
            StringBuilder builder = new StringBuilder();
            if (!this.FileOpen(path, flashExe))
            {
                return "";
            }
            string separator = "\t";
            builder.Append("No");
            builder.Append(separator);
            builder.Append("Name");
            builder.Append(separator);
            builder.Append("Type");
            builder.Append(separator);
            builder.Append("Color");
            builder.Append(separator);
            builder.Append("Locked");
            builder.Append("\r\n");
            foreach (Layer layer in this.Layers)
            {
                builder.Append(layer.layNo);
                builder.Append(separator);
                builder.Append(layer.layName);
                builder.Append(separator);
                builder.Append(layer.layType);
                builder.Append(separator);
                builder.Append(layer.layColor);
                builder.Append(separator);
                builder.Append(layer.layLocked);
                builder.Append("\r\n");
            }
            this.FileClose(1);
            return builder.ToString();
        }

        /// <summary>
        /// Single query: opens the file, evaluates one range and property, and calls FileClose(1),
        /// which keeps the working folder.
        /// </summary>
        public string GetMemo(string path, string pRange, string pProperty, string flashExe = "")
        {
            this.FileOpen(path, flashExe);
            string value = this.GetUserValue(pRange, pProperty);
            this.FileClose(1);
            return value;
        }

        /// <summary>
        /// Batch evaluation: opens the file once, clears isSecond before each item so the fallback
        /// guard applies per query, and collects the results in item order. It then calls
        /// FileClose(0), which deletes the working folder.
        /// </summary>
        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList, string path, string flashExe = "")
        {
            this.FileOpen(path, flashExe);
            List<string> list = new List<string>();
            foreach (PingFenItem item in paraPingItemList)
            {
                this.isSecond = false;
                string userValue = this.GetUserValue(item.pRange, item.pProperty);
                list.Add(userValue);
            }
            this.FileClose(0);
            return list;
        }

        /// <summary>
        /// Parses pingItemString into items with PingFenItem.GetPingItemListByStr, splitting on
        /// split (default ◎), and returns one result per item in the same order.
        /// </summary>
        public List<string> GetUserDataListByItemString(string path, string pingItemString, char split = '◎', string flashExe = "")
        {
            List<PingFenItem> paraPingItemList = PingFenItem.GetPingItemListByStr(pingItemString, split);
            return this.GetUserDataList(paraPingItemList, path, flashExe);
        }

        /// <summary>
        /// A parsed DOMFrame. GetFrames builds these records again on every call, so they are not
        /// kept between queries.
        /// </summary>
        private class Frame
        {
            /// <summary>
            /// Position in the layer's frame list, as reported by ARNO and INFO.
            /// </summary>
            public int fmArrId { get; set; }

            /// <summary>
            /// Number of timeline positions covered, at least 1 after GetFrames.
            /// </summary>
            public int fmDuration { get; set; }

            /// <summary>
            /// Zero-based timeline position where the frame starts; together with fmDuration it
            /// defines the span that GetFrameByNo matches.
            /// </summary>
            public int fmIndex { get; set; }

            /// <summary>
            /// The DOMFrame element that the FRAM, SHAP, INST and TEXT queries search below.
            /// </summary>
            public XmlNode fmNode { get; set; }
        }

        /// <summary>
        /// A cached DOMLayer: attribute values kept as text, the element itself and its position in
        /// Layers.
        /// </summary>
        private class Layer
        {
            public string layAnimationType { get; set; }

            public string layAutoNamed { get; set; }

            public string layColor { get; set; }

            /// <summary>
            /// GetLayers does not assign this property.
            /// </summary>
            public string layFile { get; set; }

            public string layLocked { get; set; }

            public string layName { get; set; }

            /// <summary>
            /// The DOMLayer element that GetFrames and several LAYR codes read from directly.
            /// </summary>
            public XmlNode layNode { get; set; }

            /// <summary>
            /// Position in Layers, which the M and N forms step from by one.
            /// </summary>
            public int layNo { get; set; }

            /// <summary>
            /// Either the layerType attribute or an inferred normal, guided or masked.
            /// </summary>
            public string layType { get; set; }
        }
    }
}
