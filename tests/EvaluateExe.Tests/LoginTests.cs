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

        /// <summary>A Login window past its load and disc check, with the given entries.</summary>
        static Login LoginAs(string name, string pwd, bool teacher)
        {
            Login login = new Login();
            login.UserType = 3;
            App.Call(login, "ReadGradeNumber");
            App.Get<TextBox>(login, "txtUserName").Text = name;
            App.Get<TextBox>(login, "txtPwd").Text = pwd;
            App.Get<RadioButton>(login, teacher ? "radioButton2" : "radioButton1").Checked = true;
            App.Click(login, "btnLogin_Click");
            return login;
        }

        static string[] Lines(string file)
        {
            return File.ReadAllLines(App.File(file), Encoding.GetEncoding("gb2312"));
        }

        static string PlayLog()
        {
            App.Until(() => File.Exists(App.File("play.log")), "play.log");
            return File.ReadAllText(App.File("play.log"));
        }

        [Fact]
        public void Job02_StudentLogsInOnlineAndTheLearningModuleStarts()
        {
            App.Ui(() =>
            {
                Login login = LoginAs("zhangsan", "123456", false);
                App.Until(() => login.IsDisposed, "the login window to close");
            });
            string[] log = Lines("logfiles.dat");
            Assert.Equal(new[] { "#type:1", "#id:1", "#name:张三", "#classname:二（1）班" }, log.Take(4));
            Assert.StartsWith("#logdate:", log[4]);
            Assert.Equal("#version:1", log[5]);
            Assert.Equal(new[] { "做得很好+Unit1", "+Unit2" }, Lines("stuunit.dat"));
            Assert.Equal("zhangsan", Registry.CurrentUser.OpenSubKey(@"Software\Ixrotor\Evaluate").GetValue("userName"));
            Assert.Equal("args", PlayLog().Trim());
            Assert.True(Program.isOnline);
            Assert.Empty(Dialogs.Texts);
        }

        [Fact]
        public void Job02_StudentOfAnotherSchoolYearGetsTheVolumeMessage()
        {
            App.Ui(() =>
            {
                Login login = LoginAs("sunqi", "123456", false);
                App.Until(() => login.IsDisposed, "the login window to close");
            });
            Assert.Contains("光盘册数", Dialogs.Last);
            Assert.False(File.Exists(App.File("play.log")));
        }

        [Fact]
        public void Job03_TeacherLogsInOnlineAndTheTeacherWindowOpens()
        {
            App.Ui(() =>
            {
                LoginAs("wangli", "wl2026", true);
                Teacher teacher = App.Open<Teacher>();
                Assert.True(App.Get<PictureBox>(teacher, "picBoxReceive").Enabled);
            });
            Assert.Equal("#type:2", Lines("logfiles.dat")[0]);
            Assert.Equal("#id:1", Lines("logfiles.dat")[1]);
            Assert.Equal(1, Program.userId);
            Assert.Equal("wangli", Program.userLoginName);
            Assert.False(string.IsNullOrEmpty(Program.ticketProtected));
            TeacherInfoSave tis = new TeacherInfoSave();
            Assert.Equal(new object[] { 1, "王丽", 3, 1 }, new object[] { tis.teacherid, tis.teachername, tis.grade, tis.schoolid });
            Assert.Empty(Dialogs.Texts);
        }

        [Fact]
        public void Job03_TeacherWithoutAClassGetsTheMessageAndADisabledWindow()
        {
            App.Ui(() =>
            {
                LoginAs("zhaoqiang", "zq2026", true);
                Teacher teacher = App.Open<Teacher>();
                Assert.False(App.Get<PictureBox>(teacher, "picBoxReceive").Enabled);
                Assert.False(App.Get<PictureBox>(teacher, "picBoxImport").Enabled);
                Assert.False(App.Get<PictureBox>(teacher, "picBoxView").Enabled);
            });
            Assert.Contains("还没有对应的班级", Dialogs.Last);
        }

        [Fact]
        public void Job04_WrongPasswordShowsTheErrorAndWritesNothing()
        {
            App.Ui(() =>
            {
                LoginAs("zhangsan", "wrong", false);
                App.Until(() => Dialogs.Texts.Length > 0, "the message");
            });
            Assert.StartsWith("错误!", Dialogs.Last);
            Assert.False(File.Exists(App.File("logfiles.dat")));
        }

        [Fact]
        public void Job05_EmptyEntries()
        {
            App.Ui(() => LoginAs("", "", false));
            Assert.Equal(new[] { "您的用户名或密码错误（为空）！" }, Dialogs.Texts);
            App.Ui(() =>
            {
                LoginAs("wangli", " ", true);
                Teacher teacher = App.Open<Teacher>();
                Assert.False(App.Get<PictureBox>(teacher, "picBoxReceive").Enabled);
            });
            Assert.Contains("继续登录只能进入学习模块", Dialogs.Last);
            Assert.Equal("#type:2", Lines("logfiles.dat")[0]);
        }

        [Fact]
        public void Job06_OfflineStudentStartsTheLearningModuleAndTeacherGetsTheWindow()
        {
            File.WriteAllText(App.File("modiurl.dat"), "#url:http://evaluate-server.invalid/evaluateweb/\r\n");
            App.Ui(() =>
            {
                Login login = LoginAs("zhangsan", "123456", false);
                App.Until(() => login.IsDisposed, "the login window to close");
            });
            Assert.Equal(new[] { "#type:1", "#id:0", "#name:zhangsan", "#classname:zhangsan" }, Lines("logfiles.dat").Take(4));
            Assert.Equal("args", PlayLog().Trim());
            App.Ui(() =>
            {
                LoginAs("wangli", "wl2026", true);
                App.Open<Teacher>();
            });
            Assert.Equal("#type:2", Lines("logfiles.dat")[0]);
            Assert.False(Program.isOnline);
        }
    }
}
