// zxrdPsd.Main2Xml：Photoshop（.psd）文件转 XML。
// 代替厂商未随源码提供的 zxrdPsd 转换库（ValriNo.ReadPsdx.FileOpen 调用 Main2Xml.PsdToXml，再读它写的 XML）。
// 按 Adobe 公开的 PSD 文件格式说明解析：文件头、颜色模式数据、图像资源（1005 分辨率）、图层与蒙版信息
// （图层记录，附加图层信息 luni 名称、lyid 图层ID、TySh 文字、lfx2 图层样式；16 位文件的 Lr16/Lr32），各通道图像数据。
// 写出的 XML（只含 ReadPsdx 读取的内容）：
// <zxrd_PSD_info>
//   <file_header VERSION CHANNELS HEIGHT WIDTH DEPTH MODE RESOLUTION(每英寸像素) />
//   <PSD_LAYERS>
//     <Psd_layer NAME LYID LYNO VISB ISTX>          按文件中图层记录的顺序（自下而上），LYNO 从 0 起；VISB/ISTX 为 True/False；
//                                                    没有 lyid 块的图层不写 LYID
//       <Font><TEXT>文字</TEXT></Font>               文字图层：TySh 文字描述符中 'Txt ' 的值
//       <BlendingOptions><Resources><lfx2>…</lfx2></Resources></BlendingOptions>
//                                                    lfx2 描述符：元素名为描述符的键（去掉尾部空格），如 DrSh/Clr/Rd；
//                                                    数值型 UntF 写为 <键><Units>#Prc</Units><Value>75</Value></键>，
//                                                    枚举 enum 写为 <键><Type>BlnM</Type><Value>Mltp</Value></键>，bool 为 True/False，
//                                                    列表 VlLs 中的对象以其类ID为元素名，其余为 Item；
//                                                    同类多个效果的列表（dropShadowMulti 等）中的效果直接放在 lfx2 下
//       <Point CLST="0#RRGGBB_1#RRGGBB_…" />        图层列表文件中点到的该图层的像素颜色
// 图层列表文件（ReadPsdx 写）：每行 "图层名|点坐标"；点坐标中的整数两两为一个点 (x,y)，按文档像素坐标，取该图层自身的像素
// （图层范围外或无法解压时为 000000）。ReadPsdx 把同一图层的几条规则的坐标直接相连，所以每条规则的坐标应以分隔符结尾，如 "10#20_30#40_"。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Common;

namespace zxrdPsd{
	public class Main2Xml{
		byte[] buf;
		int pos;
		XmlDocument doc;
		int depth;
		int mode;

		class PsdLayer{
			public XmlElement node;
			public string name;
			public int top,left,bottom,right;
			public List<short> chId = new List<short>();
			public List<int> chLen = new List<int>();
			public List<int> chPos = new List<int>();
		}

		public static void PsdToXml(string psdFile,string xmlFile,string layerListFile){
			try{
				Main2Xml m = new Main2Xml();
				m.buf = File.ReadAllBytes(psdFile);
				m.Convert(layerListFile);
				m.doc.Save(xmlFile);
			}catch{
				//无法解析的文件不写 XML，ReadPsdx 据此返回 NoExistsFile
			}
		}

		private void Convert(string layerListFile){
			doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0","utf-8",null));
			XmlElement root = doc.CreateElement("zxrd_PSD_info");
			doc.AppendChild(root);
			//文件头
			if(Ascii(4)!="8BPS")
				throw new InvalidDataException("not a psd file");
			int version = U16();
			if(version!=1)
				throw new InvalidDataException("psb is not supported");
			pos += 6;
			int channels = U16();
			int height = I32();
			int width = I32();
			depth = U16();
			mode = U16();
			XmlElement header = doc.CreateElement("file_header");
			header.SetAttribute("VERSION",version.ToString());
			header.SetAttribute("CHANNELS",channels.ToString());
			header.SetAttribute("HEIGHT",height.ToString());
			header.SetAttribute("WIDTH",width.ToString());
			header.SetAttribute("DEPTH",depth.ToString());
			header.SetAttribute("MODE",mode.ToString());
			root.AppendChild(header);
			//颜色模式数据
			int len = I32();
			pos += len;
			//图像资源
			len = I32();
			int end = pos + len;
			while(pos + 12 <= end && Ascii(4)=="8BIM"){
				int id = U16();
				int nameLen = buf[pos];
				pos += (nameLen + 2) & ~1;
				int size = I32();
				int start = pos;
				if(id==1005)
					header.SetAttribute("RESOLUTION",Num(Math.Round(I32() / 65536.0,3)));//16.16 定点数，每英寸像素
				pos = start + size + (size & 1);
			}
			pos = end;
			//图层与蒙版信息
			XmlElement layersNode = doc.CreateElement("PSD_LAYERS");
			root.AppendChild(layersNode);
			List<PsdLayer> layers = new List<PsdLayer>();
			len = I32();
			end = pos + len;
			if(len>0){
				if(I32()>0){
					ReadLayerInfo(layers,layersNode);
				}else{
					//16/32 位文件的图层在全局蒙版之后的 Lr16/Lr32 块中
					SkipBlock();
					while(pos + 12 <= end){
						string sig = Ascii(4);
						string key = Ascii(4);
						int bLen = I32();
						int bStart = pos;
						if(sig!="8BIM" && sig!="8B64")
							break;
						if(key=="Lr16" || key=="Lr32"){
							ReadLayerInfo(layers,layersNode);
							break;
						}
						pos = bStart + bLen;
						SkipPad(end);
					}
				}
			}
			ReadPoints(layers,layerListFile);
		}

