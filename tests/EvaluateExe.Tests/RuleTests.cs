/*
 * Checks how the server host is read from modiurl.dat, what an offline import returns, and how a
 * unit without results or a grade without classes disables the next step. It also checks that
 * unpacking refuses an entry leaving its folder.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace EvaluateExe.Tests
{
    /// <summary>The rules and error paths that the program's work rests on.</summary>
    public class RuleTests
    {
        public RuleTests() { App.Reset(); }

        [Fact]
        public void ServerHostIsTakenFromModiurl()
        {
            Login login = new Login();
            // The host is cut out of the url, dropping scheme, port and path, and a #type line
            // before #url is skipped; without the file the built-in host is used.
            File.WriteAllText(App.File("modiurl.dat"), "#url:http://evaluate.example:8080/web/\r\n");
            Assert.Equal("evaluate.example", App.Get(login, "RenlenexURL"));
            File.WriteAllText(App.File("modiurl.dat"), "#type:1\r\n#url:http://evaluate.example/web/\r\n");
            Assert.Equal("evaluate.example", App.Get(login, "RenlenexURL"));
            File.Delete(App.File("modiurl.dat"));
            Assert.Equal("mail.ixrotor.example", App.Get(login, "RenlenexURL"));
        }

        [Fact]
        public void ImportOfflineStoresNothing()
        {
            Program.isOnline = false;
            // Offline, ReadAllResult returns -1 even though neither the record nor the zip exists.
            Assert.Equal(-1, new UploadResult().ReadAllResult(App.File("temp\\none\\record.txt"), 1, App.File("none.zip")));
        }

        [Fact]
        public void UnitWithoutResultsSaysSoAndDisablesAnalysisAndExport()
        {
            App.Ui(() =>
            {
                App.UnitWindow();
                TeacherInfoSave tis = new TeacherInfoSave();
                // Unit 3 of class 999 has no results, so the window says so and disables analysis
                // and export.
                tis.unitclassid = 999;
                tis.unitname = "Unit 3";
                PerUnitInfo unit = new PerUnitInfo();
                unit.Show();
                Assert.Equal("本单元尚未有任何记录", Dialogs.Last);
                Assert.False(App.Get<PictureBox>(unit, "picBoxAnalysis").Enabled);
                Assert.False(App.Get<PictureBox>(unit, "picBoxSave").Enabled);
            });
        }

        [Fact]
        public void ViewShowsOnlyClassesOfTheDiscsSchoolYear()
        {
            App.Ui(() =>
            {
                Teacher teacher = App.TeacherWindow();
                App.Click(teacher, "btnReceive_Click");
                App.Until(() => Dialogs.Texts.Length > 0, "the receive");
                // After a receive, a grade with none of the teacher's classes leaves the view
                // disabled with the no-class message; a grade that is not a number gives a read
                // error instead.
                File.WriteAllText(App.File("grade.dat"), "#grade:9\r\n");
                App.Click(teacher, "btnViewRecord_Click");
                ViewStudentRecord view = App.Open<ViewStudentRecord>();
                Assert.Equal("抱歉，数据显示还没有您所教本年级的班级成绩。", App.Get<Label>(view, "lblMessage").Text);
                Assert.False(App.Get<PictureBox>(view, "picBoxView").Enabled);
                App.Click(view, "btnReturn_Click");
                File.WriteAllText(App.File("grade.dat"), "#grade:三\r\n");
                App.Click(App.Open<Teacher>(), "btnViewRecord_Click");
                Assert.Equal("读取数据时出错", Dialogs.Last);
                Assert.False(App.Get<PictureBox>(App.Open<ViewStudentRecord>(), "picBoxView").Enabled);
            });
        }

        [Fact]
        public void UnzipRefusesAnEntryOutsideItsFolder()
        {
            string zip = App.File("evil.zip");
            using (ZipOutputStream zs = new ZipOutputStream(File.Create(zip)))
            {
                // The entry name starts with ../ and so points above the target folder; UnZip must
                // throw and write nothing there.
                zs.PutNextEntry(new ZipEntry("../evil.txt"));
                zs.Write(new byte[] { 1 }, 0, 1);
            }
            Assert.Throws<ZipException>(() => new Zip().UnZip(zip, App.File("temp\\evil\\")));
            Assert.False(File.Exists(App.File("temp\\evil.txt")));
        }
    }
}
