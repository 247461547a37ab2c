/*
 * Reads a program text file into a line list and answers a list of scoring items by pulling lines
 * out of that list. GetUserDataListByItemString parses the items and GetUserDataList loads the
 * file into proFileLineList. It then calls GetUserValue once per item, so every lookup runs
 * against the file loaded last. The first four letters of an item's range pick the lookup: a line
 * number, a line found by words plus an offset, a from/to block, a line after a marker, or the
 * whole file. POUT and GOUT instead run the lines as a Python program on a worker thread and read
 * its output file after a fixed wait.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Common;
using Models;

namespace ValriNo{
	public class ReadProgram
	{
		/// <summary>
		/// Temp file paths set by each POUT/GOUT call and read by ReadOutFile on the worker thread,
		/// so they must be assigned before that thread starts.
		/// </summary>
		private string progFile;
		private string vbsFile;
		private string propFile;
		private string pyOutFile;
        /// <summary>
        /// Replaced on each GetUserDataList call; every lookup method reads only this list.
        /// </summary>
        private List<string> proFileLineList = new List<string>();
		private string rndID = "ZXRDNO";

		/// <summary>
		/// parRange0 is "CODE|path": the upper-cased first four letters of the left part choose the
		/// case, and the right part is used only by POUT/GOUT. The property is also parsed as a
		/// number for LINE, FIND and FIN2. For example, range "LINE|" with property "3" returns the
		/// third line. A short range or an unknown code returns text starting with "NONEMyValue".
		/// </summary>
		private string GetUserValue(string parRange0,string propertyname0){
			string res="NONEMyValue";
			string parRange = StringOper.GetLeftStr(parRange0.Trim(),"|");
			string fullpath = StringOper.GetRightStrDel(parRange0.Trim(),"|");
			if(parRange.Length<4)
				return res+"rangeshort4";
			string rangeType = parRange.Substring(0,4).ToUpper();
			string propertyname = propertyname0.Trim();
     		int  line_idx = StringOper.ObjectToInt(propertyname);
			switch(rangeType){
				case "LINE":
					// Line numbers are 1-based, so 0 or anything past the last line gives the "No
					// find" message.
					if(line_idx > proFileLineList.Count || line_idx <= 0){
						res = "No find" + line_idx + " code";
					}else{
						res = proFileLineList[line_idx-1];
					}
					break;
				case "CURL":
					res = FindLineByWords(propertyname); 
					break;
				case "AFTR":
					res = FindLineByWords(propertyname,1);
					break;
				case "AFT2":
					res = FindLineByWords(propertyname,2);
					break;
				case "AF12":
					// The two lines are joined with no separator; BE12 gives the line two before,
					// then the line one before.
					res = FindLineByWords(propertyname,1) + FindLineByWords(propertyname,2);
					break;
				case "BEFR":
					res = FindLineByWords(propertyname,-1);
					break;
				case "BEF2":
					res = FindLineByWords(propertyname,-2);
					break;
				case "BE12":
					res = FindLineByWords(propertyname,-2) + FindLineByWords(propertyname,-1);
					break;
				case "FRTO":
					// FRTO's property holds "start words|end words".
					string curLineWords = StringOper.GetLeftStr(propertyname,"|");
					string nextLineWords = StringOper.GetRightStr(propertyname,"|");
					res = FindLinesByFromTo(curLineWords,nextLineWords);
					break; 
				case "FIND":
					res = FindLineByFound(line_idx); 
					break;
				case "FIN2":
					res = FindLineByFound(line_idx,2); 
					break;
				case "EXIT":
					res = StringOper.ListToStr(proFileLineList,'$');
					break;
				case "POUT":
				case "GOUT":
					res = "onFindexeFileFree";
					try{
						// A new suffix is taken before the paths are built, so this call's temp
						// files get new names.
						rndID = StringOper.InitRandNum(6);
						propFile = Application.StartupPath + "\\zxrdpyprop" + rndID +".txt";
						pyOutFile = Application.StartupPath + "\\zxrdpyout" + rndID +".txt";
						progFile = Application.StartupPath + "\\zxrdpyprog" + rndID +".py";
						vbsFile = Application.StartupPath + "\\zxrdpyprog" + rndID +".vbs";
						if(fullpath.Length>3){
							// Only a path longer than three characters is copied into the startup
							// folder, and it is deleted again below.
							FileSystemOperation.FileCopy(CommonData.tmpString + fullpath,Application.StartupPath + "\\" + fullpath,true);
						}
						// ReadOutFile reads this text back and splits it on '↓' into the
						// parameters of the launcher script.
						FileSystemOperation.WriteFile(propFile,propertyname,"GB2312");
						Thread trd = new Thread(ReadOutFile);
						trd.Start();
						// The code waits a fixed time instead of joining the thread: 2000 ms for
						// POUT, 8000 ms for GOUT. ReadOutFile first seeds the output file with the
						// default text, so a slow or missing run still yields "onFindexeFileFree".
						int ms=2000;
						if(rangeType=="GOUT")
							ms=8000;
						Thread.Sleep(ms);
						res = FileSystemOperation.ReadMultiFileToStr(pyOutFile,"GB2312","");
						if(res.Trim()=="")
							res = "onFindexeFileFree";
						// Temp files are kept only when this marker file holds "tempkeeper".
						if(FileSystemOperation.ReadSingleFile("C:\\ksdata\\288886.rar","GB2312")!="tempkeeper"){
							FileSystemOperation.DeleteFile(propFile);
							FileSystemOperation.DeleteFile(pyOutFile);
							FileSystemOperation.DeleteFile(progFile);
							FileSystemOperation.DeleteFile(vbsFile);
							if(fullpath.Length>3){
								FileSystemOperation.DeleteFile(Application.StartupPath + "\\" + fullpath);
							}
						}
					}catch{ }
					break;
                case "FILE":
                    CheckFile tmpCheckFile = new CheckFile();
                    res = tmpCheckFile.TestFile(parRange0,propertyname);
                    break;
				default:
					res = res + "NoRangeType" + rangeType;
					break;
			}
			return res;
		}
		/// <summary>
		/// Runs on the worker thread. It seeds the output file first, stops if no Python executable
		/// exists, generates the .py from the line list and a .vbs launcher, then starts the
		/// launcher without waiting for it.
		/// </summary>
		private void ReadOutFile(){
			try{
				string pyPath = new AdditionalProg().getPythonExeFile();
				FileSystemOperation.WriteFile(pyOutFile,"onFindexeFileFree","GB2312");
				if(! File.Exists(pyPath))
					return;
				new AdditionalProg().InitPyFile(proFileLineList,progFile,pyOutFile);
				List<string> para = StringOper.StrToList(FileSystemOperation.ReadSingleFile(propFile,"GB2312"),0,'↓');
				new AdditionalProg().InitVbsFile(pyPath,progFile,para,vbsFile);
				System.Diagnostics.Process.Start(vbsFile);
			}catch{}
		}
		private string FindLineByFound(int p,int post=1){
			string words = "********found********";
			int curLineNo = 0;
			for(int i=0;i<proFileLineList.Count;i++){
				if(proFileLineList[i].ToLower().IndexOf(words) >=0){
					curLineNo+=1;
				 	if(curLineNo==p){
						if(i+2<proFileLineList.Count){
							if(post==2){
								return proFileLineList[i+1] + proFileLineList[i+2];
							}else{
								return proFileLineList[i+1];
							}
						}else{
							if(i+1<proFileLineList.Count){
								return proFileLineList[i+1];
							}else{
								i = proFileLineList.Count+2;
							}
						}
					}
				}
			}
			return "No found Line Dada";
		}
		/// <summary>
		/// Finds the first line whose text, with spaces removed, contains the words with spaces
		/// removed, then returns the line p away from it. For example, a match at index 5 with p=-2
		/// returns index 3. Setting i past Count stops the scan.
		/// </summary>
		private string FindLineByWords(string words,int p=0){
			string wordsTogo = StringOper.DelSpace(words);
			int curLineNo=-1;
			for(int i=0;i<proFileLineList.Count;i++){
				if(StringOper.DelSpace(proFileLineList[i]).IndexOf(wordsTogo) >=0){
					curLineNo =i;
					i = proFileLineList.Count+2;
				}
			}
			if(curLineNo==-1)
				return "No find Line Dada";
			if(curLineNo + p>=proFileLineList.Count||curLineNo + p<0)
				return "No find Line Number";
			return proFileLineList[curLineNo + p];
		}
		/// <summary>
		/// Starts after the first line that, without spaces, equals wordFrom. Each later line is
		/// added followed by "$$", up to and including the line equal to wordTo, or to the end of
		/// the file. No start line gives an empty string.
		/// </summary>
		private string FindLinesByFromTo(string wordFrom,string wordTo){
			string curWords = StringOper.DelSpace(wordFrom);
			string nextWords = StringOper.DelSpace(wordTo);
			System.Text.StringBuilder res = new System.Text.StringBuilder(); 
			for(int i=0;i<proFileLineList.Count;i++){
				if(StringOper.DelSpace(proFileLineList[i]) == curWords){
					for(int j=i+1;j<proFileLineList.Count; j++){
						res.Append(proFileLineList[j]);
						res.Append("$$");
						if(StringOper.DelSpace(proFileLineList[j])==nextWords){
							j = proFileLineList.Count+1;
						}
					}
					i = proFileLineList.Count+1;
				}
			}
			return res.ToString(); 
		}
		private List<string> GetUserDataList(List<PingFenItem> paraPingItemList,string path){
			// Records the path and CommonData.tmpString in 124.txt before the program file is
			// loaded.
			FileSystemOperation.WriteFile(CommonData.ksdataPath + "\\124.txt",path + "," + CommonData.tmpString,"GB2312");
			proFileLineList = FileSystemOperation.ReadMultiFileToList(path,"GB2312");
			List<string> res = new List<string>();
			string tmp_str;
			// Gives one result per item, in item order.
			foreach(PingFenItem parPingItem in paraPingItemList){
				tmp_str = GetUserValue(parPingItem.pRange,parPingItem.pProperty);
				res.Add(tmp_str);
			}
			return res;
		}

		public List<string> GetUserDataListByItemString(string path,string pingItemString,char split='◎'){
			List<PingFenItem> paraPingItemList = PingFenItem.GetPingItemListByStr(pingItemString,split);
			return GetUserDataList(paraPingItemList,path);
		}

	}
}
