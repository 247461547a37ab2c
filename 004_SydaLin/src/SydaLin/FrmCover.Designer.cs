namespace SydaLin
{
    partial class FrmCover
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.split1Outer = new System.Windows.Forms.SplitContainer();
            this.btnMinWindow = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblgrade = new System.Windows.Forms.Label();
            this.lblarea = new System.Windows.Forms.Label();
            this.lblMove = new System.Windows.Forms.Label();
            this.split2Main = new System.Windows.Forms.SplitContainer();
            this.split3Content = new System.Windows.Forms.SplitContainer();
            this.split4Left = new System.Windows.Forms.SplitContainer();
            this.lblURL1 = new System.Windows.Forms.Label();
            this.lblPhone1 = new System.Windows.Forms.Label();
            this.lblQQQun = new System.Windows.Forms.Label();
            this.lblWorkTime = new System.Windows.Forms.Label();
            this.btnCheckSoftM = new System.Windows.Forms.Button();
            this.picWeiXin = new System.Windows.Forms.PictureBox();
            this.lblWeixSaoInf = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.panBottom = new System.Windows.Forms.Panel();
            this.lblIsReg = new System.Windows.Forms.Label();
            this.lblDataVer = new System.Windows.Forms.Label();
            this.picUpdata = new System.Windows.Forms.PictureBox();
            this.lblPhone2 = new System.Windows.Forms.Label();
            this.lblQQ2 = new System.Windows.Forms.Label();
            this.lblWeiXin2 = new System.Windows.Forms.Label();
            this.tabPageIntroduction = new System.Windows.Forms.TabPage();
            this.tabPageUnit = new System.Windows.Forms.TabPage();
            this.tabPageExam = new System.Windows.Forms.TabPage();
            this.tabPageSign = new System.Windows.Forms.TabPage();
            this.tabPageHelp = new System.Windows.Forms.TabPage();
            this.tabPageSet = new System.Windows.Forms.TabPage();
            this.tabPageReg = new System.Windows.Forms.TabPage();
            this.splitConIndex = new System.Windows.Forms.SplitContainer();
            this.richTextHome = new System.Windows.Forms.RichTextBox();
            this.lblNotice = new System.Windows.Forms.Label();
            this.splitConUnitList = new System.Windows.Forms.SplitContainer();
            this.dGridUnitList = new System.Windows.Forms.DataGridView();
            this.splitUnit = new System.Windows.Forms.SplitContainer();
            this.dGridUnitDetail = new System.Windows.Forms.DataGridView();
            this.lblUnitName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.btnSaveName = new System.Windows.Forms.Button();
            this.progInitUnit = new System.Windows.Forms.ProgressBar();
            this.splitConExam = new System.Windows.Forms.SplitContainer();
            this.dGridExamList = new System.Windows.Forms.DataGridView();
            this.splitConMoni = new System.Windows.Forms.SplitContainer();
            this.richTextExam = new System.Windows.Forms.RichTextBox();
            this.splitConBiao = new System.Windows.Forms.SplitContainer();
            this.chckExamStyle = new System.Windows.Forms.CheckBox();
            this.btnSelfSuiJi = new System.Windows.Forms.Button();
            this.btnSelfJiaoShi = new System.Windows.Forms.Button();
            this.splitConSign = new System.Windows.Forms.SplitContainer();
            this.splitPrivce = new System.Windows.Forms.SplitContainer();
            this.dGridSign = new System.Windows.Forms.DataGridView();
            this.splitArea = new System.Windows.Forms.SplitContainer();
            this.lblProvice = new System.Windows.Forms.Label();
            this.dGridAreaSoft = new System.Windows.Forms.DataGridView();
            this.richTextSign = new System.Windows.Forms.RichTextBox();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.btnSignStart = new System.Windows.Forms.Button();
            this.btnOpenExam = new System.Windows.Forms.Button();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.split7Help = new System.Windows.Forms.SplitContainer();
            this.split8HelpMore = new System.Windows.Forms.SplitContainer();
            this.richTextHelp = new System.Windows.Forms.RichTextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnHelpMore = new System.Windows.Forms.Button();
            this.btnPlayVideoHelp = new System.Windows.Forms.Button();
            this.btnDaGang = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panSetMain = new System.Windows.Forms.Panel();
            this.panSetData = new System.Windows.Forms.Panel();
            this.panSetUserPath = new System.Windows.Forms.Panel();
            this.panSetApp = new System.Windows.Forms.Panel();
            this.panSetFont = new System.Windows.Forms.Panel();
            this.panSetElse = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.checkHaveService = new System.Windows.Forms.CheckBox();
            this.lblSetSelfIP = new System.Windows.Forms.Label();
            this.panSetJiaoSource = new System.Windows.Forms.Panel();
            this.lblSetIP = new System.Windows.Forms.Label();
            this.txtSetIP = new System.Windows.Forms.TextBox();
            this.btnSetJiaoIP = new System.Windows.Forms.Button();
            this.btnSetPing = new System.Windows.Forms.Button();
            this.lblSetJT = new System.Windows.Forms.Label();
            this.btnSetConnStrTest = new System.Windows.Forms.Button();
            this.btnSetConnStrEnter = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSetUserPath = new System.Windows.Forms.Label();
            this.lblSetKsPathN = new System.Windows.Forms.Label();
            this.txtSetNewUserPath = new System.Windows.Forms.Label();
            this.chckRndPath = new System.Windows.Forms.CheckBox();
            this.btnSetPathDefault = new System.Windows.Forms.Button();
            this.btnSetPathDoc = new System.Windows.Forms.Button();
            this.btnSetPathSelf = new System.Windows.Forms.Button();
            this.btnSetPathVisual = new System.Windows.Forms.Button();
            this.btnSetPathEnter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSetAppPath = new System.Windows.Forms.TextBox();
            this.btnSetAppTest = new System.Windows.Forms.Button();
            this.btnSetAppPath = new System.Windows.Forms.Button();
            this.lblSetFont = new System.Windows.Forms.Label();
            this.numFontSize = new System.Windows.Forms.NumericUpDown();
            this.checkPing = new System.Windows.Forms.CheckBox();
            this.chckContainNo = new System.Windows.Forms.CheckBox();
            this.lblSignHelp = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSetVideoPlayer = new System.Windows.Forms.TextBox();
            this.btnSetVideoPlayer = new System.Windows.Forms.Button();
            this.btnSetSub = new System.Windows.Forms.Button();
            this.btnSetDel = new System.Windows.Forms.Button();
            this.btnSetUp = new System.Windows.Forms.Button();
            this.btnSetElse = new System.Windows.Forms.Button();
            this.btnDataPreview = new System.Windows.Forms.Button();
            this.richTextReg = new System.Windows.Forms.RichTextBox();
            this.split6Reg = new System.Windows.Forms.SplitContainer();
            this.picRegPay = new System.Windows.Forms.PictureBox();
            this.lblRegPayInfo1 = new System.Windows.Forms.Label();
            this.lblRegPayInfo2 = new System.Windows.Forms.Label();
            this.lblGetPayZCM = new System.Windows.Forms.Label();
            this.lblRegTaobao = new System.Windows.Forms.Label();
            this.lblRegKhh = new System.Windows.Forms.Label();
            this.txtRegKhh = new System.Windows.Forms.TextBox();
            this.lblRegSqm = new System.Windows.Forms.Label();
            this.txtRegSqm = new System.Windows.Forms.TextBox();
            this.lblHelpSqm = new System.Windows.Forms.Label();
            this.lblEndDay = new System.Windows.Forms.Label();
            this.checkAgreement = new System.Windows.Forms.CheckBox();
            this.lblAgreement = new System.Windows.Forms.Label();
            this.btnReg = new System.Windows.Forms.Button();
            this.btnOffline = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.split1Outer)).BeginInit();
            this.split1Outer.Panel1.SuspendLayout();
            this.split1Outer.Panel2.SuspendLayout();
            this.split1Outer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split2Main)).BeginInit();
            this.split2Main.Panel1.SuspendLayout();
            this.split2Main.Panel2.SuspendLayout();
            this.split2Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split3Content)).BeginInit();
            this.split3Content.Panel1.SuspendLayout();
            this.split3Content.Panel2.SuspendLayout();
            this.split3Content.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split4Left)).BeginInit();
            this.split4Left.Panel1.SuspendLayout();
            this.split4Left.Panel2.SuspendLayout();
            this.split4Left.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWeiXin)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.panBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdata)).BeginInit();
            this.tabPageIntroduction.SuspendLayout();
            this.tabPageUnit.SuspendLayout();
            this.tabPageExam.SuspendLayout();
            this.tabPageSign.SuspendLayout();
            this.tabPageHelp.SuspendLayout();
            this.tabPageSet.SuspendLayout();
            this.tabPageReg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitConIndex)).BeginInit();
            this.splitConIndex.Panel1.SuspendLayout();
            this.splitConIndex.Panel2.SuspendLayout();
            this.splitConIndex.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitConUnitList)).BeginInit();
            this.splitConUnitList.Panel1.SuspendLayout();
            this.splitConUnitList.Panel2.SuspendLayout();
            this.splitConUnitList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridUnitList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitUnit)).BeginInit();
            this.splitUnit.Panel1.SuspendLayout();
            this.splitUnit.Panel2.SuspendLayout();
            this.splitUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridUnitDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitConExam)).BeginInit();
            this.splitConExam.Panel1.SuspendLayout();
            this.splitConExam.Panel2.SuspendLayout();
            this.splitConExam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridExamList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitConMoni)).BeginInit();
            this.splitConMoni.Panel1.SuspendLayout();
            this.splitConMoni.Panel2.SuspendLayout();
            this.splitConMoni.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitConBiao)).BeginInit();
            this.splitConBiao.Panel1.SuspendLayout();
            this.splitConBiao.Panel2.SuspendLayout();
            this.splitConBiao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitConSign)).BeginInit();
            this.splitConSign.Panel1.SuspendLayout();
            this.splitConSign.Panel2.SuspendLayout();
            this.splitConSign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPrivce)).BeginInit();
            this.splitPrivce.Panel1.SuspendLayout();
            this.splitPrivce.Panel2.SuspendLayout();
            this.splitPrivce.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridSign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitArea)).BeginInit();
            this.splitArea.Panel1.SuspendLayout();
            this.splitArea.Panel2.SuspendLayout();
            this.splitArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridAreaSoft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.split7Help)).BeginInit();
            this.split7Help.Panel1.SuspendLayout();
            this.split7Help.Panel2.SuspendLayout();
            this.split7Help.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split8HelpMore)).BeginInit();
            this.split8HelpMore.Panel1.SuspendLayout();
            this.split8HelpMore.Panel2.SuspendLayout();
            this.split8HelpMore.SuspendLayout();
            this.panSetMain.SuspendLayout();
            this.panSetData.SuspendLayout();
            this.panSetUserPath.SuspendLayout();
            this.panSetApp.SuspendLayout();
            this.panSetFont.SuspendLayout();
            this.panSetElse.SuspendLayout();
            this.panSetJiaoSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.split6Reg)).BeginInit();
            this.split6Reg.Panel1.SuspendLayout();
            this.split6Reg.Panel2.SuspendLayout();
            this.split6Reg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRegPay)).BeginInit();
            this.SuspendLayout();
            // 
            // split1Outer
            // 
            this.split1Outer.BackColor = System.Drawing.Color.Transparent;
            this.split1Outer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split1Outer.IsSplitterFixed = true;
            this.split1Outer.Location = new System.Drawing.Point(0, 0);
            this.split1Outer.Name = "split1Outer";
            this.split1Outer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split1Outer.Panel1
            // 
            this.split1Outer.Panel1.Controls.Add(this.btnMinWindow);
            this.split1Outer.Panel1.Controls.Add(this.btnClose);
            this.split1Outer.Panel1.Controls.Add(this.lblSubject);
            this.split1Outer.Panel1.Controls.Add(this.lblgrade);
            this.split1Outer.Panel1.Controls.Add(this.lblarea);
            this.split1Outer.Panel1.Controls.Add(this.lblMove);
            // 
            // split1Outer.Panel2
            // 
            this.split1Outer.Panel2.Controls.Add(this.split2Main);
            this.split1Outer.Size = new System.Drawing.Size(1024, 600);
            this.split1Outer.SplitterDistance = 120;
            this.split1Outer.TabIndex = 0;
            // 
            // btnMinWindow
            // 
            this.btnMinWindow.FlatAppearance.BorderSize = 0;
            this.btnMinWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinWindow.Location = new System.Drawing.Point(966, 5);
            this.btnMinWindow.Name = "btnMinWindow";
            this.btnMinWindow.Size = new System.Drawing.Size(26, 26);
            this.btnMinWindow.TabIndex = 0;
            this.btnMinWindow.Text = "—";
            this.btnMinWindow.UseVisualStyleBackColor = true;
            this.btnMinWindow.Click += new System.EventHandler(this.btnMinWindow_Click);
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(993, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(26, 26);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "×";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(240, 80);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(160, 12);
            this.lblSubject.TabIndex = 2;
            this.lblSubject.Text = "───loading...";
            this.lblSubject.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblSubject_MouseMove);
            // 
            // lblgrade
            // 
            this.lblgrade.AutoSize = true;
            this.lblgrade.Location = new System.Drawing.Point(100, 0);
            this.lblgrade.Name = "lblgrade";
            this.lblgrade.Size = new System.Drawing.Size(0, 12);
            this.lblgrade.TabIndex = 3;
            this.lblgrade.Text = "";
            // 
            // lblarea
            // 
            this.lblarea.AutoSize = true;
            this.lblarea.Location = new System.Drawing.Point(20, 0);
            this.lblarea.Name = "lblarea";
            this.lblarea.Size = new System.Drawing.Size(0, 12);
            this.lblarea.TabIndex = 4;
            this.lblarea.Text = "";
            // 
            // lblMove
            // 
            this.lblMove.Location = new System.Drawing.Point(0, 30);
            this.lblMove.Name = "lblMove";
            this.lblMove.Size = new System.Drawing.Size(960, 48);
            this.lblMove.TabIndex = 5;
            this.lblMove.Text = "";
            this.lblMove.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMove_MouseDown);
            this.lblMove.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblMove_MouseMove);
            // 
            // split2Main
            // 
            this.split2Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split2Main.IsSplitterFixed = true;
            this.split2Main.Location = new System.Drawing.Point(0, 0);
            this.split2Main.Name = "split2Main";
            this.split2Main.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split2Main.Panel1
            // 
            this.split2Main.Panel1.Controls.Add(this.split3Content);
            // 
            // split2Main.Panel2
            // 
            this.split2Main.Panel2.Controls.Add(this.panBottom);
            this.split2Main.Panel2MinSize = 10;
            this.split2Main.Size = new System.Drawing.Size(1024, 476);
            this.split2Main.SplitterDistance = 452;
            this.split2Main.TabIndex = 0;
            // 
            // split3Content
            // 
            this.split3Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split3Content.IsSplitterFixed = true;
            this.split3Content.Location = new System.Drawing.Point(0, 0);
            this.split3Content.Name = "split3Content";
            // 
            // split3Content.Panel1
            // 
            this.split3Content.Panel1.Controls.Add(this.split4Left);
            // 
            // split3Content.Panel2
            // 
            this.split3Content.Panel2.Controls.Add(this.tabControl1);
            this.split3Content.Size = new System.Drawing.Size(1024, 452);
            this.split3Content.SplitterDistance = 224;
            this.split3Content.TabIndex = 0;
            // 
            // split4Left
            // 
            this.split4Left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split4Left.IsSplitterFixed = true;
            this.split4Left.Location = new System.Drawing.Point(0, 0);
            this.split4Left.Name = "split4Left";
            this.split4Left.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split4Left.Panel1
            // 
            this.split4Left.Panel1.Controls.Add(this.lblURL1);
            this.split4Left.Panel1.Controls.Add(this.lblPhone1);
            this.split4Left.Panel1.Controls.Add(this.lblQQQun);
            this.split4Left.Panel1.Controls.Add(this.lblWorkTime);
            this.split4Left.Panel1.Controls.Add(this.btnCheckSoftM);
            this.split4Left.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.split4Left_Panel1_MouseMove);
            // 
            // split4Left.Panel2
            // 
            this.split4Left.Panel2.Controls.Add(this.picWeiXin);
            this.split4Left.Panel2.Controls.Add(this.lblWeixSaoInf);
            this.split4Left.Panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.split4Left_Panel2_MouseMove);
            this.split4Left.Size = new System.Drawing.Size(224, 452);
            this.split4Left.SplitterDistance = 230;
            this.split4Left.TabIndex = 0;
            // 
            // lblURL1
            // 
            this.lblURL1.AutoSize = true;
            this.lblURL1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblURL1.ForeColor = System.Drawing.Color.Blue;
            this.lblURL1.Location = new System.Drawing.Point(12, 15);
            this.lblURL1.Name = "lblURL1";
            this.lblURL1.Size = new System.Drawing.Size(52, 12);
            this.lblURL1.TabIndex = 0;
            this.lblURL1.Text = "官方网站";
            this.lblURL1.Click += new System.EventHandler(this.lblURL1_Click);
            // 
            // lblPhone1
            // 
            this.lblPhone1.AutoSize = true;
            this.lblPhone1.Location = new System.Drawing.Point(12, 45);
            this.lblPhone1.Name = "lblPhone1";
            this.lblPhone1.Size = new System.Drawing.Size(40, 12);
            this.lblPhone1.TabIndex = 1;
            this.lblPhone1.Text = "电话：";
            // 
            // lblQQQun
            // 
            this.lblQQQun.AutoSize = true;
            this.lblQQQun.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblQQQun.Location = new System.Drawing.Point(12, 75);
            this.lblQQQun.Name = "lblQQQun";
            this.lblQQQun.Size = new System.Drawing.Size(52, 12);
            this.lblQQQun.TabIndex = 2;
            this.lblQQQun.Text = "QQ群：";
            this.lblQQQun.Click += new System.EventHandler(this.lblQQQun_Click);
            // 
            // lblWorkTime
            // 
            this.lblWorkTime.AutoSize = true;
            this.lblWorkTime.Location = new System.Drawing.Point(12, 105);
            this.lblWorkTime.Name = "lblWorkTime";
            this.lblWorkTime.Size = new System.Drawing.Size(184, 12);
            this.lblWorkTime.TabIndex = 3;
            this.lblWorkTime.Text = "服务时间：8:00-22:00";
            this.lblWorkTime.DoubleClick += new System.EventHandler(this.lblWorkTime_DoubleClick);
            // 
            // btnCheckSoftM
            // 
            this.btnCheckSoftM.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckSoftM.Location = new System.Drawing.Point(12, 140);
            this.btnCheckSoftM.Name = "btnCheckSoftM";
            this.btnCheckSoftM.Size = new System.Drawing.Size(120, 30);
            this.btnCheckSoftM.TabIndex = 4;
            this.btnCheckSoftM.Text = "检测软件";
            this.btnCheckSoftM.UseVisualStyleBackColor = true;
            this.btnCheckSoftM.Click += new System.EventHandler(this.btnCheckSoftM_Click);
            // 
            // picWeiXin
            // 
            this.picWeiXin.Location = new System.Drawing.Point(32, 5);
            this.picWeiXin.Name = "picWeiXin";
            this.picWeiXin.Size = new System.Drawing.Size(160, 160);
            this.picWeiXin.TabIndex = 0;
            this.picWeiXin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picWeiXin.TabStop = false;
            // 
            // lblWeixSaoInf
            // 
            this.lblWeixSaoInf.AutoSize = true;
            this.lblWeixSaoInf.Location = new System.Drawing.Point(40, 172);
            this.lblWeixSaoInf.Name = "lblWeixSaoInf";
            this.lblWeixSaoInf.Size = new System.Drawing.Size(124, 12);
            this.lblWeixSaoInf.TabIndex = 1;
            this.lblWeixSaoInf.Text = "微信扫一扫，联系客服";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageIntroduction);
            this.tabControl1.Controls.Add(this.tabPageUnit);
            this.tabControl1.Controls.Add(this.tabPageExam);
            this.tabControl1.Controls.Add(this.tabPageSign);
            this.tabControl1.Controls.Add(this.tabPageHelp);
            this.tabControl1.Controls.Add(this.tabPageSet);
            this.tabControl1.Controls.Add(this.tabPageReg);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(796, 452);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseMove);
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.lblIsReg);
            this.panBottom.Controls.Add(this.lblDataVer);
            this.panBottom.Controls.Add(this.picUpdata);
            this.panBottom.Controls.Add(this.lblPhone2);
            this.panBottom.Controls.Add(this.lblQQ2);
            this.panBottom.Controls.Add(this.lblWeiXin2);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBottom.Location = new System.Drawing.Point(0, 0);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(1024, 20);
            this.panBottom.TabIndex = 0;
            // 
            // lblIsReg
            // 
            this.lblIsReg.AutoSize = true;
            this.lblIsReg.Location = new System.Drawing.Point(15, 3);
            this.lblIsReg.Name = "lblIsReg";
            this.lblIsReg.Size = new System.Drawing.Size(40, 12);
            this.lblIsReg.TabIndex = 0;
            this.lblIsReg.Text = "未注册";
            // 
            // lblDataVer
            // 
            this.lblDataVer.AutoSize = true;
            this.lblDataVer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblDataVer.Location = new System.Drawing.Point(100, 3);
            this.lblDataVer.Name = "lblDataVer";
            this.lblDataVer.Size = new System.Drawing.Size(76, 12);
            this.lblDataVer.TabIndex = 1;
            this.lblDataVer.Text = "软件版本：V";
            this.lblDataVer.Click += new System.EventHandler(this.lblDataVer_Click);
            // 
            // picUpdata
            // 
            this.picUpdata.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUpdata.Location = new System.Drawing.Point(200, 3);
            this.picUpdata.Name = "picUpdata";
            this.picUpdata.Size = new System.Drawing.Size(16, 16);
            this.picUpdata.TabIndex = 2;
            this.picUpdata.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picUpdata.TabStop = false;
            this.picUpdata.Click += new System.EventHandler(this.picUpdata_Click);
            // 
            // lblPhone2
            // 
            this.lblPhone2.AutoSize = true;
            this.lblPhone2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPhone2.Location = new System.Drawing.Point(481, 3);
            this.lblPhone2.Name = "lblPhone2";
            this.lblPhone2.Size = new System.Drawing.Size(40, 12);
            this.lblPhone2.TabIndex = 3;
            this.lblPhone2.Text = "电话：";
            this.lblPhone2.Click += new System.EventHandler(this.lblPhone2_Click);
            // 
            // lblQQ2
            // 
            this.lblQQ2.AutoSize = true;
            this.lblQQ2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblQQ2.Location = new System.Drawing.Point(696, 3);
            this.lblQQ2.Name = "lblQQ2";
            this.lblQQ2.Size = new System.Drawing.Size(64, 12);
            this.lblQQ2.TabIndex = 4;
            this.lblQQ2.Text = "客服QQ：";
            this.lblQQ2.Click += new System.EventHandler(this.lblQQ2_Click);
            // 
            // lblWeiXin2
            // 
            this.lblWeiXin2.AutoSize = true;
            this.lblWeiXin2.Location = new System.Drawing.Point(850, 3);
            this.lblWeiXin2.Name = "lblWeiXin2";
            this.lblWeiXin2.Size = new System.Drawing.Size(64, 12);
            this.lblWeiXin2.TabIndex = 5;
            this.lblWeiXin2.Text = "客服微信：";
            // 
            // tabPageIntroduction
            // 
            this.tabPageIntroduction.BackColor = System.Drawing.Color.White;
            this.tabPageIntroduction.Controls.Add(this.splitConIndex);
            this.tabPageIntroduction.Location = new System.Drawing.Point(4, 29);
            this.tabPageIntroduction.Name = "tabPageIntroduction";
            this.tabPageIntroduction.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIntroduction.Size = new System.Drawing.Size(788, 419);
            this.tabPageIntroduction.TabIndex = 0;
            this.tabPageIntroduction.Text = "首页";
            this.tabPageIntroduction.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabPageIntroduction_MouseMove);
            // 
            // tabPageUnit
            // 
            this.tabPageUnit.BackColor = System.Drawing.Color.White;
            this.tabPageUnit.Controls.Add(this.splitConUnitList);
            this.tabPageUnit.Location = new System.Drawing.Point(4, 29);
            this.tabPageUnit.Name = "tabPageUnit";
            this.tabPageUnit.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUnit.Size = new System.Drawing.Size(788, 419);
            this.tabPageUnit.TabIndex = 1;
            this.tabPageUnit.Text = "单元练习";
            // 
            // tabPageExam
            // 
            this.tabPageExam.BackColor = System.Drawing.Color.White;
            this.tabPageExam.Controls.Add(this.splitConExam);
            this.tabPageExam.Location = new System.Drawing.Point(4, 29);
            this.tabPageExam.Name = "tabPageExam";
            this.tabPageExam.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExam.Size = new System.Drawing.Size(788, 419);
            this.tabPageExam.TabIndex = 2;
            this.tabPageExam.Text = "模拟考场";
            // 
            // tabPageSign
            // 
            this.tabPageSign.BackColor = System.Drawing.Color.White;
            this.tabPageSign.Controls.Add(this.splitConSign);
            this.tabPageSign.Location = new System.Drawing.Point(4, 29);
            this.tabPageSign.Name = "tabPageSign";
            this.tabPageSign.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSign.Size = new System.Drawing.Size(788, 419);
            this.tabPageSign.TabIndex = 3;
            this.tabPageSign.Text = "正式题库下载";
            // 
            // tabPageHelp
            // 
            this.tabPageHelp.BackColor = System.Drawing.Color.White;
            this.tabPageHelp.Controls.Add(this.split7Help);
            this.tabPageHelp.Location = new System.Drawing.Point(4, 29);
            this.tabPageHelp.Name = "tabPageHelp";
            this.tabPageHelp.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageHelp.Size = new System.Drawing.Size(788, 419);
            this.tabPageHelp.TabIndex = 4;
            this.tabPageHelp.Text = "资源下载";
            // 
            // tabPageSet
            // 
            this.tabPageSet.BackColor = System.Drawing.Color.White;
            this.tabPageSet.Controls.Add(this.panSetMain);
            this.tabPageSet.Location = new System.Drawing.Point(4, 29);
            this.tabPageSet.Name = "tabPageSet";
            this.tabPageSet.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSet.Size = new System.Drawing.Size(788, 419);
            this.tabPageSet.TabIndex = 5;
            this.tabPageSet.Text = "软件设置";
            // 
            // tabPageReg
            // 
            this.tabPageReg.BackColor = System.Drawing.Color.White;
            this.tabPageReg.Controls.Add(this.richTextReg);
            this.tabPageReg.Controls.Add(this.split6Reg);
            this.tabPageReg.Location = new System.Drawing.Point(4, 29);
            this.tabPageReg.Name = "tabPageReg";
            this.tabPageReg.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReg.Size = new System.Drawing.Size(788, 419);
            this.tabPageReg.TabIndex = 6;
            this.tabPageReg.Text = "注册";
            // 
            // splitConIndex
            // 
            this.splitConIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitConIndex.IsSplitterFixed = true;
            this.splitConIndex.Location = new System.Drawing.Point(3, 3);
            this.splitConIndex.Name = "splitConIndex";
            this.splitConIndex.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitConIndex.Panel1
            // 
            this.splitConIndex.Panel1.Controls.Add(this.richTextHome);
            // 
            // splitConIndex.Panel2
            // 
            this.splitConIndex.Panel2.Controls.Add(this.lblNotice);
            this.splitConIndex.Size = new System.Drawing.Size(782, 413);
            this.splitConIndex.SplitterDistance = 340;
            this.splitConIndex.TabIndex = 0;
            // 
            // richTextHome
            // 
            this.richTextHome.BackColor = System.Drawing.Color.White;
            this.richTextHome.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextHome.Location = new System.Drawing.Point(0, 0);
            this.richTextHome.Name = "richTextHome";
            this.richTextHome.Size = new System.Drawing.Size(782, 340);
            this.richTextHome.TabIndex = 0;
            this.richTextHome.ReadOnly = true;
            this.richTextHome.Text = "";
            this.richTextHome.Click += new System.EventHandler(this.richTextHome_Click);
            this.richTextHome.MouseMove += new System.Windows.Forms.MouseEventHandler(this.richTextHome_MouseMove);
            // 
            // lblNotice
            // 
            this.lblNotice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNotice.ForeColor = System.Drawing.Color.Red;
            this.lblNotice.Location = new System.Drawing.Point(0, 0);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(782, 69);
            this.lblNotice.TabIndex = 0;
            this.lblNotice.Text = "";
            // 
            // splitConUnitList
            // 
            this.splitConUnitList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitConUnitList.IsSplitterFixed = true;
            this.splitConUnitList.Location = new System.Drawing.Point(3, 3);
            this.splitConUnitList.Name = "splitConUnitList";
            // 
            // splitConUnitList.Panel1
            // 
            this.splitConUnitList.Panel1.Controls.Add(this.dGridUnitList);
            // 
            // splitConUnitList.Panel2
            // 
            this.splitConUnitList.Panel2.Controls.Add(this.splitUnit);
            this.splitConUnitList.Size = new System.Drawing.Size(782, 413);
            this.splitConUnitList.SplitterDistance = 200;
            this.splitConUnitList.TabIndex = 0;
            // 
            // dGridUnitList
            // 
            this.dGridUnitList.AllowUserToAddRows = false;
            this.dGridUnitList.AllowUserToDeleteRows = false;
            this.dGridUnitList.AllowUserToResizeRows = false;
            this.dGridUnitList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGridUnitList.BackgroundColor = System.Drawing.Color.White;
            this.dGridUnitList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGridUnitList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dGridUnitList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridUnitList.Location = new System.Drawing.Point(0, 0);
            this.dGridUnitList.Name = "dGridUnitList";
            this.dGridUnitList.Size = new System.Drawing.Size(200, 413);
            this.dGridUnitList.TabIndex = 0;
            this.dGridUnitList.MultiSelect = false;
            this.dGridUnitList.ReadOnly = true;
            this.dGridUnitList.RowHeadersVisible = false;
            this.dGridUnitList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGridUnitList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGridUnitList_CellClick);
            this.dGridUnitList.Paint += new System.Windows.Forms.PaintEventHandler(this.dGridUnitList_Paint);
            // 
            // splitUnit
            // 
            this.splitUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitUnit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitUnit.IsSplitterFixed = true;
            this.splitUnit.Location = new System.Drawing.Point(0, 0);
            this.splitUnit.Name = "splitUnit";
            this.splitUnit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitUnit.Panel1
            // 
            this.splitUnit.Panel1.Controls.Add(this.dGridUnitDetail);
            // 
            // splitUnit.Panel2
            // 
            this.splitUnit.Panel2.Controls.Add(this.lblUnitName);
            this.splitUnit.Panel2.Controls.Add(this.txtUserName);
            this.splitUnit.Panel2.Controls.Add(this.btnSaveName);
            this.splitUnit.Panel2.Controls.Add(this.progInitUnit);
            this.splitUnit.Size = new System.Drawing.Size(578, 413);
            this.splitUnit.SplitterDistance = 360;
            this.splitUnit.TabIndex = 0;
            // 
            // dGridUnitDetail
            // 
            this.dGridUnitDetail.AllowUserToAddRows = false;
            this.dGridUnitDetail.AllowUserToDeleteRows = false;
            this.dGridUnitDetail.AllowUserToResizeRows = false;
            this.dGridUnitDetail.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGridUnitDetail.BackgroundColor = System.Drawing.Color.White;
            this.dGridUnitDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGridUnitDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dGridUnitDetail.Location = new System.Drawing.Point(5, 5);
            this.dGridUnitDetail.Name = "dGridUnitDetail";
            this.dGridUnitDetail.Size = new System.Drawing.Size(568, 350);
            this.dGridUnitDetail.TabIndex = 0;
            this.dGridUnitDetail.MultiSelect = false;
            this.dGridUnitDetail.ReadOnly = true;
            this.dGridUnitDetail.RowHeadersVisible = false;
            this.dGridUnitDetail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGridUnitDetail.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGridUnitDetail_CellClick);
            // 
            // lblUnitName
            // 
            this.lblUnitName.AutoSize = true;
            this.lblUnitName.Location = new System.Drawing.Point(8, 15);
            this.lblUnitName.Name = "lblUnitName";
            this.lblUnitName.Size = new System.Drawing.Size(64, 12);
            this.lblUnitName.TabIndex = 0;
            this.lblUnitName.Text = "考生姓名：";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(80, 11);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(150, 21);
            this.txtUserName.TabIndex = 1;
            // 
            // btnSaveName
            // 
            this.btnSaveName.Location = new System.Drawing.Point(240, 8);
            this.btnSaveName.Name = "btnSaveName";
            this.btnSaveName.Size = new System.Drawing.Size(80, 26);
            this.btnSaveName.TabIndex = 2;
            this.btnSaveName.Text = "保存姓名";
            this.btnSaveName.UseVisualStyleBackColor = true;
            this.btnSaveName.Click += new System.EventHandler(this.btnSaveName_Click);
            // 
            // progInitUnit
            // 
            this.progInitUnit.Location = new System.Drawing.Point(335, 12);
            this.progInitUnit.Name = "progInitUnit";
            this.progInitUnit.Size = new System.Drawing.Size(235, 18);
            this.progInitUnit.TabIndex = 3;
            this.progInitUnit.Visible = false;
            // 
            // splitConExam
            // 
            this.splitConExam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitConExam.IsSplitterFixed = true;
            this.splitConExam.Location = new System.Drawing.Point(3, 3);
            this.splitConExam.Name = "splitConExam";
            this.splitConExam.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitConExam.Panel1
            // 
            this.splitConExam.Panel1.Controls.Add(this.dGridExamList);
            // 
            // splitConExam.Panel2
            // 
            this.splitConExam.Panel2.Controls.Add(this.splitConMoni);
            this.splitConExam.Size = new System.Drawing.Size(782, 413);
            this.splitConExam.SplitterDistance = 280;
            this.splitConExam.TabIndex = 0;
            // 
            // dGridExamList
            // 
            this.dGridExamList.AllowUserToAddRows = false;
            this.dGridExamList.AllowUserToDeleteRows = false;
            this.dGridExamList.AllowUserToResizeRows = false;
            this.dGridExamList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGridExamList.BackgroundColor = System.Drawing.Color.White;
            this.dGridExamList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGridExamList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridExamList.Location = new System.Drawing.Point(0, 0);
            this.dGridExamList.Name = "dGridExamList";
            this.dGridExamList.Size = new System.Drawing.Size(782, 280);
            this.dGridExamList.TabIndex = 0;
            this.dGridExamList.MultiSelect = false;
            this.dGridExamList.ReadOnly = true;
            this.dGridExamList.RowHeadersVisible = false;
            this.dGridExamList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGridExamList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGridExamList_CellClick);
            // 
            // splitConMoni
            // 
            this.splitConMoni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitConMoni.IsSplitterFixed = true;
            this.splitConMoni.Location = new System.Drawing.Point(0, 0);
            this.splitConMoni.Name = "splitConMoni";
            // 
            // splitConMoni.Panel1
            // 
            this.splitConMoni.Panel1.Controls.Add(this.richTextExam);
            // 
            // splitConMoni.Panel2
            // 
            this.splitConMoni.Panel2.Controls.Add(this.splitConBiao);
            this.splitConMoni.Size = new System.Drawing.Size(782, 129);
            this.splitConMoni.SplitterDistance = 596;
            this.splitConMoni.TabIndex = 0;
            // 
            // richTextExam
            // 
            this.richTextExam.BackColor = System.Drawing.Color.White;
            this.richTextExam.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextExam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextExam.Location = new System.Drawing.Point(0, 0);
            this.richTextExam.Name = "richTextExam";
            this.richTextExam.Size = new System.Drawing.Size(596, 129);
            this.richTextExam.TabIndex = 0;
            this.richTextExam.ReadOnly = true;
            this.richTextExam.Text = "";
            // 
            // splitConBiao
            // 
            this.splitConBiao.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitConBiao.IsSplitterFixed = true;
            this.splitConBiao.Location = new System.Drawing.Point(0, 0);
            this.splitConBiao.Name = "splitConBiao";
            this.splitConBiao.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitConBiao.Panel1
            // 
            this.splitConBiao.Panel1.Controls.Add(this.chckExamStyle);
            // 
            // splitConBiao.Panel2
            // 
            this.splitConBiao.Panel2.Controls.Add(this.btnSelfSuiJi);
            this.splitConBiao.Panel2.Controls.Add(this.btnSelfJiaoShi);
            this.splitConBiao.Size = new System.Drawing.Size(182, 129);
            this.splitConBiao.SplitterDistance = 40;
            this.splitConBiao.TabIndex = 0;
            // 
            // chckExamStyle
            // 
            this.chckExamStyle.AutoSize = true;
            this.chckExamStyle.Location = new System.Drawing.Point(10, 12);
            this.chckExamStyle.Name = "chckExamStyle";
            this.chckExamStyle.Size = new System.Drawing.Size(96, 16);
            this.chckExamStyle.TabIndex = 0;
            this.chckExamStyle.Text = "全真考场模式";
            this.chckExamStyle.UseVisualStyleBackColor = true;
            // 
            // btnSelfSuiJi
            // 
            this.btnSelfSuiJi.Location = new System.Drawing.Point(10, 5);
            this.btnSelfSuiJi.Name = "btnSelfSuiJi";
            this.btnSelfSuiJi.Size = new System.Drawing.Size(150, 28);
            this.btnSelfSuiJi.TabIndex = 0;
            this.btnSelfSuiJi.Text = "随机考试";
            this.btnSelfSuiJi.UseVisualStyleBackColor = true;
            this.btnSelfSuiJi.Visible = false;
            // 
            // btnSelfJiaoShi
            // 
            this.btnSelfJiaoShi.Location = new System.Drawing.Point(10, 40);
            this.btnSelfJiaoShi.Name = "btnSelfJiaoShi";
            this.btnSelfJiaoShi.Size = new System.Drawing.Size(150, 28);
            this.btnSelfJiaoShi.TabIndex = 1;
            this.btnSelfJiaoShi.Text = "联机考试";
            this.btnSelfJiaoShi.UseVisualStyleBackColor = true;
            this.btnSelfJiaoShi.Visible = false;
            // 
            // splitConSign
            // 
            this.splitConSign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitConSign.IsSplitterFixed = true;
            this.splitConSign.Location = new System.Drawing.Point(3, 3);
            this.splitConSign.Name = "splitConSign";
            this.splitConSign.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitConSign.Panel1
            // 
            this.splitConSign.Panel1.Controls.Add(this.splitPrivce);
            // 
            // splitConSign.Panel2
            // 
            this.splitConSign.Panel2.Controls.Add(this.richTextSign);
            this.splitConSign.Panel2.Controls.Add(this.btnSelAll);
            this.splitConSign.Panel2.Controls.Add(this.btnSignStart);
            this.splitConSign.Panel2.Controls.Add(this.btnOpenExam);
            this.splitConSign.Panel2.Controls.Add(this.progressBar2);
            this.splitConSign.Size = new System.Drawing.Size(782, 413);
            this.splitConSign.SplitterDistance = 295;
            this.splitConSign.TabIndex = 0;
            // 
            // splitPrivce
            // 
            this.splitPrivce.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPrivce.IsSplitterFixed = true;
            this.splitPrivce.Location = new System.Drawing.Point(0, 0);
            this.splitPrivce.Name = "splitPrivce";
            // 
            // splitPrivce.Panel1
            // 
            this.splitPrivce.Panel1.Controls.Add(this.dGridSign);
            // 
            // splitPrivce.Panel2
            // 
            this.splitPrivce.Panel2.Controls.Add(this.splitArea);
            this.splitPrivce.Size = new System.Drawing.Size(782, 295);
            this.splitPrivce.SplitterDistance = 390;
            this.splitPrivce.TabIndex = 0;
            // 
            // dGridSign
            // 
            this.dGridSign.AllowUserToAddRows = false;
            this.dGridSign.AllowUserToDeleteRows = false;
            this.dGridSign.AllowUserToResizeRows = false;
            this.dGridSign.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGridSign.BackgroundColor = System.Drawing.Color.White;
            this.dGridSign.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGridSign.ColumnHeadersVisible = false;
            this.dGridSign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridSign.Location = new System.Drawing.Point(0, 0);
            this.dGridSign.Name = "dGridSign";
            this.dGridSign.Size = new System.Drawing.Size(390, 295);
            this.dGridSign.TabIndex = 0;
            this.dGridSign.MultiSelect = false;
            this.dGridSign.ReadOnly = true;
            this.dGridSign.RowHeadersVisible = false;
            this.dGridSign.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGridSign.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGridSign_CellClick);
            // 
            // splitArea
            // 
            this.splitArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitArea.IsSplitterFixed = true;
            this.splitArea.Location = new System.Drawing.Point(0, 0);
            this.splitArea.Name = "splitArea";
            this.splitArea.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitArea.Panel1
            // 
            this.splitArea.Panel1.Controls.Add(this.lblProvice);
            // 
            // splitArea.Panel2
            // 
            this.splitArea.Panel2.Controls.Add(this.dGridAreaSoft);
            this.splitArea.Size = new System.Drawing.Size(388, 295);
            this.splitArea.SplitterDistance = 30;
            this.splitArea.TabIndex = 0;
            // 
            // lblProvice
            // 
            this.lblProvice.AutoSize = true;
            this.lblProvice.Location = new System.Drawing.Point(8, 8);
            this.lblProvice.Name = "lblProvice";
            this.lblProvice.Size = new System.Drawing.Size(64, 12);
            this.lblProvice.TabIndex = 0;
            this.lblProvice.Text = "当前选择：";
            // 
            // dGridAreaSoft
            // 
            this.dGridAreaSoft.AllowUserToAddRows = false;
            this.dGridAreaSoft.AllowUserToDeleteRows = false;
            this.dGridAreaSoft.AllowUserToResizeRows = false;
            this.dGridAreaSoft.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dGridAreaSoft.BackgroundColor = System.Drawing.Color.White;
            this.dGridAreaSoft.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGridAreaSoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridAreaSoft.Location = new System.Drawing.Point(0, 0);
            this.dGridAreaSoft.Name = "dGridAreaSoft";
            this.dGridAreaSoft.Size = new System.Drawing.Size(388, 261);
            this.dGridAreaSoft.TabIndex = 0;
            this.dGridAreaSoft.MultiSelect = false;
            this.dGridAreaSoft.ReadOnly = true;
            this.dGridAreaSoft.RowHeadersVisible = false;
            this.dGridAreaSoft.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGridAreaSoft.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGridAreaSoft_CellClick);
            // 
            // richTextSign
            // 
            this.richTextSign.BackColor = System.Drawing.Color.White;
            this.richTextSign.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextSign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextSign.Location = new System.Drawing.Point(5, 3);
            this.richTextSign.Name = "richTextSign";
            this.richTextSign.Size = new System.Drawing.Size(772, 72);
            this.richTextSign.TabIndex = 0;
            this.richTextSign.ReadOnly = true;
            this.richTextSign.Text = "";
            // 
            // btnSelAll
            // 
            this.btnSelAll.Location = new System.Drawing.Point(5, 80);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(150, 28);
            this.btnSelAll.TabIndex = 1;
            this.btnSelAll.Text = "进入青禾官网下载";
            this.btnSelAll.UseVisualStyleBackColor = true;
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // btnSignStart
            // 
            this.btnSignStart.Location = new System.Drawing.Point(165, 80);
            this.btnSignStart.Name = "btnSignStart";
            this.btnSignStart.Size = new System.Drawing.Size(150, 28);
            this.btnSignStart.TabIndex = 2;
            this.btnSignStart.Text = "进入考试网下载";
            this.btnSignStart.UseVisualStyleBackColor = true;
            this.btnSignStart.Click += new System.EventHandler(this.btnSignStart_Click);
            // 
            // btnOpenExam
            // 
            this.btnOpenExam.Location = new System.Drawing.Point(325, 80);
            this.btnOpenExam.Name = "btnOpenExam";
            this.btnOpenExam.Size = new System.Drawing.Size(180, 28);
            this.btnOpenExam.TabIndex = 3;
            this.btnOpenExam.Text = "打开已安装的正式题库";
            this.btnOpenExam.UseVisualStyleBackColor = true;
            this.btnOpenExam.Visible = false;
            this.btnOpenExam.Click += new System.EventHandler(this.btnOpenExam_Click);
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(515, 85);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(260, 18);
            this.progressBar2.TabIndex = 4;
            this.progressBar2.Visible = false;
            // 
            // split7Help
            // 
            this.split7Help.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split7Help.IsSplitterFixed = true;
            this.split7Help.Location = new System.Drawing.Point(3, 3);
            this.split7Help.Name = "split7Help";
            this.split7Help.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split7Help.Panel1
            // 
            this.split7Help.Panel1.Controls.Add(this.split8HelpMore);
            // 
            // split7Help.Panel2
            // 
            this.split7Help.Panel2.AutoScroll = true;
            this.split7Help.Size = new System.Drawing.Size(782, 413);
            this.split7Help.SplitterDistance = 160;
            this.split7Help.TabIndex = 0;
            // 
            // split8HelpMore
            // 
            this.split8HelpMore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split8HelpMore.IsSplitterFixed = true;
            this.split8HelpMore.Location = new System.Drawing.Point(0, 0);
            this.split8HelpMore.Name = "split8HelpMore";
            // 
            // split8HelpMore.Panel1
            // 
            this.split8HelpMore.Panel1.Controls.Add(this.richTextHelp);
            // 
            // split8HelpMore.Panel2
            // 
            this.split8HelpMore.Panel2.Controls.Add(this.btnHelp);
            this.split8HelpMore.Panel2.Controls.Add(this.btnHelpMore);
            this.split8HelpMore.Panel2.Controls.Add(this.btnPlayVideoHelp);
            this.split8HelpMore.Panel2.Controls.Add(this.btnDaGang);
            this.split8HelpMore.Panel2.Controls.Add(this.progressBar1);
            this.split8HelpMore.Size = new System.Drawing.Size(782, 160);
            this.split8HelpMore.SplitterDistance = 586;
            this.split8HelpMore.TabIndex = 0;
            // 
            // richTextHelp
            // 
            this.richTextHelp.BackColor = System.Drawing.Color.White;
            this.richTextHelp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextHelp.Location = new System.Drawing.Point(0, 0);
            this.richTextHelp.Name = "richTextHelp";
            this.richTextHelp.Size = new System.Drawing.Size(586, 160);
            this.richTextHelp.TabIndex = 0;
            this.richTextHelp.ReadOnly = true;
            this.richTextHelp.Text = "";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(15, 5);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(150, 28);
            this.btnHelp.TabIndex = 0;
            this.btnHelp.Text = "其它资源";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnHelpMore
            // 
            this.btnHelpMore.Location = new System.Drawing.Point(15, 38);
            this.btnHelpMore.Name = "btnHelpMore";
            this.btnHelpMore.Size = new System.Drawing.Size(150, 28);
            this.btnHelpMore.TabIndex = 1;
            this.btnHelpMore.Text = "重新检测";
            this.btnHelpMore.UseVisualStyleBackColor = true;
            this.btnHelpMore.Click += new System.EventHandler(this.btnHelpMore_Click);
            // 
            // btnPlayVideoHelp
            // 
            this.btnPlayVideoHelp.Location = new System.Drawing.Point(15, 71);
            this.btnPlayVideoHelp.Name = "btnPlayVideoHelp";
            this.btnPlayVideoHelp.Size = new System.Drawing.Size(150, 28);
            this.btnPlayVideoHelp.TabIndex = 2;
            this.btnPlayVideoHelp.Text = "视频播放帮助";
            this.btnPlayVideoHelp.UseVisualStyleBackColor = true;
            this.btnPlayVideoHelp.Click += new System.EventHandler(this.btnPlayVideoHelp_Click);
            // 
            // btnDaGang
            // 
            this.btnDaGang.Location = new System.Drawing.Point(15, 104);
            this.btnDaGang.Name = "btnDaGang";
            this.btnDaGang.Size = new System.Drawing.Size(150, 28);
            this.btnDaGang.TabIndex = 3;
            this.btnDaGang.Text = "考试大纲";
            this.btnDaGang.UseVisualStyleBackColor = true;
            this.btnDaGang.Click += new System.EventHandler(this.btnDaGang_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 138);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(150, 16);
            this.progressBar1.TabIndex = 4;
            this.progressBar1.Visible = false;
            // 
            // panSetMain
            // 
            this.panSetMain.AutoScroll = true;
            this.panSetMain.Controls.Add(this.panSetData);
            this.panSetMain.Controls.Add(this.panSetUserPath);
            this.panSetMain.Controls.Add(this.panSetApp);
            this.panSetMain.Controls.Add(this.panSetFont);
            this.panSetMain.Controls.Add(this.panSetElse);
            this.panSetMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSetMain.Location = new System.Drawing.Point(3, 3);
            this.panSetMain.Name = "panSetMain";
            this.panSetMain.Size = new System.Drawing.Size(782, 413);
            this.panSetMain.TabIndex = 0;
            // 
            // panSetData
            // 
            this.panSetData.Controls.Add(this.label1);
            this.panSetData.Controls.Add(this.checkHaveService);
            this.panSetData.Controls.Add(this.lblSetSelfIP);
            this.panSetData.Controls.Add(this.panSetJiaoSource);
            this.panSetData.Controls.Add(this.lblSetJT);
            this.panSetData.Controls.Add(this.btnSetConnStrTest);
            this.panSetData.Controls.Add(this.btnSetConnStrEnter);
            this.panSetData.Location = new System.Drawing.Point(0, 0);
            this.panSetData.Name = "panSetData";
            this.panSetData.Size = new System.Drawing.Size(715, 78);
            this.panSetData.TabIndex = 0;
            this.panSetData.Paint += new System.Windows.Forms.PaintEventHandler(this.panSetData_Paint);
            // 
            // panSetUserPath
            // 
            this.panSetUserPath.Controls.Add(this.label2);
            this.panSetUserPath.Controls.Add(this.lblSetUserPath);
            this.panSetUserPath.Controls.Add(this.lblSetKsPathN);
            this.panSetUserPath.Controls.Add(this.txtSetNewUserPath);
            this.panSetUserPath.Controls.Add(this.chckRndPath);
            this.panSetUserPath.Controls.Add(this.btnSetPathDefault);
            this.panSetUserPath.Controls.Add(this.btnSetPathDoc);
            this.panSetUserPath.Controls.Add(this.btnSetPathSelf);
            this.panSetUserPath.Controls.Add(this.btnSetPathVisual);
            this.panSetUserPath.Controls.Add(this.btnSetPathEnter);
            this.panSetUserPath.Location = new System.Drawing.Point(0, 86);
            this.panSetUserPath.Name = "panSetUserPath";
            this.panSetUserPath.Size = new System.Drawing.Size(715, 71);
            this.panSetUserPath.TabIndex = 1;
            this.panSetUserPath.Paint += new System.Windows.Forms.PaintEventHandler(this.panSetUserPath_Paint);
            // 
            // panSetApp
            // 
            this.panSetApp.Controls.Add(this.label3);
            this.panSetApp.Controls.Add(this.txtSetAppPath);
            this.panSetApp.Controls.Add(this.btnSetAppTest);
            this.panSetApp.Controls.Add(this.btnSetAppPath);
            this.panSetApp.Location = new System.Drawing.Point(0, 165);
            this.panSetApp.Name = "panSetApp";
            this.panSetApp.Size = new System.Drawing.Size(715, 89);
            this.panSetApp.TabIndex = 2;
            this.panSetApp.Paint += new System.Windows.Forms.PaintEventHandler(this.panSetApp_Paint);
            // 
            // panSetFont
            // 
            this.panSetFont.Controls.Add(this.lblSetFont);
            this.panSetFont.Controls.Add(this.numFontSize);
            this.panSetFont.Controls.Add(this.checkPing);
            this.panSetFont.Controls.Add(this.chckContainNo);
            this.panSetFont.Controls.Add(this.lblSignHelp);
            this.panSetFont.Controls.Add(this.label4);
            this.panSetFont.Controls.Add(this.txtSetVideoPlayer);
            this.panSetFont.Controls.Add(this.btnSetVideoPlayer);
            this.panSetFont.Location = new System.Drawing.Point(0, 262);
            this.panSetFont.Name = "panSetFont";
            this.panSetFont.Size = new System.Drawing.Size(715, 65);
            this.panSetFont.TabIndex = 3;
            this.panSetFont.Paint += new System.Windows.Forms.PaintEventHandler(this.panSetFont_Paint);
            // 
            // panSetElse
            // 
            this.panSetElse.Controls.Add(this.btnSetSub);
            this.panSetElse.Controls.Add(this.btnSetDel);
            this.panSetElse.Controls.Add(this.btnSetUp);
            this.panSetElse.Controls.Add(this.btnSetElse);
            this.panSetElse.Controls.Add(this.btnDataPreview);
            this.panSetElse.Location = new System.Drawing.Point(0, 335);
            this.panSetElse.Name = "panSetElse";
            this.panSetElse.Size = new System.Drawing.Size(715, 35);
            this.panSetElse.TabIndex = 4;
            this.panSetElse.Visible = false;
            this.panSetElse.Paint += new System.Windows.Forms.PaintEventHandler(this.panSetElse_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(600, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "教师机设置";
            this.label1.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            // 
            // checkHaveService
            // 
            this.checkHaveService.AutoSize = true;
            this.checkHaveService.Location = new System.Drawing.Point(8, 6);
            this.checkHaveService.Name = "checkHaveService";
            this.checkHaveService.Size = new System.Drawing.Size(108, 16);
            this.checkHaveService.TabIndex = 1;
            this.checkHaveService.Text = "使用教师机服务";
            this.checkHaveService.UseVisualStyleBackColor = true;
            // 
            // lblSetSelfIP
            // 
            this.lblSetSelfIP.AutoSize = true;
            this.lblSetSelfIP.Location = new System.Drawing.Point(150, 8);
            this.lblSetSelfIP.Name = "lblSetSelfIP";
            this.lblSetSelfIP.Size = new System.Drawing.Size(64, 12);
            this.lblSetSelfIP.TabIndex = 2;
            this.lblSetSelfIP.Text = "本机IP：";
            // 
            // panSetJiaoSource
            // 
            this.panSetJiaoSource.Controls.Add(this.lblSetIP);
            this.panSetJiaoSource.Controls.Add(this.txtSetIP);
            this.panSetJiaoSource.Controls.Add(this.btnSetJiaoIP);
            this.panSetJiaoSource.Controls.Add(this.btnSetPing);
            this.panSetJiaoSource.Location = new System.Drawing.Point(3, 29);
            this.panSetJiaoSource.Name = "panSetJiaoSource";
            this.panSetJiaoSource.Size = new System.Drawing.Size(442, 28);
            this.panSetJiaoSource.TabIndex = 3;
            // 
            // lblSetIP
            // 
            this.lblSetIP.AutoSize = true;
            this.lblSetIP.Location = new System.Drawing.Point(5, 7);
            this.lblSetIP.Name = "lblSetIP";
            this.lblSetIP.Size = new System.Drawing.Size(76, 12);
            this.lblSetIP.TabIndex = 0;
            this.lblSetIP.Text = "教师机IP：";
            // 
            // txtSetIP
            // 
            this.txtSetIP.Location = new System.Drawing.Point(75, 3);
            this.txtSetIP.Name = "txtSetIP";
            this.txtSetIP.Size = new System.Drawing.Size(175, 21);
            this.txtSetIP.TabIndex = 1;
            // 
            // btnSetJiaoIP
            // 
            this.btnSetJiaoIP.Location = new System.Drawing.Point(256, 1);
            this.btnSetJiaoIP.Name = "btnSetJiaoIP";
            this.btnSetJiaoIP.Size = new System.Drawing.Size(90, 26);
            this.btnSetJiaoIP.TabIndex = 2;
            this.btnSetJiaoIP.Text = "搜索教师机";
            this.btnSetJiaoIP.UseVisualStyleBackColor = true;
            this.btnSetJiaoIP.Visible = false;
            // 
            // btnSetPing
            // 
            this.btnSetPing.Location = new System.Drawing.Point(348, 1);
            this.btnSetPing.Name = "btnSetPing";
            this.btnSetPing.Size = new System.Drawing.Size(90, 26);
            this.btnSetPing.TabIndex = 3;
            this.btnSetPing.Text = "测试连通";
            this.btnSetPing.UseVisualStyleBackColor = true;
            this.btnSetPing.Visible = false;
            // 
            // lblSetJT
            // 
            this.lblSetJT.AutoSize = true;
            this.lblSetJT.Location = new System.Drawing.Point(10, 55);
            this.lblSetJT.Name = "lblSetJT";
            this.lblSetJT.Size = new System.Drawing.Size(160, 12);
            this.lblSetJT.TabIndex = 4;
            this.lblSetJT.Text = "不使用教师机时，无需设置。";
            // 
            // btnSetConnStrTest
            // 
            this.btnSetConnStrTest.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetConnStrTest.Location = new System.Drawing.Point(442, 3);
            this.btnSetConnStrTest.Name = "btnSetConnStrTest";
            this.btnSetConnStrTest.Size = new System.Drawing.Size(135, 30);
            this.btnSetConnStrTest.TabIndex = 5;
            this.btnSetConnStrTest.Text = "测试连接";
            this.btnSetConnStrTest.UseVisualStyleBackColor = true;
            this.btnSetConnStrTest.Visible = false;
            // 
            // btnSetConnStrEnter
            // 
            this.btnSetConnStrEnter.Location = new System.Drawing.Point(442, 42);
            this.btnSetConnStrEnter.Name = "btnSetConnStrEnter";
            this.btnSetConnStrEnter.Size = new System.Drawing.Size(135, 30);
            this.btnSetConnStrEnter.TabIndex = 6;
            this.btnSetConnStrEnter.Text = "保存设置";
            this.btnSetConnStrEnter.UseVisualStyleBackColor = true;
            this.btnSetConnStrEnter.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(600, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "考生文件夹";
            // 
            // lblSetUserPath
            // 
            this.lblSetUserPath.AutoEllipsis = true;
            this.lblSetUserPath.Location = new System.Drawing.Point(8, 8);
            this.lblSetUserPath.Name = "lblSetUserPath";
            this.lblSetUserPath.Size = new System.Drawing.Size(220, 20);
            this.lblSetUserPath.TabIndex = 1;
            this.lblSetUserPath.Text = "当前考生文件夹：";
            // 
            // lblSetKsPathN
            // 
            this.lblSetKsPathN.AutoSize = true;
            this.lblSetKsPathN.Location = new System.Drawing.Point(232, 8);
            this.lblSetKsPathN.Name = "lblSetKsPathN";
            this.lblSetKsPathN.Size = new System.Drawing.Size(52, 12);
            this.lblSetKsPathN.TabIndex = 2;
            this.lblSetKsPathN.Text = "修改为：";
            // 
            // txtSetNewUserPath
            // 
            this.txtSetNewUserPath.AutoEllipsis = true;
            this.txtSetNewUserPath.Location = new System.Drawing.Point(285, 8);
            this.txtSetNewUserPath.Name = "txtSetNewUserPath";
            this.txtSetNewUserPath.Size = new System.Drawing.Size(155, 20);
            this.txtSetNewUserPath.TabIndex = 3;
            this.txtSetNewUserPath.Text = "";
            // 
            // chckRndPath
            // 
            this.chckRndPath.AutoSize = true;
            this.chckRndPath.Location = new System.Drawing.Point(450, 6);
            this.chckRndPath.Name = "chckRndPath";
            this.chckRndPath.Size = new System.Drawing.Size(108, 16);
            this.chckRndPath.TabIndex = 4;
            this.chckRndPath.Text = "随机考生文件夹";
            this.chckRndPath.UseVisualStyleBackColor = true;
            this.chckRndPath.CheckedChanged += new System.EventHandler(this.chckRndPath_CheckedChanged);
            // 
            // btnSetPathDefault
            // 
            this.btnSetPathDefault.Location = new System.Drawing.Point(8, 30);
            this.btnSetPathDefault.Name = "btnSetPathDefault";
            this.btnSetPathDefault.Size = new System.Drawing.Size(100, 30);
            this.btnSetPathDefault.TabIndex = 5;
            this.btnSetPathDefault.Text = "默认位置";
            this.btnSetPathDefault.UseVisualStyleBackColor = true;
            this.btnSetPathDefault.Click += new System.EventHandler(this.btnSetPathDefault_Click);
            // 
            // btnSetPathDoc
            // 
            this.btnSetPathDoc.Location = new System.Drawing.Point(115, 30);
            this.btnSetPathDoc.Name = "btnSetPathDoc";
            this.btnSetPathDoc.Size = new System.Drawing.Size(100, 30);
            this.btnSetPathDoc.TabIndex = 6;
            this.btnSetPathDoc.Text = "我的文档";
            this.btnSetPathDoc.UseVisualStyleBackColor = true;
            this.btnSetPathDoc.Click += new System.EventHandler(this.btnSetPathDoc_Click);
            // 
            // btnSetPathSelf
            // 
            this.btnSetPathSelf.Location = new System.Drawing.Point(222, 30);
            this.btnSetPathSelf.Name = "btnSetPathSelf";
            this.btnSetPathSelf.Size = new System.Drawing.Size(100, 30);
            this.btnSetPathSelf.TabIndex = 7;
            this.btnSetPathSelf.Text = "自选位置";
            this.btnSetPathSelf.UseVisualStyleBackColor = true;
            this.btnSetPathSelf.Click += new System.EventHandler(this.btnSetPathSelf_Click);
            // 
            // btnSetPathVisual
            // 
            this.btnSetPathVisual.Location = new System.Drawing.Point(329, 30);
            this.btnSetPathVisual.Name = "btnSetPathVisual";
            this.btnSetPathVisual.Size = new System.Drawing.Size(100, 30);
            this.btnSetPathVisual.TabIndex = 8;
            this.btnSetPathVisual.Text = "虚拟盘符";
            this.btnSetPathVisual.UseVisualStyleBackColor = true;
            this.btnSetPathVisual.Click += new System.EventHandler(this.btnSetPathVisual_Click);
            // 
            // btnSetPathEnter
            // 
            this.btnSetPathEnter.Location = new System.Drawing.Point(442, 30);
            this.btnSetPathEnter.Name = "btnSetPathEnter";
            this.btnSetPathEnter.Size = new System.Drawing.Size(135, 30);
            this.btnSetPathEnter.TabIndex = 9;
            this.btnSetPathEnter.Text = "确定";
            this.btnSetPathEnter.UseVisualStyleBackColor = true;
            this.btnSetPathEnter.Click += new System.EventHandler(this.btnSetPathEnter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(600, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "应用程序位置";
            // 
            // txtSetAppPath
            // 
            this.txtSetAppPath.Location = new System.Drawing.Point(8, 35);
            this.txtSetAppPath.Name = "txtSetAppPath";
            this.txtSetAppPath.Multiline = true;
            this.txtSetAppPath.Size = new System.Drawing.Size(422, 46);
            this.txtSetAppPath.TabIndex = 1;
            // 
            // btnSetAppTest
            // 
            this.btnSetAppTest.Tag = "";
            this.btnSetAppTest.Location = new System.Drawing.Point(442, 3);
            this.btnSetAppTest.Name = "btnSetAppTest";
            this.btnSetAppTest.Size = new System.Drawing.Size(135, 30);
            this.btnSetAppTest.TabIndex = 2;
            this.btnSetAppTest.Text = "测试";
            this.btnSetAppTest.UseVisualStyleBackColor = true;
            this.btnSetAppTest.Click += new System.EventHandler(this.btnSetAppTest_Click);
            // 
            // btnSetAppPath
            // 
            this.btnSetAppPath.Location = new System.Drawing.Point(442, 42);
            this.btnSetAppPath.Name = "btnSetAppPath";
            this.btnSetAppPath.Size = new System.Drawing.Size(135, 30);
            this.btnSetAppPath.TabIndex = 3;
            this.btnSetAppPath.Text = "修改";
            this.btnSetAppPath.UseVisualStyleBackColor = true;
            this.btnSetAppPath.Click += new System.EventHandler(this.btnSetAppPath_Click);
            // 
            // lblSetFont
            // 
            this.lblSetFont.AutoSize = true;
            this.lblSetFont.Location = new System.Drawing.Point(8, 8);
            this.lblSetFont.Name = "lblSetFont";
            this.lblSetFont.Size = new System.Drawing.Size(88, 12);
            this.lblSetFont.TabIndex = 0;
            this.lblSetFont.Text = "考试字体大小：";
            // 
            // numFontSize
            // 
            this.numFontSize.Location = new System.Drawing.Point(100, 4);
            this.numFontSize.Name = "numFontSize";
            this.numFontSize.Maximum = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.numFontSize.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numFontSize.Size = new System.Drawing.Size(50, 21);
            this.numFontSize.TabIndex = 1;
            this.numFontSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numFontSize.ValueChanged += new System.EventHandler(this.numFontSize_ValueChanged);
            // 
            // checkPing
            // 
            this.checkPing.AutoSize = true;
            this.checkPing.Location = new System.Drawing.Point(170, 6);
            this.checkPing.Name = "checkPing";
            this.checkPing.Size = new System.Drawing.Size(96, 16);
            this.checkPing.TabIndex = 2;
            this.checkPing.Text = "显示评分详情";
            this.checkPing.UseVisualStyleBackColor = true;
            this.checkPing.CheckedChanged += new System.EventHandler(this.checkPing_CheckedChanged);
            // 
            // chckContainNo
            // 
            this.chckContainNo.AutoSize = true;
            this.chckContainNo.Location = new System.Drawing.Point(300, 6);
            this.chckContainNo.Name = "chckContainNo";
            this.chckContainNo.Size = new System.Drawing.Size(96, 16);
            this.chckContainNo.TabIndex = 3;
            this.chckContainNo.Text = "包含题目编号";
            this.chckContainNo.UseVisualStyleBackColor = true;
            this.chckContainNo.CheckedChanged += new System.EventHandler(this.chckContainNo_CheckedChanged);
            // 
            // lblSignHelp
            // 
            this.lblSignHelp.AutoSize = true;
            this.lblSignHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSignHelp.ForeColor = System.Drawing.Color.Blue;
            this.lblSignHelp.Location = new System.Drawing.Point(600, 8);
            this.lblSignHelp.Name = "lblSignHelp";
            this.lblSignHelp.Size = new System.Drawing.Size(64, 12);
            this.lblSignHelp.TabIndex = 4;
            this.lblSignHelp.Text = "标记题说明";
            this.lblSignHelp.Click += new System.EventHandler(this.lblSignHelp_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "视频播放器：";
            // 
            // txtSetVideoPlayer
            // 
            this.txtSetVideoPlayer.Location = new System.Drawing.Point(90, 34);
            this.txtSetVideoPlayer.Name = "txtSetVideoPlayer";
            this.txtSetVideoPlayer.Size = new System.Drawing.Size(340, 21);
            this.txtSetVideoPlayer.TabIndex = 6;
            // 
            // btnSetVideoPlayer
            // 
            this.btnSetVideoPlayer.Location = new System.Drawing.Point(442, 30);
            this.btnSetVideoPlayer.Name = "btnSetVideoPlayer";
            this.btnSetVideoPlayer.Size = new System.Drawing.Size(135, 30);
            this.btnSetVideoPlayer.TabIndex = 7;
            this.btnSetVideoPlayer.Text = "保存播放器位置";
            this.btnSetVideoPlayer.UseVisualStyleBackColor = true;
            this.btnSetVideoPlayer.Click += new System.EventHandler(this.btnSetVideoPlayer_Click);
            // 
            // btnSetSub
            // 
            this.btnSetSub.Location = new System.Drawing.Point(22, 3);
            this.btnSetSub.Name = "btnSetSub";
            this.btnSetSub.Size = new System.Drawing.Size(135, 30);
            this.btnSetSub.TabIndex = 0;
            this.btnSetSub.Text = "提交成绩";
            this.btnSetSub.UseVisualStyleBackColor = true;
            this.btnSetSub.Visible = false;
            // 
            // btnSetDel
            // 
            this.btnSetDel.Location = new System.Drawing.Point(162, 3);
            this.btnSetDel.Name = "btnSetDel";
            this.btnSetDel.Size = new System.Drawing.Size(135, 30);
            this.btnSetDel.TabIndex = 1;
            this.btnSetDel.Text = "清除成绩";
            this.btnSetDel.UseVisualStyleBackColor = true;
            this.btnSetDel.Visible = false;
            // 
            // btnSetUp
            // 
            this.btnSetUp.Location = new System.Drawing.Point(302, 3);
            this.btnSetUp.Name = "btnSetUp";
            this.btnSetUp.Size = new System.Drawing.Size(135, 30);
            this.btnSetUp.TabIndex = 2;
            this.btnSetUp.Text = "检查更新";
            this.btnSetUp.UseVisualStyleBackColor = true;
            this.btnSetUp.Visible = false;
            // 
            // btnSetElse
            // 
            this.btnSetElse.Location = new System.Drawing.Point(442, 3);
            this.btnSetElse.Name = "btnSetElse";
            this.btnSetElse.Size = new System.Drawing.Size(135, 30);
            this.btnSetElse.TabIndex = 3;
            this.btnSetElse.Text = "其它设置";
            this.btnSetElse.UseVisualStyleBackColor = true;
            this.btnSetElse.Visible = false;
            // 
            // btnDataPreview
            // 
            this.btnDataPreview.Location = new System.Drawing.Point(582, 3);
            this.btnDataPreview.Name = "btnDataPreview";
            this.btnDataPreview.Size = new System.Drawing.Size(125, 30);
            this.btnDataPreview.TabIndex = 4;
            this.btnDataPreview.Text = "数据预览";
            this.btnDataPreview.UseVisualStyleBackColor = true;
            this.btnDataPreview.Visible = false;
            // 
            // richTextReg
            // 
            this.richTextReg.BackColor = System.Drawing.Color.White;
            this.richTextReg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextReg.Location = new System.Drawing.Point(10, 5);
            this.richTextReg.Name = "richTextReg";
            this.richTextReg.Size = new System.Drawing.Size(750, 215);
            this.richTextReg.TabIndex = 0;
            this.richTextReg.ReadOnly = true;
            this.richTextReg.Text = "";
            this.richTextReg.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextReg_LinkClicked);
            // 
            // split6Reg
            // 
            this.split6Reg.IsSplitterFixed = true;
            this.split6Reg.Location = new System.Drawing.Point(10, 225);
            this.split6Reg.Name = "split6Reg";
            // 
            // split6Reg.Panel1
            // 
            this.split6Reg.Panel1.Controls.Add(this.picRegPay);
            this.split6Reg.Panel1.Controls.Add(this.lblRegPayInfo1);
            this.split6Reg.Panel1.Controls.Add(this.lblRegPayInfo2);
            this.split6Reg.Panel1.Controls.Add(this.lblGetPayZCM);
            this.split6Reg.Panel1.Controls.Add(this.lblRegTaobao);
            this.split6Reg.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.split6Reg_Panel1_Paint);
            // 
            // split6Reg.Panel2
            // 
            this.split6Reg.Panel2.Controls.Add(this.lblRegKhh);
            this.split6Reg.Panel2.Controls.Add(this.txtRegKhh);
            this.split6Reg.Panel2.Controls.Add(this.lblRegSqm);
            this.split6Reg.Panel2.Controls.Add(this.txtRegSqm);
            this.split6Reg.Panel2.Controls.Add(this.lblHelpSqm);
            this.split6Reg.Panel2.Controls.Add(this.lblEndDay);
            this.split6Reg.Panel2.Controls.Add(this.checkAgreement);
            this.split6Reg.Panel2.Controls.Add(this.lblAgreement);
            this.split6Reg.Panel2.Controls.Add(this.btnReg);
            this.split6Reg.Panel2.Controls.Add(this.btnOffline);
            this.split6Reg.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.split6Reg_Panel2_Paint);
            this.split6Reg.Size = new System.Drawing.Size(750, 187);
            this.split6Reg.SplitterDistance = 375;
            this.split6Reg.TabIndex = 1;
            // 
            // picRegPay
            // 
            this.picRegPay.Location = new System.Drawing.Point(10, 3);
            this.picRegPay.Name = "picRegPay";
            this.picRegPay.Size = new System.Drawing.Size(145, 145);
            this.picRegPay.TabIndex = 0;
            this.picRegPay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picRegPay.TabStop = false;
            // 
            // lblRegPayInfo1
            // 
            this.lblRegPayInfo1.AutoSize = true;
            this.lblRegPayInfo1.Location = new System.Drawing.Point(10, 150);
            this.lblRegPayInfo1.Name = "lblRegPayInfo1";
            this.lblRegPayInfo1.Size = new System.Drawing.Size(76, 12);
            this.lblRegPayInfo1.TabIndex = 1;
            this.lblRegPayInfo1.Text = "微信扫码付款";
            // 
            // lblRegPayInfo2
            // 
            this.lblRegPayInfo2.Location = new System.Drawing.Point(160, 10);
            this.lblRegPayInfo2.Name = "lblRegPayInfo2";
            this.lblRegPayInfo2.Size = new System.Drawing.Size(200, 60);
            this.lblRegPayInfo2.TabIndex = 2;
            this.lblRegPayInfo2.Text = "扫码付款后，请联系客服获取客户号和授权码。";
            // 
            // lblGetPayZCM
            // 
            this.lblGetPayZCM.Location = new System.Drawing.Point(160, 75);
            this.lblGetPayZCM.Name = "lblGetPayZCM";
            this.lblGetPayZCM.Size = new System.Drawing.Size(200, 60);
            this.lblGetPayZCM.TabIndex = 3;
            this.lblGetPayZCM.Text = "自助获取：客户号填写89945166，授权码填写微信支付的商户单号。";
            // 
            // lblRegTaobao
            // 
            this.lblRegTaobao.AutoSize = true;
            this.lblRegTaobao.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblRegTaobao.ForeColor = System.Drawing.Color.Blue;
            this.lblRegTaobao.Location = new System.Drawing.Point(196, 150);
            this.lblRegTaobao.Name = "lblRegTaobao";
            this.lblRegTaobao.Size = new System.Drawing.Size(64, 12);
            this.lblRegTaobao.TabIndex = 4;
            this.lblRegTaobao.Text = "淘宝店购买";
            this.lblRegTaobao.Click += new System.EventHandler(this.lblRegTaobao_Click);
            // 
            // lblRegKhh
            // 
            this.lblRegKhh.AutoSize = true;
            this.lblRegKhh.Location = new System.Drawing.Point(25, 18);
            this.lblRegKhh.Name = "lblRegKhh";
            this.lblRegKhh.Size = new System.Drawing.Size(52, 12);
            this.lblRegKhh.TabIndex = 0;
            this.lblRegKhh.Text = "客户号：";
            // 
            // txtRegKhh
            // 
            this.txtRegKhh.Location = new System.Drawing.Point(94, 14);
            this.txtRegKhh.Name = "txtRegKhh";
            this.txtRegKhh.Size = new System.Drawing.Size(210, 22);
            this.txtRegKhh.TabIndex = 1;
            // 
            // lblRegSqm
            // 
            this.lblRegSqm.AutoSize = true;
            this.lblRegSqm.Location = new System.Drawing.Point(25, 52);
            this.lblRegSqm.Name = "lblRegSqm";
            this.lblRegSqm.Size = new System.Drawing.Size(52, 12);
            this.lblRegSqm.TabIndex = 2;
            this.lblRegSqm.Text = "授权码：";
            // 
            // txtRegSqm
            // 
            this.txtRegSqm.Location = new System.Drawing.Point(94, 48);
            this.txtRegSqm.Name = "txtRegSqm";
            this.txtRegSqm.Size = new System.Drawing.Size(210, 22);
            this.txtRegSqm.TabIndex = 3;
            // 
            // lblHelpSqm
            // 
            this.lblHelpSqm.AutoSize = true;
            this.lblHelpSqm.Location = new System.Drawing.Point(94, 76);
            this.lblHelpSqm.Name = "lblHelpSqm";
            this.lblHelpSqm.Size = new System.Drawing.Size(148, 12);
            this.lblHelpSqm.TabIndex = 4;
            this.lblHelpSqm.Text = "购买后获得客户号和授权码";
            // 
            // lblEndDay
            // 
            this.lblEndDay.AutoSize = true;
            this.lblEndDay.Location = new System.Drawing.Point(25, 106);
            this.lblEndDay.Name = "lblEndDay";
            this.lblEndDay.Size = new System.Drawing.Size(124, 12);
            this.lblEndDay.TabIndex = 5;
            this.lblEndDay.Text = "到期时间以服务器为准";
            // 
            // checkAgreement
            // 
            this.checkAgreement.AutoSize = true;
            this.checkAgreement.Location = new System.Drawing.Point(30, 137);
            this.checkAgreement.Name = "checkAgreement";
            this.checkAgreement.Size = new System.Drawing.Size(15, 14);
            this.checkAgreement.TabIndex = 6;
            this.checkAgreement.UseVisualStyleBackColor = true;
            // 
            // lblAgreement
            // 
            this.lblAgreement.AutoSize = true;
            this.lblAgreement.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAgreement.ForeColor = System.Drawing.Color.Blue;
            this.lblAgreement.Location = new System.Drawing.Point(48, 135);
            this.lblAgreement.Name = "lblAgreement";
            this.lblAgreement.Size = new System.Drawing.Size(76, 12);
            this.lblAgreement.TabIndex = 7;
            this.lblAgreement.Text = "同意许可协议";
            this.lblAgreement.Click += new System.EventHandler(this.lblAgreement_Click);
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(168, 129);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(115, 34);
            this.btnReg.TabIndex = 8;
            this.btnReg.Text = "注  册";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnOffline
            // 
            this.btnOffline.Location = new System.Drawing.Point(271, 98);
            this.btnOffline.Name = "btnOffline";
            this.btnOffline.Size = new System.Drawing.Size(80, 26);
            this.btnOffline.TabIndex = 9;
            this.btnOffline.Text = "离线注册";
            this.btnOffline.UseVisualStyleBackColor = true;
            this.btnOffline.Click += new System.EventHandler(this.btnOffline_Click);
            // 
            // FrmCover
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1024, 600);
            this.Controls.Add(this.split1Outer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmCover";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "远航中学信息技术考试练习系统";
            this.Load += new System.EventHandler(this.FrmCover_Load);
            this.Shown += new System.EventHandler(this.FrmCover_Shown);
            this.split1Outer.Panel1.ResumeLayout(false);
            this.split1Outer.Panel1.PerformLayout();
            this.split1Outer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split1Outer)).EndInit();
            this.split1Outer.ResumeLayout(false);
            this.split2Main.Panel1.ResumeLayout(false);
            this.split2Main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split2Main)).EndInit();
            this.split2Main.ResumeLayout(false);
            this.split3Content.Panel1.ResumeLayout(false);
            this.split3Content.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split3Content)).EndInit();
            this.split3Content.ResumeLayout(false);
            this.split4Left.Panel1.ResumeLayout(false);
            this.split4Left.Panel1.PerformLayout();
            this.split4Left.Panel2.ResumeLayout(false);
            this.split4Left.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split4Left)).EndInit();
            this.split4Left.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picWeiXin)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdata)).EndInit();
            this.tabPageIntroduction.ResumeLayout(false);
            this.tabPageUnit.ResumeLayout(false);
            this.tabPageExam.ResumeLayout(false);
            this.tabPageSign.ResumeLayout(false);
            this.tabPageHelp.ResumeLayout(false);
            this.tabPageSet.ResumeLayout(false);
            this.tabPageReg.ResumeLayout(false);
            this.splitConIndex.Panel1.ResumeLayout(false);
            this.splitConIndex.Panel2.ResumeLayout(false);
            this.splitConIndex.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitConIndex)).EndInit();
            this.splitConIndex.ResumeLayout(false);
            this.splitConUnitList.Panel1.ResumeLayout(false);
            this.splitConUnitList.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitConUnitList)).EndInit();
            this.splitConUnitList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGridUnitList)).EndInit();
            this.splitUnit.Panel1.ResumeLayout(false);
            this.splitUnit.Panel2.ResumeLayout(false);
            this.splitUnit.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitUnit)).EndInit();
            this.splitUnit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGridUnitDetail)).EndInit();
            this.splitConExam.Panel1.ResumeLayout(false);
            this.splitConExam.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitConExam)).EndInit();
            this.splitConExam.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGridExamList)).EndInit();
            this.splitConMoni.Panel1.ResumeLayout(false);
            this.splitConMoni.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitConMoni)).EndInit();
            this.splitConMoni.ResumeLayout(false);
            this.splitConBiao.Panel1.ResumeLayout(false);
            this.splitConBiao.Panel1.PerformLayout();
            this.splitConBiao.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitConBiao)).EndInit();
            this.splitConBiao.ResumeLayout(false);
            this.splitConSign.Panel1.ResumeLayout(false);
            this.splitConSign.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitConSign)).EndInit();
            this.splitConSign.ResumeLayout(false);
            this.splitPrivce.Panel1.ResumeLayout(false);
            this.splitPrivce.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPrivce)).EndInit();
            this.splitPrivce.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGridSign)).EndInit();
            this.splitArea.Panel1.ResumeLayout(false);
            this.splitArea.Panel1.PerformLayout();
            this.splitArea.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitArea)).EndInit();
            this.splitArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGridAreaSoft)).EndInit();
            this.split7Help.Panel1.ResumeLayout(false);
            this.split7Help.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split7Help)).EndInit();
            this.split7Help.ResumeLayout(false);
            this.split8HelpMore.Panel1.ResumeLayout(false);
            this.split8HelpMore.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split8HelpMore)).EndInit();
            this.split8HelpMore.ResumeLayout(false);
            this.panSetMain.ResumeLayout(false);
            this.panSetData.ResumeLayout(false);
            this.panSetData.PerformLayout();
            this.panSetUserPath.ResumeLayout(false);
            this.panSetUserPath.PerformLayout();
            this.panSetApp.ResumeLayout(false);
            this.panSetApp.PerformLayout();
            this.panSetFont.ResumeLayout(false);
            this.panSetFont.PerformLayout();
            this.panSetElse.ResumeLayout(false);
            this.panSetJiaoSource.ResumeLayout(false);
            this.panSetJiaoSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).EndInit();
            this.split6Reg.Panel1.ResumeLayout(false);
            this.split6Reg.Panel1.PerformLayout();
            this.split6Reg.Panel2.ResumeLayout(false);
            this.split6Reg.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split6Reg)).EndInit();
            this.split6Reg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picRegPay)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
