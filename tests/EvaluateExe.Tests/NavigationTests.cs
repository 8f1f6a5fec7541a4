/*
 * Drives the teacher's windows through their return and exit pictures, checking that each click
 * disposes the window it came from. It then checks that packing a unit folder writes the zip
 * beside it. xUnit builds a new instance per test, so App.Reset runs before each one.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace EvaluateExe.Tests
{
    public class NavigationTests
    {
        public NavigationTests() { App.Reset(); }

        [Fact]
        public void ReturnPicturesOpenTheirWindowsAndExitEnds()
        {
            App.Ui(() =>
            {
                // Each step names the window type expected to be showing after the previous click,
                // so the chain also proves where each return leads: detail and other-class back to
                // the unit window, unit back to the record view, and view back to the teacher
                // window.
                App.Click(App.UnitWindow(), "btnAnalysis_Click");
                PerSubjectDetail detail = App.Open<PerSubjectDetail>();
                App.Click(detail, "btnReturn_Click");
                Assert.True(detail.IsDisposed);
                App.Click(App.Open<PerUnitInfo>(), "btnViewOther_Click");
                OtherClassCount other = App.Open<OtherClassCount>();
                App.Click(other, "btnReturn_Click");
                Assert.True(other.IsDisposed);
                PerUnitInfo unit = App.Open<PerUnitInfo>();
                App.Click(unit, "btnReturn_Click");
                Assert.True(unit.IsDisposed);
                ViewStudentRecord view = App.Open<ViewStudentRecord>();
                App.Click(view, "btnReturn_Click");
                Assert.True(view.IsDisposed);
                App.Open<Teacher>();
            });
            App.UiAlone(() =>
            {
                // A fresh teacher window is used, so after exit no form at all may remain.
                Teacher teacher = new Teacher();
                teacher.Show();
                App.Click(teacher, "btnExit_Click");
                Assert.True(teacher.IsDisposed);
                Assert.Empty(App.Forms());
            });
        }

        [Fact]
        public void ZipFilePacksTheUnitFolderBesideIt()
        {
            // The log gives userdata\zs\Unit3\ as the unit path, and the zip is expected at
            // userdata\zs\Unit3.zip, beside that folder; unpacking it must give the gb2312 record
            // back intact.
            File.WriteAllText(App.File("logfiles.dat"), "#type:1\r\n#unitpath:userdata\\zs\\Unit3\\\r\n", Encoding.GetEncoding("gb2312"));
            Directory.CreateDirectory(App.File("userdata\\zs\\Unit3"));
            File.WriteAllText(App.File("userdata\\zs\\Unit3\\record.txt"), "#name:张三\r\n", Encoding.GetEncoding("gb2312"));
            string zip = new UploadResult().ZipFile();
            Assert.Equal(Path.GetFullPath(App.File("userdata\\zs\\Unit3.zip")), Path.GetFullPath(zip));
            new Zip().UnZip(zip, App.File("temp\\check\\"));
            Assert.Equal("#name:张三", App.Lines("temp\\check\\record.txt")[0]);

            // A unit path whose folder does not exist yields an empty string; this ASCII content
            // reads the same in either encoding.
            File.WriteAllText(App.File("logfiles.dat"), "#type:1\r\n#unitpath:userdata\\none\\Unit9\\\r\n");
            Assert.Equal("", new UploadResult().ZipFile());
        }
    }
}
