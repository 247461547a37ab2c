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
                Thread.Sleep(1000);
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
            string result = "NONE";
            string rangeHead = StringOper.GetLeftStr(parRange.Trim(), "|");
            string tableName = rangeHead.Substring(4);
            string fieldName = StringOper.GetRightStr(parRange.Trim(), "|");
            string rangeType = rangeHead.Substring(0, 4);
            string property = propertyname0.Trim().Substring(0, 4).ToUpper();
            string xPath = "";
            switch (rangeType)
            {
                case "BASE":
                    switch (property)
                    {
                        case "TCUT":
                            xPath = "sydalin/table";
                            result = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0").Count.ToString();
                            break;
                        case "PKEY":
                            xPath = "sydalin/foreign_key[@pktbl='" + tableName + "']/@pkeyname";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PCOL":
                            xPath = "sydalin/foreign_key[@pktbl='" + tableName + "']/@pkcol";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FKEY":
                            xPath = "sydalin/foreign_key[@fktbl='" + tableName + "']/@fkeyname";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FCOL":
                            xPath = "sydalin/foreign_key[@fktbl='" + tableName + "']/@fkcol";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PORD":
                            xPath = "sydalin/foreign_key[@pktbl='" + tableName + "']/@ordinal";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PUPR":
                            xPath = "sydalin/foreign_key[@pktbl='" + tableName + "']/@uprule";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "PDEL":
                            xPath = "sydalin/foreign_key[@pktbl='" + tableName + "']/@delrule";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "QTYP":
                            xPath = "sydalin/querys/query[@name='" + tableName + "']/@type";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "QDEF":
                            xPath = "sydalin/querys/query[@name='" + tableName + "']/@def";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                    }
                    break;
                case "TABL":
                    switch (property)
                    {
                        case "EXIS":
                            xPath = "sydalin/table[@name='" + tableName + "']";
                            if (XMLHelper.GetXmlNodeByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0") == null)
                            {
                                return "NULLTABLE";
                            }
                            result = "EXIST";
                            break;
                        case "FEXS":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']";
                            if (XMLHelper.GetXmlNodeByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0") == null)
                            {
                                return "NULLFIELD";
                            }
                            result = "EXIST";
                            break;
                        case "FTY0":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@datatype0";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FTYP":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@datatype";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FPSN":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@position";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FISN":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@isnull";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FLEN":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@length";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FNUM":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@numpre";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FDFT":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@default";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FDES":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field[@name='" + fieldName + "']/@description";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FKEY":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@primary='True']/@column";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KNAM":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@column='" + fieldName + "']/@name";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KPRI":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@column='" + fieldName + "']/@primary";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KUNI":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@column='" + fieldName + "']/@unique";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KNUL":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@column='" + fieldName + "']/@nulls";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KCLU":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@column='" + fieldName + "']/@clustered";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "KSRT":
                            xPath = "sydalin/table[@name='" + tableName + "']/keys/key[@column='" + fieldName + "']/@sort";
                            result = XMLHelper.GetXmlNodeTextByXPath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                            break;
                        case "FCNT":
                            xPath = "sydalin/table[@name='" + tableName + "']/fields/field";
                            result = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0").Count.ToString();
                            break;
                        case "DCNT":
                            xPath = "sydalin/table[@name='" + tableName + "']/datas/data";
                            result = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0").Count.ToString();
                            break;
                        case "DATA":
                        case "DROW":
                            {
                                string rowFilter = propertyname0.Trim();
                                if ((rowFilter.Length < 5) || (rowFilter.IndexOf("|") < 0))
                                {
                                    return "NODATA";
                                }
                                rowFilter = rowFilter.Substring(4);
                                string attName = StringOper.GetLeftStr(rowFilter, "|");
                                string attValue = StringOper.GetRightStr(rowFilter, "|");
                                xPath = "sydalin/table[@name='" + tableName + "']/datas/data[@" + attName + "='" + attValue + "']";
                                XmlNodeList list = XMLHelper.GetXmlNodeListByXpath(this.accXmlFile, xPath, "0", "0", "0", "0", "0", "0", "0", "0");
                                result = "";
                                foreach (XmlNode node in list)
                                {
                                    if (property == "DATA")
                                    {
                                        result = result + "|" + XMLHelper.GetTextAttrByNameAndNode(node, fieldName);
                                    }
                                    else
                                    {
                                        result = result + "|" + XMLHelper.GetXmlStringOutByNode(node);
                                    }
                                }
                                if (result.IndexOf("|") == 0)
                                {
                                    result = result.Substring(1);
                                }
                            }
                            break;
                    }
                    break;
            }
            return result;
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
            List<PingFenItem> pingItemList = PingFenItem.GetPingItemListByStr(pingItemString, split);
            return this.GetUserDataList(pingItemList, path);
        }
    }
}
