/*
 * Runs real shell scripts through the script manager against a temp customer home, which the
 * constructor registers and gives a default script configuration with a Timeout of 30. Scripts
 * report back by writing files into that home. The tests check the run information a script is
 * handed, per-script timeouts, and errors that come from results or from a missing script.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Agilent.MSAcquisition.ScriptManager;
using Xunit;

namespace Tests.P070
{
    /// <summary>Runs real shell scripts through the script manager; needs MONO_IOMAP=all as .ci/run sets (the code builds backslash paths).</summary>
    [Collection("Registry")]
    public class ScriptManagerTests
    {
        // The customer home key path is read from the part's own constants.
        static readonly string Key = (string)typeof(CAgtScriptManager).Assembly
            .GetType("Agilent.MSAcquisition.GlobalConstants").GetField("AGTPIC_AGILENT_MASSHUNTER").GetValue(null);
        readonly string home = TestUtil.TempDir(), acq;

        public ScriptManagerTests()
        {
            TestUtil.SetRegistry(Key, "CustomerHome", home);
            acq = Path.Combine(home, "Scripts", "Acq");
            // Per-script configuration lives in a folder named by the installed UI culture's
            // three-letter Windows language name, which is where the timeout test writes slow.xml.
            Directory.CreateDirectory(Path.Combine(acq, "config", CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName));
            Directory.CreateDirectory(Path.Combine(home, "configuration", "system", "default"));
            File.WriteAllText(Path.Combine(home, "configuration", "system", "default", "script_config.xml"), "<ScriptConfig><Timeout>30</Timeout></ScriptConfig>");
        }

        /// <summary>Writes an executable shell script into the customer home's Scripts/Acq folder.</summary>
        string Script(string name, string body)
        {
            string path = Path.Combine(acq, name);
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        static IAgtScriptManager Manager()
        {
            IAgtScriptManager m = new CAgtScriptManager();
            // The driver ID prefixes the name of each run's work folder, which gives the D1_ the
            // first test checks.
            m.SetScriptDriverID("D1");
            return m;
        }

        [Fact]
        public void RunsARelativeScriptWithItsWorkFolderHoldingScriptAndSampleInformation()
        {
            // The script's first argument is its work folder, so it copies the run information out
            // and records the folder path, because the folder no longer exists after the run.
            Script("copy.sh", "cp \"$1/SCP_RunInfo.xml\" \"" + home + "/seen.xml\"; echo \"$1\" > \"" + home + "/arg.txt\"");
            Manager().ExecuteScript("copy.sh", "SCP_Standby", "a,b", new string[,] { { "Sample ID", "S1" } });

            string folder = File.ReadAllText(Path.Combine(home, "arg.txt")).Trim();
            Assert.StartsWith("D1_", Path.GetFileName(folder));
            Assert.False(Directory.Exists(folder));
            // Newlines and spaces are dropped so only structure and values are compared; the
            // Sample ID pair ends up as the Identifier.
            Assert.Equal("<RunInfo><ScriptInfo><ScriptToRun>SCP_Standby</ScriptToRun><Parameters>a,b</Parameters></ScriptInfo>" +
                "<SampleInfo><Identifier>S1</Identifier></SampleInfo></RunInfo>",
                File.ReadAllText(Path.Combine(home, "seen.xml")).Replace("\n", "").Replace(" ", ""));
        }

        [Fact]
        public void KillsAScriptPastItsConfiguredTimeoutAsWarningOrError()
        {
            // exec makes the sleep keep the recorded PID, so its end can be checked in /proc.
            Script("slow.sh", "echo $$ > \"" + home + "/pid\"; exec sleep 30");
            string config = Path.Combine(acq, "config", CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName, "slow.xml");
            File.WriteAllText(config, "<ScriptConfigInfo><Timeout>1</Timeout><ErrorOnTimeOut>false</ErrorOnTimeOut></ScriptConfigInfo>");
            var e = Assert.Throws<COMException>(() => Manager().ExecuteScript("slow.sh", "SCP_Standby", null, new string[0, 2]));
            Assert.Equal(unchecked((int)0x800403F9), e.ErrorCode);
            string stat = "/proc/" + File.ReadAllText(Path.Combine(home, "pid")).Trim() + "/stat";
            // Killed means the process shows state Z (a zombie) in its stat file, or the file is
            // gone, within two seconds.
            Assert.True(SpinWait.SpinUntil(() => { try { return File.ReadAllText(stat).Contains(") Z "); } catch (IOException) { return true; } }, 2000));

            // The ScriptList form picks the entry whose Name equals the script to run;
            // ErrorOnTimeOut true gives a different code and this message.
            File.WriteAllText(config, "<ScriptList><Script><Name>SCP_Standby</Name><Timeout>1</Timeout><ErrorOnTimeOut>true</ErrorOnTimeOut></Script></ScriptList>");
            e = Assert.Throws<COMException>(() => Manager().ExecuteScript("slow.sh", "SCP_Standby", null, new string[0, 2]));
            Assert.Equal(unchecked((int)0x800403F8), e.ErrorCode);
            Assert.Equal("Script Execution Timed Out", e.Message);
        }

        [Fact]
        public void ScriptErrorResultAndMissingScriptReachTheCaller()
        {
            string path = Script("fail.sh", "echo '<ScriptResults><Status>Error</Status><ErrorMessage>pump not ready</ErrorMessage></ScriptResults>' > \"$1/SCP_Results.xml\"");
            // Here the script is named by its folder and a backslash, not by its bare name; the
            // Error status in SCP_Results.xml surfaces as an ArgumentException carrying its
            // message.
            var e = Assert.Throws<ArgumentException>(() => Manager().ExecuteScript(Path.GetDirectoryName(path) + "\\fail.sh", "s", null, new string[0, 2]));
            Assert.Equal("pump not ready", e.Message);

            var m = Assert.Throws<FileNotFoundException>(() => Manager().ExecuteScript("none.sh", "s", null, new string[0, 2]));
            Assert.StartsWith("Script File Not Found", m.Message);
        }
    }
}
