using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Models;
using Xunit;

namespace SydaLin.Tests
{
    // 主窗口：按 Program 的方式创建并显示，切换到单元、考试页，表格由随程序发布的数据填充
    public class CoverTests
    {
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Call(object form, string name, params object[] args)
        {
            form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        public static void SelectTab(FrmCover cover, string page)
        {
            Field<TabControl>(cover, "tabControl1").SelectedTab = Field<TabPage>(cover, page);
            Application.DoEvents();
        }

        private static int CountShipped(string file, string xpath)
        {
            return XMLHelper.GetXmlNodeListByXpath(Path.Combine(TestEnv.OutDir, "zxrddata", "zxrditdata", file), xpath).Count;
        }

        [Fact]
        public void Start_HomeShowsTheSubjectAndTheUnitAndExamTabsFillTheirGrids()
        {
            TestEnv.Reset(false);
            using (FrmCover cover = new FrmCover())
            {
                cover.Show();
                Application.DoEvents();
                SelectTab(cover, "tabPageIntroduction");
                Assert.Contains(CommonData.curSubject.subject, Field<Label>(cover, "lblSubject").Text);

                SelectTab(cover, "tabPageUnit");
                DataGridView units = Field<DataGridView>(cover, "dGridUnitList");
                DataGridView detail = Field<DataGridView>(cover, "dGridUnitDetail");
                Assert.Equal(CountShipped("289036.rar", "UnitInfos/UnitInfo"), units.Rows.Count);
                foreach (UnitInfo u in CommonData.AllUnitList) // 单元名称整个显示（Mono 中隐藏列仍占填充宽度）
                {
                    Assert.True(TextRenderer.MeasureText(u.uName, units.Font).Width < units.Columns["uName"].Width, u.uName);
                }
                Assert.Equal(1000, detail.Rows[0].Cells["uDno"].Value);
                Assert.Equal(1001, detail.Rows[1].Cells["uDno"].Value);
                Call(cover, "dGridUnitList_CellClick", units, new DataGridViewCellEventArgs(0, 3));
                Assert.Equal(4000, detail.Rows[0].Cells["uDno"].Value);
                Call(cover, "dGridUnitList_CellClick", units, new DataGridViewCellEventArgs(0, 1));
                Assert.Single(detail.Columns.Cast<DataGridViewColumn>(), c => c is DataGridViewButtonColumn); // 换单元不重复添加“开始练习”列

                SelectTab(cover, "tabPageExam");
                DataGridView exams = Field<DataGridView>(cover, "dGridExamList");
                Assert.Equal(CountShipped("289037.rar", "Examinations/Examination"), exams.Rows.Count);
                Assert.Equal("模拟考试一", exams.Rows[0].Cells["eName"].Value);
                cover.Close();
            }
        }

        [Fact]
        public void Scores_SavedFilesAreReadIntoTheGridRowsAndARowIsRefreshedAfterPractice()
        {
            TestEnv.Reset(false);
            string unitScore = "/ksdata/301001.rar", examScore = "/ksdata/300000.rar";
            File.WriteAllText(unitScore, "2026-01-02 10:00:00,90,80,3");
            File.WriteAllText(examScore, "2026-01-03 11:00:00,75,75,1");
            try
            {
                using (FrmCover cover = new FrmCover())
                {
                    cover.Show();
                    SelectTab(cover, "tabPageUnit");
                    DataGridView detail = Field<DataGridView>(cover, "dGridUnitDetail");
                    Assert.Equal("2026-01-02 10:00:00", detail.Rows[1].Cells["eLastTime"].Value);
                    Assert.Equal(90.0, detail.Rows[1].Cells["eGoodScore"].Value);
                    Assert.Equal(80.0, detail.Rows[1].Cells["eLastScore"].Value);
                    Assert.Equal(3, detail.Rows[1].Cells["eDoTimes"].Value);

                    detail.CurrentCell = detail.Rows[1].Cells["uName"];
                    CommonData.curExamNo = 1001;
                    cover.SetUnitUserScore(new UserScore { eLastTime = "t", eGoodScore = 95, eLastScore = 95, eDoTimes = 4 });
                    Assert.Equal(95.0, detail.Rows[1].Cells["eGoodScore"].Value);
                    Assert.Equal(4, detail.Rows[1].Cells["eDoTimes"].Value);

                    SelectTab(cover, "tabPageExam");
                    DataGridView exams = Field<DataGridView>(cover, "dGridExamList");
                    Assert.Equal(75.0, exams.Rows[0].Cells["eGoodScore"].Value);
                    Assert.Equal(1, exams.Rows[0].Cells["eDoTimes"].Value);
                    cover.Close();
                }
            }
            finally
            {
                File.Delete(unitScore);
                File.Delete(examScore);
            }
        }
    }
}
