using System;
using System.Windows.Forms;

namespace SydaLin
{
    /// <summary>
    /// 软件设置说明
    /// </summary>
    public partial class FrmMSignHelp : Form
    {
        public FrmMSignHelp()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
