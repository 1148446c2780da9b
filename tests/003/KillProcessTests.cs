/*
 * Checks the Kill_Process program, run in-process through TestUtil.RunMain. Its targets are copies
 * of /bin/sleep under a random name, so only the test's own processes match. The program must end
 * every process of that name whether it is given with ".exe" or ".EXE". It prints one "Killed:"
 * line per process, and with no argument it prints an IndexOutOfRangeException.
 */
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
            if (!File.Exists(exe))
            {
                // A copy is made once per folder, and later calls reuse it. chmod makes the copy
                // executable before it is started.
                File.Copy("/bin/sleep", exe);
                Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            }
            // Sleeps 60 seconds, so the process outlives the test unless it is killed.
            var process = Process.Start(exe, "60");
            // A process takes its name only once it runs the program: a kill by name before that misses it.
            for (int i = 0; i < 100 && Array.TrueForAll(Process.GetProcessesByName(name), p => p.Id != process.Id); i++)
                System.Threading.Thread.Sleep(100);
            return process;
        }

        [Fact]
        public void EndsEveryProcessOfTheNameWithOrWithoutExe()
        {
            string dir = TestUtil.TempDir();
            // "zzkill" plus six random hex characters keeps the name clear of any other running
            // process.
            string name = "zzkill" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var first = StartSleeper(dir, name);
            var second = StartSleeper(dir, name);

            string text = TestUtil.RunMain("Kill_Process.Program, KillProcess", name + ".exe");

            Assert.True(first.WaitForExit(5000) && second.WaitForExit(5000));
            // Splitting on the text and subtracting one counts its occurrences. Two sleepers give
            // two "Killed:" lines, each showing the name as it was passed.
            Assert.Equal(2, text.Split(new[] { "Killed: " + name + ".exe" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void EndsTheProcessWhenTheExtensionIsGivenInUpperCase()
        {
            string name = "zzkill" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var process = StartSleeper(TestUtil.TempDir(), name);
            try
            {
                string text = TestUtil.RunMain("Kill_Process.Program, KillProcess", name + ".EXE");

                Assert.True(process.WaitForExit(5000), text);
                Assert.Contains("Killed: " + name + ".EXE", text);
            }
            finally
            {
                // A sleeper the program missed is ended here, so it does not run on for its 60
                // seconds.
                if (!process.HasExited) process.Kill();
            }
        }

        [Fact]
        public void NoArgumentPrintsTheError()
        {
            // With no argument, the program's output carries the exception name.
            Assert.Contains("IndexOutOfRangeException", TestUtil.RunMain("Kill_Process.Program, KillProcess"));
        }
    }
}