		//图层信息：图层数、各图层记录、各通道图像数据
		private void ReadLayerInfo(List<PsdLayer> layers,XmlElement layersNode){
			int count = Math.Abs(I16());
			for(int i=0;i<count;i++){
				PsdLayer layer = new PsdLayer();
				layer.top = I32();
				layer.left = I32();
				layer.bottom = I32();
				layer.right = I32();
				int chCount = U16();
				for(int c=0;c<chCount;c++){
					layer.chId.Add((short)I16());
					layer.chLen.Add(I32());
				}
				pos += 4 + 4 + 2;//'8BIM'、混合模式、不透明度、剪贴
				int flags = buf[pos];
				pos += 2;
				int extraLen = I32();
				int extraEnd = pos + extraLen;
				SkipBlock();//图层蒙版
				SkipBlock();//混合范围
				int nameLen = buf[pos];
				layer.name = Encoding.Default.GetString(buf,pos + 1,nameLen);
				pos += (nameLen + 4) & ~3;
				string lyid = null;
				string text = null;
				XmlElement lfx2 = null;
				//附加图层信息
				while(pos + 12 <= extraEnd){
					string sig = Ascii(4);
					if(sig!="8BIM" && sig!="8B64")
						break;
					string key = Ascii(4);
					int bLen = I32();
					int bStart = pos;
					switch(key){
						case "luni":
							layer.name = UnicodeString();
							break;
						case "lyid":
							lyid = I32().ToString();
							break;
						case "TySh":
							pos += 2 + 6 * 8 + 2 + 4;//版本、变换矩阵、文字版本、描述符版本
							XmlElement tySh = doc.CreateElement("TySh");
							ReadDescriptor(tySh);
							XmlNode txt = tySh.SelectSingleNode("Txt");
							text = txt==null ? "" : txt.InnerText;
							break;
						case "lfx2":
							pos += 4 + 4;//效果版本、描述符版本
							lfx2 = doc.CreateElement("lfx2");
							ReadDescriptor(lfx2);
							break;
					}
					pos = bStart + bLen;
					SkipPad(extraEnd);
				}
				pos = extraEnd;
				XmlElement node = doc.CreateElement("Psd_layer");
				node.SetAttribute("NAME",Clean(layer.name));
				if(lyid!=null)
					node.SetAttribute("LYID",lyid);
				node.SetAttribute("LYNO",layers.Count.ToString());
				node.SetAttribute("VISB",(flags & 2)==0 ? "True" : "False");
				node.SetAttribute("ISTX",text!=null ? "True" : "False");
				if(text!=null){
					XmlElement font = doc.CreateElement("Font");
					AddChild(font,"TEXT",text);
					node.AppendChild(font);
				}
				if(lfx2!=null){
					XmlElement blend = doc.CreateElement("BlendingOptions");
					XmlElement res = doc.CreateElement("Resources");
					res.AppendChild(lfx2);
					blend.AppendChild(res);
					node.AppendChild(blend);
				}
				layersNode.AppendChild(node);
				layer.node = node;
				layers.Add(layer);
			}
			//通道图像数据，按图层、通道顺序紧接在图层记录之后
			foreach(PsdLayer layer in layers){
				for(int c=0;c<layer.chLen.Count;c++){
					layer.chPos.Add(pos);
					pos += layer.chLen[c];
				}
			}
		}

