/*
 * Tests the Quant tab of the acquisition method editor and its reader-writer against method
 * folders on disk. In these folders, DaMethod/Quant holds info.xml with the worklist automation
 * flag and method.xml with the link or copy option, the quant method path and the report settings.
 * The tab's controls are reached by their field names through TestUtil.Get, and the tests call its
 * interface in the order Init, then NewMethodInfo or LoadMethodInfo, then edits, then Reset or
 * SaveMethodInfo. Opening a method in the analysis software reads Quant's home folder from a
 * registry key, and the key and value names come from PelriBex's Globals type.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions;
using Xunit;

namespace Tests.P115
{
    [Collection("Registry")]
    public class MethodDAQuantTests
    {
        /// <summary>
        /// The type is looked up by its full name in the PelriBex assembly; its static QuantRegPath
        /// and QuantHome fields give the registry key and value name set in the last test.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>
        /// Reads a control field by name and casts it; a wrong name or type makes the test fail at
        /// the cast or lookup.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)TestUtil.Get(o, name); }

        static string Read(string file, string xpath)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            // SelectSingleNode returns null when nothing matches, so a missing element fails here
            // with a NullReferenceException rather than returning an empty string.
            return doc.SelectSingleNode(xpath).InnerText;
        }

        /// <summary>A method folder whose DaMethod/Quant holds info.xml and method.xml linked to a Quant method with a report.</summary>
        static string LinkedMethod(string dir, string quantMethod, string template)
        {
            // The method folder is always named Linked.m under the given directory, so each test
            // needs its own directory.
            string method = Path.Combine(dir, "Linked.m");
            TestUtil.Write(Path.Combine(method, "DaMethod", "Quant", "info.xml"), "<AutomationInfo><WorklistAutomation>1</WorklistAutomation></AutomationInfo>");
            // The paths are concatenated into the XML unescaped, so they must not contain markup
            // characters.
            TestUtil.Write(Path.Combine(method, "DaMethod", "Quant", "method.xml"), "<MethodInfo><MethodOption>Link</MethodOption><ChangeToMethod>" + quantMethod +
                "</ChangeToMethod><MethodMessage>linked</MethodMessage><MethodCopiedAt></MethodCopiedAt><GenerateReport>1</GenerateReport><TemplateFile>" + template +
                "</TemplateFile><Print>0</Print><Publish>1</Publish><PublishOption>CSV</PublishOption></MethodInfo>");
            return method;
        }

        [Fact]
        public void TabLoadsALinkedMethodResetsEditsAndLocksDuringARun()
        {
            string dir = TestUtil.TempDir();
            string quant = Path.Combine(dir, "Q1.quantmethod.xml");
            string template = Path.Combine(dir, "T.xlsx");
            File.WriteAllText(quant, "<Quant/>");
            File.WriteAllText(template, "t");
            string method = LinkedMethod(dir, quant, template);
            using (var ui = new MethodDAQuantUI())
            {
                ITallalorMethodDAUI tab = ui;
                tab.Init();
                // A new method starts dirty, with automation unchecked.
                tab.NewMethodInfo();
                Assert.True(tab.IsDirty());
                Assert.False(Field<CheckBox>(ui, "chkQuantAutomation").Checked);

                // Loading fills the controls from info.xml and method.xml and clears the dirty
                // flag.
                tab.LoadMethodInfo(method);
                Assert.False(tab.IsDirty());
                Assert.True(Field<CheckBox>(ui, "chkQuantAutomation").Checked);
                Assert.True(Field<RadioButton>(ui, "rdbLinkOption").Checked);
                Assert.Equal(quant, Field<TextBox>(ui, "txtMethodPath").Text);
                Assert.Equal(template, Field<TextBox>(ui, "txtTemplateFile").Text);
                Assert.Equal("CSV", Field<ComboBox>(ui, "cboPublish").Text);
                // Both linked files exist on disk; pointing the path at a file that doesn't exist
                // makes the tab inconsistent below.
                Assert.True(tab.IsConsistent());

                // An edit is dropped by Reset.
                Field<TextBox>(ui, "txtMethodPath").Text = Path.Combine(dir, "missing.quantmethod.xml");
                Assert.False(tab.IsConsistent());
                // Reset brings back the values last loaded, so the edited path is dropped.
                tab.Reset();
                Assert.Equal(quant, Field<TextBox>(ui, "txtMethodPath").Text);
                Assert.False(tab.IsDirty());

                // While a run is going, the automation check box is disabled, and it is enabled
                // again when the run ends.
                tab.NotifyRunState(true);
                Assert.False(Field<CheckBox>(ui, "chkQuantAutomation").Enabled);
                tab.NotifyRunState(false);
                Assert.True(Field<CheckBox>(ui, "chkQuantAutomation").Enabled);
                Assert.Equal(53001, tab.GetCurrentHelpTopicId());
            }
        }

        [Fact]
        public void ACopiedMethodWhoseTimeWasWrittenInAnotherDateFormatStillLoads()
        {
            string method = Path.Combine(TestUtil.TempDir(), "Copied.m");
            // The copy time is written day-first, and 25 is not a valid month, so an en-US parse
            // of "25/12/2023" fails.
            TestUtil.Write(Path.Combine(method, "DaMethod", "Quant", "method.xml"), "<MethodInfo><MethodOption>Copy</MethodOption><ChangeToMethod></ChangeToMethod>" +
                "<MethodMessage>Copied at </MethodMessage><MethodCopiedAt>25/12/2023 10:00:00</MethodCopiedAt><GenerateReport>0</GenerateReport><TemplateFile></TemplateFile>" +
                "<Print>0</Print><Publish>0</Publish><PublishOption>PDF</PublishOption></MethodInfo>");
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Switching to en-US makes that date unparsable in the current culture; the finally
            // block restores the old culture so that other tests are not affected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                using (var ui = new MethodDAQuantUI())
                {
                    ITallalorMethodDAUI tab = ui;
                    tab.Init();
                    tab.LoadMethodInfo(method);
                    Assert.True(Field<RadioButton>(ui, "rdbCopyOption").Checked);
                    // The message shown is MethodMessage followed by the copy time, exactly as
                    // written in the file.
                    Assert.Equal("Copied at 25/12/2023 10:00:00", Field<TextBox>(ui, "lblMethodMessage").Text);
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SaveCopiesTheChosenQuantMethodIntoTheAcquisitionMethod()
        {
            string dir = TestUtil.TempDir();
            string quant = Path.Combine(dir, "Q1.quantmethod.xml");
            File.WriteAllText(quant, "<Quant id='1'/>");
            string method = Path.Combine(dir, "Acq.m");
            using (var ui = new MethodDAQuantUI())
            {
                ITallalorMethodDAUI tab = ui;
                tab.Init();
                tab.NewMethodInfo();
                // Automation and the copy option are set directly on the controls, and the quant
                // path points at an existing file.
                Field<CheckBox>(ui, "chkQuantAutomation").Checked = true;
                Field<RadioButton>(ui, "rdbCopyOption").Checked = true;
                Field<TextBox>(ui, "txtMethodPath").Text = quant;
                // The target Acq.m folder does not exist yet, and the save creates DaMethod/Quant
                // inside it.
                tab.SaveMethodInfo(method);
                Assert.False(tab.IsDirty());
            }
            string quantDir = Path.Combine(method, "DaMethod", "Quant");
            // The chosen quant method is copied under the fixed name quantitative.quantmethod.xml
            // with its content unchanged.
            Assert.Equal("<Quant id='1'/>", File.ReadAllText(Path.Combine(quantDir, "quantitative.quantmethod.xml")));
            Assert.Equal("1", Read(Path.Combine(quantDir, "info.xml"), "//WorklistAutomation"));
            Assert.Equal("Copy", Read(Path.Combine(quantDir, "method.xml"), "//MethodOption"));
            // A copy is stamped with the time of the save.
            Assert.NotEqual("", Read(Path.Combine(quantDir, "method.xml"), "//MethodCopiedAt"));
        }

        [Fact]
        public void ReaderKeepsAutomationAndMethodFieldsAndRefusesUnknownOnes()
        {
            // The folder has no DaMethod files, so loading yields default values, for example
            // GenerateReport "0".
            string method = TestUtil.TempDir();
            ITallalorMethodDARW rw = new MethodDAQuantRW();
            rw.LoadMethodInfo(method);
            string value;
            rw.GetMethodInfoField("GenerateReport", out value);
            Assert.Equal("0", value);
            // WorklistAutomation is written to info.xml and TemplateFile to method.xml, as the
            // reads below confirm.
            rw.UpdateMethodInfoField("WorklistAutomation", "1");
            rw.UpdateMethodInfoField("TemplateFile", "/t/report.xlsx");
            rw.SaveMethodInfo(method);
            Assert.Equal("1", Read(Path.Combine(method, "DaMethod", "Quant", "info.xml"), "//AutomationInfo/WorklistAutomation"));
            Assert.Equal("/t/report.xlsx", Read(Path.Combine(method, "DaMethod", "Quant", "method.xml"), "//MethodInfo/TemplateFile"));

            ITallalorMethodDARW again = new MethodDAQuantRW();
            again.LoadMethodInfo(method);
            again.GetMethodInfoField("TemplateFile", out value);
            Assert.Equal("/t/report.xlsx", value);
            Assert.Throws<NullReferenceException>(() => again.UpdateMethodInfoField("NoSuchField", "1"));
            // The set of fields is fixed: adding a field is not supported.
            Assert.Throws<NotSupportedException>(() => again.AddMethodInfoField("X", "1"));
        }

        [Fact]
        public void OpenMethodWritesTheQuantScriptAndStartsQuantFromItsHome()
        {
            string home = TestUtil.TempDir();
            string quant = Path.Combine(home, "Q1.quantmethod.xml");
            File.WriteAllText(quant, "<Quant/>");
            ITallalorMethodDARW rw = new MethodDAQuantRW();
            // A quant method file that doesn't exist is reported with FileNotFoundException,
            // before the registry has been set.
            Assert.Throws<FileNotFoundException>(() => rw.OpenMethodInAnalysisSoftware(Path.Combine(home, "none.xml")));

            // Quant's home folder in the registry is pointed at the temporary folder.
            TestUtil.SetRegistry((string)G.GetField("QuantRegPath").GetValue(null), (string)G.GetField("QuantHome").GetValue(null), home);
            // Quant's home without the program: it is reported missing.
            Exception e = Assert.Throws<Exception>(() => rw.OpenMethodInAnalysisSoftware(quant));
            // With the home folder set but no bin/QuantAnalysis.exe in it, a plain Exception
            // naming the program is thrown.
            Assert.Contains("QuantAnalysis.exe", e.Message);

            string exe = Path.Combine(home, "bin", "QuantAnalysis.exe");
            // A shell script at the program's path writes its first argument to args.txt so that
            // the test can see the command line; chmod makes it executable.
            TestUtil.Write(exe, "#!/bin/sh\necho \"$1\" > \"" + home + "/args.txt\"\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            rw.OpenMethodInAnalysisSoftware(quant);
            string args = Path.Combine(home, "args.txt");
            // The program is started without waiting, so the test polls for args.txt up to 50
            // times at 100 ms, which is five seconds at most.
            for (int i = 0; i < 50 && !File.Exists(args); i++) System.Threading.Thread.Sleep(100);
            string script = File.ReadAllText(args).Trim();
            Assert.StartsWith("/script=", script);
            // The argument is "/script=" followed by a script path, and Substring(8) drops that
            // eight-character prefix. The script starts method editing and then imports the quant
            // method by its verbatim path; carriage returns are removed so that line endings don't
            // matter.
            Assert.Equal("QuantStartMethodEditing();\nQuantImportMethodFromFile(@\"" + quant + "\");", File.ReadAllText(script.Substring(8)).Trim().Replace("\r", ""));
        }
    }
}
