/*
 * Handles the cover form's help, settings, registration and update tabs. Most settings are saved
 * by writing one GB2312 text file at a path that StartData returns, or a value through
 * SysParaManager or QuesClassManager. Application detection ties several handlers together.
 * CheckSingleAppSetup colours labels in split7Help.Panel2 green or blue, matching each label's Tag
 * text before '|' against a question class. The download and address handlers later read those
 * colours to choose between installing, launching the bundled officepack_jrb.exe, or refusing.
 * CommonData.tmpString holds "setuping" while a download runs, so a second download click is
 * turned away.
 */
using BLL;
using Common;
using Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SydaLin
{
    public partial class FrmCover : Form
    {
        /// <summary>
        /// Takes the class between '[' and ']' in the button Tag, looks up its QuesClass and plays
        /// the video whose tag is the fixed prefix followed by that class's qNumCode. For example,
        /// a qNumCode of "05" gives "263005".
        /// </summary>
        private void softUseVButton_Click(object sender, MouseEventArgs e)
        {
            QuesClass qItem = QuesClassManager.GetQuesClassInfoByClass(Common.StringOper.GetMidStr(((Button)sender).Tag.ToString(), "[", "]"));
            string tmp_vdo_tag = "2630" + qItem.qNumCode;
            (new ExamPub()).ShowVideoByFile(tmp_vdo_tag);
        }

        /// <summary>
        /// Opens the download page for the bracketed key. The exception is a blue label for that
        /// key, meaning the program was found but Office2003jrbSetUp failed for it. In that case
        /// the bundled officepack_jrb.exe is launched instead, if that file exists.
        /// </summary>
        private void softAddrButton_Click(object sender, MouseEventArgs e)
        {
            string tmp_key = Common.StringOper.GetMidStr(((Button)sender).Tag.ToString(), "[", "]");
            string tmp_url = CommonData.itexamUrl + "Itexam/DownAPP/" + tmp_key;
            int haveInstall = 0;
            foreach (Control tmp_ctl in split7Help.Panel2.Controls)
            {
                // Only labels whose Tag text before '|' equals the key count, and only when they
                // are blue. Green or uncoloured labels leave haveInstall at 0.
                if (tmp_ctl is Label && Common.StringOper.GetLeftStr(Common.StringOper.ObjectToString(tmp_ctl.Tag), "|") == tmp_key && tmp_ctl.ForeColor == Color.Blue)
                {
                    haveInstall = 1;
                }
            }
            if (haveInstall == 1)
            {
                string tmp_app_path = System.Windows.Forms.Application.StartupPath + "\\officepack_jrb.exe";
                if (File.Exists(tmp_app_path))
                {
                    Process.Start(tmp_app_path);
                    return;
                }
            }

            // Reached when no blue label matched or the bundled package is missing. The message
            // appears before the page opens.
            MessageBox.Show("点 “确定” 后仔细看一下打开的网页。\r\n如果你找不到打开的网页，也可以复制上到的地址到浏览器中。");
            Process.Start(tmp_url);
        }

        /// <summary>
        /// Downloads and runs the installer for the bracketed key. First it rejects the click if a
        /// download is marked as running, then refreshes this class's label colour and stops if
        /// that label is green. Next it reuses a cached installer in tmp if one exists. Otherwise
        /// it resolves a download address from tmp\&lt;key&gt;.txt or the server, downloads with
        /// the progress bar and launches the result.
        /// </summary>
        private void softDownButton_Click(object sender, MouseEventArgs e)
        {
            if (CommonData.tmpString == "setuping")
            {
                MessageBox.Show("请等待当前软件下载完成。", "下载中");
                return;
            }

            Button btnDown = ((Button)sender);
            string tmp_key_info = btnDown.Tag.ToString();
            string tmp_key = Common.StringOper.GetMidStr(tmp_key_info, "[", "]");
            QuesClass qItem =  QuesClassManager.GetQuesClassInfoByClass(tmp_key);
            // Detection runs first so the colours checked below reflect the current machine rather
            // than an earlier check.
            CheckSingleAppSetup(qItem);
            int haveInstall = 0;
            foreach (Control tmp_ctl in split7Help.Panel2.Controls)
            {
                if (tmp_ctl is Label)
                {
                    string curTag = Common.StringOper.GetLeftStr(Common.StringOper.ObjectToString(tmp_ctl.Tag), "|");
                    // Green means the program and its companion check both passed, so installing
                    // again is refused here and left to the manual address button.
                    if (curTag == tmp_key && tmp_ctl.ForeColor == Color.Green) 
                    {
                        MessageBox.Show("已经检测到安装过此软件，无需再安装。\r\n如果你想再安装一次，可以点右边的“手动下载地址”来下载安装。", "下载安装");
                        return;
                    }
                    else if (curTag == tmp_key && tmp_ctl.ForeColor == Color.Blue)
                    {
                        haveInstall = 1;
                    }
                }
            }

            // Marks a download as running. Every path out of the try resets the marker to empty:
            // the early launches, the normal end, the catch and the final line.
            CommonData.tmpString = "setuping";
            try
            {
                string tmp_app_filename = "s" + Common.StringOper.GetRightStr(tmp_key_info, "]").ToLower();
                // Adds ".exe" only when the last four characters differ, so "sabc" becomes
                // "sabc.exe" while "sabc.exe" is left unchanged.
                if (Common.StringOper.GetRightStr(tmp_app_filename, 4) != ".exe") tmp_app_filename += ".exe";
                string tmp_app_path = System.Windows.Forms.Application.StartupPath + "\\tmp\\" + tmp_app_filename;
                // An installer already downloaded into tmp is started directly, and no download
                // happens.
                if (File.Exists(tmp_app_path))
                {
                    CommonData.tmpString = ""; //下载结束标志
                    Process.Start(tmp_app_path);
                    return;
                }
                // The cached tmp\<key>.txt is expected to hold the download address. Content
                // shorter than 8 characters is treated as no address.
                string file_from_uri = Common.FileSystemOperation.ReadSingleFile(System.Windows.Forms.Application.StartupPath + "\\tmp\\" + tmp_key + ".txt", "GB2312");
                // A blue label forces the server lookup even when a cached address exists. When
                // CommonData.isSerTeacher is true, no request is made and the cached content is
                // used as it is.
                if (file_from_uri.Length < 8 || haveInstall == 1)
                {
                    if (!CommonData.isSerTeacher)
                    {
                        string tmp_url = CommonData.itexamUrl + "Itexam/DirectAPP/" + tmp_key;
                        // For a blue label the bundled package is preferred. Failing that, the
                        // address is requested from the JR endpoint instead of the key's own.
                        if (haveInstall == 1) //office 用2007兼容包 JR
                        {
                            string tmp_app_path_jr = System.Windows.Forms.Application.StartupPath + "\\officepack_jrb.exe";
                            if (File.Exists(tmp_app_path_jr))
                            {
                                CommonData.tmpString = ""; //下载结束标志
                                Process.Start(tmp_app_path_jr);
                                return;
                            }
                            else
                            {
                                tmp_url = CommonData.itexamUrl + "Itexam/DirectAPP/JR";
                            }
                        }
                        // Fetches the download address as text from the server, then pauses one
                        // second before the download starts.
                        file_from_uri = Common.FileSystemOperation.GetTxtFromUri(tmp_url, "GB2312");
                        Thread.Sleep(1000);
                    }

                }
                // The button stays disabled while DownloadFile reports progress through
                // progressBar1. It is enabled again only when the file exists afterwards.
                btnDown.Enabled = false;
                progressBar1.Visible = true;
                new Common.FileSystemOperation().DownloadFile(file_from_uri, tmp_app_path, progressBar1);
                progressBar1.Visible = false;
                CommonData.tmpString = ""; //下载结束标志

                if (File.Exists(tmp_app_path))
                {
                    // A downloaded file whose hex dump starts with this fixed signature is copied
                    // to a ".msi" name, and that copy is started. Any other file is run as
                    // downloaded. File.Copy throws if the .msi already exists, which is handled by
                    // the catch below.
                    if (Common.FileSystemOperation.GetFileHexCode(tmp_app_path).IndexOf("D0CF11E0A1B11AE100") == 0)
                    {
                        string msi_file = tmp_app_path + ".msi";
                        File.Copy(tmp_app_path, msi_file);
                        Process.Start(msi_file);
                    }
                    else
                    {
                        Process.Start(tmp_app_path);
                    }
                    
                    btnDown.Enabled = true;
                }
                else 
                {
                    
                    MessageBox.Show("服务器忙碌或网络堵塞，不能自动下载。\r\n请观看安装演示进行手动下载并安装。", "下载安装");
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n请观看安装演示进行手动下载并安装。", "下载安装");
                CommonData.tmpString = "";
            }
            CommonData.tmpString = "";
        }

        /// <summary>
        /// 打开下载软件进度文件所在文件夹
        /// </summary>
        private void softLbl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens Explorer on the tmp folder where softDownButton_Click keeps installers and
            // cached address files.
            string tmp_app_path = System.Windows.Forms.Application.StartupPath + "\\tmp\\";
            Process.Start("explorer.exe", tmp_app_path);
        }


        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The address is put into the Tag first, because GoURL with isbutton 1 reads the URL
            // from the button Tag.
            btnHelp.Tag = (new WebDown()).getDownSoftUrl();
            GoURL(sender, 1);
        }

        private void btnCheckSoftM_Click(object sender, EventArgs e)
        {
            this.tabControl1.SelectedTab = this.tabPageHelp;
        }

        private void btnHelpMore_Click(object sender, EventArgs e)
        {
            // Refreshes every application label's colour before the message explains what the
            // colours mean.
            CheckAllAppSetup();
            MessageBox.Show("绿色表示已经正确安装的程序。\r\n黑色表示可能没有安装或者没有检测到，\r\n如果你已经安装，可以 “软件设置” 中设置一下文件位置。");
        }

        private void btnPlayVideoHelp_Click(object sender, EventArgs e)
        {
            // RegOnline shows the question-bank message and switches to the sign tab. After that,
            // the sample video is copied to the desktop and playsetup.exe is started if it is
            // present.
            RegOnline(-1);
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);//获取桌面文件路径
            Common.FileSystemOperation.CopyFile(Application.StartupPath + "\\videos\\mp4视频测试文件.mp4", desktopPath, "");
            string tmp_app_path = Application.StartupPath + "\\videos\\playsetup.exe";
            if (File.Exists(tmp_app_path)) Process.Start(tmp_app_path);
        }

        private void btnDaGang_Click(object sender, EventArgs e)
        {
            // Reads the display name from one file, copies the content file into the startup
            // folder under that name, and opens the copy if it exists.
            string tmp_name_file = new StartData().getExamDaGangNameFile();
            string tmp_cont_file = new StartData().getExamDaGangContFile();
            string tmpFileName = Common.FileSystemOperation.ReadSingleFile(tmp_name_file, "GB2312");
            Common.FileSystemOperation.CopyFile(tmp_cont_file, Application.StartupPath, tmpFileName);
            string tmp_path = Application.StartupPath + "\\" + tmpFileName;
            if (File.Exists(tmp_path))
            {
                Process.Start(tmp_path);
            }
        }

        /// <summary>
        /// Runs detection for each application class. A null or empty list does nothing.
        /// </summary>
        private void CheckAllAppSetup()
        {
            List<QuesClass> tmp_list_class = (new QuesClassManager()).GetAppClassList();
            if (tmp_list_class == null || tmp_list_class.Count == 0) return;
            foreach (QuesClass qItem in tmp_list_class)
            {
                CheckSingleAppSetup(qItem);
            }
        }

        /// <summary>
        /// Asks QuesClassManager for the class's executable path and records it in
        /// exe&lt;class&gt;.txt in the startup folder, even when the path is empty. Labels are
        /// coloured only when that file exists and SetAppPathFromXml returns a positive result.
        /// Each matching label turns green when Office2003jrbSetUp passes and blue when it fails.
        /// Otherwise labels keep whatever colour they had.
        /// </summary>
        private void CheckSingleAppSetup(QuesClass itemApp)
        {
            string qExeName = (new QuesClassManager()).GetExeNameByQuesClassReg(itemApp.qClass);
            FileSystemOperation.WriteFile(Application.StartupPath + "\\exe" + itemApp.qClass + ".txt", qExeName, "GB2312");
            if (File.Exists(qExeName) && (new QuesClassManager()).SetAppPathFromXml(itemApp.qClass, qExeName) > 0)
            {
                foreach (Control tmp_ctl in split7Help.Panel2.Controls)
                {
                    if (tmp_ctl is Label && Common.StringOper.GetLeftStr(Common.StringOper.ObjectToString(tmp_ctl.Tag), "|") == itemApp.qClass) 
                    {
                        if (Office2003jrbSetUp(itemApp.qClass, qExeName))
                        {
                            tmp_ctl.ForeColor = Color.Green;
                        }
                        else
                        {
                            tmp_ctl.ForeColor = Color.Blue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only matters when the subject's verOff is "com2x". In that case, classes starting with
        /// W, E or P pass only if Moc.exe exists in a second folder. That folder is getFatherPath's
        /// result for the executable, lower-cased, with office11 replaced by office12. For example,
        /// "C:\Prog\Office11" becomes "c:\prog\office12\Moc.exe". Every other case returns true.
        /// </summary>
        private Boolean Office2003jrbSetUp(string q_class,string qExeName)
        {
            if (CommonData.curSubject.verOff != "com2x")
            {
                return true;
            }
            else
            {
                string curHead = Common.StringOper.GetLeftStr(q_class, 1);
                if (curHead == "W" || curHead == "E" || curHead == "P")
                {
                    return File.Exists(Common.FileSystemOperation.getFatherPath(qExeName).ToLower().Replace("office11","office12")
                    + "\\Moc.exe");
                }
                else
                {
                    return true;
                }
            }
        }

        #region 用户设置

        /// <summary>
        /// These path buttons only fill the text box. Nothing is saved until btnSetPathEnter_Click.
        /// </summary>
        private void btnSetPathDefault_Click(object sender, EventArgs e)
        {
            this.txtSetNewUserPath.Text = CommonData.userDefaultPath;
        }

        private void btnSetPathDoc_Click(object sender, EventArgs e)
        {
            // Keeps only the last folder name of the default path. Trailing '/' and '\' are
            // stripped first so Path.GetFileName does not return an empty string. For example,
            // "D:/exam/ks/" gives "ks", which is then placed under the Documents folder.
            string tmp_user_defpath = Common.StringOper.DelRightChar(CommonData.userDefaultPath, '/');
            tmp_user_defpath = Common.StringOper.DelRightChar(tmp_user_defpath, '\\');
            tmp_user_defpath = Path.GetFileName(tmp_user_defpath);
            this.txtSetNewUserPath.Text = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + tmp_user_defpath;
        }

        private void btnSetPathSelf_Click(object sender, EventArgs e)
        {
            // The chosen folder gets the default path's last folder name appended, so the student
            // folder keeps its name under any parent the user picks.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "请选择考生文件夹路径：";
            if (dialog.ShowDialog() == DialogResult.OK)//注意，此处一定要手动引入System.Window.Forms空间，否则你如果使用默认的DialogResult会发现没有OK属性
            {
                string tmp_user_defpath = Common.StringOper.DelRightChar(CommonData.userDefaultPath, '/');
                tmp_user_defpath = Common.StringOper.DelRightChar(tmp_user_defpath, '\\');
                tmp_user_defpath = Path.GetFileName(tmp_user_defpath);
                txtSetNewUserPath.Text = dialog.SelectedPath + "\\" + tmp_user_defpath;
            }
        }

        private void chckRndPath_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the checkbox state as "1" or "0" in the file that StartData names.
            // chckContainNo and checkPing use the same encoding.
            string tmp_file = new StartData().getRandKsPathFile();
            string tmp_contain = "0";
            if (chckRndPath.Checked == true)
            {
                tmp_contain = "1";
            }
            Common.FileSystemOperation.WriteFile(tmp_file, tmp_contain, "GB2312");
        }

        private void chckContainNo_CheckedChanged(object sender, EventArgs e)
        {
            string tmp_file = new StartData().getQuesNoFile();
            string tmp_contain = "0";
            if (chckContainNo.Checked == true)
            {
                tmp_contain = "1";
            }
            Common.FileSystemOperation.WriteFile(tmp_file, tmp_contain, "GB2312");
        }

        private void btnSetPathVisual_Click(object sender, EventArgs e)
        {
            FrmCovVisual frmv = new FrmCovVisual();
            frmv.ShowDialog();
        }

        /// <summary>
        /// Saves the text box path after DelRightChar strips the trailing backslash. A blank entry
        /// falls back to the default path. The stored system value uses forward slashes, so
        /// "D:\exam\ks\" is kept as "D:\exam\ks" and saved as "D:/exam/ks".
        /// </summary>
        private void btnSetPathEnter_Click(object sender, EventArgs e)
        {
            CommonData.userSetPath = Common.StringOper.DelRightChar(this.txtSetNewUserPath.Text, '\\');
            if (CommonData.userSetPath.Trim() == "")
            {
                CommonData.userSetPath = CommonData.userDefaultPath;
            }
            (new SysParaManager()).SetSysValue("userSetPath", CommonData.userSetPath.Replace("\\", "/"));
            MessageBox.Show("已成功保存。", "考生文件夹设置", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion


        #region 设置运行软件位置

        /// <summary>
        /// Builds one button per application class in panSetApp, five to a row. The column is iRow
        /// % 5, giving x = 7 + 85*column, and the row is iRow / 5, giving y = 3 + 30*row. So the
        /// seventh button (iRow 6) sits at (92, 33). With no classes the panel is hidden.
        /// </summary>
        private void loadAppPath()
        {
            List<QuesClass> tmp_list_class = (new QuesClassManager()).GetAppClassList();
            if (tmp_list_class == null || tmp_list_class.Count == 0)
            {
                panSetApp.Visible = false; return;
            }
            int iRow = 0;
            foreach (QuesClass qItem in tmp_list_class)
            {
                System.Windows.Forms.Button appButton = new System.Windows.Forms.Button();
                appButton.Location = new System.Drawing.Point(7 + 85 * (iRow % 5), 3 + (iRow / 5) * 30);
                iRow++;
                appButton.Size = new System.Drawing.Size(82, 26);
                appButton.BackColor = btnSetConnStrTest.BackColor;
                appButton.UseVisualStyleBackColor = btnSetConnStrTest.UseVisualStyleBackColor;
                appButton.Text = qItem.qCName;
                // The Tag "class|exe" is split on '|' by appButton_Click and rewritten by
                // btnSetAppPath_Click after a successful save.
                appButton.Tag = qItem.qClass + "|" + qItem.qExeName;

                ToolTip toolTip = new ToolTip();
                toolTip.ShowAlways = true;  // 设置是否显示提示框
                toolTip.SetToolTip(appButton, "单击可以自动检测，右击为使用最近一次结果");

                // Wired to MouseDown rather than Click so the handler also receives right-clicks.
                appButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.appButton_Click);

                panSetApp.Controls.Add(appButton);
            }
            // More than five buttons means a second row exists, so the path box is moved and
            // resized.
            if (iRow > 5)
            {
                this.txtSetAppPath.Size = new System.Drawing.Size(422, 21);
                this.txtSetAppPath.Location = new System.Drawing.Point(8, 65);
            }
        }

        /// <summary>
        /// Records "class|caption" in btnSetAppPath.Tag for the save button, then fills the path
        /// box. A non-right click uses a fresh lookup when that lookup is non-empty. A right click,
        /// or an empty lookup, shows the path stored in the button Tag.
        /// </summary>
        private void appButton_Click(object sender, MouseEventArgs e)
        {
            Button amBtn = (Button)sender;
            string strAll = amBtn.Tag.ToString();
            string curClass = Common.StringOper.GetLeftStr(strAll, "|");
            string curPath = Common.StringOper.GetRightStr(strAll, "|");
            btnSetAppPath.Tag = curClass + "|" + amBtn.Text;
            if (e.Button != MouseButtons.Right) //右击按钮取原设置，而不是自动检测
            {
                string tmp_exe_path = (new QuesClassManager()).GetExeNameByQuesClassReg(curClass);
                if (tmp_exe_path != "")
                {
                    curPath = tmp_exe_path;
                }
            }
            this.txtSetAppPath.Text = curPath;
        }

        private void btnSetAppTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts whatever the box holds as a test. Any exception from Process.Start is
                // reported in a message instead of propagating.
                string curPath = this.txtSetAppPath.Text.Trim();
                if (File.Exists(curPath))
                {
                    Process.Start(curPath);
                }
                else
                {
                    MessageBox.Show("设置不正确，请重新设置！");
                }
            }
            catch
            {
                MessageBox.Show("好像打不开，请重新设置！");
            }
        }

        private void btnSetAppPath_Click(object sender, EventArgs e)
        {
            string t_name_title = "修改应用程序位置及名称";
            // A null Tag, or one shorter than 3 characters, means no application button has been
            // clicked yet.
            if (btnSetAppPath.Tag == null || btnSetAppPath.Tag.ToString().Length < 3)
            {
                MessageBox.Show("请先选择要修改的应用程序，点一下科目按钮！", t_name_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string curTag = btnSetAppPath.Tag.ToString();
            string curClass = Common.StringOper.GetLeftStr(curTag, "|");
            string curName = Common.StringOper.GetRightStr(curTag, "|");
            if (MessageBox.Show("确定要修改 " + curName + "(" + curClass + ")的应用程序名称（含位置）吗？",
                t_name_title,MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            // Quotes are removed so a pasted quoted path still works. The file must exist before
            // SetAppPathFromXml is called.
            string newPath = this.txtSetAppPath.Text.Trim().Replace("\"", "");
            if (newPath.Length < 3)
            {
                MessageBox.Show("请填写正确的路径及文件名（包含扩展名）。 ", t_name_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!File.Exists(newPath))
            {
                MessageBox.Show("程序不在此位置。请填写正确的路径及文件名（包含扩展名）。 ", t_name_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if ((new QuesClassManager()).SetAppPathFromXml(curClass, newPath) > 0)
            {
                // After a successful save, buttons of the same class, other than the sender, get
                // the new path in their Tag, so a later right-click shows it.
                foreach (Control tmp_ctl in panSetApp.Controls)
                {
                    if (tmp_ctl is Button && Common.StringOper.GetLeftStr(tmp_ctl.Tag.ToString(), "|") == curClass
                        && tmp_ctl.Name != ((Button)sender).Name)
                    {
                        tmp_ctl.Tag = curClass + "|" + newPath;
                    }
                }
                MessageBox.Show("已将 " + curName + " 的应用程序修改为：\r\n " + newPath, t_name_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region 考试设置

        private void numFontSize_ValueChanged(object sender, EventArgs e)
        {
            // The cast drops any fractional part. The value takes effect in CommonData immediately
            // and is also saved to the font file.
            int intFontSize = (int)numFontSize.Value;
            CommonData.sysFontSize = intFontSize;
            FileSystemOperation.WriteFile((new StartData()).getExamFontFile(), intFontSize.ToString(), "GB2312");
        }

        private void checkPing_CheckedChanged(object sender, EventArgs e)
        {
            string tmp_file = new StartData().getShowPingFile();
            string tmp_contain = "0";
            if (checkPing.Checked == true)
            {
                tmp_contain = "1";
            }
            Common.FileSystemOperation.WriteFile(tmp_file, tmp_contain, "GB2312");
        }

        private void lblSignHelp_Click(object sender, EventArgs e)
        {
            FrmMSignHelp frmh = new FrmMSignHelp();
            frmh.ShowDialog();
        }

        
        #endregion


        #region 其它设置

        private void btnSetVideoPlayer_Click(object sender, EventArgs e)
        {
            string tmp_path = this.txtSetVideoPlayer.Text;
            string msg = "";
            // Saves the player path only when the file exists. The text is stored without
            // trimming.
            if (File.Exists(tmp_path))
            {
                FileSystemOperation.WriteFile(new StartData().getPlayerFile(), tmp_path, "GB2312");
                msg = "播放器位置保存成功！";
            }
            else
            {
                msg = "文件不存在，保存不成功！";
            }
            MessageBox.Show(msg);
        }

        private void label1_DoubleClick(object sender, EventArgs e)
        {
            string tmp_message = "将要下载教师机管理软件。点“否”进入下载页。\r\n这是学生端吗？";
            string tmp_title = "下载教师机管理软件";
            // Answering No opens the teacher software page for the current kmdm; Yes does nothing.
            if (MessageBox.Show(tmp_message, tmp_title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                Process.Start(CommonData.itexamUrl + "Itexam/DownJiao/" + CommonData.kmdm);
            }
        }

        private void btnSaveName_Click(object sender, EventArgs e)
        {
            // The name is saved exactly as typed, with no validation.
            Common.FileSystemOperation.WriteFile(new StartData().getKsNameFile(), txtUserName.Text, "GB2312");
            MessageBox.Show("保存成功！");
        }
        private void lblWorkTime_DoubleClick(object sender, EventArgs e)
        {
            string tmp_app_path = System.Windows.Forms.Application.StartupPath + "\\officepack_jrb.exe";
            if (File.Exists(tmp_app_path))
            {
                Process.Start(tmp_app_path);
            }
        }
        #endregion


        #region 注册

        /// <summary>
        /// Counts the attempt in the user-times file before the agreement check, so a rejected
        /// click still increments it. Both inputs are converted from full-width to half-width and
        /// passed through GetSimpleString. GetZCMType then picks the path: 0 rejects and shows the
        /// registration panel, 2 writes the CC registration and closes, and 1 derives the machine
        /// code and continues.
        /// </summary>
        private void btnReg_Click(object sender, EventArgs e)
        {
            int userTimesNum = new StartData().getUserTimesNum();
            FileSystemOperation.WriteFile(new StartData().getUserTimesFile(), (userTimesNum + 1).ToString(), "GB2312");
            if (this.checkAgreement.Checked == false)
            {
                MessageBox.Show("请先阅读并同意许可协议！");
                return; 
            }
            string yhm = Common.StringOper.GetSimpleString(Common.StringOper.FullToHalf(this.txtRegKhh.Text));
            string yhmm = Common.StringOper.GetSimpleString(Common.StringOper.FullToHalf(this.txtRegSqm.Text));

            // This fixed customer number treats the second field as an order number. The lookup
            // count is incremented and saved before the check, so the tenth attempt still queries
            // and the eleventh does not. Only order numbers of at least 15 characters are sent.
            // The reply's text after "gallaro_zcm:" replaces yhmm; otherwise the not-found message
            // does.
            if (yhm == "89945166")
            {
                string tmp_ordr_getsqm = new StartData().getOrdrGetSqmFile();
                int iTimes = (new StartData()).getOrdrTimesNum();
                string regOrdrTmp = "没有查询到这个商户单号！";
                iTimes++;
                Common.FileSystemOperation.WriteFile(tmp_ordr_getsqm, iTimes.ToString(), "GB2312");
                if (iTimes <= 10 && yhmm.Length >= 15)
                {
                    string url = "http://wx.vendor.example/wxchabyorderno.php?orderno=" + yhmm;
                    string ordrApiBack = Common.FileSystemOperation.GetTxtFromUri(url, "GB2312");
                    if (ordrApiBack.IndexOf("gallaro_zcm:") >= 0)
                        regOrdrTmp = Common.StringOper.GetRightStr(ordrApiBack, "gallaro_zcm:");
                }
                yhmm = regOrdrTmp;
            }

            int hasRightZCM = (new SysRegInfo()).GetZCMType(yhm, yhmm);
            if (hasRightZCM == 0)
            {
                //注册错误
                MessageBox.Show("客户号或授权码有错误，请仔细认真检查后重新输入！");
                this.split6Reg.Panel1.Visible = true;
                return;
            }
            else if (hasRightZCM == 2)
            {
                SysRegInfo tmp_zcm = new SysRegInfo();
                // Rejected only when neither field passes isRightLetter.
                if (!tmp_zcm.isRightLetter(yhm) && !tmp_zcm.isRightLetter(yhmm))
                {
                    MessageBox.Show("非法授权码！");
                    return;
                }
                (new SysRegInfo()).WriteRegCC(yhm, yhmm);
                MessageBox.Show("已写入注册信息，请重新打开本考试软件！");
                this.Close();
                return;
            }

            //授权码生成注册信息
            if (hasRightZCM == 1)
            {
                string tmpRegStrV  = (new SysRegInfo()).GetNumZcmByKhh(yhmm, yhm);//生成信息
                // A changed code replaces the stored one and resets pcIsReg to 0, which makes the
                // confirmation below appear.
                if (CommonData.curPC.pcNumZcm != tmpRegStrV)
                {
                    CommonData.curPC.pcNumZcm = tmpRegStrV;
                    CommonData.curPC.pcIsReg = 0;
                    
                }
                txtRegSqm.Text = tmpRegStrV;
                // Customer numbers beginning with CommonData.freeKhhPre are written with
                // WriteRegNN at once, skipping the confirmation, and the form closes.
                if (yhm.IndexOf(CommonData.freeKhhPre) == 0)
                {
                    (new SysRegInfo()).WriteRegNN(CommonData.curPC.pcNumZcm);
                    MessageBox.Show("已写入注册信息，请重新打开本考试软件验证！");
                    this.Close();
                    return;
                }

                if (CommonData.curPC.pcIsReg == 0)
                {
                    if (MessageBox.Show("在本机注册后，就不能在其它电脑注册了。\r\n也不能更换主机内硬件。\r\n有何疑问可以先阅读许可协议。\r\n\r\n确认要在本机注册码？ ", "请谨慎注册", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }
                RegOnline(-1);
            }
           

        }

        private void RegOnline(int onLine = 0)
        {
            // Every caller ends up here: it shows the download message and switches to
            // tabPageSign.
            MessageBox.Show("请先下载正式题库！");
            this.tabControl1.SelectedTab = this.tabPageSign;
        }
        

        private void btnOffline_Click(object sender, EventArgs e)
        {
            // Validates the same way as btnReg_Click but skips the attempt count, the agreement
            // and the fixed customer number, then only calls RegOnline.
            string yhm = Common.StringOper.GetSimpleString(Common.StringOper.FullToHalf(this.txtRegKhh.Text));
            string yhmm = Common.StringOper.GetSimpleString(Common.StringOper.FullToHalf(this.txtRegSqm.Text));
            int hasRightZCM = (new SysRegInfo()).GetZCMType(yhm, yhmm);
            if (hasRightZCM == 0)
            {
                //注册错误
                MessageBox.Show("客户号或授权码有错误，请仔细认真检查后重新输入！");
                return;
            }
            RegOnline();
        }

        private void lblAgreement_Click(object sender, EventArgs e)
        {
            string tmp_path = System.Windows.Forms.Application.StartupPath + "\\许可协议.txt";
            if (File.Exists(tmp_path))
            {
                System.Diagnostics.Process.Start(tmp_path);
            }
        }

        /// <summary>
        /// 帮助文字中有URL
        /// </summary>
        private void GoURL(object lblUrl, int isbutton=0)
        {
            // isbutton picks the control type whose Tag holds the URL, and an empty Tag is
            // ignored. Any exception, such as a wrong control type or a null Tag, is swallowed
            // silently.
            try
            {
                string tmp_url = "";
                if (isbutton == 1)
                {
                    tmp_url = ((Button)lblUrl).Tag.ToString();
                }
                else
                {
                    tmp_url = ((Label)lblUrl).Tag.ToString();
                }

                if (!string.IsNullOrEmpty(tmp_url))
                {
                    Process.Start(tmp_url);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// 购买题库方式2：正式服务器下载
        /// </summary>
        private void lblURL1_Click(object sender, EventArgs e)
        {
            GoURL(sender);
        }

        /// <summary>
        /// 购买题库方式3：QQ群下载
        /// </summary>
        private void lblQQ2_Click(object sender, EventArgs e)
        {
            GoURL(sender);
        }

        /// <summary>
        /// 购买题库方式4：淘宝下载
        /// </summary>
        private void lblRegTaobao_Click(object sender, EventArgs e)
        {
            GoURL(sender);
        }
        private void lblQQQun_Click(object sender, EventArgs e)
        {
            GoURL(sender);
        }

        private void lblPhone2_Click(object sender, EventArgs e)
        {
            // Shows the contact message, which includes the subject's mainQQ value.
            contanUs();
        }

        private void contanUs()
        {
            StringBuilder contactMsg = new StringBuilder();
            contactMsg.Append("您好！电话一般不能解决您的问题。\r\n\r\n");
            contactMsg.Append("如果您有什么不明白或者不会操作的地方，请用QQ或者微信联系。\r\n");
            contactMsg.Append("因为QQ或者微信可以发图片说明问题，用电话说不清楚。\r\n");
            contactMsg.Append("\r\n");
            contactMsg.Append("微信：请扫二维码\r\n");
            contactMsg.Append("QQ：");
            contactMsg.Append(CommonData.curSubject.mainQQ);
            contactMsg.Append("\r\n");
            contactMsg.Append("QQ不用加好友也可以直接联系。\r\n\r\n");
            contactMsg.Append("希望能够帮助到您！");
            MessageBox.Show(contactMsg.ToString(), "欢迎咨询", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Counts the visit and runs the update check with auto 1, which prompts only when a
            // newer version exists. It then starts preLoadDataFromUri on a new thread and closes
            // the form without waiting for that thread.
            int userTimesNum = new StartData().getUserTimesNum();
            FileSystemOperation.WriteFile(new StartData().getUserTimesFile(), (userTimesNum + 1).ToString(), "GB2312");
            UpdataBigVer(1);
            Thread myThread;
            ThreadStart myThreadDelegate = new ThreadStart(preLoadDataFromUri);
            myThread = new Thread(myThreadDelegate);
            myThread.Start();
            this.Close();
        }

        private void btnMinWindow_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

#endregion

        private void preLoadDataFromUri()
        {
            // Runs once per CommonData.tmpPcString. It is skipped on the teacher server or when
            // the marker is already present; otherwise it downloads four files into the startup
            // folder and then appends the marker.
            if (CommonData.isSerTeacher == false && CommonData.tmpPcString.IndexOf("[startUpContus]") < 0)
            {
                //QQ图片
                string tmp_uri = "http://source.vendor.example/itdata.txt";
                string tmp_filepath = Application.StartupPath + "\\itdata.ico";
                FileSystemOperation.CopyFileFromUri(tmp_uri, tmp_filepath, "GB2312");
                //题库如何统计课程个数图片
                tmp_uri = "http://source.vendor.example/289021.txt";
                tmp_filepath = Application.StartupPath + "\\289021.rar";
                FileSystemOperation.CopyFileFromUri(tmp_uri, tmp_filepath, "GB2312");
                //微信群图片
                tmp_uri = CommonData.itexamUrl + "Itexam/weixinqun/" + CommonData.kmdm;
                tmp_filepath = Application.StartupPath + "\\289022.rar";
                FileSystemOperation.CopyFileFromUri(tmp_uri, tmp_filepath, "GB2312");
                //QQ群图片
                tmp_uri = CommonData.itexamUrl + "Itexam/qqqun/" + CommonData.kmdm;
                tmp_filepath = Application.StartupPath + "\\289020.rar";
                FileSystemOperation.CopyFileFromUri(tmp_uri, tmp_filepath, "GB2312");
                
                CommonData.tmpPcString += "[startUpContus]";
            }
        }

        /// <summary>
        /// DataGridView一部分上下边框带阴影效果(解决只有右边和下面有边框问题)
        /// </summary>
        private void dGridUnitList_Paint(object sender, PaintEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            Pen frameborder = new Pen(Color.FromArgb(207, 207, 207));
            // DrawRectangle covers width plus one pixel, so subtracting 1 keeps the right and
            // bottom edges inside the grid.
            e.Graphics.DrawRectangle(frameborder, new Rectangle(0, 0, dgv.Width - 1, dgv.Height - 1));
        }

        private void picUpdata_Click(object sender, EventArgs e)
        {
            softUpdata();
        }

        private void lblDataVer_Click(object sender, EventArgs e)
        {
            softUpdata();
        }

        private void softUpdata()
        {
            UpdataBigVer();
        }

        /// <summary>
        /// Returns the version text from getNewVerInfo; a result of "error" skips all prompts. Text
        /// starting with "V" means current, and anything else is a newer version, with "N" shown as
        /// "V". auto 0 also confirms the current version and opens the download page on Cancel. On
        /// OK for a new version, adsign.txt is set to "1" and ItexamUpdate.exe starts before the
        /// form closes. If the updater is missing, dr becomes Cancel.
        /// </summary>
        private string UpdataBigVer(int auto = 0)
        {
            string newVer = (new InitializationManager()).getNewVerInfo(0);
            DialogResult dr = DialogResult.Abort;
            if (newVer != "error")
            {
                if (newVer.IndexOf("V") == 0) //已是最新版本
                {
                    if (auto == 0)
                        dr = MessageBox.Show("已是最新版本！\r\n最新题库版本是：" + newVer
                        + "\r\n\r\n 确定-保持当前版本，取消-进入网页重新下载", "题库升级", MessageBoxButtons.OKCancel);
                    
                }
                else
                {
                    dr = MessageBox.Show("已有新版本！\r\n最新题库版本是："
                        + newVer.Replace("N", "V")
                        + "\r\n请及时下载安装新版本软件。\r\n\r\n 确定-自动下载并安装，取消-进入网页手动下载", "题库升级", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        FileSystemOperation.WriteFile(Application.StartupPath + "\\adsign.txt", "1", "GB2312");
                        string tmp_app_path = Application.StartupPath + "\\ItexamUpdate.exe";
                        if (File.Exists(tmp_app_path))
                        {
                            Process.Start(tmp_app_path);
                            this.Close();
                        }
                        else
                        {
                            dr = DialogResult.Cancel;
                        }
                    }
                }
                if (dr == DialogResult.Cancel) //取消自动升级自动
                {
                    if (auto == 0)
                        Process.Start(CommonData.itexamUrl + "Itexam/DownSoft/" + CommonData.kmdm);
                }
            }
            return newVer;
        }


        #region 背景底纹
        /// <summary>
        /// Each panel Paint handler below draws the same solid border in RGB 202, 206, 219 through
        /// FrmUIDesign.SetPanelBorder.
        /// </summary>
        private void split6Reg_Panel2_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void split6Reg_Panel1_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void panSetData_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void panSetUserPath_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void panSetApp_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void panSetFont_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void panSetElse_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }

        private void splitConSelf_Panel1_Paint(object sender, PaintEventArgs e)
        {
            new Common.FrmUIDesign().SetPanelBorder(((System.Windows.Forms.Panel)sender)
                , e, 202, 206, 219, "A", ButtonBorderStyle.Solid);
        }
        #endregion

        /// <summary>
        /// downPoint from lblMove_MouseDown is the grab point in label coordinates. Each move with
        /// the left button shifts the form by the pointer's offset from it. For example, grabbing
        /// at (10,5) and moving to (14,8) moves the form by (4,3).
        /// </summary>
        private void lblMove_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Location = new Point(Location.X + e.X - downPoint.X, Location.Y + e.Y - downPoint.Y);
            }
        }

        private void lblMove_MouseDown(object sender, MouseEventArgs e)
        {
            downPoint = new Point(e.X, e.Y);
        }

        private void richTextReg_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Opens the clicked link text with the shell's default handler.
            System.Diagnostics.Process.Start(e.LinkText);
        }
    }

}
