using System;
using System.IO;
using System.Windows.Forms;
using BLL;
using Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydaLin.Tests
{
    // 测试环境：程序按 Application.StartupPath 读数据，而测试宿主（testhost）不在输出目录，
    // 所以每次把随程序发布的数据（输出目录里的 app/ 内容）复制到 StartupPath，并清空静态状态。
    public static class TestEnv
    {
        public static string OutDir = Path.GetDirectoryName(new Uri(typeof(TestEnv).Assembly.CodeBase).LocalPath);
        public static string SP = Application.StartupPath;

        public static void Reset(bool init = true)
        {
            string data = Path.Combine(SP, "zxrddata");
            foreach (string dir in new[] { data, Path.Combine(SP, "tmp") })
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            foreach (string f in Directory.GetFiles(SP, "*.ini"))
            {
                File.Delete(f);
            }
            Copy(Path.Combine(OutDir, "zxrddata"), data);
            foreach (string f in new[] { "itmul.ico", "province.txt", "许可协议.txt", "dagangname.ini", "dagangcont.rar" })
            {
                File.Copy(Path.Combine(OutDir, f), Path.Combine(SP, f), true);
            }
            File.Delete(Path.Combine(SP, "ksname.txt"));
            CommonData.curPC = null;
            CommonData.AllQClassList = null;
            CommonData.AllUnitList = null;
            CommonData.AllExamList = null;
            CommonData.curPaperList = null;
            CommonData.emSysColor = null;
            CommonData.isSerTeacher = false;
            CommonData.isJiaoJuan = false;
            if (init)
            {
                new InitializationManager().AllInitSet();
                CommonData.AllQClassList = new QuesClassManager().GetQClassList();
            }
        }

        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
            {
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            }
            foreach (string d in Directory.GetDirectories(from))
            {
                Copy(d, Path.Combine(to, Path.GetFileName(d)));
            }
        }
    }
}
