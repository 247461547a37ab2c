using System;
using System.Windows.Forms;

namespace SydaLin
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => { if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit(); }; //Windows 上 .NET 的默认处理；Mono 没有它，处理函数中未捕获的异常会结束程序
            Application.Run(new FrmCover());
        }
    }
}
