/*
 * A cover window that lays out a fixed 1024x600 form, shows subject, contact and payment details,
 * and switches between introduction, unit practice, exam, resource, help, settings and
 * registration tabs. The constructor runs the light initialization and all layout, and the Shown
 * event starts the slow full initialization on a worker thread so the window appears first. Home
 * details are filled lazily by SetHomeDataInfo, which mouse moves, clicks and tab changes call.
 * The isHDataInfo flag makes that fill run to completion only once. All data is read from and
 * written to the static CommonData, so the home fill relies on CommonData.curSubject having been
 * populated by the initialization calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Common;
using Models;
using BLL;
using System.Threading;

namespace SydaLin
{
    public partial class FrmCover : Form
    {
        private Point downPoint;
        /// <summary>
        /// Counts FirstLoadData0 calls. It is set to 5 after the first call that does not throw, so
        /// every later call increments it past 3 and returns at once.
        /// </summary>
        private int FirstLoadTimes;
        private bool isLoadUnit;
        private bool isLoadExam;
        /// <summary>
        /// Becomes true only when SetHomeDataInfo finishes its whole try block. After that, calls
        /// refresh just the version and subject labels.
        /// </summary>
        private bool isHDataInfo;
        private bool isSetandRegInfo;
        private IContainer components;
        private Label lblSubject;
        private Panel panBottom;
        private Label lblDataVer;
        private Label lblWeiXin2;
        private Label lblQQ2;
        private Label lblPhone2;
        private Label lblIsReg;
        private PictureBox picWeiXin;
        private Label lblURL1;
        private TabControl tabControl1;
        private TabPage tabPageIntroduction;
        private TabPage tabPageUnit;
        private TabPage tabPageExam;
        private TabPage tabPageHelp;
        private TabPage tabPageSet;
        private TabPage tabPageReg;
        private RichTextBox richTextHome;
        private DataGridView dGridExamList;
        private Button btnClose;
        private SplitContainer splitUnit;
        private DataGridView dGridUnitList;
        private DataGridView dGridUnitDetail;
        private Button btnHelp;
        private Button btnReg;
        private Panel panSetJiaoSource;
        private TextBox txtSetIP;
        private Label lblSetIP;
        private Panel panSetUserPath;
        private Label lblSetUserPath;
        private Panel panSetData;
        private Label lblSetKsPathN;
        private Button btnSetPathSelf;
        private Button btnSetPathDoc;
        private Button btnSetPathDefault;
        private Label lblRegKhh;
        private TextBox txtRegSqm;
        private TextBox txtRegKhh;
        private Label lblRegSqm;
        private RichTextBox richTextReg;
        private Label lblWorkTime;
        private Button btnSetConnStrTest;
        private Label lblRegPayInfo2;
        private Label lblRegPayInfo1;
        private Label lblRegTaobao;
        private PictureBox picRegPay;
        private Label lblgrade;
        private Label lblarea;
        private Label txtSetNewUserPath;
        private Panel panSetApp;
        private Button btnSetAppPath;
        private TextBox txtSetAppPath;
        private Label lblEndDay;
        private Button btnSetAppTest;
        private CheckBox checkHaveService;
        private Label lblSetSelfIP;
        private Label lblMove;
        private SplitContainer split2Main;
        private SplitContainer split1Outer;
        private SplitContainer split3Content;
        private SplitContainer split4Left;
        private SplitContainer split6Reg;
        private Button btnHelpMore;
        private SplitContainer split7Help;
        private SplitContainer split8HelpMore;
        private Panel panSetMain;
        private Button btnSetPathEnter;
        private Button btnSetConnStrEnter;
        private Label label3;
        private Label label2;
        private Label label1;
        private Button btnOffline;
        private Panel panSetElse;
        private Button btnSetElse;
        private Button btnSetUp;
        private TabPage tabPageSign;
        private SplitContainer splitConSign;
        private Label lblSetJT;
        private Button btnSetPathVisual;
        private SplitContainer splitConUnitList;
        private TextBox txtUserName;
        private Label lblUnitName;
        private Button btnSaveName;
        private Button btnSetSub;
        private CheckBox checkAgreement;
        private Label lblAgreement;
        private Button btnSetJiaoIP;
        private Panel panSetFont;
        private ToolTip toolTip1;
        private Button btnSetPing;
        private Button btnDataPreview;
        private Label lblWeixSaoInf;
        private Button btnSetDel;
        private CheckBox chckRndPath;
        private RichTextBox richTextHelp;
        private Button btnCheckSoftM;
        private Button btnPlayVideoHelp;
        private Label lblGetPayZCM;
        private Label lblQQQun;
        private Label lblPhone1;
        private Label lblSetFont;
        private ProgressBar progInitUnit;
        private NumericUpDown numFontSize;
        private CheckBox checkPing;
        private Label lblSignHelp;
        private SplitContainer splitConExam;
        private DataGridView dGridSign;
        private SplitContainer splitConBiao;
        private Button btnSignStart;
        private SplitContainer splitConMoni;
        private RichTextBox richTextExam;
        private Button btnSelfSuiJi;
        private Button btnSelfJiaoShi;
        private RichTextBox richTextSign;
        private CheckBox chckExamStyle;
        private CheckBox chckContainNo;
        private Button btnSelAll;
        private Button btnDaGang;
        private Button btnSetVideoPlayer;
        private Label label4;
        private TextBox txtSetVideoPlayer;
        private SplitContainer splitConIndex;
        private Label lblNotice;
        private Button btnMinWindow;
        private Label lblHelpSqm;
        private PictureBox picUpdata;
        /// <summary>
        /// Public, unlike the other controls, so code outside this form can reach it directly.
        /// </summary>
        public ProgressBar progressBar1;
        private SplitContainer splitArea;
        private DataGridView dGridAreaSoft;
        public ProgressBar progressBar2;
        private Button btnOpenExam;
        private Label lblProvice;
        private SplitContainer splitPrivce;

        public FrmCover()
        {
            InitializeComponent();
            // The icon is cached in a static, so FrmCover_Load and any later use reuse the same
            // instance instead of reading the file again. This block has no try, so a missing icon
            // file makes the constructor throw.
            if (CommonData.appIcon == null)
            {
                CommonData.appIcon = new Icon(Application.StartupPath + "\\itmul.ico");
            }
            this.TopMost = false;
            this.Icon = CommonData.appIcon;
            (new InitializationManager()).LightInitSet();
            CommonData.frmProductExeCode = "DBED5A323069A3A544114AC99D1E5068";
            CommonData.frmProductGallaroStr = "9FE99BD23D7A08238733D0D010B5BE7614EDDBF49AA21319D3";
            // Must follow InitializeComponent, because it resizes and moves the designer-created
            // controls.
            SetPosition();
        }
        
        private void FrmCover_Load(object sender, EventArgs e)
        {
            CommonData.freeKhhPre = "999039";
            this.Icon = CommonData.appIcon;          
            // The same three images were already loaded in SetPosition. On failure, Bitmap throws,
            // the error is logged under the tag "1CoverLoad", and the form still opens without its
            // pictures.
            try
            {
                this.BackgroundImage =new Bitmap(Application.StartupPath + "/zxrddata/img/9l0050.jpg");
                this.picWeiXin.Image = new Bitmap(Application.StartupPath + "/zxrddata/img/weixinzxrd.jpg");
                this.picUpdata.Image = new Bitmap(Application.StartupPath + "/zxrddata/img/updata.png");
             }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "1CoverLoad", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }

        private void FrmCover_Shown(object sender, EventArgs e)      //控件显示之后
        {
            // Starting the thread from Shown lets the window paint before the long initialization.
            // A new Thread is a foreground thread by default, so the process waits for it on exit.
            Thread thread1 = new Thread(StartLoadData);             
            thread1.Start();
        }

        private void SetPosition()
        {
            this.Size = new Size(1024, 600);
            btnClose.Size = new Size(26,26);
            btnClose.Top =5;
            // Right-aligns the close button with a margin equal to its top offset. At width 1024
            // that gives 1024 - 26 - 5 = 993.
            btnClose.Left = this.Width - btnClose.Width - btnClose.Top;

             btnMinWindow.Size = btnClose.Size;
            btnMinWindow.Top = btnClose.Top;
            // Places the minimize button just left of close with a 2 px gap: 993 - 26 - 2 = 965.
            btnMinWindow.Left = btnClose.Left- btnClose.Width-2;

            // Image loading failures are logged under the tag "1setpostion", and layout continues.
            try
            {
                this.BackgroundImage = new Bitmap(Application.StartupPath + "/zxrddata/img/9l0050.jpg");
                this.picWeiXin.Image = new Bitmap(Application.StartupPath + "/zxrddata/img/weixinzxrd.jpg");
                this.picUpdata.Image = new Bitmap(Application.StartupPath + "/zxrddata/img/updata.png");
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "1setpostion", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }

            //头部
            split1Outer.SplitterDistance = (int)(split1Outer.Height * (0.2));
            // Splitter distances are fractions of the current container size, so they depend on
            // the 1024x600 size set above.
            split2Main.SplitterDistance = (int)(split2Main.Height * (0.95));

            // 0.21875 is 224/1024, so a 1024-wide container gives a 224 px left column.
            split3Content.SplitterDistance = (int)(split3Content.Width * (0.21875));

            lblSubject.Location = new Point(240, 80);
            lblgrade.Location = new Point(100, 0);
            lblarea.Location = new Point(20, 0);

            int bottomTop = 3;
            lblIsReg.Location = new Point(15, bottomTop);
            lblDataVer.Location = new Point(100, bottomTop);
            // The bottom labels sit at fixed fractions of the form width. At 1024 that is 481, 696
            // and 849 px.
            lblPhone2.Location = new Point((int)(this.Width * (0.47)), bottomTop);
            lblQQ2.Location = new Point((int)(this.Width * (0.68)), bottomTop);
            lblWeiXin2.Location = new Point((int)(this.Width * (0.83)), bottomTop);

            split8HelpMore.SplitterDistance = (int)(split8HelpMore.Width * (0.75));
            btnHelpMore.Size = btnHelp.Size;
            btnPlayVideoHelp.Size = btnHelp.Size;

            //设置界面
            int width1 = 715;
            // The settings panels are stacked top to bottom, each placed 8 px below the previous
            // one. The tops come out as 0, 86, 165, 262 and 335.
            int left1 = 0;
            int gap1 = 8;
            panSetData.Size = new Size(width1, 78);
            panSetData.Location = new Point(left1, 0);
            panSetUserPath.Size = new Size(width1, 71);
            panSetUserPath.Location = new Point(left1, panSetData.Top + panSetData.Height + gap1);
            panSetApp.Size = new Size(width1, 89);
            panSetApp.Location = new Point(left1, panSetUserPath.Top + panSetUserPath.Height + gap1);
            panSetFont.Size = new Size(width1, 65);
            panSetFont.Location = new Point(left1, panSetApp.Top + panSetApp.Height + gap1);
            panSetElse.Size = new Size(width1, 35);
            panSetElse.Location = new Point(left1, panSetFont.Top + panSetFont.Height + gap1);

            panSetJiaoSource.Size = new Size(442, 28);
            panSetJiaoSource.Location = new Point(3, 29);

            lblSetJT.Location = new Point(10, 55);

            int width2 = 135;
            int height2 = 30;
            // left1 is reused as the x of the right-hand button column, 442. That matches the
            // width given to panSetJiaoSource so the buttons line up beside it.
            left1 = 442;
            btnSetConnStrTest.Size = new Size(width2,height2);
            btnSetConnStrTest.Location = new Point(left1,3);
            btnSetConnStrEnter.Size = btnSetConnStrTest.Size;
            btnSetConnStrEnter.Location = new Point(left1, 42);
            btnSetPathDefault.Size = new Size(100, height2);
            btnSetPathDefault.Location = new Point(8, 30);
            btnSetPathDoc.Size = btnSetPathDefault.Size;
            btnSetPathDoc.Location = new Point(115, 30);
            btnSetPathSelf.Size = btnSetPathDefault.Size;
            btnSetPathSelf.Location = new Point(222, 30);
            btnSetPathVisual.Size = btnSetPathDefault.Size;
            btnSetPathVisual.Location = new Point(329, 30);
            btnSetPathEnter.Size = btnSetConnStrTest.Size;
            btnSetPathEnter.Location = new Point(left1, 30);
            txtSetAppPath.Size = new Size(422,46);
            txtSetAppPath.Location = new Point(8,35);
            btnSetAppTest.Size = btnSetConnStrTest.Size;
            // Several buttons share the size and location of the first column buttons. They live
            // in different panels, so they do not overlap.
            btnSetAppTest.Location = btnSetConnStrTest.Location;
            btnSetAppPath.Size = btnSetConnStrTest.Size;
            btnSetAppPath.Location = btnSetConnStrEnter.Location;
            btnSetVideoPlayer.Size = btnSetConnStrTest.Size;
            btnSetVideoPlayer.Location = btnSetPathEnter.Location;
            btnSetElse.Size = btnSetConnStrTest.Size;
            btnSetElse.Location = btnSetConnStrTest.Location;
            btnSetUp.Size = btnSetConnStrTest.Size;
            btnSetUp.Location = btnSetConnStrTest.Location;
            btnSetDel.Size = btnSetConnStrTest.Size;
            btnSetDel.Location = btnSetConnStrTest.Location;
            btnSetSub.Size = btnSetConnStrTest.Size;
            btnSetSub.Location = btnSetConnStrTest.Location;

            int gapX = 5;
            // Lays the buttons out leftward from btnSetElse in steps of width plus gap (135 + 5 =
            // 140). With btnSetElse at 442, they land at 302, 162 and 22.
            btnSetUp.Left = btnSetElse.Left - (btnSetElse.Width + gapX);
            btnSetDel.Left  = btnSetElse.Left - 2 * (btnSetElse.Width + gapX);
            btnSetSub.Left = btnSetElse.Left - 3 * (btnSetElse.Width + gapX);

            // Chained assignment puts the three labels at the same point. All three also share one
            // Font instance.
            label1.Location = label2.Location = label3.Location=new Point(600, 4);
            label2.Width = label3.Width = label1.Width = 106;
            label2.Font = label3.Font = label1.Font = new System.Drawing.Font(this.Font.FontFamily, 9f, System.Drawing.FontStyle.Regular);

            //注册界面
            split6Reg.Height = 187;
            split6Reg.Width = 750;
            split6Reg.SplitterDistance = 375;
            lblRegPayInfo1.Location = new Point(10, 150);
            lblRegTaobao.Location = new Point(196, 150);

            lblRegKhh.Location = new Point(25, 18);
            lblRegSqm.Location = new Point(25, 52);
            txtRegKhh.Location = new Point(94, 14);
            txtRegSqm.Location = new Point(94, 48);
            txtRegKhh.Size = new Size(210, 22);
            txtRegSqm.Size = txtRegKhh.Size;
            lblHelpSqm.Location = new Point(94, 76);
            lblEndDay.Location = new Point(25, 106);
            btnReg.Location = new Point(168, 129);
            btnReg.Size = new Size(115, 34);
            checkAgreement.Location = new Point(30, 137);
            lblAgreement.Location = new Point(48, 135);
            // Subtracting the button width and a 20 px margin right-aligns btnOffline inside
            // Panel2.
            btnOffline.Left = split6Reg.Panel2.Bounds.Width - btnOffline.Width - 20; //Mono 中未显示页签的 Panel2.Width 为 0
            
            lblgrade.Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold);
            lblarea.Font = lblgrade.Font;
            lblSubject.Font = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
            tabControl1.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Regular);
            // Each tab page gets its own 9 pt font. Without it, pages would inherit the 11 pt font
            // set on tabControl1 for the tab headers.
            for (int n = 0; n < tabControl1.TabPages.Count; n++)
            {
                tabControl1.TabPages[n].Font = new Font(this.Font.FontFamily, 9f, FontStyle.Regular);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("1.选中“全真考场模式”时，考生答题过程中，不准看答案，交卷后不能重做。");
            sb.Append("\r\n");
            sb.Append("2.不选“全真考场模式”时，答题过程中可以看答案。");
            sb.Append("\r\n");
            sb.Append("3.“随机考试”指的是系统随机抽取题目。");
            sb.Append("\r\n");
            sb.Append("4.“联机考试”,学校机房版是作答教师抽取的题目，家庭版由系统随机抽题。");
            // These texts are fixed. The richTextHome text set below is replaced by RTF content
            // once SetHomeDataInfo succeeds.
            richTextExam.Text = sb.ToString();
            sb = new StringBuilder();
            sb.Append("1.各省市正式题库不同（考试模块、考试题型、软件版本、界面、考试时间等），请选择您所在地区进行下载。");
            sb.Append("\r\n");
            sb.Append("2.如果自动下载不成功，可以点下面的按钮，进入网站手动下载。");
            sb.Append("\r\n");
            sb.Append("3.若下载错其它省市，可以重新下载。");
            richTextSign.Text = sb.ToString();
            sb = new StringBuilder();          
            sb.Append("本练习系统根据普通中学信息技术考试要求而设计制作，为普通中学信息技术考试专用练习系统。");
            sb.Append("\r\n考试试卷包括选择题、打字题、Windows、Word、Excel、PPT、Flash、PhotoShop操作等一种或几种题型。");
            sb.Append("\r\n◇试题内容符合普通中学信息技术考试要求。");
            sb.Append("\r\n◇练习系统作答环境和操作方式与普通中学信息技术考试一致。");
            sb.Append("\r\n◇练习系统分为单元练习和模拟考场，单元练习按类别练习，模拟考场仿照真实考试环境随机组卷。");
            sb.Append("\r\n\r\n答题环境\r\n◇软件版本：Windows7/8/10(推荐Windows7 64位)、相关办公软件。");
            sb.Append("\r\n◇硬件要求：CPU双核2GHz以上，32位/64位处理器，内存不小于4G，硬盘不小于500G，液晶显示器。");
            sb.Append("\r\n\r\n有什么疑问可以看【资源下载】-【使用帮助】或者咨询左边的客服。");
            richTextHome.Text = sb.ToString();

            // Shows whatever version CommonData holds at construction, because StartLoadData
            // assigns frmProductVersion later. SetHomeDataInfo overwrites this label with the
            // question bank version.
            lblDataVer.Text = "软件版本：V" + CommonData.frmProductVersion;

            FrmUIDesign.AlignmentCenter(dGridUnitDetail, splitUnit.Panel1, "A");
            FrmUIDesign.AlignmentCenter(picWeiXin, split4Left.Panel2, "H");
            // Centers the QR picture horizontally, then shifts it 15 px left. SetHomeDataInfo
            // repeats this with a 10 px shift after the image may change size.
            picWeiXin.Left = picWeiXin.Left - 15;

            toolTip1.SetToolTip(picWeiXin, "微信扫码，联系人工客服");
            toolTip1.SetToolTip(lblURL1, "进入官方网站，最新资讯，最新软件");
            toolTip1.SetToolTip(lblWorkTime, "节假日无休");
            toolTip1.SetToolTip(lblIsReg, "双击此处可以进入安装文件夹");
            toolTip1.SetToolTip(lblDataVer, "双击此处可以进入安装文件夹");
            toolTip1.SetToolTip(lblPhone2, "告诉您如何用微信或者QQ联系客服");
            toolTip1.SetToolTip(lblQQ2, "点击用QQ咨询客服。不加好友，可以直接联系");
            toolTip1.SetToolTip(lblWeiXin2, "点击可以学习如何使用微信联系真人客服");
            toolTip1.SetToolTip(lblSetIP, "双击可以重新下载基本信息文件！");
            toolTip1.SetToolTip(txtSetIP, "双击可以重新下载基本信息文件！");
        }

        /// <summary>
        /// Runs on the worker thread started in FrmCover_Shown. Any exception is logged under
        /// "StartData" instead of ending the thread.
        /// </summary>
        private void StartLoadData()
        {
            try
            {
                (new InitializationManager()).AllInitSet();//耗费时间大
                // Reached only if AllInitSet did not throw, so a failed initialization leaves the
                // previous version value in place.
                CommonData.frmProductVersion = Application.ProductVersion;  
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "StartData", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }

        /// <summary>
        /// A click attempts the first home fill through FirstLoadData0, which caps how many times
        /// it may try.
        /// </summary>
        private void richTextHome_Click(object sender, EventArgs e)
        {
            FirstLoadData0();
        }

        private void richTextHome_MouseMove(object sender, MouseEventArgs e)
        {
            // These mouse-move handlers fire many times per second. After the first full fill,
            // SetHomeDataInfo only resets two labels, so the repeated calls stay cheap.
            SetHomeDataInfo();
        }       

        private void tabPageIntroduction_MouseMove(object sender, MouseEventArgs e)
        {
            SetHomeDataInfo();
        }

        private void split4Left_Panel1_MouseMove(object sender, MouseEventArgs e)
        {
            SetHomeDataInfo();
        }

        private void split4Left_Panel2_MouseMove(object sender, MouseEventArgs e)
        {
            SetHomeDataInfo();
        }

        private void lblSubject_MouseMove(object sender, MouseEventArgs e)
        {
            SetHomeDataInfo();
        }

        private void tabControl1_MouseMove(object sender, MouseEventArgs e)
        {
            SetHomeDataInfo();
        }

        private void FirstLoadData0()
        {
            try
            {
                FirstLoadTimes++;
                if (FirstLoadTimes > 3)
                {
                    return;
                }
                SetHomeDataInfo();

                // Jumping to 5 rather than incrementing ends further attempts after the first
                // successful pass.
                FirstLoadTimes = 5;
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "FirstLoadData0", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }

        private void SetHomeDataInfo()
        {
            // These two lines sit outside the guard and the try, so they refresh on every call. A
            // null curSubject throws to the caller here.
            lblDataVer.Text = "题库版本：V" + CommonData.curSubject.verQues + "(" + CommonData.kmdm + "_5166)";
            lblSubject.Text = "───" + CommonData.curSubject.subject;
            // Everything below runs until one pass completes without an exception.
            if (isHDataInfo)
            {
                return;
            }
            try
            {
                lblgrade.Text = CommonData.curSubject.grade;
                lblarea.Text = CommonData.curSubject.area;
                lblURL1.Text = SysParaManager.GetSysValue("cnet") + SysParaManager.GetSysValue("sURL1T");
                lblURL1.Tag = SysParaManager.GetSysValue("sURL1");
                // Places the update picture immediately to the right of the version label, which
                // was widened by the new text above.
                picUpdata.Left = this.lblDataVer.Left + this.lblDataVer.Width;
                picUpdata.Top = this.lblDataVer.Top;
                lblPhone2.Text = "电话(不解决问题)：" + SysParaManager.GetSysValue("Phone2");
                lblQQ2.Text = "客服QQ：" + SysParaManager.GetSysValue("sQQ2T");
                lblQQ2.Tag = SysParaManager.GetSysValue("sQQ2");
                lblWeiXin2.Text = "客服微信：" + SysParaManager.GetSysValue("sWeiXin2T");
                lblPhone1.Text = SysParaManager.GetSysValue("ctel") + SysParaManager.GetSysValue("Phone1");
                // The home text is the subject's own text, or the built-in default, with a fixed
                // note appended. Display.txtIniToRtf converts it to RTF using the two given
                // arguments.
                richTextHome.Rtf = (new Display()).txtIniToRtf(getMainHome() + "◎本软件答案仅供参考。操作题解答一般有多种方法，本软件中的视频和文字解析只是其中一种。", "18", "288");
                lblNotice.Text = CommonData.curSubject.notice;
                // Only the exact value "0" hides the payment panel. Any other value, including an
                // empty one, loads the QR code and shows it.
                if (SysParaManager.GetSysValue("wxpss") == "0")
                {
                    split6Reg.Panel1.Visible = false;
                }
                else
                {
                    loadPayEwm();
                    split6Reg.Panel1.Visible = true;
                }
                 
                string sqq = CommonData.curSubject.sQQQun;
                // The fixed suffix is appended only when the group text lacks the marker word, so
                // text that already contains it is not extended twice.
                if (sqq.IndexOf("密码") < 0)
                {
                    sqq = sqq + " (密码:gallaro)";
                }
                lblQQQun.Text = SysParaManager.GetSysValue("cqun") + sqq;
                lblQQQun.Tag = CommonData.curSubject.sQQQunValue;

                //添加微信扫码
                string weixincode = CommonData.curSubject.sWeiXin1Qdr;
                // The 120 px default QR code is drawn first, and the file check below may replace
                // it.
                picWeiXin.Image = (new FrmUIDesign()).intQrCode(weixincode, 120);
                // The file content must be longer than 20 characters and split on '|'. The first
                // part must contain "sydalin", and the second part is parsed as a date. If fewer
                // than three parts come back, ls[2] throws, the catch logs it, and the flag stays
                // false, so the next call retries.
                string dayTime = FileSystemOperation.ReadSingleFile(Application.StartupPath + "\\289022.rar", "GB2312");
                if (dayTime.Length > 20)
                {
                    List<string> ls = StringOper.StrToList(dayTime, 3, '|');
                    if (ls[0].IndexOf("sydalin") >= 0)
                    {
                        DateTime dt1 = StringOper.ObjectToDateTime(ls[1]);
                        DateTime dt2 = DateTime.Today;
                        TimeSpan sp = dt2.Subtract(dt1);
                        int dayDiff = sp.Days;
                        // Example: a date 3 days before today gives dayDiff 3, and the third part
                        // becomes a 150 px QR code. A date of tomorrow gives -1, and one 7 days
                        // back gives 7; both keep the default code.
                        if (dayDiff >= 0 && dayDiff < 7)//7天内优惠     
                        {
                            weixincode = ls[2];
                            picWeiXin.Image = (new FrmUIDesign()).intQrCode(weixincode, 150);
                        }
                    }
                }
                // Re-centers the picture because the image may now be 150 px instead of 120.
                FrmUIDesign.AlignmentCenter(picWeiXin, split4Left.Panel2, "H");
                picWeiXin.Left = picWeiXin.Left - 10;
                (new SysRegInfo()).WriteOrderNo();
                // Set last, so any exception above leaves it false and the whole fill is retried
                // on the next call.
                isHDataInfo = true;
            }
            catch (Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\err_log.txt", "1homedata", ex.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }

        private string getMainHome()
        {
            string mainhome=CommonData.curSubject.mainhome;          
            // Texts that are null or 10 characters or shorter are treated as missing, and the
            // built-in description is used instead.
            if (mainhome == null|| mainhome.Length<=10)
            {
                mainhome= "本练习系统根据《中学信息技术学业水平考试说明》而设计制作，为普通中学信息技术考试专用练习系统。";
                mainhome = mainhome + "◎练习系统分为单元练习和模拟考场，单元练习按类别练习，模拟考场仿照真实考试环境随机组卷。◎◎软件环境：◎◇Windows7/8/10(64位或32位均可)操作系统。◎◇操作题目中要求的应用软件。◎硬件环境：◎CPU双核2GHz以上，32位/64位处理器，内存不小于4G，硬盘可用空间不小于10G，液晶显示器。◎◎考试所需要的软件环境并不是远航软件的一部分，为了练习考试题目，您需要自己安装所需要的应用软件。为了方便您使用，我们在资源下载模块推荐了相关软件的下载地址。";
            }
            return mainhome;
        } 

        //显示付款二维码和淘宝链接
        private void loadPayEwm()
        {
            // Draws the payment QR code at 140 px from the subject's data. This is called both
            // from the home fill and when the registration tab opens.
            picRegPay.Image = (new FrmUIDesign()).intQrCode(CommonData.curSubject.wxpay, 140);
            lblRegTaobao.Tag = CommonData.curSubject.tbpay;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FirstLoadData0 may already have done the full fill. The direct SetHomeDataInfo call
            // then refreshes the two always-updated labels before lblSubject is inspected.
            FirstLoadData0();
            SetHomeDataInfo();
            // The question class list is rebuilt on every tab change, before any tab-specific
            // loading.
            CommonData.AllQClassList = (new QuesClassManager()).GetQClassList();
            // After SetHomeDataInfo, the label mirrors curSubject.subject, so this detects a
            // subject still marked as loading. It forces the introduction tab and a default title.
            // Changing SelectedTab raises this handler once more for the introduction tab, and the
            // early return skips the system colour step below.
            if (this.lblSubject.Text.IndexOf("loading")>=0)
            {
                this.tabControl1.SelectedTab = this.tabPageIntroduction;
                this.lblSubject.Text = "───远航中学信息技术考试练习系统";
                return;
            }
            if (tabControl1.SelectedTab.Name == tabPageExam.Name)
            {
                // Both paths are written to a fixed log file before those paths are deleted.
                FileSystemOperation.WriteLog("C:\\ksdata\\upath.txt", "dpath:" +CommonData.userDefaultPath, "upath:" + CommonData.userPath,"","");
                FileSystemOperation.DeleteFile(CommonData.userDefaultPath);
                FileSystemOperation.DeleteFile(CommonData.userPath);
                SetExamList();
            }
            else if (tabControl1.SelectedTab.Name == tabPageSign.Name)
            {
                SetSignList();
                checkExamExe();
            }
            else if (tabControl1.SelectedTab.Name == tabPageUnit.Name)
            {
                // The unit tab deletes the same two paths as the exam tab and hides the progress
                // bar before rebuilding its list.
                FileSystemOperation.DeleteFile(CommonData.userDefaultPath);
                FileSystemOperation.DeleteFile(CommonData.userPath);
                progInitUnit.Visible = false;
                SetUnitList();
            }
            else if (tabControl1.SelectedTab.Name == tabPageHelp.Name)
            {
                ShowSetandRegInfo();
                CheckAllAppSetup();                          //检查下载的应用文件是否安装        
            }
            else if (tabControl1.SelectedTab.Name == tabPageSet.Name)
            {
                ShowSetandRegInfo();
            }
            else if (tabControl1.SelectedTab.Name == tabPageReg.Name)
            {
                ShowSetandRegInfo();               
                // The registration tab reloads the payment QR code each time it is opened, whether
                // or not the home fill hid the payment panel.
                loadPayEwm();               
            }
            // The system colour is fetched only while the shared value is null, so after one
            // successful fetch, later tab changes skip it.
            if (CommonData.emSysColor == null)
            {
                (new ExamPub()).getSysColor();
            }
        }

    }
}
