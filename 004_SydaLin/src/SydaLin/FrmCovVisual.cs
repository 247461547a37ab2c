using System;
using System.Windows.Forms;
using BLL;

namespace SydaLin
{
    /// <summary>
    /// 虚拟盘设置：把考生目录映射为一个盘符（K-Z），保存在系统参数 userVisualPan
    /// </summary>
    public partial class FrmCovVisual : Form
    {
        public FrmCovVisual()
        {
            InitializeComponent();
        }

        private void FrmCovVisual_Load(object sender, EventArgs e)
        {
            cmbPan.Items.Add("无");
            foreach (char c in "KLMNOPQRSTUVWXYZ")
            {
                cmbPan.Items.Add(c.ToString());
            }
            string pan = SysParaManager.GetSysValue("userVisualPan").ToUpper();
            cmbPan.SelectedIndex = Math.Max(0, cmbPan.Items.IndexOf(pan));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string pan = cmbPan.SelectedIndex > 0 ? cmbPan.Text : "";
            new SysParaManager().SetSysValue("userVisualPan", pan);
            this.Close();
        }
    }
}
