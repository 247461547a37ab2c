/*
 * Turns a PSD file into an XML description with Main2Xml.PsdToXml and answers scoring items from
 * it. FileOpen sets psdXmlFile, which getLayerNode, GetUserValue and GetPsdBlendingOptions read.
 * FileOpen therefore has to run before any lookup, and FileClose deletes the XML afterwards. An
 * item's range holds four letters for what to read, one letter for how to find the layer, and a
 * search key, with an optional "|" fallback. From the chosen layer node the code reads attributes,
 * font text, point data or layer-effect values. Public callers get a tab-separated layer table, a
 * single value, or one value per item.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using Common;
using Models;
using System.IO;
using System.Threading;
using zxrdPsd;

namespace ValriNo{
	public class ReadPsdx{
		/// <summary>
		/// Set by FileOpen to the PSD path plus ".xml"; each lookup loads the layer list from this
		/// file again.
		/// </summary>
		string psdXmlFile;
		/// <summary>
		/// Scans the Psd_layer nodes in document order and returns the first match for findClass,
		/// or null. A matches the upper-cased, space-stripped NAME; B matches LYID exactly. C takes
		/// an LYID from the key to the key plus 3, so key "12" matches LYID 12 to 15. The default
		/// case compares LYNO as a number. For A, B and F, fName is a fallback whose first letter
		/// must equal the class and whose remainder is compared.
		/// </summary>
		private XmlNode getLayerNode(string findClass,string zName0,string fName=""){
			XmlNode layerNode=null;
			XmlNodeList layerNodeList;
			layerNodeList = XMLHelper.GetXmlNodeListByXpath(psdXmlFile, "zxrd_PSD_info/PSD_LAYERS/Psd_layer");
			string findValue = "";
			string zName = StringOper.DelSpace(zName0);
			switch(findClass){
				case "A":
					foreach(XmlNode tmp_node in layerNodeList){
						findValue = StringOper.DelSpace(XMLHelper.GetTextAttrByNameAndNode(tmp_node,"NAME").ToUpper());
						if(findValue==zName){
							return tmp_node;
						}else if( fName.Length>1 && fName.Substring(0,1)=="A" && findValue == fName.Substring(1)){
							return tmp_node;
						}
					}
					break;
				case "B":
					foreach(XmlNode tmp_node in layerNodeList){
						findValue = XMLHelper.GetTextAttrByNameAndNode(tmp_node,"LYID");
						if(findValue==zName){
							return tmp_node;
						}else if( fName.Length>1 && fName.Substring(0,1)=="B" && findValue == fName.Substring(1)){
							return tmp_node;
						}
					}
					break;
				case "C":
					foreach(XmlNode tmp_node in layerNodeList){
						findValue = XMLHelper.GetTextAttrByNameAndNode(tmp_node,"LYID");
						if(StringOper.ObjectToInt(findValue)>=StringOper.ObjectToInt(zName) &&
								StringOper.ObjectToInt(findValue)<=StringOper.ObjectToInt(zName)+3){
							return tmp_node;
						}
					}
					break;
				case "E":
					foreach(XmlNode tmp_node in layerNodeList){
						if(XMLHelper.GetTextAttrByNameAndNode(tmp_node,"ISTX")=="True"){
							// An empty key or "0" takes the first text layer.
							if(zName=="0" || zName==""){
								return tmp_node;
							}
							findValue = XMLHelper.GetSonStringByXpath(tmp_node,"Font/TEXT").ToUpper();
							if(findValue.IndexOf(zName)>=0){
								return tmp_node;
							}
						}
					}
					break;
				case "V":
					// V returns the first text layer whose upper-cased text contains none of the
					// '~'-separated words. With key "AB~CD", text "XYZ" matches and "XABY" does
					// not.
					List<string> cList = StringOper.StrToList(zName.ToUpper(),0,'~');
					int c_flag = 0;
					foreach(XmlNode tmp_node in layerNodeList){
						if(XMLHelper.GetTextAttrByNameAndNode(tmp_node,"ISTX")=="True"){
							findValue = XMLHelper.GetSonStringByXpath(tmp_node,"Font/TEXT").ToUpper();
							c_flag =0;
							foreach(string cStr in cList){
								if(findValue.IndexOf(cStr)>=0){
									c_flag++;
								}
							}
							if(c_flag==0){
								return tmp_node;
							}
						}
					}
					break;
				case "U":
					// U applies the same none-of test to layer names and checks every layer, not
					// only text layers.
					List<string> cList1 = StringOper.StrToList(zName.ToUpper(),0,'~');
					int c_flag1 = 0;
					foreach(XmlNode tmp_node in layerNodeList){
						findValue = StringOper.DelSpace(XMLHelper.GetTextAttrByNameAndNode(tmp_node,"NAME").ToUpper());
						c_flag1 =0;
						foreach(string cStr in cList1){
							if(findValue.IndexOf(cStr)>=0){
								c_flag1++;
							}
						}
						if(c_flag1==0){
							return tmp_node;
						}
					}
					break;
				case "F":
					foreach(XmlNode tmp_node in layerNodeList){
						findValue = StringOper.DelSpace(XMLHelper.GetTextAttrByNameAndNode(tmp_node,"NAME").ToUpper());
						if(findValue.IndexOf(zName)>=0){
							return tmp_node;
						}else if( fName.Length>1 && fName.Substring(0,1)=="F" && findValue.IndexOf(fName.Substring(1))>=0){
							return tmp_node;
						}
					}
					break;
				case "M":
				// M returns the layer after the exact name match and N the one before it; a match
				// at either end gives null.
				case "N":
					int m;
					for(m=0;m<layerNodeList.Count;m++){
						findValue = StringOper.DelSpace(XMLHelper.GetTextAttrByNameAndNode(layerNodeList[m],"NAME").ToUpper());
						if(findValue==zName){
							if(findClass=="M"){
								if(m+1<layerNodeList.Count){
									return layerNodeList[m+1];
								}else{
									return null;
								}
							}else{
								if(m-1>=0){
									return layerNodeList[m-1];
								}else{
									return null;
								}
							}
						}
					}
					break;
				default:
					foreach(XmlNode tmp_node in layerNodeList){
						findValue = XMLHelper.GetTextAttrByNameAndNode(tmp_node,"LYNO");
						if(StringOper.ObjectToInt(findValue)==StringOper.ObjectToInt(zName)){
							return tmp_node;
						}
					}
					break;
			}
			return layerNode;
		}
		/// <summary>
		/// The range "KINDxKEY|fallback" is upper-cased. For example, "LAYRB7" with property VISB
		/// reads attribute VISB of the layer whose LYID is 7. A first part shorter than five
		/// characters, or an unknown kind, returns "NONE".
		/// </summary>
		private string GetUserValue(string parRange0,string propertyname0){
			string res="NONE";
			string parRange = parRange0.Trim().ToUpper();	//CCCC1|找不到图片时是路径,查找字体时是 "差表背面注文"
			string firstPart = StringOper.GetLeftStr(parRange,"|");
			string propertyname = propertyname0.Trim().ToUpper();
			if(firstPart.Length<5)
				return res;
            
			string leftp = firstPart.Substring(0,4);//LAYR-|LAYR|HEAD找不到时用文件
			string subp = firstPart.Substring(5);//1或A|B|C|D找谁
			string fSize="";//对于找不到文件的情况
			if(parRange.IndexOf("|")>0)
				fSize = StringOper.GetRightStr(parRange,"|");
            // The layer is looked up for every kind, even HEAD and FILE, which do not use it.
            XmlNode curNode = getLayerNode(firstPart.Substring(4,1),subp,fSize);
			switch(leftp){
				case "HEAD":
					res = XMLHelper.GetXmlNodeTextByXPath(psdXmlFile, "zxrd_PSD_info/file_header/@" + propertyname);
					break;
				case "LAYR":
					res = XMLHelper.GetTextAttrByNameAndNode(curNode,propertyname);
					break;
				case "PONT":
					res = XMLHelper.GetTextChildNodeAttr(curNode,"Point",propertyname);
					break;
				case "DRSH":
					res = GetPsdBlendingOptions(curNode,"DrSh",propertyname);
					break;
				case "IRSH":
					res = GetPsdBlendingOptions(curNode,"IrSh",propertyname);
					break;
				case "ORGL":
					res = GetPsdBlendingOptions(curNode,"OrGl",propertyname);
					break;
				case "IRGL":
					res = GetPsdBlendingOptions(curNode,"IrGl",propertyname);
					break;
				case "EBBL":
					res = GetPsdBlendingOptions(curNode,"ebbl",propertyname);
					break;
				case "CHFX":
					res = GetPsdBlendingOptions(curNode,"ChFX",propertyname);
					break;
				case "SOFI":
					res = GetPsdBlendingOptions(curNode,"SoFi",propertyname);
					break;
				case "GRFL":
					res = GetPsdBlendingOptions(curNode,"GrFl",propertyname);
					break;
				case "PATT":
					res = GetPsdBlendingOptions(curNode,"patternFill",propertyname);
					break;
				case "FRFX":
					res = GetPsdBlendingOptions(curNode,"FrFX",propertyname);
					break;
				case "TYSH"://属性包括CONT|TEXT
					// Only an ISTX of exactly "False" gives "NOTYSH"; otherwise the Font child
					// named by the property is read.
					if(XMLHelper.GetTextAttrByNameAndNode(curNode,"ISTX")=="False"){
						res = "NOTYSH";
					}else{
						res = XMLHelper.GetSonStringByXpath(curNode,"Font/" + propertyname);
					}
					break;
                case "FILE"://图片文件
                    // Uses the original-case range after its first four letters as a path relative
                    // to the XML's folder. For example, "FILEimg\a.png" becomes that folder plus
                    // "\img\a.png".
                    string pFile = Path.GetDirectoryName(psdXmlFile) + "\\" + parRange0.Substring(4);
                    PingFenItem masterPingFen = new PingFenItem();
                    res = masterPingFen.GetFileInitValue(pFile, propertyname);
                    break;  
			}
			return res;
		}
		/// <summary>
		/// Reads one layer-effect value from the effect element named by blendStyle under lfx2. A
		/// missing effect returns "No" plus the style, and an unknown property code returns
		/// "NOLayerInfo*".
		/// </summary>
		private string GetPsdBlendingOptions(XmlNode curLayerNode,string blendStyle,string propertyname){
			string res = "NOLayerInfo*";
			XmlNode curNode = XMLHelper.GetSonNodeByXpath(curLayerNode,"BlendingOptions/Resources/lfx2/" + blendStyle);
            string dgs;
			if(curNode==null)
				return "No" + blendStyle;
			switch(propertyname){
				case "ENAB":
					res=XMLHelper.GetSonStringByXpath(curNode,"enab");
					break;
				case "BLMD":
					res=XMLHelper.GetSonStringByXpath(curNode,"Md/Value");
					break;
				case "CLOR":
					res="";
					dgs=XMLHelper.GetSonStringByXpath(curNode,"Clr/Rd");
					// Each colour channel is rounded to an integer (Math.Round's default sends
					// 128.5 to 128) and written as two hex digits in red, green, blue order. For
					// example, 255, 128.4 and 0 give the pairs for 255, 128 and 0.
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					dgs=XMLHelper.GetSonStringByXpath(curNode,"Clr/Grn");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					dgs=XMLHelper.GetSonStringByXpath(curNode,"Clr/Bl");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					break;
				case "OPCT":
					res=XMLHelper.GetSonStringByXpath(curNode,"Opct/Value");
					break;
				case "LAGL":
					res=XMLHelper.GetSonStringByXpath(curNode,"lagl/Value");
					break;
				case "UGLG":
					res=XMLHelper.GetSonStringByXpath(curNode,"uglg");
					break;
				case "DSTN":
					res=XMLHelper.GetSonStringByXpath(curNode,"Dstn/Value");
					break;
				case "BLUR":
					res=XMLHelper.GetSonStringByXpath(curNode,"blur/Value");
					break;
				case "CKMT":
					res=XMLHelper.GetSonStringByXpath(curNode,"Ckmt/Value");
					break;
				case "NOSE":
					res=XMLHelper.GetSonStringByXpath(curNode,"Nose/Value");
					break;
				case "ANTA":
					res=XMLHelper.GetSonStringByXpath(curNode,"AntA");
					break;
				case "TRNS":
					res=XMLHelper.GetSonStringByXpath(curNode,"TrnS/Nm");
					break;
				case "CONC":
					res=XMLHelper.GetSonStringByXpath(curNode,"layerConceals");
					break;
				case "GLWT":
					res=XMLHelper.GetSonStringByXpath(curNode,"GlwT/Value");
					break;
				case "SHDN":
					res=XMLHelper.GetSonStringByXpath(curNode,"ShdN/Value");
					break;
				case "INPR":
					res=XMLHelper.GetSonStringByXpath(curNode,"Inpr/Value");
					break;
                case "GLWS":
					res=XMLHelper.GetSonStringByXpath(curNode,"glwS/Value");
					break;
                case "BVLS":
					res=XMLHelper.GetSonStringByXpath(curNode,"bvlS/Value");
					break;
				case "BVLT":
					res=XMLHelper.GetSonStringByXpath(curNode,"bvlT/Value");
					break;
				case "SRGR":
					res=XMLHelper.GetSonStringByXpath(curNode,"srgR/Value");
					break;
				case "BVLD":
					res=XMLHelper.GetSonStringByXpath(curNode,"bvlD/Value");
					break;
				case "SFTN":
					res=XMLHelper.GetSonStringByXpath(curNode,"Sftn/Value");
					break;
				case "LALD":
					res=XMLHelper.GetSonStringByXpath(curNode,"Lald/Value");
					break;
				case "GLOS":
					res=XMLHelper.GetSonStringByXpath(curNode,"antialiasGloss");
					break;
				case "HGLM":
					res=XMLHelper.GetSonStringByXpath(curNode,"hglM/Value");
					break;
				case "HGLO":
					res=XMLHelper.GetSonStringByXpath(curNode,"hglO/Value");
					break;
				// The highlight colour here and the shadow colour in SDWC are built the same way
				// as CLOR.
				case "HGLC":
					res="";
					dgs = XMLHelper.GetSonStringByXpath(curNode,"hglC/Rd");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					dgs = XMLHelper.GetSonStringByXpath(curNode,"hglC/Grn");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					dgs = XMLHelper.GetSonStringByXpath(curNode,"hglC/Bl");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					break;
				case "SDWM":
					res=XMLHelper.GetSonStringByXpath(curNode,"sdwM/Value");
					break;
				case "SDWO":
					res=XMLHelper.GetSonStringByXpath(curNode,"sdwO/Value");
					break;
				case "SDWC":
					res="";
					dgs = XMLHelper.GetSonStringByXpath(curNode,"sdwC/Rd");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					dgs = XMLHelper.GetSonStringByXpath(curNode,"sdwC/Grn");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					dgs = XMLHelper.GetSonStringByXpath(curNode,"sdwC/Bl");
					res+=BinConversion.Dec2Hex(Convert.ToInt32(Math.Round(StringOper.ObjectToNum(dgs),0)),2);
					break;
				case "MPGS":
					res=XMLHelper.GetSonStringByXpath(curNode,"MpgS/Nm");
					break;
				case "TXTR":
					res=XMLHelper.GetSonStringByXpath(curNode,"useTexture");
					break;
				case "INVT":
					res=XMLHelper.GetSonStringByXpath(curNode,"InvT");
					break;
				case "ALGN":
					res=XMLHelper.GetSonStringByXpath(curNode,"Algn");
					break;
				case "TSCL":
					res=XMLHelper.GetSonStringByXpath(curNode,"Scl/Value");
					break;
				case "TDEP":
					res=XMLHelper.GetSonStringByXpath(curNode,"textureDepth/Value");
					break;
				case "PTRN":
					res=XMLHelper.GetSonStringByXpath(curNode,"Ptrn/Nm");
					break;
				case "INVR":
					res=XMLHelper.GetSonStringByXpath(curNode,"Invr");
					break;
				case "GRAD":
					res=XMLHelper.GetSonStringByXpath(curNode,"Grad/Nm");
					break;
				case "ANGL":
					res=XMLHelper.GetSonStringByXpath(curNode,"Angl/Value");
					break;
				case "TYPE":
					res=XMLHelper.GetSonStringByXpath(curNode,"Type/Value");
					break;
				case "RVRS":
					res=XMLHelper.GetSonStringByXpath(curNode,"Rvrs");
					break;
				case "FRSZ":
					res=XMLHelper.GetSonStringByXpath(curNode,"Sz/Value");
					break;
				case "STYL":
					res=XMLHelper.GetSonStringByXpath(curNode,"Styl/Value");
					break;
				case "PNCT":
					res=XMLHelper.GetSonStringByXpath(curNode,"PntT/Value");
					break;
			}
			return res;
		}


		/// <summary>
		/// Before the conversion, writes a names file that PsdToXml receives. Items whose property
		/// contains "LST" and whose range contains "PONT" add a line "layer|points", where the
		/// layer is the text between "PONTA" and "|". Items in a row with the same layer append
		/// their points to one line, so ranges L1|x, L1|y and L2|z give "L1|xy" and "L2|z". The
		/// sentinel start value stops a line break from being written before the first line.
		/// </summary>
		private string FileOpen(string p_FileFullPath,List<PingFenItem> paraPingItemList){
			string pPsdFileName= p_FileFullPath + ".txt"; //每个PSD的图层名称
			psdXmlFile =p_FileFullPath + ".xml";
			System.Text.StringBuilder pxsFileAllTexts = new System.Text.StringBuilder();
			string curSplitWords = "###这是图层名称###";
			string curReportNove = "新取的图层名称";
			string  curPontWords = "点的坐标";
			if(paraPingItemList != null){
				foreach(PingFenItem tmp_item in paraPingItemList){
	                if(tmp_item.pProperty.IndexOf("LST")>=0 && tmp_item.pRange.IndexOf("PONT")>=0){
						curReportNove = StringOper.DelSpace(StringOper.GetMidStr(tmp_item.pRange,"PONTA","|"));
						curPontWords = StringOper.GetRightStr(tmp_item.pRange,"|");
						if(curSplitWords==curReportNove){
							pxsFileAllTexts.Append(curPontWords);
						}else{
							if(curSplitWords != "###这是图层名称###")
								pxsFileAllTexts.Append("\r\n");
							pxsFileAllTexts.Append(curReportNove);
							pxsFileAllTexts.Append("|");
							pxsFileAllTexts.Append(curPontWords);
						}
						curSplitWords = curReportNove;
					}
				}
			}
			//PSDXSFILE写文件，生成XMLPATH文件,删去PSDXSFILE文件
			FileSystemOperation.WriteFile(pPsdFileName,pxsFileAllTexts.ToString(),"GB2312");
			Main2Xml.PsdToXml(p_FileFullPath,psdXmlFile,pPsdFileName);
			int k1;
			// If the XML is missing, conversion is retried up to four more times, each retry
			// followed by a one-second sleep.
			for(k1= 0;!File.Exists(psdXmlFile) && k1<4;k1++){
				Main2Xml.PsdToXml(p_FileFullPath,psdXmlFile,pPsdFileName);
				Thread.Sleep(1000);
			}
			// The names file is deleted whether or not the conversion worked.
			FileSystemOperation.DeleteFile(pPsdFileName);
			if(!File.Exists(psdXmlFile))
				return "NoExistsFile";
			return "OK";
		}
		private void FileClose(){
			FileSystemOperation.DeleteFile(psdXmlFile);
		}
		/// <summary>
		/// Returns a header row plus one tab-separated row per layer: index, upper-cased
		/// space-stripped name, LYID, VISB, and the font text for text layers or the ISTX value
		/// otherwise. A failed conversion returns "". The XML is copied to c:\ksdata\pddd.xml
		/// before it is deleted.
		/// </summary>
		public string GetPsdLayers(string path){
			System.Text.StringBuilder res = new System.Text.StringBuilder();
			if(FileOpen(path,null) == "NoExistsFile")
				return "";
			string splitStr = "\t";
			string findcon ="";
			int psdXmlLayer=0;
			res.Append("No");
			res.Append(splitStr);
			res.Append("AName");
			res.Append(splitStr);
			res.Append("BBBID");
			res.Append(splitStr);
			res.Append("可见");
			res.Append(splitStr);
			res.Append("E文字");
			res.Append("\r\n");
			XmlNodeList layerNodeList = XMLHelper.GetXmlNodeListByXpath(psdXmlFile, "zxrd_PSD_info/PSD_LAYERS/Psd_layer");
			foreach(XmlNode layerNode in layerNodeList){
				res.Append(psdXmlLayer);
				res.Append(splitStr);
				findcon = StringOper.DelSpace(XMLHelper.GetTextAttrByNameAndNode(layerNode,"NAME").ToUpper());
				res.Append(findcon);
				res.Append(splitStr);
				findcon = XMLHelper.GetTextAttrByNameAndNode(layerNode,"LYID");
				res.Append(findcon);
				res.Append(splitStr);
				findcon = XMLHelper.GetTextAttrByNameAndNode(layerNode,"VISB");
				res.Append(findcon);
				res.Append(splitStr);
				findcon = XMLHelper.GetTextAttrByNameAndNode(layerNode,"ISTX");
				if(findcon == "True"){
					findcon = XMLHelper.GetSonStringByXpath(layerNode,"Font/TEXT");
				}
				res.Append(findcon);
				res.Append("\r\n");
				psdXmlLayer++;
			}
			string tstr = "c:\\ksdata\\pddd.xml";
			FileSystemOperation.FileCopy(psdXmlFile,tstr,true);
			FileClose();
			return res.ToString();
		}
		/// <summary>
		/// Wraps the range and property in a single item so that FileOpen can also write its point
		/// line. Returns "noxmlfile" when the conversion fails.
		/// </summary>
		public string GetMemo(string path,string pRange,string pProperty){
			List<PingFenItem> paraPingItemList = new List<PingFenItem>();
			PingFenItem tmp_item = new PingFenItem{
				pAnswer = "",
				pCompareType = "",
				pDescribe = "",
				pNo = "",
				pProperty = pProperty,
				pRange = pRange,
				pValue = 1
			};
			paraPingItemList.Add(tmp_item);
			if(FileOpen(path,paraPingItemList) == "OK"){
				string res = GetUserValue(pRange,pProperty);
				FileClose();
				return res;
			}else{
				return "noxmlfile";
			}
		}
		/// <summary>
		/// When the conversion fails, each item gets "NoExistsFile", so the result count always
		/// equals the item count.
		/// </summary>
		private List<string> GetUserDataList(List<PingFenItem> paraPingItemList,string path){
			string loadFileRes = FileOpen(path,paraPingItemList);
			List<string> res = new List<string>();
			string tmp_str;
			foreach(PingFenItem parPingItem in paraPingItemList){
				if(loadFileRes == "OK"){
					tmp_str = GetUserValue(parPingItem.pRange,parPingItem.pProperty);
				}else{
					tmp_str = loadFileRes;
				}
				res.Add(tmp_str);
			}
			FileClose();
			return res;
		}
		/// <summary>
		/// Items are parsed from the string, separated by '◎' unless another separator is given.
		/// </summary>
		public List<string> GetUserDataListByItemString(string path,string pingItemString,char split='◎'){
			List<PingFenItem> paraPingItemList = PingFenItem.GetPingItemListByStr(pingItemString,split);
			List<string> res = GetUserDataList(paraPingItemList,path);
			FileClose();
            return res;
		}
	}
}
