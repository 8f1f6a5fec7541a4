/*
 * End-to-end login tests that drive the real Login and Teacher windows on the UI thread through
 * App. After each login they check the data files, the registry value, the static Program fields
 * and the message boxes that the login leaves behind. xUnit creates a new LoginTests per test, so
 * the constructor's App.Reset runs before every test. Pointing modiurl.dat at a host under the
 * reserved .invalid domain, which never resolves, sends the program down its offline path.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace EvaluateExe.Tests
{
    public class LoginTests
    {
        public LoginTests() { App.Reset(); }

        [Fact]
        public void StudentLogsInOnlineAndTheLearningModuleStarts()
        {
            App.Ui(() =>
            {
                Login login = App.LoginAs("zhangsan", "123456", false);
                App.Until(() => login.IsDisposed, "the login window to close");
            });
            string[] log = App.Lines("logfiles.dat");
            // The first lines of logfiles.dat are #type (1 for a student, 2 for a teacher), #id,
            // #name and #classname, followed by #logdate and #version.
            Assert.Equal(new[] { "#type:1", "#id:1", "#name:张三", "#classname:二（1）班" }, log.Take(4));
            Assert.StartsWith("#logdate:", log[4]);
            Assert.Equal("#version:1", log[5]);
            // Each stuunit.dat line is the evaluation text, then '+', then the unit name. A unit
            // with no evaluation starts with '+'.
            Assert.Equal(new[] { "做得很好+Unit1", "+Unit2" }, App.Lines("stuunit.dat").Take(2));
            Assert.Equal("zhangsan", Registry.CurrentUser.OpenSubKey(@"Software\Ixrotor\Evaluate").GetValue("userName"));
            // PlayLog reading "args" is the evidence that the learning module was launched.
            Assert.Equal("args", App.PlayLog().Trim());
            Assert.True(Program.isOnline);
            Assert.Empty(Dialogs.Texts);
        }

        [Fact]
        public void StudentOfAnotherSchoolYearGetsTheVolumeMessage()
        {
            App.Ui(() =>
            {
                Login login = App.LoginAs("sunqi", "123456", false);
                App.Until(() => login.IsDisposed, "the login window to close");
            });
            // play.log is never written, which shows that the learning module did not start for
            // this student.
            Assert.Contains("光盘册数", Dialogs.Last);
            Assert.False(File.Exists(App.File("play.log")));
        }

        [Fact]
        public void TeacherLogsInOnlineAndTheTeacherWindowOpens()
        {
            App.Ui(() =>
            {
                App.LoginAs("wangli", "wl2026", true);
                Teacher teacher = App.Open<Teacher>();
                // picBoxReceive is enabled here because this teacher has classes; the next test
                // shows it disabled for a teacher without any.
                Assert.True(App.Get<PictureBox>(teacher, "picBoxReceive").Enabled);
            });
            Assert.Equal("#type:2", App.Lines("logfiles.dat")[0]);
            Assert.Equal("#id:1", App.Lines("logfiles.dat")[1]);
            Assert.Equal(1, Program.userId);
            Assert.True(Program.isOnline);
            Assert.Equal("wangli", Program.userLoginName);
            Assert.False(string.IsNullOrEmpty(Program.ticketProtected));
            TeacherInfoSave tis = new TeacherInfoSave();
            // The static login values are read through a fresh instance, which shows the login
            // filled them.
            Assert.Equal(new object[] { 1, "王丽", 3, 1 }, new object[] { tis.teacherid, tis.teachername, tis.grade, tis.schoolid });
            Assert.Empty(Dialogs.Texts);
        }

        [Fact]
        public void TeacherWithoutAClassGetsTheMessageAndADisabledWindow()
        {
            App.Ui(() =>
            {
                App.LoginAs("zhaoqiang", "zq2026", true);
                Teacher teacher = App.Open<Teacher>();
                Assert.False(App.Get<PictureBox>(teacher, "picBoxReceive").Enabled);
                Assert.False(App.Get<PictureBox>(teacher, "picBoxImport").Enabled);
                Assert.False(App.Get<PictureBox>(teacher, "picBoxView").Enabled);
            });
            Assert.Contains("还没有对应的班级", Dialogs.Last);
        }

        [Fact]
        public void WrongPasswordShowsTheErrorAndWritesNothing()
        {
            App.Ui(() =>
            {
                App.LoginAs("zhangsan", "wrong", false);
                App.Until(() => Dialogs.Texts.Length > 0, "the message");
            });
            Assert.StartsWith("错误!", Dialogs.Last);
            // A failed login must not create logfiles.dat.
            Assert.False(File.Exists(App.File("logfiles.dat")));
        }

        [Fact]
        public void EmptyEntries()
        {
            // Empty entries give exactly this one message and no other dialog.
            App.Ui(() => App.LoginAs("", "", false));
            Assert.Equal(new[] { "您的用户名或密码错误（为空）！" }, Dialogs.Texts);
            App.Ui(() =>
            {
                // A blank teacher password still opens the Teacher window, but with a warning that
                // only the learning module is available, and with the receive button disabled.
                App.LoginAs("wangli", " ", true);
                Teacher teacher = App.Open<Teacher>();
                Assert.False(App.Get<PictureBox>(teacher, "picBoxReceive").Enabled);
            });
            Assert.Contains("继续登录只能进入学习模块", Dialogs.Last);
            Assert.Equal("#type:2", App.Lines("logfiles.dat")[0]);
        }

        [Fact]
        public void OfflineStudentStartsTheLearningModuleAndTeacherGetsTheWindow()
        {
            File.WriteAllText(App.File("modiurl.dat"), "#url:http://evaluate-server.invalid/evaluateweb/\r\n");
            App.Ui(() =>
            {
                Login login = App.LoginAs("zhangsan", "123456", false);
                App.Until(() => login.IsDisposed, "the login window to close");
            });
            // Offline, the student is logged with id 0, and the typed user name is used for both
            // the name and the class name.
            Assert.Equal(new[] { "#type:1", "#id:0", "#name:zhangsan", "#classname:zhangsan" }, App.Lines("logfiles.dat").Take(4));
            Assert.Equal("args", App.PlayLog().Trim());
            App.Ui(() =>
            {
                App.LoginAs("wangli", "wl2026", true);
                App.Open<Teacher>();
            });
            Assert.Equal("#type:2", App.Lines("logfiles.dat")[0]);
            // The teacher login after the offline student still writes a type-2 log line while
            // isOnline stays false.
            Assert.False(Program.isOnline);
        }
    }
}
