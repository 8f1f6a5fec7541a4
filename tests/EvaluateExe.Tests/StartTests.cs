/*
 * Runs Main without the disc and expects exactly one message, the refusal, before Main returns.
 */
using System;
using Xunit;

namespace EvaluateExe.Tests
{
    public class StartTests
    {
        public StartTests() { App.Reset(); }

        [Fact]
        public void StartWithoutTheGenuineDiscShowsTheRefusalAndEnds()
        {
            App.Ui(() => App.Call(typeof(Program), "Main"));
            Assert.Equal(new[] { "请将正版光盘放入光驱。" }, Dialogs.Texts);
        }
    }
}
