/*
 * Checks the unit result window, its analysis and other-class windows and their xls exports,
 * against two students scoring 85 and 70 on Unit 1. Helpers read a grid column in display order,
 * call the grid's cell-click handler as a click would, and load the newest exported workbook from
 * the temp folder. Each test starts from App.Reset and runs its windows inside App.Ui.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace EvaluateExe.Tests
{
    public class ResultTests
    {
        public ResultTests() { App.Reset(); }

        static object[] Column(DataGridView grid, int column)
        {
            // Values are taken in display order, so sorting the grid changes the result.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToArray();
        }

        static void ClickCell(PerUnitInfo unit, int column, int row)
        {
            // Column and row are display indexes, as in a real click.
            App.Call(unit, "dataGridView1_CellContentClick", unit, new DataGridViewCellEventArgs(column, row));
        }

        /// <summary>The cells of the .xls that an export just wrote into the temporary folder.</summary>
        static string[][] Exported(DateTime after)
        {
            // Picks the newest matching .xls written at or after the given time, and Last throws
            // when none was. Callers pass a time one second before the click, so a coarse file
            // timestamp still qualifies.
            FileInfo xls = new DirectoryInfo(Path.GetTempPath()).GetFiles(EvaluateLocal.productName + "*.xls")
                .Where(f => f.LastWriteTime >= after).OrderBy(f => f.LastWriteTime).Last();
            using (FileStream fs = xls.OpenRead())
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // StringCellValue needs every cell to hold text, so the export must have written
                // numbers as strings.
                return Enumerable.Range(0, sheet.LastRowNum + 1)
                    .Select(i => sheet.GetRow(i).Cells.Select(c => c.StringCellValue).ToArray()).ToArray();
            }
        }

        [Fact]
        public void UnitWindowShowsTheResultsAndTheAverage()
        {
            App.Ui(() =>
            {
                PerUnitInfo unit = App.UnitWindow();
                DataGridView grid = App.Get<DataGridView>(unit, "dataGridView1");
                Assert.Equal(new object[] { 1, 2 }, Column(grid, 0));
                Assert.Equal(new object[] { "张三", "李四" }, Column(grid, 1));
                Assert.Equal(new object[] { 85, 70 }, Column(grid, 3));
                // 85 and 70 average 77.5 and the box shows 77, so the fraction is dropped rather
                // than rounded.
                Assert.Equal("77 分", App.Get<TextBox>(unit, "txtAverage").Text);
                // A unit whose name has no number, such as an exam, shows its results too.
                new TeacherInfoSave().unitname = "期末考试";
                PerUnitInfo exam = new PerUnitInfo();
                exam.Show();
                Assert.Equal(2, App.Get<DataGridView>(exam, "dataGridView1").RowCount);
            });
            Assert.Empty(Dialogs.Texts);
        }

        [Fact]
        public void EvaluationIsStoredOnTheServer()
        {
            // The tick suffix makes the comment unique, so the server checks can't pass on text
            // left by an earlier run.
            string comment = "进步很大" + DateTime.Now.Ticks;
            App.Ui(() =>
            {
                PerUnitInfo unit = App.UnitWindow();
                TextBox text = App.Get<TextBox>(unit, "txtEvaluate");
                // Column 5 on the first student shows its stored comment; on the second it opens
                // the editing panel.
                ClickCell(unit, 5, 0);
                Assert.Equal("做得很好", text.Text);
                ClickCell(unit, 5, 1);
                Assert.True(App.Get<Panel>(unit, "panel1").Visible);
                // A comment of only a space counts as empty.
                text.Text = " ";
                App.Click(unit, "btnSavePingjia_Click");
                Assert.Equal("请填写评语再保存", Dialogs.Last);
                // Picking the third stock evaluation copies its text into the box.
                App.Get<ComboBox>(unit, "cbBoxPubEvaluate").SelectedIndex = 2;
                Assert.Equal("还有待努力", text.Text);
                text.Text = comment;
                App.Click(unit, "btnSavePingjia_Click");
                Assert.Equal("已经保存", Dialogs.Last);
                Assert.False(App.Get<Panel>(unit, "panel1").Visible);
            });
            // The comment is read back through the teacher's listing and through student 2's own
            // list, row id 2 in each.
            DataTable results = new DataLayer().GetUnitInfoByTeacherId(1, Program.ticketProtected).Tables[0];
            Assert.Equal(comment, results.Select("id=2")[0]["evaluate"]);
            DataTable lisi = new DataLayer().RetrieveDataSet(new UnitInfoSvr.UnitInfo().GetUnitInfoListByStudentId(2)).Tables[0];
            Assert.Equal(comment, lisi.Select("id=2")[0]["evaluate"]);
        }

        [Fact]
        public void ReplayWritesViewsingleAndStartsTheLearningModule()
        {
            App.Ui(() =>
            {
                PerUnitInfo unit = App.UnitWindow();
                DataGridView grid = App.Get<DataGridView>(unit, "dataGridView1");
                // Sorting by score puts 李四 (70) above 张三 (85), so display row 1 is now 张三 and the
                // handler must read the row as shown.
                grid.Sort(grid.Columns[3], System.ComponentModel.ListSortDirection.Ascending);
                Assert.Equal(new object[] { "李四", "张三" }, Column(grid, 1));
                // Replay writes #unit and #filepath to viewsingle.dat, passes them to the learning
                // module and leaves the unpacked record in the student's folder; 李四's row reports
                // a broken file.
                ClickCell(unit, 6, 1);
                Assert.Equal("args #unit:1 #filepath:userdata\\1\\Unit1\\", App.PlayLog().Trim());
                Assert.True(File.Exists(App.File("userdata\\1\\Unit1\\record.txt")));
                ClickCell(unit, 6, 0);
                Assert.Equal("文件损坏，请重新下载", Dialogs.Last);
            });
            Assert.Equal(new[] { "#unit:1", "#filepath:userdata\\1\\Unit1\\" }, App.Lines("viewsingle.dat"));
        }

        [Fact]
        public void ExportsWriteTheGridsIntoXls()
        {
            App.Ui(() =>
            {
                PerUnitInfo unit = App.UnitWindow();
                DateTime start = DateTime.Now.AddSeconds(-1);
                App.Click(unit, "btnSave_Click");
                string[][] cells = Exported(start);
                Assert.Equal(new[] { "示例市实验学校>二年级>二（1）班  Unit 1的成绩统计" }, cells[0]);
                Assert.Equal(new[] { "编号", "姓 名", "做题时间(分)", "得 分", "交卷日期" }, cells[1]);
                Assert.Equal(new[] { "1", "张三", "20", "85" }, cells[2].Take(4));
                // Title, header and two students make four rows.
                Assert.Equal(4, cells.Length);

                App.Click(unit, "btnAnalysis_Click");
                PerSubjectDetail detail = App.Open<PerSubjectDetail>();
                start = DateTime.Now.AddSeconds(-1);
                App.Click(detail, "btnSave_Click");
                cells = Exported(start);
                Assert.StartsWith("班级:示例市实验学校>二年级>二（1）班", cells[0][0]);
                Assert.Equal(new[] { "题  名", "当前题分数", "平均得分", "得分率" }, cells[1]);
                Assert.Equal(new[] { "Listening", "40", "32" }, cells[2].Take(3));
                // Title, header and three parts make five rows.
                Assert.Equal(5, cells.Length);

                App.Click(detail, "btnReturn_Click");
                App.Click(App.Open<PerUnitInfo>(), "btnViewOther_Click");
                OtherClassCount other = App.Open<OtherClassCount>();
                start = DateTime.Now.AddSeconds(-1);
                App.Click(other, "btnSave_Click");
                cells = Exported(start);
                Assert.Equal(new[] { "3年级的其它班级成绩" }, cells[0]);
                Assert.Equal(new[] { "学校", "班级", "单元", "平均分" }, cells[1]);
                // The other-class export repeats the grid row, average 77 as text.
                Assert.Equal(new[] { "示例市实验学校", "二（1）班", "Unit 1", "77" }, cells[2]);
            });
            Assert.Empty(Dialogs.Texts);
        }

        [Fact]
        public void ScoreAnalysisPerPart()
        {
            App.Ui(() =>
            {
                App.Click(App.UnitWindow(), "btnAnalysis_Click");
                PerSubjectDetail detail = App.Open<PerSubjectDetail>();
                DataGridView grid = App.Get<DataGridView>(detail, "dataGridView1");
                Assert.Equal(new object[] { "Listening", "Reading", "Writing" }, Column(grid, 0));
                Assert.Equal(new object[] { 40, 30, 30 }, Column(grid, 1));
                Assert.Equal(new object[] { 32, 22, 22 }, Column(grid, 2));
                // Rates come from the unrounded average: 32.5 of 40 is 0.8125 and 22.5 of 30 is
                // 0.75, while the grid shows 32 and 22.
                Assert.Equal(new object[] { string.Format("{0:p}", 0.8125), string.Format("{0:p}", 0.75), string.Format("{0:p}", 0.75) }, Column(grid, 3));
                Assert.Contains("学生上传人数:2", App.Get<Label>(detail, "lblClassInfo").Text);
            });
        }

        [Fact]
        public void OtherClassesOfTheSchoolYear()
        {
            App.Ui(() =>
            {
                App.Click(App.UnitWindow(), "btnViewOther_Click");
                OtherClassCount other = App.Open<OtherClassCount>();
                ComboBox schools = App.Get<ComboBox>(other, "cbBoxSchoolList");
                DataGridView grid = App.Get<DataGridView>(other, "dataGridView1");
                Assert.Equal(2, schools.Items.Count);
                // The list starts on school 1 with both classes; switching to school 2 shows its
                // single class, average 80.
                Assert.Equal(1, schools.SelectedValue);
                Assert.Equal(new object[] { "二（1）班", "二（2）班" }, Column(grid, 1));
                Assert.Equal(new object[] { "77", "60" }, Column(grid, 3));
                Assert.Equal(new object[] { "Unit 1", "Unit 1" }, Column(grid, 2));
                schools.SelectedValue = 2;
                Assert.Equal(new object[] { "示例市第二小学" }, Column(grid, 0));
                Assert.Equal(new object[] { "80" }, Column(grid, 3));
                // Opened offline, the window closes itself and reopens the unit window, so only
                // the earlier one stays undisposed.
                Program.isOnline = false;
                new OtherClassCount().Show();
                App.Open<PerUnitInfo>();
                Assert.Single(App.Forms().OfType<OtherClassCount>().Where(f => !f.IsDisposed));
            });
        }
    }
}