		//为图层列表文件中列出的图层写 Point
		private void ReadPoints(List<PsdLayer> layers,string layerListFile){
			List<string> lines = FileSystemOperation.ReadMultiFileToList(layerListFile,"GB2312");
			foreach(PsdLayer layer in layers){
				string layerName = StringOper.DelSpace(layer.name).ToUpper();
				List<int> nums = new List<int>();
				foreach(string line in lines){
					int k = line.IndexOf('|');
					if(k<0 || StringOper.DelSpace(line.Substring(0,k)).ToUpper()!=layerName)
						continue;
					string pts = line.Substring(k + 1);
					for(int i=0;i<pts.Length;i++){
						if(pts[i]<'0' || pts[i]>'9')
							continue;
						int n = 0;
						for(;i<pts.Length && pts[i]>='0' && pts[i]<='9';i++)
							n = n * 10 + (pts[i] - '0');
						nums.Add(n);
					}
				}
				if(nums.Count<2)
					continue;
				byte[][] rgb = new byte[3][];
				for(int c=0;c<3;c++)
					rgb[c] = DecodeChannel(layer,mode==1 ? 0 : c);
				int w = layer.right - layer.left;
				int h = layer.bottom - layer.top;
				int bps = depth==16 ? 2 : 1;
				StringBuilder sb = new StringBuilder();
				for(int p=0;p + 1<nums.Count;p+=2){
					int x = nums[p] - layer.left;
					int y = nums[p + 1] - layer.top;
					if(sb.Length>0)
						sb.Append("_");
					sb.Append(p / 2);
					sb.Append("#");
					for(int c=0;c<3;c++){
						int v = 0;
						if(rgb[c]!=null && x>=0 && y>=0 && x<w && y<h)
							v = rgb[c][(y * w + x) * bps];
						sb.Append(v.ToString("X2"));
					}
				}
				XmlElement point = doc.CreateElement("Point");
				point.SetAttribute("CLST",sb.ToString());
				layer.node.AppendChild(point);
			}
		}

		//解压一个通道（0 原始数据，1 RLE/PackBits）；没有该通道或其他压缩方式时返回 null
		private byte[] DecodeChannel(PsdLayer layer,int id){
			int c = layer.chId.IndexOf((short)id);
			int w = layer.right - layer.left;
			int h = layer.bottom - layer.top;
			if(c<0 || w<=0 || h<=0 || depth>16)
				return null;
			byte[] res = new byte[w * h * (depth==16 ? 2 : 1)];
			int p = layer.chPos[c];
			int end = p + layer.chLen[c];
			int compression = (buf[p] << 8) | buf[p + 1];
			p += 2;
			if(compression==0){
				Array.Copy(buf,p,res,0,Math.Min(res.Length,end - p));
			}else if(compression==1){
				p += 2 * h;//每行的字节数
				int o = 0;
				while(o<res.Length && p<end){
					int n = (sbyte)buf[p++];
					if(n>=0){
						int cnt = Math.Min(n + 1,res.Length - o);
						Array.Copy(buf,p,res,o,cnt);
						o += cnt;
						p += n + 1;
					}else if(n!=-128){
						byte b = buf[p++];
						for(int i=0;i<1 - n && o<res.Length;i++)
							res[o++] = b;
					}
				}
			}else{
				return null;
			}
			return res;
		}

		//描述符：名称、类ID、若干（键，类型，值）；每个键写为 parent 下的一个元素
		private void ReadDescriptor(XmlElement parent){
			UnicodeString();
			ClassId();
			int count = I32();
			for(int i=0;i<count;i++){
				string key = ClassId();
				string type = Ascii(4);
				if(type=="VlLs" && key.EndsWith("Multi")){
					//同类多个效果（dropShadowMulti 等）：各效果以类ID（DrSh 等）为名直接放在 lfx2 下
					ReadValue(type,parent);
					continue;
				}
				XmlElement e = doc.CreateElement(ElemName(key));
				parent.AppendChild(e);
				ReadValue(type,e);
			}
		}

