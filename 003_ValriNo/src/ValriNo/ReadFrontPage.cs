/*
 * Reads values for a list of items from an HTML file. GetUserDataListByItemString parses a
 * delimited string into PingFenItem objects. GetUserDataList then converts the file at path into a
 * temporary XML file, evaluates each item with GetUserValue, deletes the XML file and returns one
 * string per item in input order. The xmlFile field carries the temporary path to GetUserValue, so
 * that method only works during a GetUserDataList call.
 */
namespace ValriNo
{
    using Common;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;

    public class ReadFrontPage
    {
        private string xmlFile;

        /// <summary>
        /// The range is split at the first "|"; the first four characters of the left part,
        /// upper-cased, choose the mode. Returns "NONEMyValue" for a prefix under four characters
        /// or an unknown mode, and "NoRoot" or "NoNode" when the lookup fails.
        /// </summary>
        private string GetUserValue(string parRange0, string propertyname0)
        {
            string myValue = "NONEMyValue";
            string prex = StringOper.GetLeftStr(parRange0.Trim(), "|");
            string endfiex = StringOper.GetRightStrDel(parRange0.Trim(), "|");
            if (prex.Length < 4)
            {
                return myValue;
            }
            string wtype = prex.Substring(0, 4).ToUpper();
            string wpara0 = StringOper.GetLeftStr(propertyname0.Trim(), "|");
            if (wtype == "FILE")
            {
                return new CheckFile().TestFile(parRange0, wpara0);
            }
            XmlNode RootNode = Common.XMLHelper.GetXmlNodeByXpath(xmlFile, "zxrdxml", "0", "0", "0", "0", "0", "0", "0", "0");
            if (RootNode == null)
            {
                return "NoRoot";
            }
            string SonNode = wpara0;
            // Full-width commas become ASCII commas, so either form works in the node path.
            SonNode = SonNode.Replace("，", ",");
            string ChildSonNode = StringOper.GetRightStrDel(propertyname0.Trim(), "|");
            XmlNode XmlNodeSon = Common.XMLHelper.GetSonNodeByXpath(RootNode, SonNode, "0", "0", "0", "0", "0", "0", "0", "0");
            if (XmlNodeSon == null)
            {
                return "NoNode";
            }
            XmlNode ChildNode = XmlNodeSon;
            // An empty right part of the property means the value is read from the son node
            // itself.
            if (ChildSonNode != "")
            {
                ChildSonNode = ChildSonNode.Replace("，", ",");
                ChildNode = Common.XMLHelper.GetSonNodeByXpath(XmlNodeSon, ChildSonNode, "0", "0", "0", "0", "0", "0", "0", "0");
            }
            switch (wtype)
            {
                case "INER":
                    myValue = Common.XMLHelper.GetXmlStringByNode(ChildNode);
                    break;
                case "OUTR":
                    myValue = Common.XMLHelper.GetXmlStringOutByNode(ChildNode);
                    break;
                case "ATTR":
                    myValue = Common.XMLHelper.GetXmlStringAttrByNode(ChildNode);
                    break;
                case "LIST":
                    XmlNodeList myNodeList = null;
                    // For property "a|" this counts the "a" nodes under the root; for "a|b" it
                    // counts the "b" nodes under the first "a" node.
                    if (ChildSonNode == "")
                    {
                        myNodeList = Common.XMLHelper.GetSonNodeListByXpath(RootNode, SonNode, "0", "0", "0", "0", "0", "0", "0", "0");
                    }
                    else
                    {
                        myNodeList = Common.XMLHelper.GetSonNodeListByXpath(XmlNodeSon, ChildSonNode, "0", "0", "0", "0", "0", "0", "0", "0");
                    }
                    myValue = myNodeList.Count.ToString();
                    break;

            }
            return myValue;
        }


        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList, string path)
        {
            // For path "x.htm" the temporary file is "x.htm.xml", created beside the source file.
            xmlFile = path + ".xml";

            FileSystemOperation.Htm2XmlFile(path, xmlFile);
            List<string> myValueList = new List<string>();
            foreach (PingFenItem m in paraPingItemList)
            {
                string myValue = GetUserValue(m.pRange, m.pProperty);
                myValueList.Add(myValue);
            }
            FileSystemOperation.DeleteFile(xmlFile);
            return myValueList;
        }



        public List<string> GetUserDataListByItemString(string path,string pingItemString, char split = '◎')
        {
            // The split character defaults to '◎'.
            List<PingFenItem> pingItemList = PingFenItem.GetPingItemListByStr(pingItemString, split);
            return GetUserDataList(pingItemList, path);
        }




    }
}
