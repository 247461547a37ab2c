/*
 * Converts the Office documents of a paper to their x formats with up to four external converters,
 * run in sequence. Start2X acts only for the com2x subject setting and when the exam class list
 * contains W, E, P or V. It first resets a source and a result folder on the system drive and
 * copies each W, E or P question's main file into the source folder. It then runs each converter
 * whose executable exists, one process at a time with WaitForExit. Most steps skip files for which
 * an earlier step already left a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Models;
using Common;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace BLL
{
    public class PingOffBin2X
    {
        /// <summary>
        /// Set by copyOffFiletoSourcePath and read by every later step, so that method must run
        /// first. Both paths end with a backslash.
        /// </summary>
        private string userSourcePath;
        private string userResultPath;

        public void Start2X(List<CurPaper> objPaperList)
        {
            // Any other verOff value makes the whole conversion do nothing.
            if (CommonData.curSubject.verOff != "com2x") return;

            int okW = CommonData.curExamination.eClassList.IndexOf("W");
            int okE = CommonData.curExamination.eClassList.IndexOf("E");
            int okP = CommonData.curExamination.eClassList.IndexOf("P");
            int okV = CommonData.curExamination.eClassList.IndexOf("V");
            if(okW<0 && okE<0 && okP<0 && okV<0) return;

            // The step order matters because later converters skip files an earlier one already
            // produced.
            copyOffFiletoSourcePath(objPaperList);
            //文件转换
            Ofc2X();
            Moc2xMs(objPaperList);
            TranslatorB2x(objPaperList);
            Aspose2x(objPaperList);
        }

        private void copyOffFiletoSourcePath(List<CurPaper> objPaperList)
        {
            userSourcePath = System.Environment.GetEnvironmentVariable("systemdrive") + "\\zxrdsource\\";
            userResultPath = System.Environment.GetEnvironmentVariable("systemdrive") + "\\zxrdresult\\";
            FileSystemOperation.DeleteFile(userResultPath);
            Directory.CreateDirectory(userResultPath);
            FileSystemOperation.DeleteFile(userSourcePath);
            Directory.CreateDirectory(userSourcePath);
            // time.txt records the local time of this preparation, written in GB2312.
            string hisTime = userSourcePath + "time.txt";
            DateTime dt = System.DateTime.Now;
            dt = dt.ToLocalTime();
            FileSystemOperation.WriteFile(hisTime, dt.ToString(), "GB2312");
            for (int i = 0; i < objPaperList.Count; i++)
            {
                string orgClass = objPaperList[i].qClass.Substring(0, 1);
                // V passes the check in Start2X but gets no file copied here.
                if (orgClass == "W" || orgClass == "E" || orgClass == "P")
                {
                    FileSystemOperation.CopyFile(objPaperList[i].oFilePath+objPaperList[i].oMainFileName, userSourcePath, "");
                }
            }
        }

        /// <summary>
        /// Writes ofc.ini next to OFC.exe with logs and destination set to the result folder and
        /// the source folder listed as the folder to convert. It then runs OFC.exe on it.
        /// </summary>
        private void Ofc2X()
        {
            string ofcPath = Application.StartupPath+"\\OFC.exe";
            if (!File.Exists(ofcPath)) return;
            string ofcini = Application.StartupPath+"\\ofc.ini";
            StringBuilder sb = new StringBuilder();
            sb.Append("[Run]\r\nLogDestinationPath=");
            sb.Append(userResultPath);
            sb.Append("\r\nTimeOut = 3\r\n");
            sb.Append("[ConversionOptions]\r\nFullUpgradeOnOpen=1\r\nCABLogs=0\r\n");
            sb.Append("MacroControl=0\r\n[FoldersToConvert]\r\n");
            sb.Append("fldr=");
            sb.Append(userSourcePath);
            sb.Append("\r\n");
            sb.Append("[ConversionInfo]\r\n");
            sb.Append("SourcePathTemplate=*\\*\\*\\");
            sb.Append("\r\n");
            sb.Append("DestinationPathTemplate=");
            sb.Append(userResultPath);
            FileSystemOperation.WriteFile(ofcini, sb.ToString(), "GB2312");
            Process p2x = Process.Start(ofcPath);
            // Waiting lets the next step see OFC's complete output.
            p2x.WaitForExit();
        }
        private void Moc2xMs(List<CurPaper> objPaperList)
        {
            string ofcPath = Application.StartupPath + "\\CRunMoc.exe";
            if (!File.Exists(ofcPath)) return;
            // Moc.exe is looked for under Program Files, then under Program Files (x86). Without
            // it the step is skipped.
            string mocPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Microsoft Office\\Office12\\Moc.exe";
            if (!File.Exists(mocPath))
            {
                mocPath = mocPath.Replace("Program Files", "Program Files (x86)");
                if (!File.Exists(mocPath)) return;
            }
            for (int i = 0; i < objPaperList.Count; i++)
            {
                string orgClass = objPaperList[i].qClass.Substring(0, 1);
                if (orgClass == "W" || orgClass == "E" || orgClass == "P")
                {
                    string inpath = userSourcePath + objPaperList[i].oMainFileName;
                    string opath = userResultPath + "\\" + Path.GetFileName(inpath);
                    // For "a.doc" this checks for "a.docx" in the result folder.
                    if (File.Exists(opath +"x")) continue;                        //若已转换，跳过
                    if (!File.Exists(inpath)) continue;
                    string mocAgs = "\""+mocPath + " -f " + inpath + " " + opath + "\"";
                    Process p2x = Process.Start(ofcPath,mocAgs);
                    p2x.WaitForExit();
                }
            }
        }
        private void TranslatorB2x(List<CurPaper> objPaperList)
        {
            string ofcPath = Application.StartupPath+"\\doc2x.exe"; ;
            if (!File.Exists(ofcPath)) return;
            for (int i = 0; i < objPaperList.Count; i++)
            {
                string orgClass = objPaperList[i].qClass.Substring(0, 1);
                if (orgClass == "W" || orgClass == "E" || orgClass == "P")
                {
                    string inFileName = userSourcePath + objPaperList[i].oMainFileName;
                    // The converter is handed a "trans_"-prefixed copy in the result folder.
                    // Aspose2x later checks for the matching "trans_...x" output.
                    FileSystemOperation.CopyFile(inFileName, userResultPath, "trans_" + Path.GetFileName(inFileName));

                    string opath = userResultPath + "\\" + Path.GetFileName(inFileName) + "x";
                    // opath2 covers an output name with an extra four-character piece from
                    // GetRightFixLength before the final x.
                    string opath2 = userResultPath + "\\" + Path.GetFileName(inFileName) + StringOper.GetRightFixLength(inFileName, 4) + "x";
                    string inpath = userResultPath + "\\trans_" + Path.GetFileName(inFileName);
                    if (!File.Exists(inpath)) continue;                     //文件不存在，跳过
                    if (File.Exists(opath)) continue;                        //若已转换，跳过
                    if (File.Exists(opath2)) continue;                        //若已转换，跳过

                    // The executable is chosen per file: W, E and P each have their own converter.
                    if (orgClass == "W")
                    {
                        ofcPath = Application.StartupPath + "\\doc2x.exe";
                    }
                    if (orgClass == "E")
                    {
                        ofcPath = Application.StartupPath + "\\xls2x.exe";
                    }
                    if (orgClass == "P")
                    {
                        ofcPath = Application.StartupPath + "\\ppt2x.exe";
                    }
                    Process p2x = Process.Start(ofcPath, "\"" + inpath + "\"");
                    p2x.WaitForExit();
                }
            }
        }
        /// <summary>
        /// Last fallback: converts a source file only when no earlier step produced
        /// "trans_&lt;name&gt;x", "&lt;name&gt;x" or the opath2 variant.
        /// </summary>
        private void Aspose2x(List<CurPaper> objPaperList)
        {
            string aspPath = Application.StartupPath + "\\ZXAspose2X.exe";
            if (!File.Exists(aspPath)) return;
            for (int i = 0; i < objPaperList.Count; i++)
            {
                string orgClass = objPaperList[i].qClass.Substring(0, 1);
                if (orgClass == "W" || orgClass == "E" || orgClass == "P")
                {
                    string inpath = userSourcePath + objPaperList[i].oMainFileName;
                    string opath = userResultPath + "\\" + Path.GetFileName(inpath) + "x";
                    string opath2 = userResultPath + "\\" + Path.GetFileName(inpath) + StringOper.GetRightFixLength(inpath, 4) + "x";
                    string inpath2 = userResultPath + "\\trans_" + Path.GetFileName(inpath) + "x";
                    if (!File.Exists(inpath)) continue;                     //文件不存在，跳过
                    if (File.Exists(inpath2)) continue;                     //MOC已转换，跳过;
                    if (File.Exists(opath)) continue;                       //若已转换，跳过
                    if (File.Exists(opath2)) continue;                      //若已转换，跳过
                    Process p2x = Process.Start(aspPath, "\"" + inpath + "\"");
                    p2x.WaitForExit();
                }
            }
        }
    }
}
