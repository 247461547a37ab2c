/*
 * Checks the state of files and folders under a base directory and reports each finding as a short
 * string used in scoring. GetUserDataListByItemString parses an item string into PingFenItem
 * entries. GetUserDataList then walks those entries in order, and GetUserValue turns each item's
 * pRange into a path and answers the check named by its pProperty. The result holds one entry per
 * item in item order, so entry i belongs to item i. No state is kept between calls.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;


using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;

using Common;
using Models;
using ValriNo;

namespace BLL
{
    public class OperationWindows
    {
         
        //c.1获取文件信息
        private string GetUserValue(string parRange, string propertyname0, string pathWin)
        {
            string userValue = "-1";
            string pro = propertyname0.Trim().ToUpper();
            // Five characters are needed so that the check name after the four-letter kind is not
            // empty.
            if (pro.Length < 5) { return "-1"; }
            string k1 = pro.Substring(0, 4);
            string k2 = pro.Substring(4);

            string pathFix = StringOper.GetLeftStr(parRange, "@");
            // The separator is added only for a non-empty folder part, so the file then sits
            // directly under pathWin.
            if (pathFix != "") { pathFix = pathFix + "\\"; }
            string fileName = StringOper.GetRightStr(parRange, "@");
            string newFile = "";
            // A "#" at position 0 does not split the name, since IndexOf must be above 0, so
            // newFile stays empty.
            if (fileName.IndexOf("#") > 0)
            {
                newFile = StringOper.GetRightStr(fileName, "#");
                fileName = StringOper.GetLeftStr(fileName, "#");
            }

            // pathWin is joined as given, with no separator added.
            string path = pathWin + pathFix + fileName;

            switch (k1)
            {
                case "FILE":

                    switch (k2)
                    {
                        case "NEW":
                            // A missing file yields "nofile" plus the path. With no text after
                            // "#", the file existing is enough for "1". Otherwise the whole file,
                            // read as GB2312, must equal that text or the result is "errtxt".
                            if (!File.Exists(path))
                            {
                                userValue = "nofile" + path;
                                break;
                            }
                            if (newFile == "")
                            {
                                userValue = "1";
                                break;
                            }
                            else
                            {
                                if (FileSystemOperation.ReadSingleFile(path, "GB2312") == newFile)
                                {
                                    userValue = "1";
                                }
                                else { userValue = "errtxt"; }
                                break;
                            }
                        case "RENAME": //文件或文件夹重命名
                        case "MOVE":   //文件或文件夹移动
                        case "COPY":   //文件或文件夹拷贝
                            // For MOVE and COPY, newFile names the destination folder under
                            // pathWin (not under the folder part) and the file name stays the
                            // same. RENAME keeps the folder part and swaps the name.
                            string pathNew = pathWin + newFile + "\\" + fileName;
                            if (k2 == "RENAME")
                            {
                                pathNew = pathWin + pathFix + newFile;
                            }
                            string newExist = "0";
                            string oldExist = "0";
                            if (File.Exists(pathNew))
                            {
                                newExist = "1";
                            }
                            if (File.Exists(path))
                            {
                                oldExist = "1";
                            }
                            // Two flags, destination first and source second: "10" fits a finished
                            // move or rename, "11" a finished copy, and "01" no change.
                            userValue = newExist + oldExist;
                            break;
                        case "DEL":  //文件或文件夹是否已经删除
                            // A deleted file gives "0"; a file still present leaves "-1".
                            if (!File.Exists(path))
                            {
                                userValue = "0"; break;
                            }
                            break;
                        case "ATTR":
                            if (File.Exists(path))
                            {
                                FileAttributes fa = File.GetAttributes(path);
                                // Returns the flag enum's text, such as "ReadOnly, Archive"; a
                                // missing file gives "-2".
                                userValue = fa.ToString();
                            }
                            else
                            {
                                userValue = "-2";
                            }
                            break;
                        default:

                            // Any other file check is passed to GetFileInitValue, with the check
                            // name as the property.
                            userValue = new PingFenItem().GetFileInitValue(path, k2);
                            break;


                    } break;

                case "FOLD":   //文件夹信息
                    switch (k2)
                    {
                        case "NEW": //创建文件夹
                            // Creation is judged only by existence: "1" or "nofolder".
                            if (Directory.Exists(path))
                            {
                                userValue = "1"; break;
                            }
                            else
                            {
                                userValue = "nofolder"; break;
                            }

                        case "RENAME":
                        case "MOVE":
                        case "COPY":
                            // Same destination rules and two-flag result as the file case, tested
                            // with Directory.Exists.
                            string pathNew = pathWin + newFile + "\\" + fileName;
                            if (k2 == "RENAME")
                            {
                                pathNew = pathWin + pathFix + newFile;
                            }
                            string newExist = "0";
                            string oldExist = "0";
                            if (Directory.Exists(pathNew))
                            {
                                newExist = "1";
                            }
                            if (Directory.Exists(path))
                            {
                                oldExist = "1";
                            }
                            userValue = newExist + oldExist;
                            break;
                        case "DEL":  //文件或文件夹是否已经删除
                            if (!Directory.Exists(path))
                            {
                                userValue = "0"; break;
                            }
                            break;
                        case "ATTR":
                            if (Directory.Exists(path))
                            {
                                FileAttributes fa = File.GetAttributes(path);
                                userValue = fa.ToString();
                            }
                            else
                            {
                                userValue = "-2";
                            }
                            break;
                        case "SHARE":
                            if (Directory.Exists(path))
                            {
                                // SHARE only requires the folder to exist. The value is the list
                                // read from the lanmanserver Shares registry key, joined by
                                // ListToStr, and it is the same for any existing folder.
                                string rute = "HKEY_LOCAL_MACHINE";
                                string ruteChild = @"SYSTEM\ControlSet001\Services\lanmanserver\Shares";
                                List<string> shareList = new OpertionRegedit().GetRegList(rute, ruteChild);
                                userValue = StringOper.ListToStr(shareList);
                            }
                            else
                            {
                                userValue = "-2";
                            }
                            break;
                        
                            
                    } break;

            }
            return userValue;
        }
         //c.2设置评分文件的信息
        private List<string> GetUserDataList(List<PingFenItem> paraPingItemList,string pathWin)
        {
            // Values are added one per item in order, which keeps them aligned with the items.
            List<string> userValueList = new List<string>();
            string userValue;
            foreach (PingFenItem pItem in paraPingItemList)
            {
                
                userValue = GetUserValue(pItem.pRange, pItem.pProperty, pathWin);
                userValueList.Add(userValue);
            }
            return userValueList;
        }
        public List<string> GetUserDataListByItemString(string path,string pingItemString, char split = '◎')
        {
            List<PingFenItem> pingItemList = PingFenItem.GetPingItemListByStr(pingItemString, split);
            return GetUserDataList(pingItemList,path);
        
        }
        


    
    }



}
