/*
 * Runs one command line in a hidden cmd.exe by writing it to the shell's redirected input,
 * followed by "exit". The call blocks until the shell has closed, and the command's output is read
 * and thrown away.
 */
using System.Diagnostics;


namespace Common
{
   public  class Other
    {

       /// <summary>
       /// 运行一个基于dos的命令
       /// </summary>
       /// <param name="cmdStr">要执行的命令</param>
       public void DosCommand(string cmdStr)
       {
           Process myProcess = new Process();
           myProcess.StartInfo.FileName = "cmd.exe";
           myProcess.StartInfo.UseShellExecute = false;
           myProcess.StartInfo.RedirectStandardInput = true;
           myProcess.StartInfo.RedirectStandardOutput = true;
           myProcess.StartInfo.RedirectStandardError = true;
           myProcess.StartInfo.CreateNoWindow = true;
           myProcess.Start();
           myProcess.StandardInput.WriteLine(cmdStr);
           // Without "exit" the shell would keep waiting for more input, and WaitForExit would
           // never return.
           myProcess.StandardInput.WriteLine("exit");
           myProcess.BeginErrorReadLine(); //读走输出，等命令结束
           myProcess.StandardOutput.ReadToEnd();
           // The output has already been drained at this point, so the shell can finish writing
           // and exit.
           myProcess.WaitForExit();
           myProcess.Close();
       }
      
    }



}
