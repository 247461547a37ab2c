using System;
using System.Threading;
using System.Windows.Forms;
using Common;

namespace SydaLin
{
    /// <summary>
    /// 打开时请求一个网址（上传成绩等），不显示网页内容
    /// </summary>
    public partial class FrmPubWebBrowse : Form
    {
        private string url;

        public FrmPubWebBrowse(string url)
        {
            InitializeComponent();
            this.url = url;
        }

        private void FrmPubWebBrowse_Load(object sender, EventArgs e)
        {
            new Thread(() => FileSystemOperation.GetTxtFromUri(url)) { IsBackground = true }.Start();
        }
    }
}
