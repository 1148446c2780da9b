using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.P003
{
    public class KillProcessTests
    {
        static string RunMain(Type program, params string[] args)
        {
            var output = new StringWriter();
            var old = Console.Out;
            Console.SetOut(output);
            try { program.GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { args }); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }

        [Fact]
        public void EndsEveryProcessOfTheNameWithOrWithoutExe()
        {
            string exe = Path.Combine(Path.GetTempPath(), "zzkilltest" + Guid.NewGuid().ToString("N").Substring(0, 6));
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            var first = Process.Start(exe, "60");
            var second = Process.Start(exe, "60");
            string name = Path.GetFileName(exe);
            Type program = Type.GetType("Kill_Process.Program, KillProcess");

            string text = RunMain(program, name + ".exe");

            Assert.True(first.WaitForExit(5000) && second.WaitForExit(5000));
            Assert.Equal(2, text.Split(new[] { "Killed: " + name + ".exe" }, StringSplitOptions.None).Length - 1);
            File.Delete(exe);
        }

        [Fact]
        public void NoArgumentPrintsTheError()
        {
            string text = RunMain(Type.GetType("Kill_Process.Program, KillProcess"));
            Assert.Contains("IndexOutOfRangeException", text);
        }
    }
}
