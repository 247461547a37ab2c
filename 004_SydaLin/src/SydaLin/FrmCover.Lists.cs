/*
 * Fills and drives the start form's list pages and settings tab: the settings and registration
 * page, the exam-room and unit practice grids, the regional installer grid and the per-software
 * download rows. Grids are bound to lists cached in CommonData. Their button columns route clicks
 * into stratSigleClassLx or startKs, which seed CommonData with the exam, user path and memo id,
 * then open the next form and hide this one. The province grid leads to a city list fetched from
 * CommonData.itexamUrl and cached in an ini file; its rows download and run an installer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Common;
using Models;
using BLL;
using System.Web;
using System.Threading;
using System.IO;

namespace SydaLin
{
    public partial class FrmCover : Form
    {
        #region  设置页签
        /// <summary>
        /// Populates the settings and registration tab once. isSetandRegInfo is set only after
        /// every step succeeds, so a thrown exception is logged and the next call runs the whole
        /// sequence again.
        /// </summary>
        private void ShowSetandRegInfo()
        {
            if (isSetandRegInfo) { return; }
            try
            {
                // The help text uses the same ◎ and bracket markup as getRegTxt and goes through
                // the same RTF conversion; the address returned by WebDown is appended at its end.
                string txtHelp = "练习系统所需要的软件环境并不是本青禾软件的一部分。◎为了练习考试题目，您需要自己安装所需要的软件。下面的所有下载地址仅是友情提供，您也可以在其它途径免费下载或购买相关软件。◎建议您关闭杀毒软件以免安装时拦截。其它资源下载地址： " + new WebDown().getDownSoftUrl();
                richTextHelp.Rtf = new Display().txtIniToRtf(txtHelp, "18", "288");
                // DetectUrls is turned off after the Rtf is assigned, so addresses in the help
                // text are not turned into clickable links.
                richTextHelp.DetectUrls = false;

                //加载应用软件并安装
                loadSoftSetPath();

                // The service box is cleared on every load, so lblSetJT is shown here; the next
                // line ties the label to the box's state.
                checkHaveService.Checked = false;
                lblSetJT.Visible = !checkHaveService.Checked;

                lblSetSelfIP.Text = "本机IP：" + CommonData.curPC.pcIP;
                lblSetUserPath.Text = "当前考生文件夹：" + CommonData.userSetPath;
                txtSetNewUserPath.Text = CommonData.userSetPath;

                //加载程序执行目录
                loadAppPath();

                //是否随机生成路径
                if (FileSystemOperation.ReadSingleFile(new StartData().getRandKsPathFile(), "GB2312") == "1") { chckRndPath.Checked = true; }
                else { chckRndPath.Checked = false; }

                //是否包含题目编号
                if (FileSystemOperation.ReadSingleFile(new StartData().getQuesNoFile(), "GB2312") == "1") { chckContainNo.Checked = true; }
                else { chckContainNo.Checked = false; }

                //是否模拟考场试卷，默认不是
                string examStyle = FileSystemOperation.ReadSingleFile(new StartData().getExamStyleFile(), "GB2312");
                // Each flag file holds a single value, and only the exact text "1" checks its box.
                // Empty text or any other content leaves the box unchecked, so exam style defaults
                // to off.
                chckExamStyle.Enabled = true;
                if (examStyle == "1") { chckExamStyle.Checked = true; }
                else { chckExamStyle.Checked = false; }

                // getExamFontSize clamps the stored size, so numFontSize and
                // CommonData.sysFontSize receive the same value within 8 to 14.
                CommonData.sysFontSize = getExamFontSize();
                numFontSize.Value = CommonData.sysFontSize;

                string showPing = FileSystemOperation.ReadSingleFile(new StartData().getShowPingFile(), "GB2312");
                if (showPing == "1") { checkPing.Checked = true; }
                else { checkPing.Checked = false; }

                //音像播放器设置
                string playPath = FileSystemOperation.ReadSingleFile(new StartData().getPlayerFile(), "GB2312");
                // The stored player path is shown only if that file still exists; otherwise the
                // text box keeps what it held.
                if (File.Exists(playPath))
                {
                    txtSetVideoPlayer.Text=playPath;
                }

                //个人注册信息
                richTextReg.Rtf = new Display().txtIniToRtf(getRegTxt(), "18", "288");
                //显示支付宝微信
                loadPayEwm();
                // The user record is fetched by a fixed number here and again when a unit starts.
                // Its userName fills txtUserName, which stratSigleClassLx reads back.
                CommonData.curUser = new SysUserManager().GetUserByNo("863170666");
                txtUserName.Text = CommonData.curUser.userName;

                isSetandRegInfo = true;
            }
            catch (Exception err)
            {
                // Failures are appended to errlog.txt in the startup folder with a section tag,
                // the message, and the PC and subject identifiers from CommonData; no message box
                // is shown.
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errlog.txt", "GetSetRegInfo", err.Message, CommonData.curPC.pcNumZcm, CommonData.kmdm);
            }
        }

        /// <summary>
        /// Reads the exam window font size from its setting file. Any parsed number outside 8 to 14
        /// falls back to 10, so a stored 20 or 6 yields 10 while 12 is kept.
        /// </summary>
        public static int getExamFontSize()
        {
            //考试窗口字体大小
            int fontSize = StringOper.ObjectToInt(FileSystemOperation.ReadSingleFile(new StartData().getExamFontFile(), "GB2312"));
            if (fontSize > 14 || fontSize < 8)
            { fontSize = 10; }
            return fontSize;
        }

        /// <summary>
        /// Uses the "reg" system value when it is longer than five characters. Shorter values,
        /// including an empty one, fall back to the built-in notice, which uses the same ◎ and
        /// [red] markup.
        /// </summary>
        private string getRegTxt()
        {
            string txt = SysParaManager.GetSysValue("reg");
            if (txt.Length > 5)
            {
                return txt;
            }

            txt = "1、本系统需注册后才可以完全使用，无论您的电脑是否联网，一个授权码只能注册一台电脑。◎2、所有单元练习一和模拟考场一不注册也可以使用。◎3、注册成功后，[red]请妥善保存客户号授权码[/red]，这是您享有售后服务的唯一凭据，其它任何物质或媒介都不能作为购买依据。[red]丢失不能查询，需要重新购买。[/red]◎4、本软件产品注册后，不能更换电脑及主机内硬件。到期时间以服务器准。◎5、本软件最新版可以在信息技术考试网 www.exam-portal.example 或者青禾官网 www.gallaro.example 免费下载。";
            return txt;
        }
        #endregion



        #region 考场单元列表
        /// <summary>
        /// 设置考试列表
        /// </summary>
        private void SetExamList()
        {
            // The first call in this form's life clears the cached list so data is read fresh
            // once; later calls reuse CommonData.AllExamList while it is not null.
            if (!this.isLoadExam)
            {
                this.isLoadExam = true;
                CommonData.AllExamList = null;
            }

            // The grid is bound only when the list was just reloaded, so repeat visits neither
            // requery nor add a second button column.
            if (CommonData.AllExamList == null)
            {
                CommonData.AllExamList = new ExaminationManager().GetExamList();

                SetExamList0();

            }
        }

        /// <summary>
        /// 设置考试列表
        /// </summary>
        private void SetExamList0()
        {
            // A null list is replaced by an empty one so binding still generates the columns that
            // are looked up by name below.
            dGridExamList.Visible = true;
            if (CommonData.AllExamList == null)
            {
                CommonData.AllExamList = new List<Examination>();
            }
            dGridExamList.DataSource = CommonData.AllExamList;

            // Every generated column is hidden first so only the named ones show; the name lookups
            // below need Examination to expose those properties.
            for (int index = 0; index < dGridExamList.ColumnCount; index++)
            {
                dGridExamList.Columns[index].Visible = false;
            }

            dGridExamList.Columns["eName"].Visible = true;
            dGridExamList.Columns["eName"].FillWeight = 27;
            dGridExamList.Columns["eName"].HeaderText = "考场名称";

            dGridExamList.Columns["eLastTime"].Visible = true;
            dGridExamList.Columns["eLastTime"].FillWeight = 28;
            dGridExamList.Columns["eLastTime"].HeaderText = "最后答题时间";

            dGridExamList.Columns["eGoodScore"].Visible = true;
            dGridExamList.Columns["eGoodScore"].FillWeight = 13;
            dGridExamList.Columns["eGoodScore"].HeaderText = "最高分";

            dGridExamList.Columns["eLastScore"].Visible = true;
            dGridExamList.Columns["eLastScore"].FillWeight = 13;
            dGridExamList.Columns["eLastScore"].HeaderText = "最后分";

            dGridExamList.Columns["eDoTimes"].Visible = true;
            dGridExamList.Columns["eDoTimes"].FillWeight = 12;
            dGridExamList.Columns["eDoTimes"].HeaderText = "次数";

            // The start column has no Name. dGridExamList_CellClick recognises it by its type, and
            // this method runs only after a fresh load, which keeps a single copy.
            DataGridViewButtonColumn lastCol = new DataGridViewButtonColumn();
            lastCol.FillWeight = 16;
            lastCol.HeaderText = "开始考试";
            lastCol.UseColumnTextForButtonValue = true;
            lastCol.Text = "开始考试";
            lastCol.Tag = "moni_" + dGridExamList.Columns["eNo"];
            dGridExamList.Columns.Add(lastCol);
        }

        /// <summary>
        /// 设置单元列表
        /// </summary>
        private void SetUnitList()
        {
            // Same one-time cache reset as SetExamList, applied to CommonData.AllUnitList and
            // dGridUnitList.
            if (!this.isLoadUnit)
            {
                this.isLoadUnit = true;
                CommonData.AllUnitList = null;
            }

            if (CommonData.AllUnitList == null)
            {
                CommonData.AllUnitList = new UnitInfoManager().GetUnitList();

                if (CommonData.AllUnitList == null)
                {
                    CommonData.AllUnitList = new List<UnitInfo>();
                }
                dGridUnitList.DataSource = CommonData.AllUnitList;

                for (int index = 0; index < dGridUnitList.ColumnCount; index++)
                {
                    dGridUnitList.Columns[index].Visible = false;
                }

                dGridUnitList.Columns["uName"].Visible = true;
                dGridUnitList.Columns["uName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; //Mono 隐藏列后不重新分配填充宽度
                dGridUnitList.Columns["uName"].HeaderText = "单元列表";

                // The detail grid is filled with unit 0 only if it has never been bound, so a unit
                // already chosen stays on screen.
                if (dGridUnitDetail.DataSource == null) { SetUnitDetail(0); }
                dGridUnitDetail.Visible = true;
            }
        }

        /// <summary>
        /// Binds one unit's details to dGridUnitDetail and shows the name, time, best score, last
        /// score and count columns with the same weights as the exam grid. Called with 0 from
        /// SetUnitList and with the clicked row's uNo from dGridUnitList_CellClick.
        /// </summary>
        private void SetUnitDetail(int uNo)
        {
            // A null result becomes an empty list so the column setup below still finds its
            // columns.
            List<UnitDetail> listDetail = UnitInfoManager.GetUnitDetailByNo(uNo);
            if (listDetail == null)
            {
                listDetail = new List<UnitDetail>();
            }
            dGridUnitDetail.DataSource = listDetail;

            for (int index = 0; index < dGridUnitDetail.ColumnCount; index++)
            {
                dGridUnitDetail.Columns[index].Visible = false;
            }

            dGridUnitDetail.Columns["uName"].Visible = true;
            dGridUnitDetail.Columns["uName"].FillWeight = 27;
            dGridUnitDetail.Columns["uName"].HeaderText = "单元名称";

            dGridUnitDetail.Columns["eLastTime"].Visible = true;
            dGridUnitDetail.Columns["eLastTime"].FillWeight = 28;
            dGridUnitDetail.Columns["eLastTime"].HeaderText = "最后练习时间";

            dGridUnitDetail.Columns["eGoodScore"].Visible = true;
            dGridUnitDetail.Columns["eGoodScore"].FillWeight = 13;
            dGridUnitDetail.Columns["eGoodScore"].HeaderText = "最高分";

            dGridUnitDetail.Columns["eLastScore"].Visible = true;
            dGridUnitDetail.Columns["eLastScore"].FillWeight = 13;
            dGridUnitDetail.Columns["eLastScore"].HeaderText = "最后分";

            dGridUnitDetail.Columns["eDoTimes"].Visible = true;
            dGridUnitDetail.Columns["eDoTimes"].FillWeight = 12;
            dGridUnitDetail.Columns["eDoTimes"].HeaderText = "次数";

            if (dGridUnitDetail.Columns.Contains("btnStartLx")) { dGridUnitDetail.Columns.Remove("btnStartLx"); } //换单元时不重复添加按钮列
            DataGridViewButtonColumn lastCol = new DataGridViewButtonColumn();
            lastCol.Name = "btnStartLx";
            lastCol.FillWeight = 16;
            lastCol.HeaderText = "开始练习";
            lastCol.UseColumnTextForButtonValue = true;
            lastCol.Text = "开始练习";
            dGridUnitDetail.Columns.Add(lastCol);
        }

        /// <summary>
        /// Writes a finished attempt's time and scores into the exam grid row whose index equals
        /// CommonData.curExamNo. An index outside the rows, or no current row, changes nothing.
        /// </summary>
        public void SetExamUserScore(UserScore uTmpScore)
        {
            if (dGridExamList.CurrentRow == null) { return; }
            int rNo = CommonData.curExamNo;
            if (rNo < 0 || rNo >= dGridExamList.Rows.Count) { return; }

            dGridExamList.Rows[rNo].Cells["eLastTime"].Value = uTmpScore.eLastTime;
            dGridExamList.Rows[rNo].Cells["eGoodScore"].Value = uTmpScore.eGoodScore;
            dGridExamList.Rows[rNo].Cells["eLastScore"].Value = uTmpScore.eLastScore;
            dGridExamList.Rows[rNo].Cells["eDoTimes"].Value = uTmpScore.eDoTimes;
        }

        public void SetUnitUserScore(UserScore uTmpScore)
        {
            if (dGridUnitDetail.CurrentRow == null) { return; }
            // Detail numbers keep the item position in their last three digits, so 2005 updates
            // row 5; an out-of-range row is ignored.
            int rNo = CommonData.curExamNo % 1000;
            if (rNo < 0 || rNo >= dGridUnitDetail.Rows.Count) { return; }

            dGridUnitDetail.Rows[rNo].Cells["eLastTime"].Value = uTmpScore.eLastTime;
            dGridUnitDetail.Rows[rNo].Cells["eGoodScore"].Value = uTmpScore.eGoodScore;
            dGridUnitDetail.Rows[rNo].Cells["eLastScore"].Value = uTmpScore.eLastScore;
            dGridUnitDetail.Rows[rNo].Cells["eDoTimes"].Value = uTmpScore.eDoTimes;
        }

        /// <summary>
        /// Loads the clicked unit's details and keeps its uClass in CommonData.tmpString; header
        /// clicks with a negative row index are ignored.
        /// </summary>
        private void dGridUnitList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dGrid = (DataGridView)sender;
            if (e.RowIndex < 0) { return; }
            DataGridViewColumn dgvCol = dGrid.Columns[e.ColumnIndex];

            int uNo = StringOper.ObjectToInt(dGrid.Rows[e.RowIndex].Cells["uNo"].Value);
            SetUnitDetail(uNo);
            CommonData.tmpString = StringOper.ObjectToString(dGrid.Rows[e.RowIndex].Cells["uClass"].Value);
            return;
        }

        /// <summary>
        /// Reads the row's uDno on any cell click, but starts practice only when the clicked column
        /// is a button column.
        /// </summary>
        private void dGridUnitDetail_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }
            DataGridView dGrid = (DataGridView)sender;
            int udNo = Convert.ToInt32(dGrid.Rows[e.RowIndex].Cells["uDno"].Value);

            if (e.RowIndex >= 0 && dGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                this.stratUnitLx(udNo);
            }
        }

        /// <summary>
        /// Splits a detail number into a unit and a position. For 3007, ntype is 3007 / 1000 - 1 =
        /// 2 and nsigle is 3007 % 1000 = 7, so item 7 of unit 2's freshly loaded list is started;
        /// the position must be inside that list.
        /// </summary>
        private void stratUnitLx(int uDno)
        {
            int ntype = uDno / 1000 - 1;
            int nsigle = uDno % 1000;
            UnitDetail objUDetail = UnitInfoManager.GetUnitDetailByNo(ntype)[nsigle];

            stratSigleClassLx(objUDetail);
        }

        /// <summary>
        /// Prepares a unit practice session and opens the window for its question type. The order
        /// is: clear the shared folder, gate on the number, rebuild the user and working path, load
        /// exam and paper data, initialise scores, then show the exam window and hide this form.
        /// </summary>
        private void stratSigleClassLx(UnitDetail objUDetail)
        {
            int eNo = objUDetail.uDNo;

            string comPath = SysParaManager.GetSysValue("userSet2Path");
            // A configured shared path longer than three characters is deleted and recreated
            // empty, so files from the previous session do not carry over.
            if (comPath.Length > 3) { FileSystemOperation.DeleteFile(comPath); FileSystemOperation.CreateFolderIfNotExist(comPath); }

            // Only a detail whose number ends in 000 continues; any other is handed to
            // RegOnline(1) and this method stops.
            if (eNo % 1000 > 0) { RegOnline(1); return; }

            CommonData.curUser = new SysUserManager().GetUserByNo("863170666");
            // Commas are stripped from the typed name before it is stored on the user.
            CommonData.curUser.userName = txtUserName.Text.Replace(",", "");
            CommonData.userPath = new InitializationManager().GetTrueUserPath();
            // The path template may contain [ksno], replaced by the user number, and [rand],
            // handled below.
            CommonData.userPath = CommonData.userPath.Replace("[ksno]", CommonData.curUser.userNo);
            if (CommonData.userPath.IndexOf("[rand]") >= 0)
            {
                // The single character after [rand] gives the random length, and a result of 0 or
                // less becomes 4. For a template ending in [rand]6, everything from the marker on
                // is replaced by six random characters passed through StrToNum.
                int randLen = StringOper.ObjectToInt(StringOper.GetLeftStr(StringOper.GetRightStr(CommonData.userPath, "[rand]"), 1));
                if (randLen <= 0) { randLen = 4; } if (randLen > 10) { randLen = 10; }
                CommonData.userPath = StringOper.GetLeftStr(CommonData.userPath, "[rand]") + StringOper.StrToNum(StringOper.InitRandNum(randLen));
            }

            // Both the default and the chosen user folder are deleted before the chosen one is
            // recreated, so each session starts from an empty working folder.
            FileSystemOperation.DeleteFile(CommonData.userDefaultPath);
            FileSystemOperation.DeleteFile(CommonData.userPath);
            Directory.CreateDirectory(CommonData.userPath);

            // Session state is reset: practice type, the detail number as the current exam,
            // firstScore -1 and an empty firstScList.
            CommonData.examType = Models.examType.lianxi;
            CommonData.curExamNo = eNo;
            CommonData.curExamination = new ExaminationManager().GetExamByUnitDetail(objUDetail);
            CommonData.firstScore = -1;
            CommonData.firstScList = "";
            new PaperManager().GetCurPaperDataList(CommonData.curExamination);
            // The progress bar is visible only while initDataFile runs.
            progInitUnit.Visible = true;
            new PaperManager().initDataFile(progInitUnit);
            progInitUnit.Visible = false;
            CommonData.ksExamName = CommonData.curExamination.eName + "[单元]";
            // The exam name gets the unit suffix, except exam number 301999, which gets the other
            // suffix.
            if (CommonData.curExamNo == 301999) { CommonData.ksExamName = CommonData.curExamination.eName + "[收藏]"; }

            //初始化考生成绩
            CommonData.curMemoId = GetMyMeme();
            // The memo id made just above is used to initialise this session's score record, and
            // curQuesId restarts at the first question.
            new ExamPub().setKaoshiScore(CommonData.curMemoId);
            CommonData.curQuesId = 0;

            //建立文件夹
            FileSystemOperation.CreateFolderIfNotExist(comPath);

            //根据不同考试类型启动不同窗口
            switch (CommonData.curPaperList[0].qClass.Substring(0, 1))
            {
                // The window is chosen by the first letter of the first paper item's qClass, so
                // curPaperList must hold at least one item here. A, B, C, D and Y open
                // FrmMainExam, Z opens FrmMTyper, and any other letter takes the default branch.
                case "A":
                case "B":
                case "C":
                case "D":
                case "Y":
                    // isJiaoJuan is true only while an open FrmMainExam is closed, and it is
                    // cleared before the new one is created.
                    CommonData.isJiaoJuan = true;
                    new ExamPub().CloseFormByName("FrmMainExam");
                    CommonData.isJiaoJuan = false;
                    FrmMainExam fMainExam = new FrmMainExam(this, null);
                    fMainExam.Show();
                    break;

                case "Z":
                    new ExamPub().CloseFormByName("FrmMTyper");
                    FrmMTyper fMTyper = new FrmMTyper(this, null);
                    fMTyper.Show();
                    break;

                case "G":
                case "T":
                case "H":
                default:
                    // Both operation windows are closed before a fresh FrmMOpertion opens.
                    new ExamPub().CloseFormByName("FrmMOpertion");
                    new ExamPub().CloseFormByName("FrmMNCREOper");
                    FrmMOpertion fMOp = new FrmMOpertion(this, null);
                    fMOp.Show();
                    break;
            }
            // This form is hidden, not closed; each new window receives it as its first
            // constructor argument.
            this.Hide();
        }

        /// <summary>
        /// 开始考试
        /// </summary>
        private void startKs(int eNo, examType style)
        {
            // Starts an exam-room attempt. The shared folder is cleared as in stratSigleClassLx,
            // and an exam number above zero is handed to RegOnline(1), so only number zero or
            // below goes on.
            string comPath = SysParaManager.GetSysValue("userSet2Path");
            if (comPath.Length > 3) { FileSystemOperation.DeleteFile(comPath); FileSystemOperation.CreateFolderIfNotExist(comPath); }

            if (eNo > 0) { RegOnline(1); return; }

            CommonData.examType = style;
            CommonData.curExamNo = eNo;
            CommonData.curExamination = new ExaminationManager().GetExamByNo(eNo);
            // When no exam is found, a wait message is shown, but CommonData.examType and
            // curExamNo already hold the requested values.
            if (CommonData.curExamination == null)
            {
                MessageBox.Show("试题生成中。请点其它试题，或者稍候片刻！");
                return;
            }

            //建立文件夹
            FileSystemOperation.CreateFolderIfNotExist(comPath);

            CommonData.curQuesId = 0;

            // Unlike the unit path, this opens the login form rather than an exam window, first
            // closing any open FrmLogPre or FrmLogin.
            CommonData.curMemoId = GetMyMeme();
            new ExamPub().CloseFormByName("FrmLogPre");
            new ExamPub().CloseFormByName("FrmLogin");
            FrmLogin fLogin = new FrmLogin(this);
            fLogin.Show();
            this.Hide();
        }

        /// <summary>
        /// The exam-style box picks the mode: checked starts a kaoshi attempt, unchecked a moni
        /// attempt. Clicks outside the button column do nothing.
        /// </summary>
        private void dGridExamList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dGrid = (DataGridView)sender;
            if (e.RowIndex >= 0 && dGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                int eNo = Convert.ToInt32(dGrid.Rows[e.RowIndex].Cells["eNo"].Value);
                if (this.chckExamStyle.Checked)
                {
                    this.startKs(eNo, examType.kaoshi);
                }
                else
                {
                    this.startKs(eNo, examType.moni);
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds a 50-character session id from the simplified PC IP, the current time and 50
        /// random characters, all simplified again. Substring throws if the result is shorter than
        /// 50.
        /// </summary>
        private string GetMyMeme()
        {
            return StringOper.GetSimpleString(StringOper.GetSimpleString(CommonData.curPC.pcIP) + DateTime.Now.ToString("HH:mm:ss") + StringOper.InitRandNum(50)).Substring(0, 50);
        }

        #region//教育部考试中心　相关内容
        private List<Provinces> getProvins()
        {
            List<Provinces> pList = new List<Provinces>();
            List<string> listStr = FileSystemOperation.ReadMultiFileToList(Application.StartupPath + "\\province.txt", "GB2312");
            List<string> strList = new List<string>();
            for (int i = 0; i < listStr.Count; i++)
            {
                Provinces p = new Provinces();
                strList = StringOper.StrToList(listStr[i], 3, ',');
                p.areaCode0 = strList[0];
                p.areaName0 = strList[1];
                i++;
                if (i < listStr.Count)
                {
                    strList = StringOper.StrToList(listStr[i], 3, ',');
                    p.areaCode1 = strList[0];
                    p.areaName1 = strList[1];
                }
                i++;
                if (i < listStr.Count)
                {
                    strList = StringOper.StrToList(listStr[i], 3, ',');
                    p.areaCode2 = strList[0];
                    p.areaName2 = strList[1];
                }

                pList.Add(p);
            }

            return pList;
        }

        /// <summary>
        /// Shows only the three name columns at equal weight; the code columns stay in the grid
        /// hidden, where the click handler reads them.
        /// </summary>
        private void SetSignList()
        {
            dGridSign.Visible = true;
            dGridSign.DataSource = getProvins();

            for (int index = 0; index < dGridSign.ColumnCount; index++)
            {
                dGridSign.Columns[index].Visible = false;
            }

            dGridSign.Columns["areaName0"].FillWeight = 10;
            dGridSign.Columns["areaName1"].FillWeight = 10;
            dGridSign.Columns["areaName2"].FillWeight = 10;

            dGridSign.Columns["areaName0"].Visible = true;
            dGridSign.Columns["areaName1"].Visible = true;
            dGridSign.Columns["areaName2"].Visible = true;
        }

        /// <summary>
        /// A plain cell click runs the same handler as a content click.
        /// </summary>
        private void dGridSign_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dGridSign_CellContentClick(sender, e);
        }

        /// <summary>
        /// Loads the city installer list for the clicked province name. The code is read from the
        /// column just left of the clicked one, so each code column must sit directly before its
        /// name. A cell whose text is shorter than two characters is ignored.
        /// </summary>
        private void dGridSign_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }

            checkExamExe();

            DataGridView dGrid = (DataGridView)sender;
            string ClassInfo = StringOper.ObjectToString(dGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            if (ClassInfo == null || ClassInfo.Length < 2) { return; }
            lblProvice.Text = "当前选择：" + ClassInfo;
            string provideCode = StringOper.ObjectToString(dGrid.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value);

            // Each province has its own cache file, named after its code, next to the executable.
            string newTxtUrl = CommonData.itexamUrl + "Itexam/DownCityTxt/" + provideCode;
            string iniCityTxtFile = Application.StartupPath + "\\proCity" + provideCode + ".ini";

            // When getFileModiSpanTime reports more than 3 for the cache, the file is deleted so
            // the list is fetched again.
            if (new FileSystemOperation().getFileModiSpanTime(iniCityTxtFile, 1) > 3)
            {FileSystemOperation.DeleteFile(iniCityTxtFile);}
            string softTxt = FileSystemOperation.ReadSingleFile(iniCityTxtFile, "GB2312");
            // Cache text without the start marker triggers a download. The result is written back
            // to the cache only if it carries the marker; otherwise the user is told to check the
            // network and nothing changes.
            if (softTxt.IndexOf("sydalin_start$") < 0)
            {
                softTxt = FileSystemOperation.GetTxtFromUri(newTxtUrl, "GB2312");
                Thread.Sleep(100);
            }
            if (softTxt.IndexOf("sydalin_start$") >= 0)
            {
            FileSystemOperation.WriteFile(iniCityTxtFile, softTxt, "GB2312");
            }
            else
            {
                MessageBox.Show("请双击，若不能加载下载地址，请检查一下网络！");
                return;
            }
            
            // Records are split on '$', and each record on '~' into name, level and address; only
            // records whose third field is longer than ten characters become rows.
            List<string> strCityList = StringOper.StrToList(softTxt, 0, '$');
            List<AreaInfo> listCity = new List<AreaInfo>();
            List<string> strCitySoft = new List<string>();
            string cityName = "";
            foreach (string strCity in strCityList)
            {
                strCitySoft = StringOper.StrToList(strCity, 3, '~');
                if (strCitySoft[2].Length > 10)
                {
                    // Names go through GBK2Chn, and for province codes below 900000 a level of C
                    // or G adds a junior or senior high school suffix.
                    cityName = StringOper.GBK2Chn(strCitySoft[0], "");
                    if (StringOper.ObjectToInt(provideCode) < 900000)
                    {
                        if (strCitySoft[1] == "C") { cityName += "（初中）"; }
                        if (strCitySoft[1] == "G") { cityName += "（高中）"; }
                    }

                    listCity.Add(new AreaInfo { areaName = cityName, areaInfo = strCitySoft[2] });
                }
            }

            dGridAreaSoft.Visible = true;
            dGridAreaSoft.DataSource = listCity;

            for (int index = 0; index < dGridAreaSoft.ColumnCount; index++)
            {
                dGridAreaSoft.Columns[index].Visible = false;
            }

            // areaName is the only visible data column; the hidden ones get tiny fill weights.
            dGridAreaSoft.Columns["areaCode"].FillWeight = 1;
            dGridAreaSoft.Columns["areaPy"].FillWeight = 1;
            dGridAreaSoft.Columns["areaName"].Visible = true;
            dGridAreaSoft.Columns["areaName"].FillWeight = 20;
            dGridAreaSoft.Columns["areaName"].HeaderText = "请选择地区及级别";
            dGridAreaSoft.Columns["areaInfo"].FillWeight = 1;

            if (dGridAreaSoft.Columns.Contains("btnDownSetup")) { dGridAreaSoft.Columns.Remove("btnDownSetup"); } //换省份时不重复添加按钮列
            DataGridViewButtonColumn firstCol = new DataGridViewButtonColumn();
            firstCol.Name = "btnDownSetup";
            firstCol.FillWeight = 15;
            firstCol.HeaderText = "点击下载安装";
            firstCol.UseColumnTextForButtonValue = true;
            firstCol.Text = "自动下载并安装";
            firstCol.Tag = dGridAreaSoft.Columns["areaInfo"];
            dGridAreaSoft.Columns.Add(firstCol);

        }

        /// <summary>
        /// Downloads and runs the installer of the clicked region. The red instructions are written
        /// and the tab control is disabled while DownloadFile runs with progressBar2.
        /// </summary>
        private void dGridAreaSoft_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            DataGridView dGrid = (DataGridView)sender;
            if (e.RowIndex >= 0 && dGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                string txtHttpUrl = StringOper.ObjectToString(dGrid.Rows[e.RowIndex].Cells["areaInfo"].Value);

                tabControl1.Enabled = false;
                progressBar2.Visible = true;

                StringBuilder strTxt = new StringBuilder();
                strTxt.Append("1.请等待程序下载完成后安装。");

                strTxt.Append("\r\n");
                strTxt.Append("2.安装完成后，桌面上会有快捷方式（蓝底白字“IT”图标）。");

                strTxt.Append("\r\n");
                strTxt.Append("3.安装正式题库后可以关闭本软件，最好删除桌面快捷方式或卸载，以免与正式题库混淆。");

                richTextSign.Text = strTxt.ToString();
                richTextSign.ForeColor = Color.Red;

                // The file is saved next to the executable under the region's display name with
                // .exe appended, so repeat clicks on a row reuse the same file name.
                string savePath = Application.StartupPath + "\\" + StringOper.ObjectToString(dGrid.Rows[e.RowIndex].Cells["areaName"].Value) + ".exe";
                new FileSystemOperation().DownloadFile(txtHttpUrl, savePath, progressBar2);

                progressBar2.Visible = false;
                CommonData.tmpString = "";
                // The saved file is started only if it exists after the download; otherwise a
                // message points to the manual method. In both cases the tab control is enabled
                // again.
                if (File.Exists(savePath))
                {
                    System.Diagnostics.Process.Start(savePath);
                    dGridAreaSoft.Enabled = true;
                }
                else
                {
                    MessageBox.Show("服务器忙碌或网络堵塞，不能自动下载。\r\n请观看安装演示进行手动下载并安装。", "下载安装");
                }

                tabControl1.Enabled = true;
                progressBar2.Visible = false;
            }

            // Runs after every cell click, not only on the button, so btnOpenExam appears once the
            // installed program is found.
            checkExamExe();
        }

        /// <summary>
        /// Shows btnOpenExam when zxrdexam.exe exists in the folder held by an install-path value
        /// under HKEY_CURRENT_USER\Software\Microsoft; it never hides the button.
        /// </summary>
        private void checkExamExe()
        {
            string installPath = new OpertionRegedit().GetRegistry("HKEY_CURRENT_USER", "Software\\Microsoft", "gallaroInstallPath");
            if (File.Exists(installPath + "\\zxrdexam.exe"))
            {
                btnOpenExam.Visible = true;
            }
        }

        /// <summary>
        /// Starts the installed exam program from the same registry folder and closes this form; if
        /// the file is not there, nothing happens.
        /// </summary>
        private void btnOpenExam_Click(object sender, EventArgs e)
        {
            string installPath = new OpertionRegedit().GetRegistry("HKEY_CURRENT_USER", "Software\\Microsoft", "gallaroInstallPath");
            if (File.Exists(installPath + "\\zxrdexam.exe"))
            {
                System.Diagnostics.Process.Start(installPath + "\\zxrdexam.exe");
                this.Close();
            }
        }

        /// <summary>
        /// Opens a fixed web address with the system's default handler.
        /// </summary>
        private void btnSelAll_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.gallaro.example");
        }

        /// <summary>
        /// Opens a second fixed web address the same way as btnSelAll_Click.
        /// </summary>
        private void btnSignStart_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.exam-portal.example");
        }
        #endregion

        /// <summary>
        /// Builds one row per application class on the help panel. Rows are 35 pixels apart, and
        /// index grows only when a row is added, so skipped classes leave no gaps. Each row has a
        /// label, a gray separator and four buttons whose Tag carries the class in brackets for the
        /// click handlers.
        /// </summary>
        private void loadSoftSetPath()
        {
            string guideName = new StartData().getExamDaGangNameFile();
            string guideCount = new StartData().getExamDaGangContFile();
            // The outline button needs both guide files; the video help button is hidden in
            // teacher-service mode.
            btnDaGang.Visible = File.Exists(guideName) && File.Exists(guideCount);
            btnPlayVideoHelp.Visible = !CommonData.isSerTeacher;

            List<QuesClass> softNameList = new QuesClassManager().GetAppClassList();
            // With no classes, the panel is hidden and no rows are made.
            if (softNameList == null || softNameList.Count == 0)
            {
                panSetApp.Visible = false;
                return;
            }

            int index = 0;
            int wordCount = 0;
            int itemH = 35;
            string softName = "";
            foreach (QuesClass soft in softNameList)
            {
                // Classes starting with W, E or P share one row: the first of them is kept and
                // later ones are skipped. Classes starting with N never get a row.
                if ("WEP".IndexOf(soft.qClass.Substring(0, 1)) >= 0)
                {
                    wordCount++;
                    if (wordCount > 1) { continue; }
                }

                if (soft.qClass.Substring(0, 1) == "N") { continue; }

                //名称
                softName = StringOper.DelSpace(soft.qSoftName) + ".exe";
                Label lblSoft = new Label();
                // Row 0 puts the label at y 4, the separator at y 32 and the buttons at y 0; row 2
                // moves them to 74, 102 and 70.
                lblSoft.Location = new Point(30, index * itemH + 4);
                lblSoft.Text = soft.qSoftName;
                lblSoft.Visible = true;
                lblSoft.AutoSize = true;
                lblSoft.Tag = soft.qClass + "|" + soft.qSoftName;
                lblSoft.MouseDoubleClick += new MouseEventHandler(softLbl_MouseDoubleClick);
                split7Help.Panel2.Controls.Add(lblSoft);

                Label lblLine = new Label();
                lblLine.Location = new Point(0, index * itemH + 32);
                lblLine.Text = "";
                lblLine.BackColor = Color.Gray;
                lblLine.AutoSize = false;
                lblLine.Size = new Size(700, 1);
                split7Help.Panel2.Controls.Add(lblLine);

                //下载文件
                if (!CommonData.isSerTeacher)
                {
                    // Outside teacher-service mode, each class's text is fetched from the server
                    // and written to tmp\<class>.txt on every load, one request per row.
                    string iniFile = Application.StartupPath + "\\tmp\\" + soft.qClass + ".txt";
                    string txtData = FileSystemOperation.GetTxtFromUri(CommonData.itexamUrl + "Itexam/DirectAPP/" + soft.qClass, "GB2312");
                    FileSystemOperation.WriteFile(iniFile, txtData, "GB2312");
                }

                Button btnCopyDown = new Button();
                btnCopyDown.Location = new Point(150, index * itemH);
                btnCopyDown.Size = new Size(120, 28);
                btnCopyDown.BackColor = this.btnSetConnStrTest.BackColor;
                btnCopyDown.UseVisualStyleBackColor = this.btnSetConnStrTest.UseVisualStyleBackColor;
                btnCopyDown.Text = "自动下载并安装";
                // The download tag packs the class and the space-free software name with .exe,
                // such as down[X]Name.exe; the other tags hold only the class.
                btnCopyDown.Tag = "down[" + soft.qClass + "]" + softName;
                btnCopyDown.Visible = !CommonData.isSerTeacher;
                btnCopyDown.MouseDown += new MouseEventHandler(softDownButton_Click);
                split7Help.Panel2.Controls.Add(btnCopyDown);

                //演示和帮助
                Button btnHelpDemo = new Button();
                btnHelpDemo.Location = new Point(280, index * itemH);
                btnHelpDemo.Size = new Size(120, 28);
                btnHelpDemo.BackColor = this.btnSetConnStrTest.BackColor;
                btnHelpDemo.UseVisualStyleBackColor = this.btnSetConnStrTest.UseVisualStyleBackColor;
                btnHelpDemo.Text = "安装方法演示";
                btnHelpDemo.Tag = "help[" + soft.qClass + "]";
                btnHelpDemo.Visible = !CommonData.isSerTeacher;
                btnHelpDemo.MouseDown += new MouseEventHandler(softHelpButton_Click);
                split7Help.Panel2.Controls.Add(btnHelpDemo);

                //使用方法
                Button btnUseVideo = new Button();
                btnUseVideo.Location = new Point(410, index * itemH);
                btnUseVideo.Size = new Size(120, 28);
                btnUseVideo.BackColor = btnSetConnStrTest.BackColor;
                btnUseVideo.UseVisualStyleBackColor = btnSetConnStrTest.UseVisualStyleBackColor;
                btnUseVideo.Text = "打开文件方法";
                btnUseVideo.Tag = "useopen[" + soft.qClass + "]";
                btnUseVideo.Visible = !CommonData.isSerTeacher;
                btnUseVideo.MouseDown += new MouseEventHandler(softUseVButton_Click);
                split7Help.Panel2.Controls.Add(btnUseVideo);

                //离线下载
                Button btnAddr = new Button();
                btnAddr.Location = new Point(540, index * itemH);
                btnAddr.Size = new Size(120, 28);
                btnAddr.BackColor = btnSetConnStrTest.BackColor;
                btnAddr.UseVisualStyleBackColor = btnSetConnStrTest.UseVisualStyleBackColor;
                btnAddr.Text = "手动下载地址";
                btnAddr.Tag = "else[" + soft.qClass + "]";
                // This manual-address button is the only one of the four left visible in
                // teacher-service mode.
                btnAddr.MouseDown += new MouseEventHandler(softAddrButton_Click);
                split7Help.Panel2.Controls.Add(btnAddr);

                index++;
            }

        }

        //点击演示按照插件软件的目录说明
        private void softHelpButton_Click(object sender, MouseEventArgs e)
        {
            // Takes the first letter between the brackets of the button's Tag and maps E and P to
            // W, matching the shared row from loadSoftSetPath. All three letters therefore play
            // the same demo video.
            string qClass = StringOper.GetMidStr(((Button)sender).Tag.ToString(), "[", "]").Substring(0, 1);
            if (qClass == "E" || qClass == "P") { qClass = "W"; }
            string vTag = "2630V" + qClass;
            new ExamPub().ShowVideoByFile(vTag);
        }
    }
}
