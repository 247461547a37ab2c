/*
 * Applies layout and appearance records from SysCtrlFaceManager to forms and all their nested
 * controls, colours the question-index buttons from the current paper, and lays out question text
 * with inline pictures as labels and picture boxes on a panel. It also handles the exam's life
 * cycle: opening a question's external program, creating and completing the server exam record,
 * building the per-class score list, saving the user's score history, confirming close, and
 * launching demo videos. Shared state lives in static CommonData fields such as curPaperList,
 * curQuesId, isJiaoJuan and emSysColor. getSysColor must fill emSysColor before the button and
 * panel styling methods read it. In teacher-server mode, setKaoshiScore creates curJiaoKaoshi and
 * SubmitScore later completes and saves that same object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;

using Models;
using Common;
using BLL;

namespace SydaLin
{
    /// <summary>
    /// 公共过程
    /// </summary>
    public class ExamPub
    {
        #region 控件处理

        /// <summary>
        /// Collects every nested control of the form being set up; GetControls fills it and
        /// SetPrePosition reads it.
        /// </summary>
        private List<Control> myCons; //记录所有遍历窗体内嵌套控件

        /// <summary>
        /// 返回窗体内所有控件
        /// </summary>
        /// <param name="fatherControl">窗体名称</param>
        /// <returns>控件集合</returns>
        private List<Control> GetControls(Control fatherControl)
        {
            // Walks depth-first in pre-order: each child is added before its own children, so a
            // container is styled before the controls inside it. Every level appends to the shared
            // field and returns that same list rather than building a new one.
            foreach (Control conEach in fatherControl.Controls)
            {
                myCons.Add(conEach);
                if (conEach.Controls != null)
                {
                    GetControls(conEach);
                }
            }
            return myCons;
        }
        /// <summary>
        /// 简单相同设置窗体初始化
        /// </summary>
        /// <param name="oFrom">窗体变量</param>
        public void SetPrePosition(Form oFrom)
        {
            // The reset is needed because GetControls only appends to myCons; reusing the old list
            // would style the previous form's controls a second time.
            myCons = new List<Control>();
            myCons = GetControls(oFrom); //每个窗口只做一次循环
            foreach (Control cEach in myCons) //每个窗口只做一次循环
            {
                // Each control is looked up by its Name; a control with no face record keeps its
                // designer settings.
                SetCtrlProperty(cEach);
            }
            //为满足自动封面功能，下面的代码最后处理
            SysCtrlFace cFace = SysCtrlFaceManager.GetCtrlFaceByName(oFrom.Name);
            // When the form itself has no face record, only its Tag is set, to the same "nono"
            // default used for controls, so later Tag string tests never meet null.
            if (cFace != null)
            {
                // ClientSize is applied as stored, unlike controls, where a width or height of
                // zero keeps the designer size.
                oFrom.ClientSize = new System.Drawing.Size(cFace.cWidth, cFace.cHeight);

                // Only a six-character picture id counts as an image. The file is fetched by FTP
                // into dataPath\img only when it is missing locally and isSerTeacher is set, then
                // loaded through CommonData.GetPic.
                if (cFace.cPicture.Length == 6)
                {
                    string testFile = CommonData.dataPath + "img\\" + cFace.cPicture + ".jpg";
                    if ((!File.Exists(testFile)) && (CommonData.isSerTeacher))
                    { WebDown.downFileByFtp(CommonData.teacherFtpUrl + "zxrddata/img/" + cFace.cPicture + ".jpg", testFile); }
                    oFrom.BackgroundImage = CommonData.GetPic(cFace.cPicture, CommonData.dataPath + "img\\", ".jpg");
                }
                //首先保存tag值
                if (cFace.cTag == null)
                { cFace.cTag = "nono"; }
                // Tag flags are plain substring tests, so several can be combined in one tag. When
                // more than one border flag is present the later test wins: "none" overrides
                // "fixedsingle", which overrides "sizable". Example: a tag "sizable,topmost" gives
                // a resizable window with a stretched background that stays on top.
                if (cFace.cTag.IndexOf("sizable") >= 0)
                {
                    oFrom.FormBorderStyle = FormBorderStyle.Sizable;
                    oFrom.BackgroundImageLayout = ImageLayout.Stretch;
                }//可以通过拖动来调整
                if (cFace.cTag.IndexOf("fixedsingle") >= 0)
                { oFrom.FormBorderStyle = FormBorderStyle.FixedSingle; }
                if (cFace.cTag.IndexOf("none") >= 0) //无边框
                {
                    oFrom.FormBorderStyle = FormBorderStyle.None;
                }
                if (cFace.cTag.IndexOf("nocontrol") >= 0) //右上角没有控制按钮
                { oFrom.ControlBox = false; }
                if (cFace.cTag.IndexOf("topmost") >= 0) //设置为总在最前
                { oFrom.TopMost = true; }
                // The whole tag string is kept on the form so other code can test the same flags
                // later.
                oFrom.Tag = cFace.cTag;
                // A caption of "-1" means keep the form's existing text.
                if (cFace.cCaption != "-1")
                { oFrom.Text = cFace.cCaption; }

                // Color.FromArgb(1, 2, 3) acts as the marker for no colour in the face record; any
                // other value replaces the back colour.
                if (cFace.cBackColor != Color.FromArgb(1, 2, 3))
                { oFrom.BackColor = cFace.cBackColor; }
            }
            else
            { oFrom.Tag = "nono"; }
        }
        /// <summary>
        /// 通过配置文件控制显示样式
        /// </summary>
        /// <param name="paraCtrl">控件</param>
        private static void SetCtrlProperty(Control paraCtrl)
        {

            // Applies one face record to one control. Marker values leave the designer setting in
            // place: caption "-1", width, height or font size of zero or less, colour FromArgb(1,
            // 2, 3), and cVisible or cEnabled other than 0 or 1. Left and Top have no such marker
            // and are always overwritten.
            SysCtrlFace cFace = SysCtrlFaceManager.GetCtrlFaceByName(paraCtrl.Name);
            if (cFace != null)
            {
                // Tag is copied first and defaulted to "nono" so later Tag string tests on this
                // control do not meet null.
                paraCtrl.Tag = cFace.cTag;
                if (paraCtrl.Tag == null)
                { paraCtrl.Tag = "nono"; }
                if ((cFace.cTag != null) && (cFace.cTag.IndexOf("noautosize") >= 0) && (paraCtrl is Label))
                { ((Label)paraCtrl).AutoSize = false; }

                if (cFace.cCaption != "-1")
                { paraCtrl.Text = cFace.cCaption; }
                paraCtrl.Left = cFace.cLeft;
                paraCtrl.Top = cFace.cTop;
                if (cFace.cWidth > 0)
                { paraCtrl.Width = cFace.cWidth; }
                // A width of 3000 or more stretches the control to the primary screen width,
                // whether that width came from the record or was already on the control.
                if (paraCtrl.Width >= 3000)
                { paraCtrl.Width = Screen.PrimaryScreen.Bounds.Width; }
                if (cFace.cHeight > 0)
                { paraCtrl.Height = cFace.cHeight; }
                // A new Regular font replaces the control's font, so any bold or italic set in the
                // designer is lost once a size is configured.
                if (cFace.cFontSize > 0)
                { paraCtrl.Font = new Font("宋体", cFace.cFontSize, FontStyle.Regular); }

                if (cFace.cBackColor != Color.FromArgb(1, 2, 3))
                { paraCtrl.BackColor = cFace.cBackColor; }
                if (cFace.cForeColor != Color.FromArgb(1, 2, 3))
                { paraCtrl.ForeColor = cFace.cForeColor; }

                if (cFace.cVisible == 1)
                { paraCtrl.Visible = true; }
                else if (cFace.cVisible == 0)
                { paraCtrl.Visible = false; }

                if (cFace.cEnabled == 1)
                { paraCtrl.Enabled = true; }
                else if (cFace.cEnabled == 0)
                { paraCtrl.Enabled = false; }
                // Same fetch-then-load path as for forms: the teacher FTP download happens only
                // when the local file is missing.
                if (cFace.cPicture.Length == 6) //不为空，为6位时才显示
                {
                    string testFile = CommonData.dataPath + "img\\" + cFace.cPicture + ".jpg";
                    if ((!File.Exists(testFile)) && (CommonData.isSerTeacher))
                    { WebDown.downFileByFtp(CommonData.teacherFtpUrl + "zxrddata/img/" + cFace.cPicture + ".jpg", testFile); }
                    paraCtrl.BackgroundImage = CommonData.GetPic(cFace.cPicture, CommonData.dataPath + "img\\", ".jpg");
                }
                // For buttons and labels, cPicture doubles as a style switch. "1" gives Standard
                // style and "0" gives Flat, for buttons also with no border. A six-character image
                // id matches neither, so the style stays unchanged.
                if (paraCtrl is Button)
                {
                    if (cFace.cPicture == "1")
                    { ((Button)paraCtrl).FlatStyle = FlatStyle.Standard; }
                    else if (cFace.cPicture == "0")
                    {
                        ((Button)paraCtrl).FlatStyle = FlatStyle.Flat;
                        ((Button)paraCtrl).FlatAppearance.BorderSize = 0;
                    }
                }
                if (paraCtrl is Label)
                {
                    if (cFace.cPicture == "1")
                    { ((Label)paraCtrl).FlatStyle = FlatStyle.Standard; }
                    else if (cFace.cPicture == "0")
                    { ((Label)paraCtrl).FlatStyle = FlatStyle.Flat; }
                }
            }
        }
        #endregion

        #region Font字体修改

        /// <summary>
        /// 重新设置指定控件的字体
        /// </summary>
        /// <param name="paraCtrl">指定控件</param>
        /// <param name="fontSize">字体</param>
        /// <returns>返回新字体</returns>
        public static Font SetFontSize(Control paraCtrl, int fontSize)
        {
            // Only the family name is kept: style such as bold or underline is dropped, and the
            // size is taken in points.
            return new Font(paraCtrl.Font.Name, fontSize);
        }
        /// <summary>
        /// 重新设置指定控件的下划线格式
        /// </summary>
        /// <param name="paraCtrl">指定控件</param>
        /// <param name="underLine">下划线</param>
        /// <returns>返回新字体</returns>
        public static Font SetFontUnderLine(Control paraCtrl, bool underLine)
        {
            // The whole style is replaced by either Underline or Regular while the font name and
            // size carry over, so an existing bold or italic is not kept.
            FontStyle fs = FontStyle.Regular;
            if (underLine)
            {
                fs = FontStyle.Underline;
            }
            else
            {
                fs = FontStyle.Regular;
            }
            return new Font(paraCtrl.Font.Name, paraCtrl.Font.Size, fs);
        }
        #endregion


        /// <summary>
        /// Builds a new question-index button for paper entry j. When curPaperList is null or j is
        /// past its end, a bare default Button is returned. Tag holds j so a click handler can find
        /// the question. emSysColor must already be filled by getSysColor.
        /// </summary>
        public static Button initBtnSmallQues(int j)
        {
            Button btn = new Button();
            if (CommonData.curPaperList == null || j >= CommonData.curPaperList.Count)
            {
                return btn;
            }
            btn.Padding = new Padding(0, 0, 0, 0);
            btn.Margin = new Padding(0, 0, 0, 0);
            btn.Tag = j;
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            // After submission the text colour shows grading: uScore equal to qScore gives
            // rightColor, uScore 0 gives wrongColor, and anything else gives rightHalfColor.
            // Example: qScore 5 and uScore 2 give rightHalfColor. Full score is tested first, so a
            // question with qScore 0 and uScore 0 counts as right.
            if (CommonData.isJiaoJuan)
            {
                if (CommonData.curPaperList[j].uScore == CommonData.curPaperList[j].qScore)
                    btn.ForeColor = CommonData.emSysColor.rightColor;
                else if (CommonData.curPaperList[j].uScore == 0)
                    btn.ForeColor = CommonData.emSysColor.wrongColor;
                else btn.ForeColor = CommonData.emSysColor.rightHalfColor;
            }
            else
            {
                btn.ForeColor = CommonData.emSysColor.noHandColor;
            }
            // Back colour shows only whether the question was answered (uState above zero),
            // independent of grading.
            if (CommonData.curPaperList[j].uState > 0)
            {
                btn.BackColor = CommonData.emSysColor.answeredColor;
            }
            else
            {
                btn.BackColor = CommonData.emSysColor.unAnswerColor;
            }
            // uSign is shown as underline through SetFontUnderLine, which starts from the new
            // button's default font.
            if (CommonData.curPaperList[j].uSign == true)
            {
                btn.Font = SetFontUnderLine(btn, true);
            }
            else
            {
                btn.Font = SetFontUnderLine(btn, false);
            }
            btn.AutoSize = false;
            return btn;
        }

        /// <summary>
        /// 获取试卷中的各种样式
        /// </summary>
        public void getSysColor()
        {
            // Fills emSysColor once; later calls do nothing while it is set. Three hidden-label
            // face records are used as storage. lblHideRight gives wdCount from its cLeft,
            // rightColor from its fore colour and wrongColor from its back colour. lblHideSign
            // gives the half-right and not-judged colours. lblHideAlready gives the answered and
            // unanswered colours. All three records must exist, because their fields are read
            // directly.
            if (CommonData.emSysColor == null)
            {
                CommonData.emSysColor = new SysColor();
                //正确、半对、错误、未判 _ 前景色、背景色
                SysCtrlFace cFace = SysCtrlFaceManager.GetCtrlFaceByName("lblHideRight");
                CommonData.emSysColor.wdCount = cFace.cLeft;
                CommonData.emSysColor.rightColor = cFace.cForeColor;
                CommonData.emSysColor.wrongColor = cFace.cBackColor;
                SysCtrlFace cFace1 = SysCtrlFaceManager.GetCtrlFaceByName("lblHideSign");
                CommonData.emSysColor.rightHalfColor = cFace1.cBackColor;
                CommonData.emSysColor.noHandColor = cFace1.cForeColor;
                SysCtrlFace cFace2 = SysCtrlFaceManager.GetCtrlFaceByName("lblHideAlready");
                CommonData.emSysColor.answeredColor = cFace2.cForeColor;
                CommonData.emSysColor.unAnswerColor = cFace2.cBackColor;
            }
        }
        /// <summary>
        /// 获取试卷中的各种样式
        /// </summary>
        /// <param name="btnQues"></param>
        /// <param name="curId"></param>
        /// <returns></returns>
        public static Button SetButtonStyle(Button btnQues, int curId)
        {
            // Restyles an existing button for question curId with the same grading rule as
            // initBtnSmallQues. Answered state is shown by an image from the startup folder's
            // zxrddata\img, and falls back to a back colour only when that image file is missing.
            if (CommonData.isJiaoJuan)
            {
                if (CommonData.curPaperList[curId].uScore == CommonData.curPaperList[curId].qScore)
                    btnQues.ForeColor = CommonData.emSysColor.rightColor;
                else if (CommonData.curPaperList[curId].uScore == 0)
                    btnQues.ForeColor = CommonData.emSysColor.wrongColor;
                else
                    btnQues.ForeColor = CommonData.emSysColor.rightHalfColor;
            }
            else
            {
                btnQues.ForeColor = CommonData.emSysColor.noHandColor;
            }
            // Disposing before a new Bitmap is assigned means each restyle does not leave the
            // previous bitmap undisposed.
            if (btnQues.Image != null) { btnQues.Image.Dispose(); } //释放上次设置的状态图片
            if (CommonData.curPaperList[curId].uState > 0)
            {
                string blueImg = Application.StartupPath + "\\zxrddata\\img\\670020.jpg";
                if (File.Exists(blueImg))
                {
                    btnQues.Image = new Bitmap(blueImg);
                }
                else
                {
                    btnQues.BackColor = CommonData.emSysColor.answeredColor;
                }
            }
            else
            {
                string yellowImg = Application.StartupPath + "\\zxrddata\\img\\670010.jpg";
                if (File.Exists(yellowImg))
                {
                    btnQues.Image = new Bitmap(yellowImg);
                }
                else
                {
                    btnQues.BackColor = CommonData.emSysColor.unAnswerColor;
                }

            }
            if (CommonData.curPaperList[curId].uSign == true)
                btnQues.Font = SetFontUnderLine(btnQues, true);
            else btnQues.Font = SetFontUnderLine(btnQues, false);
            // Only the currently selected question's button gets a 2-pixel border and all others
            // get none, so restyling every button after a selection change moves the highlight.
            if (CommonData.curQuesId == curId) //左边选择按纽凸显
            { btnQues.FlatAppearance.BorderSize = 2; }
            else
            { btnQues.FlatAppearance.BorderSize = 0; }
            return btnQues;
        }
        /// <summary>
        /// 打印内容
        /// </summary>
        /// <param name="souStr">带特殊字符的源字符串</param>
        /// <param name="fatherPan">打印面板</param>
        /// <param name="firstWord">开始位置</param>
        /// <param name="rowWidth">每行宽度</param>
        /// <param name="curRow">开始行数</param>
        /// <param name="rowSpace">每行高度</param>
        /// <param name="wordSpace">文字间隔</param>
        /// <param name="jiexi">是否解析</param>
        /// <returns>返回下一行号</returns>
        public static int PrintPan(string souStr, Panel fatherPan, int firstWord, int rowWidth, int curRow, int rowSpace, int wordSpace, int jiexi = 0)
        {
            // Normally runs starting with √ or × use the grading colours. With jiexi 1, the right
            // colour becomes a fixed blue and wrongCol becomes the FromArgb(1, 2, 3) marker, which
            // later turns every run that does not start with × blue.
            Color rightCol = CommonData.emSysColor.rightColor;
            Color wrongCol = CommonData.emSysColor.wrongColor;
            if (jiexi == 1)
            {
                rightCol = Color.FromArgb(0, 140, 210);
                wrongCol = Color.FromArgb(1, 2, 3);
            }
            #region
            // Three spaces are appended so the one-character look-ahead in the text loop stays
            // inside the string near its end. textLen is the source length plus one, so the loop
            // also visits the first padding space.
            string prStr = souStr + "   ";
            int initp = firstWord;
            int textLen = prStr.Length - 2;
            for (int j = 0; j < textLen; j = j + 1)
            {
                string tmp = prStr.Substring(j, 1);

                // Markers in the source: ◎ forces a new row, ¤ starts an 8-character picture
                // token, and any other character begins a run of text drawn as one Label.
                switch (tmp)
                {
                    case "◎": //换行
                        initp = firstWord;
                        curRow = curRow + rowSpace;
                        break;
                    case "¤": //插入图形
                        // The token is ¤, then a flag N or Y, then a six-character file id, which
                        // loads dataPath\zxrditdata\<id>.rar as the picture.
                        string tmpSub = prStr.Substring(j + 1, 1); //下一位是N(前面可接文字) Y(前面不接文字)
                        string fileAdd = prStr.Substring(j + 2, 6);
                        PictureBox tu = new PictureBox();
                        tu.SizeMode = PictureBoxSizeMode.AutoSize;
                        string testFile = CommonData.dataPath + "zxrditdata\\" + fileAdd + ".rar";
                        if ((!File.Exists(testFile)) && (CommonData.isSerTeacher))
                        { WebDown.downFileByFtp(CommonData.teacherFtpUrl + "zxrddata/zxrditdata/" + fileAdd + ".rar", testFile); }
                        tu.Image = CommonData.GetPic(fileAdd, CommonData.dataPath + "zxrditdata\\", ".rar");
                        // N places the picture inline after text. It wraps to a new row only if it
                        // would pass rowWidth, and the following text starts right after it.
                        if (tmpSub == "N") //前面接着文字
                        {
                            //不在最后位置则另起一行打印
                            if (initp + tu.Width > rowWidth)
                            { initp = firstWord; curRow = curRow + rowSpace; }
                            tu.Location = new Point(initp, curRow);
                            // A tall inline picture pushes later rows down when its height exceeds
                            // 1.8 times rowSpace: curRow grows by height minus rowSpace. Example:
                            // with rowSpace 20, height 50 gives 30 > 16, so curRow moves down 30.
                            // Height 30 gives 10, so curRow stays put.
                            if (tu.Height - rowSpace > 0.8 * rowSpace)
                            { curRow = curRow + tu.Height - rowSpace; }
                            Point pt = tu.Location;
                            initp = pt.X + tu.Width;
                            fatherPan.Controls.Add(tu);
                        }
                        else //前面不接文字
                        {
                            //另起一行打印
                            initp = firstWord; curRow = curRow + rowSpace;
                            // Y always starts a new row, indents the picture by 10 pixels and
                            // moves curRow past its full height, so the next text begins below it.
                            tu.Location = new Point(initp + 10, curRow);
                            curRow = curRow + tu.Height;
                            fatherPan.Controls.Add(tu);
                        }
                        tu.Visible = true;
                        // Skips the flag and the six id characters; with the loop's own increment,
                        // j moves 8 places from the ¤.
                        j = j + 7;
                        break;
                    default:
                        // Wraps when the previous run ended at or beyond rowWidth.
                        if (initp >= rowWidth)
                        { initp = firstWord; curRow = curRow + rowSpace; }//不在最后位置则另起一行打印
                        Label lab = new Label();
                        lab.Location = new Point(initp, curRow);
                        lab.AutoSize = true;
                        lab.BackColor = Color.Transparent;
                        // Each run uses the panel's font family at CommonData.sysFontSize on a
                        // transparent background, so the panel's background shows through.
                        lab.Font = new Font(fatherPan.Font.FontFamily, CommonData.sysFontSize, FontStyle.Regular);
                        fatherPan.Controls.Add(lab);
                        int m = j;
                        Color defCol = Color.Black;
                        // Grows the label one character at a time and re-measures its width each
                        // time. It stops when the next character is a ◎ or ¤ marker, when the
                        // label no longer fits the row, or at the end of the text. The width test
                        // runs after a character is added, so a label can end just past rowWidth,
                        // and the next run then wraps.
                        do
                        {
                            j = j + 1;
                            tmp = prStr.Substring(j, 1);
                            lab.Text = prStr.Substring(m, j - m);
                            // Colour comes from the run's first character, and defCol starts black
                            // for each run. A leading √ gives rightCol and a leading × gives
                            // wrongCol; in jiexi mode any other start gives rightCol. Outside
                            // jiexi mode, plain text stays black.
                            if (lab.Text.Substring(0, 1) == "√")
                            { defCol = rightCol; }
                            else if (lab.Text.Substring(0, 1) == "×")
                            { defCol = wrongCol; }
                            else
                            {
                                if (wrongCol == Color.FromArgb(1, 2, 3))
                                { defCol = rightCol; }
                            }
                            lab.ForeColor = defCol;
                            if ("◎¤".IndexOf(tmp) >= 0)
                            { break; }
                        } while ((initp + lab.Size.Width <= rowWidth) && (j < textLen));
                        // Steps back one place so the for-loop increment lands on the character
                        // that stopped the run; that character is then handled as a marker or as
                        // the start of the next run.
                        j = j - 1;
                        lab.Visible = true;
                        initp = initp + lab.Size.Width;
                        break;
                }
            }
            #endregion
            // Returns the row below the last one drawn, so a caller can keep printing beneath it.
            return curRow + rowSpace;
        }

        /// <summary>
        /// 打开当前考题所属的其它软件
        /// </summary>
        public void OpenThisQuestion()
        {
            string filePath = CommonData.curPaperList[CommonData.curQuesId].oFilePath; //不为空
            try
            {
                string appexe = CommonData.curPaperList[CommonData.curQuesId].oExeFile.Trim();
                string filename = CommonData.curPaperList[CommonData.curQuesId].oMainFileName;
                // The exe and file name are logged before any launch attempt, so a failed launch
                // can be traced in openfile.txt next to the open1 and open2 entries written below.
                FileSystemOperation.WriteLog(Application.StartupPath + "\\openfile.txt", "open0", appexe + "_" + filename, "", "");
                // With an exe path longer than 3 characters, a missing exe is replaced by the path
                // read from "<qClass>exepath.txt" in the startup folder. An exe value of "W" opens
                // only the question folder, and other values of 3 characters or fewer do nothing.
                if (appexe.Length > 3)
                {
                    if (!File.Exists(appexe))
                    {
                        appexe = FileSystemOperation.ReadSingleFile(Application.StartupPath + "\\"
                            + CommonData.curPaperList[CommonData.curQuesId].qClass + "exepath.txt", "GB2312");
                    }
                    // With a main file name longer than 3 characters, the choices run in order:
                    // open the file with the program if the file exists, otherwise start the
                    // program alone if it exists, otherwise browse the question folder. A shorter
                    // name means there is no document, so only the program starts.
                    if (filename.Length > 3)
                    {
                        string filemain = CommonData.curPaperList[CommonData.curQuesId].oFilePath
                            + CommonData.curPaperList[CommonData.curQuesId].oMainFileName;
                        if (File.Exists(filemain))
                        {
                            System.Diagnostics.Process.Start(appexe, filemain);
                        }
                        else if (File.Exists(appexe))
                        {
                            System.Diagnostics.Process.Start(appexe);
                        }
                        else
                        {
                            System.Diagnostics.Process.Start("explorer.exe", filePath);
                        }
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(appexe);
                    }
                }
                else if (appexe == "W")
                {
                    System.Diagnostics.Process.Start("explorer.exe", filePath);
                }
            }
            catch (System.Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\openfile.txt", "open1", ex.Message, "", "");
                QuesClass curQsc = QuesClassManager.GetQuesClassInfoByClass(
                    CommonData.curPaperList[CommonData.curQuesId].qClass);
                // Any exception above falls back to the program registered for the question class.
                // A non-empty name from GetExeNameByQuesClassReg replaces qExeName, and once it
                // starts, SetAppPathFromXml stores it for this class.
                string frmExeNameNew = curQsc.qExeName;
                string exeNameNew = new QuesClassManager().GetExeNameByQuesClassReg(
                    CommonData.curPaperList[CommonData.curQuesId].qClass);
                if (exeNameNew != "")
                { frmExeNameNew = exeNameNew; }
                try
                {
                    string appexe = frmExeNameNew.Trim();
                    System.Diagnostics.Process.Start(appexe); //打开制作软件
                    new QuesClassManager().SetAppPathFromXml(curQsc.qClass, appexe); //写配置文件
                }
                catch (System.Exception ex1)
                {
                    FileSystemOperation.WriteLog(Application.StartupPath + "\\openfile.txt", "open2", ex1.Message, "", "");
                    //检查是否安装了软件
                    string exeName = Application.StartupPath + "\\263000.exe";
                    // If the class program cannot start either and 263000.exe is in the startup
                    // folder, a message naming the software is shown and that file is run. Without
                    // it, the question folder is opened instead.
                    if (File.Exists(exeName))
                    {
                        MessageBox.Show("好像打不开，可能是没有安装" + curQsc.qSoftName + "!\r\n请仔细观看下载安装" + curQsc.qSoftName + "的视频！");
                        System.Diagnostics.Process.Start(exeName);
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("explorer.exe", filePath);
                    }
                }
            }
        }

        /// <summary>
        /// 获取已答题数
        /// </summary>
        /// <returns>返回已答题数</returns>
        public static int GetAlreadyCount()
        {
            // Counts questions whose uState is above zero, the same answered test the buttons use.
            // curPaperList must not be null.
            int yesHandQues = 0;
            foreach (CurPaper qEach in CommonData.curPaperList)
            {
                if (qEach.uState > 0)
                    yesHandQues++;
            }
            return yesHandQues;
        }

        /// <summary>
        /// 移动考试时自动修改服务器上的得分情况
        /// </summary>
        public void setKaoshiScore(string memoId)
        {
            // Runs only in teacher-server mode. It creates a fresh curJiaoKaoshi holding the start
            // time, the start state, empty score fields and the given memoId, then saves it.
            // SubmitScore later fills in and saves this same object, so this call must come first
            // in that mode.
            if (CommonData.isSerTeacher)
            {
                CommonData.curJiaoKaoshi = new Kaoshi();
                CommonData.curJiaoKaoshi.userNo = CommonData.curUser.userNo;
                CommonData.curJiaoKaoshi.userName = CommonData.curUser.userName.Replace(",", "");
                CommonData.curJiaoKaoshi.userClass = CommonData.curUser.userClass;
                CommonData.curJiaoKaoshi.userMemo = CommonData.curUser.userMemo;
                CommonData.curJiaoKaoshi.pcName = CommonData.curPC.pcName.Replace(",", "");
                CommonData.curJiaoKaoshi.pcIP = CommonData.curPC.pcIP;
                CommonData.curJiaoKaoshi.starttime = (new StringOper()).Time2Str();
                CommonData.curJiaoKaoshi.overtime = "";
                CommonData.curJiaoKaoshi.state = "开始考试";
                CommonData.curJiaoKaoshi.ques = CommonData.curExamination.eName;
                CommonData.curJiaoKaoshi.score = "";
                CommonData.curJiaoKaoshi.memo = memoId;
                CommonData.curJiaoKaoshi.scorelist = "";
                KaoshiManager.SaveKaoshi(CommonData.curJiaoKaoshi);
            }
        }
        /// <summary>
        /// 移动考试交卷时自动修改服务器上的得分情况
        /// </summary>
        public void SubmitScore()
        {
            if (CommonData.isSerTeacher)
            {
                CommonData.curJiaoKaoshi.overtime = (new StringOper()).Time2Str();
                CommonData.curJiaoKaoshi.state = "已交卷";
                // GetScoreList runs for every exam type because its first call also fills
                // firstScList, which the branch below then uses in place of the fresh list.
                CommonData.curJiaoKaoshi.scorelist = GetScoreList();
                // Unit and mock exams report the latest score and list. Other types report the
                // first score and first list, so a repeated submission keeps the first result on
                // the server.
                if ((CommonData.examType == examType.模拟) || (CommonData.examType == examType.单元))
                {
                    CommonData.curJiaoKaoshi.score = CommonData.curExamination.eLastScore.ToString("0.##");
                }
                else
                {
                    CommonData.curJiaoKaoshi.scorelist = CommonData.firstScList;
                    CommonData.curJiaoKaoshi.score = CommonData.firstScore.ToString("0.##");
                }
                KaoshiManager.SaveKaoshi(CommonData.curJiaoKaoshi);
            }
            // Applies to registered non-teacher PCs whose submit file contains "auto": the score
            // is sent to the website in a URL built from a machine id, an exam tag and the score.
            if ((CommonData.isSerTeacher == false) && (CommonData.curPC.pcIsReg >= 1)
                && (FileSystemOperation.ReadSingleFile(new StartData().getSubmitFile(), "GB2312").IndexOf("auto") >= 0))
            {   //一般自动交卷前加考号与试卷号
                string kaoshiAdd = "Exam";
                // Tag examples: a unit exam with curExamNo 1004, where GetLeftStr returns "A",
                // gives "UnitA-5", because 1005 % 1000 is 5. A mock exam with curExamNo 2 gives
                // "Moni3". Self-built papers use "ExamSelf" with no number.
                if (CommonData.examType == examType.单元)
                { kaoshiAdd = "Unit" + StringOper.GetLeftStr(CommonData.curPaperList[0].qClass, 1)
                    + "-" + (CommonData.curExamNo + 1) % 1000; }
                else if (CommonData.examType == examType.模拟)
                { kaoshiAdd = "Moni" + (CommonData.curExamNo + 1); }
                else if (CommonData.examType == examType.考试)
                { kaoshiAdd = "Exam" + (CommonData.curExamNo + 1); }
                else if (CommonData.examType == examType.自由组卷)
                { kaoshiAdd = "ExamSelf"; }
                else
                { kaoshiAdd = "Else" + (CommonData.curExamNo + 1); }
                string khNumZcm = CommonData.curPC.pcNumZcm;
                // When the value GetKhhByZcm returns for the machine code starts with freeKhhPre,
                // the stored order number is appended to form the id that is sent.
                if ((new SysRegInfo()).GetKhhByZcm(CommonData.curPC.pcNumZcm).IndexOf(CommonData.freeKhhPre) == 0)
                { khNumZcm = CommonData.curPC.pcNumZcm + (new SysRegInfo()).ReadOrderNo(); }
                double iscore = StringOper.ObjectToNum(CommonData.firstScore);
                if ((CommonData.examType == examType.模拟) || (CommonData.examType == examType.单元)) //服务器记录的是最后一次所以成绩
                {
                    iscore = StringOper.ObjectToNum(CommonData.curExamination.eLastScore);
                }
                // The score is sent as an integer in hundredths, so 87.5 becomes "8750".
                // Convert.ToInt32 rounds to the nearest integer, sending exact halves to the even
                // neighbour.
                string sscore = Convert.ToInt32(iscore * 100).ToString(); //以整数记录
                FrmPubWebBrowse frmWeb = new FrmPubWebBrowse(CommonData.itexamUrl + "User/submitscore/" + khNumZcm + "_" + kaoshiAdd + "_" + sscore);
                frmWeb.Show(); frmWeb.Hide();
            }
        }
        /// <summary>
        /// 生成得分情况
        /// </summary>
        /// <returns>各知识点得分列表</returns>
        private string GetScoreList()
        {
            // Sums uScore over consecutive runs of the same qClass and writes "class score" pairs
            // separated by commas, with at most two decimals. Example: classes A, A, B with scores
            // 2, 3.5, 4 give "A 5.5,B 4". A class that reappears after another class gets a second
            // entry. curPaperList needs at least one question, since index 0 seeds the first run.
            System.Text.StringBuilder scrSb = new System.Text.StringBuilder();
            double scoreCount = 0; //单类型总成绩
            string typeName = CommonData.curPaperList[0].qClass; //知识点名称
            for (int j = 0; j < CommonData.curPaperList.Count; j = j + 1)
            {
                if (CommonData.curPaperList[j].qClass == typeName)
                {
                    scoreCount = scoreCount + CommonData.curPaperList[j].uScore;
                }
                else
                {
                    scrSb.Append(typeName);
                    scrSb.Append(" ");
                    scrSb.Append(scoreCount.ToString("0.##"));
                    scrSb.Append(",");
                    //重新设置此次类型
                    scoreCount = CommonData.curPaperList[j].uScore;
                    // The next run is seeded with this question's score, so the score is not lost
                    // at the class boundary.
                    typeName = CommonData.curPaperList[j].qClass;
                }
            }
            //处理最后一个类型成绩
            scrSb.Append(typeName);
            // The loop writes a run only when the class changes, so the final run is written here,
            // without a trailing comma.
            scrSb.Append(" ");
            scrSb.Append(scoreCount.ToString("0.##"));
            // firstScList is set only while it is empty, so it keeps the list from the first
            // submission.
            if (CommonData.firstScList == "")
            { CommonData.firstScList = scrSb.ToString(); }
            return scrSb.ToString();
        }
        /// <summary>
        /// 保存得分到本地用户文件中
        /// </summary>
        public void SaveScore()
        {
            //由于记录文件名变化或第一次做失败，此处再赋值一次
            if ((CommonData.firstScore < -0.05) || (CommonData.examType == examType.单元) || (CommonData.examType == examType.模拟))
            {
                // A firstScore below -0.05 counts as not yet recorded; unit and mock exams always
                // take the latest eLastScore.
                CommonData.firstScore = CommonData.curExamination.eLastScore;
            }
            // Updates the per-exam history record: last time and last score, the best score only
            // when the new score is strictly higher, and the attempt count. The saved record is
            // also cached in curUserScore.
            UserScore hisScore = UserScoreManager.GetUserScoreByeNo(CommonData.curExamination.eNo);
            hisScore.eLastTime = (new StringOper()).Time2Str();
            hisScore.eLastScore = CommonData.curExamination.eLastScore;
            if (hisScore.eLastScore > hisScore.eGoodScore) //需要更新最好成绩
            {
                hisScore.eGoodScore = hisScore.eLastScore;
            }
            hisScore.eDoTimes = hisScore.eDoTimes + 1;
            (new UserScoreManager()).SaveUserScore(hisScore);
            CommonData.curUserScore = hisScore;
        }


        /// <summary>
        /// 退出前提示，是否交卷等
        /// </summary>
        /// <param name="frmExam">当前考试窗体</param>
        /// <param name="objFrmCover">封面窗体</param>
        /// <param name="timer1">当前窗体定时器</param>
        /// <param name="e">关闭窗体</param>
        public void AskClosing(IFrmOperaExam frmExam,Form objFrmCover, Timer timer1, FormClosingEventArgs e)
        {
            // The timer stays stopped while the dialog is open and restarts only on Cancel; after
            // Yes or No it stays off.
            timer1.Enabled = false;
            if (CommonData.isJiaoJuan == false)
            {
                // Yes submits through frmExam.JiaoJuan and cancels this close, so the exam form
                // stays open after submitting. No sets isJiaoJuan, so a later close skips the
                // question, then deletes the file at CommonData.userPath and shows the cover form.
                DialogResult ret = MessageBox.Show("您还没有交卷，要交卷吗？", "关闭当前考试", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (ret == DialogResult.Yes)
                {
                    frmExam.JiaoJuan();
                    e.Cancel = true; //取消关闭
                }
                else if (ret == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    timer1.Enabled = true;
                }
                else
                {
                    CommonData.isJiaoJuan = true;
                    FileSystemOperation.DeleteFile(CommonData.userPath); //取消保存文件
                    objFrmCover.Show();
                }
            }
            else
            {
                // An exam already submitted closes without asking, with the same file deletion and
                // cover display as the No answer.
                FileSystemOperation.DeleteFile(CommonData.userPath); //取消保存文件
                objFrmCover.Show();
            }

        }
        /// <summary>
        /// 从运行的软件中获取窗体
        /// </summary>
        /// <param name="frmName">窗体名</param>
        /// <returns>窗体</returns>
        public Form getFrmFromExeByName(string frmName)
        {
            // Searches Application.OpenForms for the first form with this Name. The new Form only
            // serves as a not-found marker: if no open form matched, its Name differs from frmName
            // and null is returned.
            Form myfrm = new Form();
            foreach (Form fTmp in Application.OpenForms)
            {
                if (fTmp.Name == frmName)
                {
                    myfrm = fTmp;
                    break;
                }
            }
            if (myfrm.Name != frmName)
            { return null; }
            else
            { return myfrm; }
        }
        /// <summary>
        /// 关闭漏下的窗体
        /// </summary>
        /// <param name="frmName">窗体名</param>
        public void CloseFormByName(string frmName)
        {
            try
            {
                // Errors from closing are swallowed, so a form that cannot be closed is simply
                // left open.
                Form curFrm = getFrmFromExeByName(frmName);
                if (curFrm != null) { curFrm.Close(); }
            }
            catch
            { }
        }
        /// <summary>
        /// 打开视频文件
        /// </summary>
        /// <param name="videoadd">视频路径</param>
        /// <returns></returns>
        public int ShowVideoByFile(string videoadd)
        {
            // Returns 0 when dataPath\zxrditdata\<videoadd>.rar does not exist, 1 when something
            // was launched or the no-demo message was shown, and -1 when a launch failed or an
            // error was caught. The file's leading bytes, read as a hex string, choose how it is
            // played.
            try
            {
                string filePath = CommonData.dataPath + "zxrditdata\\" + videoadd + ".rar";
                if (File.Exists(filePath))
                {
                    string hex = FileSystemOperation.GetFileHexCode(filePath);
                    string exeAdd = Application.StartupPath + "\\videos\\" + videoadd + ".exe";
                    string mp4Add = Application.StartupPath + "\\videos\\" + videoadd + ".mp4";
                    string swfAdd = Application.StartupPath + "\\videos\\" + videoadd + ".swf";
                    string playerAdd = Application.StartupPath + "\\SAFlashPlayer.exe";
                    if (hex.IndexOf("00000018667479706D70") == 0) //mp4文件
                    {
                        // Each branch copies the .rar into the videos folder under the matching
                        // extension before launching. The copy is skipped only when the target
                        // already exists and is in use, so a copy still open in a player is not
                        // overwritten.
                        if ((!File.Exists(mp4Add)) || (!FileSystemOperation.IsFileInUse(mp4Add)))
                        { FileSystemOperation.FileCopy(filePath, mp4Add, true); }
                        try
                        {
                            //获取播视频的路径
                            string playerAddFile = FileSystemOperation.ReadSingleFile((new StartData()).getPlayerFile(), "GB2312");
                            // A player path read from the player file is used when that file
                            // exists; otherwise the mp4 is opened through the shell's file
                            // association.
                            if (File.Exists(playerAddFile))
                            { System.Diagnostics.Process.Start(playerAddFile, mp4Add.Replace("\\", "/")); } //Mono 把参数中的 \ 当作转义符
                            else
                            { System.Diagnostics.Process.Start(mp4Add); }
                            return 1;
                        }
                        catch (System.Exception e)
                        {
                            // On failure, the user is sent to the download page, a sample mp4 is
                            // copied to the desktop for testing, and the error is logged to
                            // errvideo.txt.
                            MessageBox.Show("您的电脑可能没有安装视频播放器，进入网站下载安装！\r\n如果有播放软件，请在桌面上右击 “mp4视频测试文件”，选打开方式");
                            System.Diagnostics.Process.Start(CommonData.itexamUrl + "Itexam/DownSoft/PLAY");

                            //拷贝一个视频文件到桌面供测试使用
                            string hDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop); //获得桌面的实际物理存放路径
                            FileSystemOperation.CopyFile(Application.StartupPath + "\\videos\\mp4视频测试文件.mp4", hDir, "");
                            FileSystemOperation.WriteLog(Application.StartupPath + "\\errvideo.txt", "ShowVideo", "mp4" + e.Message, "", "");
                            return -1;
                        }
                    }
                    else if ((hex.IndexOf("46575306") == 0) && (File.Exists(playerAdd))) //纯swf文件
                    {
                        // This branch is taken only when SAFlashPlayer.exe exists in the startup
                        // folder; without it, an swf file falls through to the final no-demo
                        // message.
                        if ((!File.Exists(swfAdd)) || (!FileSystemOperation.IsFileInUse(swfAdd)))
                        { FileSystemOperation.FileCopy(filePath, swfAdd, true); }
                        try
                        {
                            System.Diagnostics.Process.Start(playerAdd, swfAdd);
                            return 1;
                        }
                        catch (System.Exception ex)
                        {
                            FileSystemOperation.WriteLog(Application.StartupPath + "\\errvideo.txt", "ShowVideo", "swf" + ex.Message, "", "");
                            return -1;
                        }
                    }
                    else if (hex.IndexOf("4D5A50") == 0) //exe文件
                    {
                        // An executable demo is copied and run directly with no handler of its
                        // own; a failure here is caught by the outer handler and returns -1.
                        if ((!File.Exists(exeAdd)) || (!FileSystemOperation.IsFileInUse(exeAdd)))
                        { FileSystemOperation.FileCopy(filePath, exeAdd, true); }
                        System.Diagnostics.Process.Start(exeAdd);
                        return 1;
                    }
                    else
                    {
                        // Content with no recognised signature is reported as having no demo, but
                        // still returns 1 as handled.
                        MessageBox.Show("操作较易，无演示！");
                        return 1;
                    }
                }
                else { return 0; }
            }
            catch (System.Exception ex)
            {
                FileSystemOperation.WriteLog(Application.StartupPath + "\\errvideo.txt", "ShowVideo", ex.Message, "", "");
                return -1;
            }
        }
    }
}
