/*
 * Registers a new student through the register window, which the login window opens modally, so
 * the whole walk runs inside the dialog hook. The walk moves through the form's checks one field
 * at a time, then reads the stored row back from the server.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvaluateExe.Tests
{
    public class RegTests
    {
        public RegTests() { App.Reset(); }

        [Fact]
        public void RegisterChecksEachFieldAndStoresAValidStudent()
        {
            // The tick suffix gives a user name no earlier run has stored, since a taken name is
            // refused.
            string name = "reg" + DateTime.Now.Ticks % 100000000;
            Exception failed = null;
            // A failed assertion inside the modal window is caught and the window closed, or
            // ShowDialog would never return; the failure is rethrown after the click.
            Dialogs.OnDialog = f => { try { Register((Reg)f, name); } catch (Exception e) { failed = e; f.Close(); } };
            // The register window opens as the Login window's 注册 opens it: modal.
            App.Ui(() => App.Click(new Login(), "btnReg_Click"));
            if (failed != null) throw new Exception(failed.Message, failed);
            DataTable info = new DataLayer().GetLoginInfo(name, "abc123", 1).Tables[0];
            // The student lands in the first class of the grade picked below: 二（1）班, class id 1.
            Assert.Equal(new object[] { "新同学", 1, "二（1）班" }, new[] { "truename", "classid", "classname" }.Select(c => info.Rows[0][c]));
        }

        static void Register(Reg reg, string name)
        {
            PictureBox finish = App.Get<PictureBox>(reg, "picBoxFinish");
            // Waits until the finish picture is enabled, which the test takes as the lists being
            // loaded.
            App.Until(() => finish.Enabled, "the lists");
            Assert.Equal(19, App.Get<ComboBox>(reg, "cbBoxPro").SelectedValue);
            Assert.Equal(202, App.Get<ComboBox>(reg, "cbBoxCity").SelectedValue);
            Assert.Equal(1956, App.Get<ComboBox>(reg, "cbBoxArea").SelectedValue);
            Assert.Equal("示例市实验学校", App.Get<ComboBox>(reg, "cbBoxSchool").Text);
            ComboBox grade = App.Get<ComboBox>(reg, "cbBoxGrade");
            Assert.Equal("三年级", grade.Text);

            // Returns the newest message if the click raised one, else null, by comparing the
            // dialog count before and after.
            Func<string> finishClick = () => { int n = Dialogs.Texts.Length; App.Click(reg, "btnFinishReg_Click"); return Dialogs.Texts.Length > n ? Dialogs.Last : null; };
            TextBox user = App.Get<TextBox>(reg, "txtUsername");
            Assert.StartsWith("请填写您的用户名", finishClick());
            user.Text = "zhangsan";
            App.Call(reg, "txtUsername_Leave", reg, EventArgs.Empty);
            Assert.Equal("*已存在", App.Get<Label>(reg, "lblError").Text);
            // While the name is marked as taken, finishing shows no message at all.
            Assert.Null(finishClick());
            user.Text = name;
            App.Get<TextBox>(reg, "txtPwdfirst").Text = "abc123";
            App.Get<TextBox>(reg, "txtPwdsecond").Text = "abc124";
            // Each refusal below is cleared one field at a time, so the messages reveal the order
            // of the checks: passwords, real name, class, birthday, question, answer.
            Assert.Equal("请检查两次密码是否一致", finishClick());
            App.Get<TextBox>(reg, "txtPwdsecond").Text = "abc123";
            Assert.Equal("请填写真实姓名", finishClick());
            App.Get<TextBox>(reg, "txtTruename").Text = "新同学";
            Assert.Equal("请选择您所在的班级", finishClick());
            // Picking the second grade refills the class list and leaves a class selected, since
            // the next click moves on to the birthday.
            grade.SelectedIndex = 1;
            Assert.Equal("二（2）班", ((DataTable)App.Get<ComboBox>(reg, "cbBoxClass").DataSource).Rows[1]["name"]);
            DateTimePicker birthday = App.Get<DateTimePicker>(reg, "dateTimePicker1");
            birthday.Value = DateTime.Today;
            Assert.Equal("请正确选择您的生日", finishClick());
            birthday.Value = new DateTime(2018, 6, 1);
            App.Get<ComboBox>(reg, "cbBoxQues").Text = "";
            Assert.Equal("请填写密码保护问题", finishClick());
            App.Get<ComboBox>(reg, "cbBoxQues").Text = "你最喜欢吃什么？";
            Assert.Equal("请填写密码保护问题的答案", finishClick());
            App.Get<TextBox>(reg, "txtAnswer").Text = "苹果";
            // With the server off, leaving the name field reports the lost connection and
            // finishing fails; with it back, the form confirms and disposes itself.
            App.Server(false);
            App.Call(reg, "txtUsername_Leave", reg, EventArgs.Empty);
            Assert.StartsWith("无法连接到服务器", Dialogs.Last);
            Assert.StartsWith("注册失败", finishClick());
            App.Server(true);
            Assert.StartsWith("请核对您的注册信息是否正确", finishClick());
            Assert.True(reg.IsDisposed);
        }
    }
}
