/*
 * Runs the folder customisation utility through its entry point, its executable and its private
 * search method. It marks data folders, named with a .d ending in any case, by writing a
 * [.ShellClassInfo] IconResource entry into their desktop.ini. /f marks every data folder below a
 * given folder, no switch or /? marks those below the Data folder of the customer home read from
 * the registry, and /all searches all fixed drives; bad switch combinations print one error line
 * and mark nothing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using Xunit;

namespace Tests.P045
{
    public class CustomizeFolderUtilityTests
    {
        const string Program = "Agilent.MSAcquisition.CustomizeFolderUtility.CustomizeFolderUtilityProgram, agtCustomizeFolderUtility";

        static string Ini(string folder)
        {
            string ini = Path.Combine(folder, "desktop.ini");
            return File.Exists(ini) ? File.ReadAllText(ini) : null;
        }

        [Fact]
        public void FolderSwitchMarksEveryDataFolderBelowIt()
        {
            string dir = TestUtil.TempDir(), tree = Path.Combine(dir, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "A.d", "inner.d"));
            Directory.CreateDirectory(Path.Combine(tree, "plain"));
            Directory.CreateDirectory(Path.Combine(tree, "sub", "C.d"));
            // A desktop.ini already present keeps its own sections when the entry is added.
            File.WriteAllText(Path.Combine(tree, "sub", "C.d", "desktop.ini"), "[ViewState]\r\nMode=\r\n");

            // A path holding "/" is taken for a switch, so the folder is named relative to the working folder.
            Assert.Equal("", TestUtil.RunExe("agtCustomizeFolderUtility.exe", dir, "/f tree"));
            foreach (string d in new[] { "A.d", "A.d/inner.d", "sub/C.d" })
                Assert.Matches(@"\[\.ShellClassInfo\]\s+IconResource=.+\.dll,0", Ini(Path.Combine(tree, d)));
            Assert.Contains("[ViewState]", Ini(Path.Combine(tree, "sub", "C.d")));
            Assert.Null(Ini(Path.Combine(tree, "plain")));
        }

        [Theory]
        [InlineData("")]
        [InlineData("/?")]
        public void NoSwitchOrHelpMarksTheCustomerHomeDataFolder(string help)
        {
            string key = (string)Type.GetType("Agilent.MSAcquisition.CustomizeFolderUtility.Globals, agtCustomizeFolderUtility")
                .GetField("AGTPIC_CUST_HOME_REGISTRY_SUBKEY").GetValue(null);
            // Home carries a trailing separator because "Data" is appended by plain concatenation;
            // the run folder sits two levels below Data.
            string home = TestUtil.TempDir() + "/", run = Path.Combine(home + "Data", "Batch", "Run1.d");
            Directory.CreateDirectory(run);
            TestUtil.SetRegistry(key, "CustomerHome", home);
            string output = TestUtil.RunMain(Program, help == "" ? new string[0] : new[] { help });
            // Usage text appears with /? and never without it, yet both runs go on to mark the
            // folder.
            Assert.Equal(help != "", output.Contains("agtCustomizeFolderUtility [/f folderpath] | [/all]"));
            Assert.Contains("IconResource=", Ini(run));
        }

        [Fact]
        public void DriveSearchFindsDataFoldersAnyCaseAndLogsTooLongPaths()
        {
            // The /all start walks every fixed drive of the machine; its recursive search is run on a tree made here.
            string dir = TestUtil.TempDir(), old = Environment.CurrentDirectory;
            // 22 segments of 200 letters after "deep" make a relative path of 4 + 22 × 201 = 4426
            // characters, created by mkdir -p from dir.
            string deep = "deep" + string.Concat(Enumerable.Repeat("/" + new string('a', 200), 22));
            Directory.CreateDirectory(Path.Combine(dir, "x", "One.d"));
            Directory.CreateDirectory(Path.Combine(dir, "Two.D"));
            Process.Start(new ProcessStartInfo("mkdir", "-p " + deep) { WorkingDirectory = dir, UseShellExecute = false }).WaitForExit();
            var utility = Activator.CreateInstance(Type.GetType("Agilent.MSAcquisition.CustomizeFolderUtility.CustomizeFolderUtility, agtCustomizeFolderUtility"));
            // The utility writes its log into the current folder, so the working folder is moved
            // to dir and restored afterwards.
            Environment.CurrentDirectory = dir;
            try
            {
                var found = (ArrayList)TestUtil.Call(utility, "SearchDirs", dir, ".d");
                ((StreamWriter)TestUtil.Get(utility, "m_streamWriter")).Close();
                // Sorted ordinally so the search order does not matter; Two.D matches the
                // lowercase ".d", and the deep branch holds no data folder.
                found.Sort(StringComparer.Ordinal);
                Assert.Equal(new object[] { Path.Combine(dir, "Two.D"), Path.Combine(dir, "x", "One.d") }, found.ToArray());
            }
            finally { Environment.CurrentDirectory = old; }
            // The overlong path is logged after " - " while the search still returns both data
            // folders.
            Assert.Contains(" - " + dir + "/deep/", File.ReadAllText(Path.Combine(dir, "CustomizeFolderUtilityLog.txt")));
            Process.Start("rm", "-rf " + dir).WaitForExit();
        }

        [Fact]
        public void WrongOrMissingSwitchesPrintTheCodesMessages()
        {
            var text = new ResourceManager("Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource", Type.GetType(Program).Assembly);
            string dir = TestUtil.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "R.d"));
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                // Each case's first word is the resource key of the expected message and the rest
                // are the arguments: an unknown switch, /f without a value, and repeated or
                // combined switches.
                foreach (var c in new[] { "INVALID_PARAM /x", "REQ_PARAM_VAL /f", "REQ_PARAM_VAL /f /all", "MANY_PARAMETERS /f R.d /all",
                                          "MANY_PARAMETERS /all /all", "MANY_PARAMETERS /? /?", "MANY_PARAMETERS /? /f R.d" })
                {
                    string[] words = c.Split(' ');
                    Assert.Equal("Error : " + text.GetString(words[0]) + Environment.NewLine, TestUtil.RunMain(Program, words.Skip(1).ToArray()));
                }
                Assert.StartsWith("Error : ", TestUtil.RunMain(Program, "/f", "Nope"));
            }
            finally { Environment.CurrentDirectory = old; }
            // No error run marked R.d, though it sits in the working folder.
            Assert.Null(Ini(Path.Combine(dir, "R.d")));
        }
    }
}
