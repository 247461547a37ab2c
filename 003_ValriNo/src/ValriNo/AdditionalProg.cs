namespace ValriNo
{
    using Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public class AdditionalProg
    {
        public void InitVbsFile(string exeFile, string progFile, List<string> inputList, string vbsFile)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("set wshell=createobject(\"wscript.shell\")");
                builder.Append("\r\n");
                builder.Append("wshell.run \"\"\"");
                builder.Append(VbsEscape(exeFile));
                builder.Append("\"\" \"\"");
                builder.Append(VbsEscape(progFile));
                builder.Append("\"\"\",1");
                builder.Append("\r\n");
                builder.Append("wscript.sleep 400");
                builder.Append("\r\n");
                builder.Append("wshell.sendkeys ");
                foreach (string input in inputList)
                {
                    builder.Append("\"");
                    builder.Append(VbsEscape(input));
                    builder.Append("\"");
                    builder.Append("&chr(13)&chr(10)&");
                }
                string content = StringOper.DelRightChar(builder.ToString(), '&');
                FileSystemOperation.WriteFile(vbsFile, content, "GB2312");
            }
            catch
            {
            }
        }

        private static string VbsEscape(string value)
        {
            return value == null ? "" : value.Replace("\"", "\"\"");
        }

        public void InitPyFile(List<string> ksProgList, string progFile, string pyOutFile)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("fzxrd=open(r\"");
                builder.Append(pyOutFile.Replace(@"\", "/"));
                builder.Append("\",\"a\")");
                builder.Append("\r\n");
                foreach (string progLine in ksProgList)
                {
                    builder.Append(progLine);
                    builder.Append("\r\n");
                    if (progLine.IndexOf("print") >= 0)
                    {
                        string printCode = StringOper.GetLeftStr(progLine, "#");
                        printCode = printCode.Replace("end=", "");
                        printCode = printCode.Replace("end =", "");
                        printCode = printCode.Replace("end  =", "");
                        printCode = printCode.Replace("end   =", "");
                        builder.Append(printCode.Replace("print", "fzxrd.write(str("));
                        builder.Append("))\r\n");
                    }
                }
                builder.Append("fzxrd.close()");
                builder.Append("\r\n");
                FileSystemOperation.WriteFile(progFile, builder.ToString(), "UTF-8");
            }
            catch
            {
            }
        }

        private string pyPrint2Write(string printStr)
        {
            string str = StringOper.GetLeftStr(printStr, "#");
            str.IndexOf("end");
            return str;
        }

        public string getPythonExeFile()
        {
            string exeFile = this.getExeFile("G");
            exeFile = exeFile.ToLower().Replace(@"lib\idlelib\idle.bat", "python.exe");
            if (!File.Exists(exeFile))
            {
                exeFile = @"C:\Python34\python.exe";
            }
            return exeFile;
        }

        private string getExeFile(string preClass)
        {
            string exePath;
            DirectoryInfo startupDir = new DirectoryInfo(Application.StartupPath);
            foreach (FileInfo file in startupDir.GetFiles())
            {
                exePath = FileSystemOperation.ReadSingleFile(file.FullName, "GB2312");
                if (((file.Name.IndexOf(preClass) == 0) && (file.Name.IndexOf("exepath.txt") > 0)) && File.Exists(exePath))
                {
                    return exePath;
                }
                if (((file.Name.IndexOf("exe" + preClass) == 0) && (file.Name.IndexOf(".txt") > 0)) && File.Exists(exePath))
                {
                    return exePath;
                }
            }
            return "";
        }
    }
}
