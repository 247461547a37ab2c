/*
 * Builds download links from the exam-site base URL and the subject code, and opens them in the
 * default browser after a notice dialog.
 */
using System;
using Common;
using Models;
using System.Windows.Forms;
using System.Diagnostics;


namespace BLL.TDAL
{
    public class WebDownService
    {
         
         public void downSoft(string title, int soft = 0)
        {
            // The URL is computed before the dialog is shown. For soft = 1, that step also writes
            // the registry value and path.txt, even if the user only wants the link.
            string url = getDownSoftUrl(soft);

            string message = "请点击“确定”按钮到中星睿典信息技术考试网站\r\n下载【" + title + "】。\r\n\r\n点确定后，将进入下载页面。";
            string caption = "下载" + title;

            MessageBox.Show(message, caption, MessageBoxButtons.OK);

            Process.Start(url);
        }


        public string getDownSoftUrl( int soft = 0)
        {

            var borurl = "";
            if (soft == 0)
            {
                // 0 gives the "else" resource page, 1 the video page and 3 an empty string. Any
                // other value gives the bare base URL, or "" when it is null.
                borurl = CommonData.itexamUrl + "resource/else/" + CommonData.kmdm;
            }
            else if (soft == 1)
            {
                borurl = CommonData.itexamUrl + "resource/VideoData/" + CommonData.kmdm;
                // Saves the current working directory both in the registry under
                // HKCU\Software\Microsoft and in path.txt in that same folder.
                string cp = System.Environment.CurrentDirectory;
              new OpertionRegedit().SetRegistry("HKEY_CURRENT_USER", @"Software\Microsoft", "gallaroInstallPath", cp);
              FileSystemOperation.WriteFile(cp+@"\path.txt",cp);


            }
            else if (soft == 3)
            {
               
                borurl =   "";
            }
            else
            {
                borurl = CommonData.itexamUrl ?? "";
            }
            return borurl;

        }
    }
}