		private void ReadValue(string type,XmlElement e){
			int n;
			switch(type){
				case "Objc":
				case "GlbO":
					ReadDescriptor(e);
					break;
				case "ObAr":
					pos += 4;
					ReadDescriptor(e);
					break;
				case "VlLs":
					n = I32();
					for(int i=0;i<n;i++){
						string t = Ascii(4);
						string name = "Item";
						if(t=="Objc" || t=="GlbO"){
							int save = pos;
							UnicodeString();
							name = ElemName(ClassId());
							pos = save;
						}
						XmlElement item = doc.CreateElement(name);
						e.AppendChild(item);
						ReadValue(t,item);
					}
					break;
				case "doub":
					e.InnerText = Num(F64());
					break;
				case "UntF":
					AddChild(e,"Units",Ascii(4));
					AddChild(e,"Value",Num(F64()));
					break;
				case "UnFl":
					AddChild(e,"Units",Ascii(4));
					n = I32();
					for(int i=0;i<n;i++)
						AddChild(e,"Value",Num(F64()));
					break;
				case "TEXT":
					e.InnerText = Clean(UnicodeString());
					break;
				case "enum":
					AddChild(e,"Type",ClassId());
					AddChild(e,"Value",ClassId());
					break;
				case "long":
					e.InnerText = I32().ToString();
					break;
				case "comp":
					long hi = (uint)I32();
					e.InnerText = ((hi << 32) | (uint)I32()).ToString();
					break;
				case "bool":
					e.InnerText = buf[pos++]!=0 ? "True" : "False";
					break;
				case "type":
				case "GlbC":
					UnicodeString();
					e.InnerText = ClassId();
					break;
				case "alis":
				case "tdta":
				case "Pth ":
					SkipBlock();
					break;
				case "obj ":
					ReadReference();
					break;
				default:
					throw new InvalidDataException("unknown descriptor type " + type);
			}
		}

		//引用（obj ）：只跳过
		private void ReadReference(){
			int n = I32();
			for(int i=0;i<n;i++){
				switch(Ascii(4)){
					case "prop":
						UnicodeString();ClassId();ClassId();
						break;
					case "Clss":
						UnicodeString();ClassId();
						break;
					case "Enmr":
						UnicodeString();ClassId();ClassId();ClassId();
						break;
					case "rele":
						UnicodeString();ClassId();pos += 4;
						break;
					case "Idnt":
					case "indx":
						pos += 4;
						break;
					case "name":
						UnicodeString();ClassId();UnicodeString();
						break;
				}
			}
		}

		//附加信息块的长度有的含补齐字节、有的不含：跳过下一个块标志前至多 3 个补齐字节
		private void SkipPad(int end){
			for(int i=0;i<3 && pos + 4<=end && Ascii(4,pos)!="8BIM" && Ascii(4,pos)!="8B64";i++)
				pos++;
		}

		//跳过带 4 字节长度的数据块
		private void SkipBlock(){
			int n = I32();
			pos += n;
		}

		private void AddChild(XmlElement parent,string name,string text){
			XmlElement e = doc.CreateElement(name);
			e.InnerText = text;
			parent.AppendChild(e);
		}

		private static string ElemName(string key){
			return key=="" ? "_" : XmlConvert.EncodeLocalName(key);
		}

		private static string Num(double d){
			return d.ToString(CultureInfo.InvariantCulture);
		}

		//去掉 XML 不允许的控制字符（Photoshop 文字中的 \u0003 软回车等）
		private static string Clean(string s){
			StringBuilder sb = new StringBuilder();
			foreach(char ch in s){
				if(ch>=' ' || ch=='\t' || ch=='\n' || ch=='\r')
					sb.Append(ch);
			}
			return sb.ToString();
		}

		private string UnicodeString(){
			int n = I32();
			string s = Encoding.BigEndianUnicode.GetString(buf,pos,n * 2);
			pos += n * 2;
			return s.TrimEnd('\0');
		}

		//键、类ID、枚举值：4 字符 ID 或指定长度的字符串，去掉补齐的尾部空格
		private string ClassId(){
			int n = I32();
			return Ascii(n==0 ? 4 : n).TrimEnd(' ');
		}

		private string Ascii(int n){
			string s = Ascii(n,pos);
			pos += n;
			return s;
		}

		private string Ascii(int n,int at){
			return Encoding.ASCII.GetString(buf,at,n);
		}

		private int U16(){
			int v = (buf[pos] << 8) | buf[pos + 1];
			pos += 2;
			return v;
		}

		private int I16(){
			return (short)U16();
		}

		private int I32(){
			int v = (buf[pos] << 24) | (buf[pos + 1] << 16) | (buf[pos + 2] << 8) | buf[pos + 3];
			pos += 4;
			return v;
		}

		private double F64(){
			byte[] b = new byte[8];
			for(int i=0;i<8;i++)
				b[i] = buf[pos + 7 - i];
			pos += 8;
			return BitConverter.ToDouble(b,0);
		}
	}
}
