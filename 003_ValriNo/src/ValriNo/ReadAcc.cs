namespace ValriNo
{
    using Common;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Xml;

    public class ReadAcc
    {
        private string accXmlFile = "";

        private bool FileOpen(string path)
        {
            FileSystemOperation.CloseRunApp("MSACCESS");
            if (!File.Exists(path))
            {
                return false;
            }
            this.accXmlFile = path + ".xml";
            try
            {
                Process process = new Process();
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = Environment.CurrentDirectory + @"\ZxrdCtrlAcc.exe";
                process.StartInfo.Arguments = "\"" + path + "\" \"" + this.accXmlFile + "\"";
                process.Start();
            }
            catch (Exception)
            {
                return false;
            }
            for (int i = 0; (!File.Exists(this.accXmlFile) && (i < 20)); i++)
            {
                Thread.Sleep(0x3e8);
            }
            if (!File.Exists(this.accXmlFile))
            {
                return false;
            }
            return true;
        }

        private void FileClose()
        {
            FileSystemOperation.DeleteFile(this.accXmlFile);
            FileSystemOperation.CloseRunApp("MSACCESS");
        }

        private string GetUserValue(string parRange, string propertyname0)
        {
            string str = "NONE";
            string input = StringOper.GetLeftStr(parRange.Trim(), "|");
            string textStr = input.Substring(4);
            string str3 = StringOper.GetRightStr(parRange.Trim(), "|");
            string str4 = input.Substring(0, 4);
            string str5 = propertyname0.Trim().Substring(0, 4).ToUpper();
            string xPath = "";
            int count;
            switch (str4)
            {
                case "BASE":
                    switch (str5)
                    {
                        case "TCUT":
                            xPath = "sydalin/table";
                            count = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0").Count;
                            str = count.ToString();
                            break;
                        case "PKEY":
                            xPath = "sydalin/foreign_key[@pktbl='" + textStr + "']/@pkeyname";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PCOL":
                            xPath = "sydalin/foreign_key[@pktbl='" + textStr + "']/@pkcol";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FKEY":
                            xPath = "sydalin/foreign_key[@fktbl='" + textStr + "']/@fkeyname";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FCOL":
                            xPath = "sydalin/foreign_key[@fktbl='" + textStr + "']/@fkcol";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PORD":
                            xPath = "sydalin/foreign_key[@pktbl='" + textStr + "']/@ordinal";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PUPR":
                            xPath = "sydalin/foreign_key[@pktbl='" + textStr + "']/@uprule";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PDEL":
                            xPath = "sydalin/foreign_key[@pktbl='" + textStr + "']/@delrule";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "QTYP":
                            xPath = "sydalin/querys/query[@name='" + textStr + "']/@type";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "QDEF":
                            xPath = "sydalin/querys/query[@name='" + textStr + "']/@def";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                    }
                    break;
                case "TABL":
                    switch (str5)
                    {
                        case "EXIS":
                            xPath = "sydalin/table[@name='" + textStr + "']";
                            if (XMLHelper.GetXmlNodeByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0") == null)
                            {
                                return "NULLTABLE";
                            }
                            str = "EXIST";
                            break;
                        case "FEXS":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']" });
                            if (XMLHelper.GetXmlNodeByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0") == null)
                            {
                                return "NULLFIELD";
                            }
                            str = "EXIST";
                            break;
                        case "FTY0":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@datatype0" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FTYP":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@datatype" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FPSN":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@position" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FISN":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@isnull" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FLEN":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@length" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FNUM":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@numpre" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FDFT":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@default" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FDES":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/fields/field[@name='", str3, "']/@description" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FKEY":
                            xPath = "sydalin/table[@name='" + textStr + "']/keys/key[@primary='True']/@column";
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KNAM":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/keys/key[@column='", str3, "']/@name" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KPRI":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/keys/key[@column='", str3, "']/@primary" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KUNI":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/keys/key[@column='", str3, "']/@unique" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KNUL":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/keys/key[@column='", str3, "']/@nulls" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KCLU":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/keys/key[@column='", str3, "']/@clustered" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KSRT":
                            xPath = string.Concat(new object[] { "sydalin/table[@name='", textStr, "']/keys/key[@column='", str3, "']/@sort" });
                            str = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FCNT":
                            xPath = "sydalin/table[@name='" + textStr + "']/fields/field";
                            count = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0").Count;
                            str = count.ToString();
                            break;
                        case "DCNT":
                            xPath = "sydalin/table[@name='" + textStr + "']/datas/data";
                            count = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0").Count;
                            str = count.ToString();
                            break;
                        case "DATA":
                        case "DROW":
                            {
                                string str8 = propertyname0.Trim();
                                if ((str8.Length < 5) || (str8.IndexOf("|") < 0))
                                {
                                    return "NODATA";
                                }
                                str8 = str8.Substring(4);
                                string attName = StringOper.GetLeftStr(str8, "|");
                                string text3 = StringOper.GetRightStr(str8, "|");
                                xPath = "sydalin/table[@name='" + textStr + "']/datas/data[@" + attName + "='" + text3 + "']";
                                XmlNodeList list = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                                str = "";
                                foreach (XmlNode node in list)
                                {
                                    if (str5 == "DATA")
                                    {
                                        str = str + "|" + XMLHelper.GetTextAttrByNameAndNode(node, str3);
                                    }
                                    else
                                    {
                                        str = str + "|" + XMLHelper.GetXmlStringOutByNode(node);
                                    }
                                }
                                if (str.IndexOf("|") == 0)
                                {
                                    str = str.Substring(1);
                                }
                            }
                            break;
                    }
                    break;
            }
            return str;
        }

        public string GetMemo(string path, string pRange, string pProperty)
        {
            if (!this.FileOpen(path))
            {
                return "NoExistsFile";
            }
            string userValue = this.GetUserValue(pRange, pProperty);
            this.FileClose();
            return userValue;
        }

        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList, string path)
        {
            if (!this.FileOpen(path))
            {
                return StringOper.InitListByStr(paraPingItemList.Count, "NoExistsFile");
            }
            List<string> list = new List<string>();
            foreach (PingFenItem item in paraPingItemList)
            {
                string userValue = this.GetUserValue(item.pRange, item.pProperty);
                list.Add(userValue);
            }
            this.FileClose();
            return list;
        }

        public List<string> GetUserDataListByItemString(string path, string pingItemString, char split = '◎')
        {
            List<PingFenItem> listpingItemList = PingFenItem.GetPingItemListByStr(pingItemString, split);
            return this.GetUserDataList(listpingItemList, path);
        }
    }
}
