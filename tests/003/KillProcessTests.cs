using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.P003
{
    public class KillProcessTests
    {
        internal static Process StartSleeper(string dir, string name)
        {
            string exe = Path.Combine(dir, name);
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            return Process.Start(exe, "60");
        }

        [Fact]
        public void EndsEveryProcessOfTheNameWithOrWithoutExe()
        {
            string dir = TestUtil.TempDir();
            string name = "zzkill" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var first = StartSleeper(dir, name);
            var second = Process.Start(Path.Combine(dir, name), "60");

            string text = TestUtil.RunMain("Kill_Process.Program, KillProcess", name + ".exe");

            Assert.True(first.WaitForExit(5000) && second.WaitForExit(5000));
            Assert.Equal(2, text.Split(new[] { "Killed: " + name + ".exe" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void NoArgumentPrintsTheError()
        {
            Assert.Contains("IndexOutOfRangeException", TestUtil.RunMain("Kill_Process.Program, KillProcess"));
        }
    }
}
