/*
 * Exercises the Qual method tab and its reader/writer. Saving copies qualitative.xml from the
 * chosen method folder into the acquisition method's DaMethod/Qual folder and writes the
 * automation flag to info.xml and the link-or-copy option to method.xml; loading reads both back
 * into the controls. The tab is driven through its interface in the order Init, then NewMethodInfo
 * or LoadMethodInfo, then SaveMethodInfo, with private controls reached by name through
 * TestUtil.Get. The Registry collection keeps these tests from running in parallel with other
 * tests of that collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.RalveZo;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Xunit;

namespace Tests.P043
{
    [Collection("Registry")]
    public class MethodDAQualTests
    {
        /// <summary>A Qual DA method folder: DaMethod/Qual/qualitative.xml with the given text.</summary>
        internal static string QualMethod(string folder, string text)
        {
            TestUtil.Write(Path.Combine(folder, "DaMethod", "Qual", "qualitative.xml"), text);
            return folder;
        }

        /// <summary>
        /// A control of another type fails here with InvalidCastException.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)TestUtil.Get(o, name); }

        static string Read(string file, string xpath)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            // SelectSingleNode gives null when nothing matches, so a missing element fails with
            // NullReferenceException instead of yielding empty text.
            return doc.SelectSingleNode(xpath).InnerText;
        }

        [Fact]
        public void TabCopiesTheChosenQualMethodIntoTheAcquisitionMethodAndLoadsItBack()
        {
            string dir = TestUtil.TempDir();
            string source = QualMethod(Path.Combine(dir, "Qual1.m"), "<Qual id='1'/>");
            string method = Path.Combine(dir, "Acq.m");
            using (var ui = new MethodDAQualUI())
            {
                ITallalorMethodDAUI tab = ui;
                tab.Init();
                tab.NewMethodInfo();
                Assert.True(tab.IsDirty());
                // The checkbox becomes WorklistAutomation 1 in info.xml, and the copy button
                // becomes MethodOption Copy in method.xml.
                Field<CheckBox>(ui, "chkQualAutomation").Checked = true;
                Field<RadioButton>(ui, "rdbCopyOption").Checked = true;
                // The path names the source method folder; the tab copies
                // DaMethod/Qual/qualitative.xml from inside it.
                Field<TextBox>(ui, "txtMethodPath").Text = source;
                Assert.True(tab.IsConsistent());

                tab.SaveMethodInfo(method);
                Assert.False(tab.IsDirty());
            }
            Assert.Equal("<Qual id='1'/>", File.ReadAllText(Path.Combine(method, "DaMethod", "Qual", "qualitative.xml")));
            Assert.Equal("1", Read(Path.Combine(method, "DaMethod", "Qual", "info.xml"), "//WorklistAutomation"));
            Assert.Equal("Copy", Read(Path.Combine(method, "DaMethod", "Qual", "method.xml"), "//MethodOption"));

            using (var ui = new MethodDAQualUI())
            {
                ITallalorMethodDAUI tab = ui;
                tab.Init();
                tab.LoadMethodInfo(method);
                Assert.True(Field<CheckBox>(ui, "chkQualAutomation").Checked);
                Assert.True(Field<RadioButton>(ui, "rdbCopyOption").Checked);
                Assert.True(tab.IsConsistent());
                Assert.False(tab.IsDirty());
                Assert.Equal(53000, tab.GetCurrentHelpTopicId());
            }
        }

        [Fact]
        public void ReaderWritesDefaultsAndAnOlderInfoLayoutIsCarriedOver()
        {
            string method = TestUtil.TempDir();
            ITallalorMethodDARW rw = new MethodDAQualRW();
            // No info.xml: the defaults (automation off, linked, no method).
            rw.LoadMethodInfo(method);
            rw.SaveMethodInfo(method);
            // Defaults are written even when nothing was loaded, under AutomationInfo and
            // MethodInfo elements.
            Assert.Equal("0", Read(Path.Combine(method, "DaMethod", "Qual", "info.xml"), "//AutomationInfo/WorklistAutomation"));
            Assert.Equal("Link", Read(Path.Combine(method, "DaMethod", "Qual", "method.xml"), "//MethodInfo/MethodOption"));

            // An info.xml of the older layout (no AutomationInfo) and no method.xml: the automation value is kept, the option is Copy.
            string old = TestUtil.TempDir();
            TestUtil.Write(Path.Combine(old, "DaMethod", "Qual", "info.xml"), "<Info><WorklistAutomation>1</WorklistAutomation></Info>");
            rw = new MethodDAQualRW();
            // The older layout keeps WorklistAutomation directly under its root; the value carries
            // over, and with method.xml absent the option reads Copy, not the Link a fresh folder
            // gets.
            rw.LoadMethodInfo(old);
            string value;
            rw.GetMethodInfoField("WorklistAutomation", out value);
            Assert.Equal("1", value);
            rw.GetMethodInfoField("MethodOption", out value);
            Assert.Equal("Copy", value);
            rw.GetMethodInfoField("MethodMessage", out value);
            Assert.Equal(old, value);
        }

        [Fact]
        public void FieldsAreUpdatedInInfoOrMethodAndUnknownOnesFail()
        {
            ITallalorMethodDARW rw = new MethodDAQualRW();
            rw.LoadMethodInfo(TestUtil.TempDir());
            // Fields are routed by name: ChangeToMethod lands in the method XML that GetMethodInfo
            // returns, while WorklistAutomation stays out of it.
            rw.UpdateMethodInfoField("WorklistAutomation", "1");
            rw.UpdateMethodInfoField("ChangeToMethod", "/m/Other.m");
            string value;
            rw.GetMethodInfoField("ChangeToMethod", out value);
            Assert.Equal("/m/Other.m", value);
            Assert.Contains("<ChangeToMethod>/m/Other.m</ChangeToMethod>", rw.GetMethodInfo());
            Assert.DoesNotContain("WorklistAutomation", rw.GetMethodInfo());
            // An unknown name throws NullReferenceException and adding fields is not implemented,
            // so only the known names can be used.
            Assert.Throws<NullReferenceException>(() => rw.GetMethodInfoField("NoSuchField", out value));
            Assert.Throws<NotImplementedException>(() => rw.AddMethodInfoField("X", "1"));
        }

        [Fact]
        public void OpenMethodWritesTheScriptAndStartsTheQualProgramNamedInTheRegistry()
        {
            string dir = TestUtil.TempDir();
            string method = QualMethod(Path.Combine(dir, "Q.m"), "<Qual/>");
            ITallalorMethodDARW rw = new MethodDAQualRW();
            // The Qual program's key and its program folder value, as the code names them.
            Type globals = typeof(MethodDAQualRW).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.RalveZo.Globals");
            string key = (string)globals.GetField("AGTPIC_AGILENT_MASSHUNTER_QUAL").GetValue(null);
            // Both are static fields read by reflection, so the test follows whatever key and
            // value the code uses.
            string value = (string)globals.GetField("AGTPIC_QUAL_AUTOMATION_HOME").GetValue(null);

            // No registry entry: the program is not installed.
            TestUtil.SetRegistry(key, value, null);
            // With the registry value absent, the call throws a plain Exception whose message says
            // the program is not installed.
            Exception e = Assert.Throws<Exception>(() => rw.OpenMethodInAnalysisSoftware(method));
            Assert.Contains("not installed", e.Message);

            // The program (a script here) under <AutomationHome>/bin is started with the script file.
            string exe = Path.Combine(dir, "bin", "TallalorQual.exe");
            // The script copies the file given as its first argument to ran.txt, exposing the
            // command file the code hands to the program.
            TestUtil.Write(exe, "#!/bin/sh\ncat \"$1\" > \"" + dir + "/ran.txt\"\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            TestUtil.SetRegistry(key, value, dir);
            rw.OpenMethodInAnalysisSoftware(method);
            string ran = Path.Combine(dir, "ran.txt");
            // The test does not wait on the started program, so it polls up to 50 × 100 ms = 5 s
            // for the output.
            for (int i = 0; i < 50 && !File.Exists(ran); i++) System.Threading.Thread.Sleep(100);
            // The command file holds one CmdOpenDAMethod call with the method folder as a verbatim
            // string.
            Assert.Equal("CmdOpenDAMethod(@\"" + method + "\");", File.ReadAllText(ran).Trim());

            // A method without qualitative.xml cannot be opened.
            Assert.Throws<FileNotFoundException>(() => rw.OpenMethodInAnalysisSoftware(dir));
        }
    }
}
