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
                foreach (string str in inputList)
                {
                    builder.Append("\"");
                    builder.Append(VbsEscape(str));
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
                foreach (string str in ksProgList)
                {
                    builder.Append(str);
                    builder.Append("\r\n");
                    if (str.IndexOf("print") >= 0)
                    {
                        string str2 = StringOper.GetLeftStr(str, "#");
                        str2 = str2.Replace("end=", "");
                        str2 = str2.Replace("end =", "");
                        str2 = str2.Replace("end  =", "");
                        str2 = str2.Replace("end   =", "");
                        builder.Append(str2.Replace("print", "fzxrd.write(str("));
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
            string text;
            DirectoryInfo info = new DirectoryInfo(Application.StartupPath);
            foreach (FileInfo info2 in info.GetFiles())
            {
                text = FileSystemOperation.ReadSingleFile(info2.FullName, "GB2312");
                if (((info2.Name.IndexOf(preClass) == 0) && (info2.Name.IndexOf("exepath.txt") > 0)) && File.Exists(text))
                {
                    return text;
                }
                if (((info2.Name.IndexOf("exe" + preClass) == 0) && (info2.Name.IndexOf(".txt") > 0)) && File.Exists(text))
                {
                    return text;
                }
            }
            text = "";
            return text;
        }
    }
}
