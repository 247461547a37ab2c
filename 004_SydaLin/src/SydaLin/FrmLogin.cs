using System;
using System.IO;
using System.Windows.Forms;
using Common;
using Models;
using BLL;

namespace SydaLin
{
    /// <summary>
    /// 模拟考试前的考生登录窗口：确认考生信息后生成试卷并打开考试窗口
    /// </summary>
    public partial class FrmLogin : Form
    {
        private Form cover; //封面窗体
        private bool isStart; //已开始考试

        public FrmLogin(Form cover)
        {
            InitializeComponent();
            this.cover = cover;
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            new ExamPub().SetPrePosition(this);
            CommonData.curUser = new SysUserManager().GetUserByNo("863170666");
            string ksName = FileSystemOperation.ReadSingleFile(new StartData().getKsNameFile(), "GB2312");
            if (ksName.Length > 0) { CommonData.curUser.userName = ksName.Replace(",", ""); }
            lblExam.Text = "考试名称：" + CommonData.curExamination.eName;
            lblKsNo.Text = "考 生 号：" + CommonData.curUser.userNo;
            lblKsName.Text = "考生姓名：" + CommonData.curUser.userName;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            //考生文件夹
            CommonData.userPath = new InitializationManager().GetTrueUserPath();
            CommonData.userPath = CommonData.userPath.Replace("[ksno]", CommonData.curUser.userNo);
            if (CommonData.userPath.IndexOf("[rand]") >= 0)
            {
                int randLen = StringOper.ObjectToInt(StringOper.GetLeftStr(StringOper.GetRightStr(CommonData.userPath, "[rand]"), 1));
                if (randLen <= 0) { randLen = 4; } if (randLen > 10) { randLen = 10; }
                CommonData.userPath = StringOper.GetLeftStr(CommonData.userPath, "[rand]") + StringOper.StrToNum(StringOper.InitRandNum(randLen));
            }
            FileSystemOperation.DeleteFile(CommonData.userDefaultPath);
            FileSystemOperation.DeleteFile(CommonData.userPath);
            Directory.CreateDirectory(CommonData.userPath);

            //生成试卷及考生文件
            CommonData.firstScore = -1;
            CommonData.firstScList = "";
            new PaperManager().GetCurPaperDataList(CommonData.curExamination);
            new PaperManager().initDataFile(progInit);
            CommonData.ksExamName = CommonData.curExamination.eName + (CommonData.examType == examType.kaoshi ? "[考试]" : "[模拟]");
            new ExamPub().setKaoshiScore(CommonData.curMemoId);
            CommonData.curQuesId = 0;

            //根据第一题类型打开考试窗口
            Form frmExam;
            switch (CommonData.curPaperList[0].qClass.Substring(0, 1))
            {
                case "A":
                case "B":
                case "C":
                case "D":
                case "Y":
                    frmExam = new FrmMainExam(cover, this);
                    break;
                case "Z":
                    frmExam = new FrmMTyper(cover, this);
                    break;
                default:
                    frmExam = new FrmMOpertion(cover, this);
                    break;
            }
            isStart = true;
            frmExam.Show();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!isStart) { cover.Show(); }
        }
    }
}
