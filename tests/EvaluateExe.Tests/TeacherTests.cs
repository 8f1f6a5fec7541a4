/*
 * Tests the teacher window's work: starting the learning module, receiving class data and result
 * zips into xmldata and userdata, importing a result zip chosen from disk, and viewing received
 * classes and units. ChooseFile answers the modal dialogs an import opens and records the search
 * text in searched. Imports run on while the test waits for the message that ends them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace EvaluateExe.Tests
{
    public class TeacherTests
    {
        public TeacherTests() { App.Reset(); }

        /// <summary>
        /// The text the search dialog was prefilled with, kept for comparison after the UI run.
        /// </summary>
        static string searched;

        /// <summary>
        /// Answers the open-file dialog with zip, the search dialog with its first match (or none),
        /// and the register dialog with register (or closes it).
        /// </summary>
        static void ChooseFile(Teacher teacher, string zip, bool pickStudent, Action<Reg> register = null)
        {
            // Every modal dialog passes through here; one that is neither search nor register is
            // taken as the open-file dialog.
            Dialogs.OnDialog = f =>
            {
                if (f is SearchStudent)
                {
                    searched = App.Get<TextBox>(f, "txtName").Text;
                    App.Click(f, "btnSearch_Click");
                    DataGridView grid = App.Get<DataGridView>(f, "dataGridView1");
                    // With no current cell, OK finds no student picked, which sends the import on
                    // to registering the student.
                    if (pickStudent) grid.CurrentCell = grid.Rows[0].Cells[0];
                    else grid.CurrentCell = null;
                    App.Click(f, "btnOK_Click");
                }
                else if (f is Reg && register != null)
                {
                    register((Reg)f);
                }
                else if (f is Reg)
                {
                    f.Close();
                }
                else
                {
                    // The path is set on the teacher's openFileDialog1 before OK, so the import
                    // sees it as chosen.
                    App.Get<OpenFileDialog>(teacher, "openFileDialog1").FileName = zip;
                    f.DialogResult = DialogResult.OK;
                }
            };
        }

        [Fact]
        public void LearningModuleStartsWithoutViewsingle()
        {
            // A leftover viewsingle.dat must be deleted so the module starts with no arguments.
            File.WriteAllText(App.File("viewsingle.dat"), "#unit:1");
            App.Ui(() => App.Click(App.TeacherWindow(), "btnStartStudy_Click"));
            Assert.False(File.Exists(App.File("viewsingle.dat")));
            Assert.Equal("args", App.PlayLog().Trim());
        }

        [Fact]
        public void ReceiveWritesTheXmlDataAndDownloadsTheZips()
        {
            string zip = App.ResultZip("Unit1", "#name:张三\r\n#unit:3_Unit 1\r\n");
            // Uploading first gives the receive a zip to download.
            new UploadFile().UpFile(zip, 1);
            App.Ui(() =>
            {
                App.Click(App.TeacherWindow(), "btnReceive_Click");
                App.Until(() => Dialogs.Texts.Length > 0, "the message");
            });
            Assert.StartsWith("已成功收取", Dialogs.Last);
            DataLayer dl = new DataLayer();
            DataTable classes = dl.Open(App.File("xmldata\\Classes.xml")).Tables[0];
            Assert.Equal(new[] { "wangli", "wangli" }, classes.Rows.Cast<DataRow>().Select(r => r["userName"]));
            Assert.Equal(new object[] { 1, 2 }, classes.Rows.Cast<DataRow>().Select(r => r["classid"]));
            DataTable units = dl.Open(App.File("xmldata\\UnitNames.xml")).Tables[0];
            Assert.Single(units.Select("classid=1 and grade=3 and unitname='Unit 2'"));
            DataTable results = dl.Open(App.File("xmldata\\UnitInfoes.xml")).Tables[0];
            Assert.Equal(85, results.Select("id=1")[0]["score"]);
            // The path 1\Unit1.zip maps to userdata\1\Unit1\Unit1.zip, a folder per student id and
            // then per zip name; the copy must match the upload byte for byte.
            Assert.Equal(@"1\Unit1.zip", results.Select("id=1")[0]["filepath"]);
            DataTable parts = dl.Open(App.File("xmldata\\SubjectInfo.xml")).Tables[0];
            Assert.Equal(3, parts.Select("unitinfoid=1").Length);
            Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(App.File("userdata\\1\\Unit1\\Unit1.zip")));
        }

        [Fact]
        public void ReceiveWithoutResultsOrWithoutTheServerSaysSo()
        {
            // Sets the Program fields directly, as teacher 2, who has no class.
            Program.ticketProtected = new DataLayer().Login("zhaoqiang", "zq2026", 2);
            Program.userId = 2;
            Program.isOnline = true;
            Program.userLoginName = "zhaoqiang";
            App.Ui(() =>
            {
                Teacher teacher = new Teacher();
                teacher.Show();
                App.Click(teacher, "btnReceive_Click");
                App.Until(() => Dialogs.Texts.Length > 0, "the message");
                // The class file of a teacher without a class holds no row: nothing was received.
                App.Click(teacher, "btnViewRecord_Click");
                // Viewing then finds nothing received, and with the server off a receive reports
                // the lost connection; the three messages must come in that order.
                App.Until(() => Dialogs.Texts.Length > 1, "the message");
                App.Server(false);
                App.Click(teacher, "btnReceive_Click");
                App.Until(() => Dialogs.Texts.Length > 2, "the message");
            });
            Assert.Equal(new[] { "没有相关数据", "您还没有收取任何数据，请点击收取最新学生记录。", "无法连接服务器，请稍后重试" }, Dialogs.Texts);
        }

        [Fact]
        public void ImportStoresTheResultItsPartsAndTheZip()
        {
            // The unit 3_Unit 3 splits into grade 3 and unit name Unit 3, the part maxima 40 and
            // 60 give a total of 100, and costtime 15 min is stored as 15.
            string zip = App.ResultZip("zs", "#name:张三\r\n#unit:3_Unit 3\r\n#score:75\r\n#costtime:15 min\r\n#Ex01:Listening|40|30\r\n#Ex02:Reading|60|45\r\n");
            // A file in a subfolder, with no entry of its own for the folder.
            using (ICSharpCode.SharpZipLib.Zip.ZipFile z = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
            {
                z.BeginUpdate();
                // Extraction must create sound\ itself, since the zip holds no entry for the
                // folder.
                z.Add(App.File("import\\zs\\record.txt"), "sound/1.txt");
                z.CommitUpdate();
            }
            App.Ui(() =>
            {
                Teacher teacher = App.TeacherWindow();
                // Mono's open-file dialog returns the path with '/' separators.
                ChooseFile(teacher, zip.Replace('\\', '/'), true);
                App.Click(teacher, "btnImportRecord_Click");
                App.Until(() => Dialogs.Texts.Length > 0, "the message");
            });
            Assert.Equal(new[] { "恭喜！数据导入成功" }, Dialogs.Texts);
            // The search box held the record's #name, and the first match picked, student 1,
            // became the import's student.
            Assert.Equal("张三", searched);
            Assert.Equal(1, Program.offLineStudentId);
            Assert.True(File.Exists(App.File("temp\\zs\\record.txt")));
            Assert.True(File.Exists(App.File("temp\\zs\\sound\\1.txt")));
            DataLayer dl = new DataLayer();
            DataRow result = dl.GetUnitInfoByTeacherId(1, Program.ticketProtected).Tables[0].Select(@"filepath='1\zs.zip'").Last();
            Assert.Equal(new object[] { "张三", "Unit 3", 75, 15, 100, 3 }, new[] { "truename", "unitname", "score", "costtime", "total", "grade" }.Select(c => result[c]));
            DataRow[] parts = dl.GetAllSubjectInfoByTeacherId(1, Program.ticketProtected).Tables[0].Select("unitinfoid=" + result["id"], "subjectclassid");
            // Parts sorted by subjectclassid follow the record's Ex01, Ex02 order, with scores 30
            // and 45.
            Assert.Equal(new object[] { "Listening", 30, "Reading", 45 }, parts.SelectMany(p => new[] { p["subjectname"], p["score"] }));
            Assert.Equal(File.ReadAllBytes(zip), new UploadSvr.Upload().DownloadFile(@"1\zs.zip"));
        }

        [Fact]
        public void ImportRefusesAZipWithoutRecordAFileWithoutAStudentAndABadRecord()
        {
            // The three zips hold no record, a name with no student, and a unit without the grade
            // prefix.
            string noRecord = App.ResultZip("norecord", null);
            string nobody = App.ResultZip("nobody", "#name:没有这个人\r\n#unit:3_Unit 3\r\n");
            string badUnit = App.ResultZip("badunit", "#name:李四\r\n#unit:Unit 3\r\n#score:75\r\n");
            App.Ui(() =>
            {
                Teacher teacher = App.TeacherWindow();
                ChooseFile(teacher, noRecord, true);
                App.Click(teacher, "btnImportRecord_Click");
                App.Until(() => Dialogs.Texts.Length > 0, "the message");
                // With no row picked, the register dialog is closed unfilled and the import stops
                // with the no-student message.
                ChooseFile(teacher, nobody, false);
                App.Click(teacher, "btnImportRecord_Click");
                App.Until(() => Dialogs.Texts.Length > 1, "the message");
                ChooseFile(teacher, badUnit, true);
                App.Click(teacher, "btnImportRecord_Click");
                App.Until(() => Dialogs.Texts.Length > 2, "the message");
            });
            Assert.StartsWith("对不起，压缩文件里不包含本系统的需求文件。", Dialogs.Texts[0]);
            Assert.Equal("没有指定一个正确的学生，数据没有导入!", Dialogs.Texts[1]);
            Assert.StartsWith("评价系统尝试上传学生记录失败", Dialogs.Texts[2]);
            // The bad record still got as far as choosing 李四, student 2, before the upload failed.
            Assert.Equal(2, Program.offLineStudentId);
        }

        [Fact]
        public void ImportOfAStudentNotFoundRegistersTheStudentFirst()
        {
            string name = "imp" + DateTime.Now.Ticks % 100000000;
            string zip = App.ResultZip("newkid", "#name:小新\r\n#unit:3_Unit 2\r\n#score:66\r\n#costtime:9\r\n#Ex01:Listening|40|26\r\n");
            App.Ui(() =>
            {
                Teacher teacher = App.TeacherWindow();
                ChooseFile(teacher, zip, false, reg =>
                {
                    // The form comes prefilled with the record's name; the test fills only the
                    // other fields and finishes.
                    App.Until(() => App.Get<PictureBox>(reg, "picBoxFinish").Enabled, "the lists");
                    Assert.Equal("小新", App.Get<TextBox>(reg, "txtTruename").Text);
                    App.Get<TextBox>(reg, "txtUsername").Text = name;
                    App.Get<TextBox>(reg, "txtPwdfirst").Text = "abc123";
                    App.Get<TextBox>(reg, "txtPwdsecond").Text = "abc123";
                    App.Get<ComboBox>(reg, "cbBoxGrade").SelectedIndex = 1;
                    App.Get<DateTimePicker>(reg, "dateTimePicker1").Value = new DateTime(2018, 6, 1);
                    App.Get<TextBox>(reg, "txtAnswer").Text = "苹果";
                    App.Click(reg, "btnFinishReg_Click");
                });
                App.Click(teacher, "btnImportRecord_Click");
                App.Until(() => Dialogs.Last.StartsWith("恭喜"), "the import");
            });
            DataRow student = new DataLayer().GetLoginInfo(name, "abc123", 1).Tables[0].Rows[0];
            // The registered student's id becomes the import's student, and the result is stored
            // under id\newkid.zip with total 40 from its one part; a costtime without a unit also
            // parses.
            Assert.Equal(new object[] { "小新", Program.offLineStudentId }, new[] { student["truename"], student["id"] });
            DataRow result = new DataLayer().GetUnitInfoByTeacherId(1, Program.ticketProtected).Tables[0].Select("studentid=" + student["id"]).Single();
            Assert.Equal(new object[] { "Unit 2", 66, 40, student["id"] + "\\newkid.zip" }, new[] { "unitname", "score", "total", "filepath" }.Select(c => result[c]));
        }

        [Fact]
        public void ViewListsTheTeachersClassesAndUnits()
        {
            App.Ui(() =>
            {
                Teacher teacher = App.TeacherWindow();
                // Before any receive, viewing says nothing has been received.
                App.Click(teacher, "btnViewRecord_Click");
                Assert.Contains("还没有收取", Dialogs.Last);
                App.Click(teacher, "btnReceive_Click");
                App.Until(() => Dialogs.Texts.Length > 1, "the receive");
                // Received classes are filtered by login name, so another name sees none and the
                // third message is again not-received.
                Program.userLoginName = "someone else";
                App.Click(teacher, "btnViewRecord_Click");
                Assert.Equal(3, Dialogs.Texts.Length);
                Assert.Contains("还没有收取", Dialogs.Last);
                Program.userLoginName = "wangli";
                App.Click(teacher, "btnViewRecord_Click");
                ViewStudentRecord view = App.Open<ViewStudentRecord>();
                ComboBox classes = App.Get<ComboBox>(view, "cbBoxClasses");
                ComboBox units = App.Get<ComboBox>(view, "cbBoxUnitName");
                Assert.Equal(new[] { "示例市实验学校>二年级>二（1）班", "示例市实验学校>二年级>二（2）班" },
                    ((DataTable)classes.DataSource).Rows.Cast<DataRow>().Select(r => r["classname"]));
                Assert.Equal(new[] { "Unit 1", "Unit 2" }, ((DataTable)units.DataSource).Rows.Cast<DataRow>().Select(r => r["unitname"]).Take(2));
                // Picking the second class reloads the unit list for it.
                classes.SelectedIndex = 1;
                Assert.Equal("Unit 1", ((DataTable)units.DataSource).Rows[0]["unitname"]);
                // The chosen class and unit are stored for the unit window, which then lists that
                // class's single result.
                App.Click(view, "btnView_Click");
                PerUnitInfo unit = App.Open<PerUnitInfo>();
                TeacherInfoSave tis = new TeacherInfoSave();
                Assert.Equal(new object[] { 2, "示例市实验学校>二年级>二（2）班", 3, "Unit 1" }, new object[] { tis.classid, tis.classname, tis.unitclassid, tis.unitname });
                Assert.Equal(1, App.Get<DataGridView>(unit, "dataGridView1").RowCount);
            });
        }
    }
}
