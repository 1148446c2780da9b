/*
 * Drives the study submitter end to end. Each test builds a temporary customer home through the
 * compliance helpers and writes creator configurations whose ProgID is TestCreator. It then runs
 * the submitter's Main through reflection while a timer closes message boxes and collects their
 * texts. Finally it checks which creator was initialized and which study folders reach the study
 * engine's queue. TestCreator reports through a static field, so the constructor clears it before
 * every test. Dispose removes only the queued studies under this test's home before deleting the
 * folder. xUnit runs tests of one collection one at a time, so "Registry" keeps them from
 * overlapping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AgtStudySystemIDLInterfacesLib;
using TelriVio;
using Tests.P106;
using Xunit;

namespace Tests.P105
{
    /// <summary>A study creator the test's configuration names: Start writes a study into the folder given as its input parameter.</summary>
    public class TestCreator : IAgtStudyCreator
    {
        /// <summary>
        /// Static so the test can read it after Main has created and dropped the creator. It holds
        /// id, name and the folder's last segment joined by "|", e.g. "CreatorA|Creator A|A". It
        /// stays null when no creator was initialized.
        /// </summary>
        public static string Started;

        public void Initialize(string bstrStudyCreatorID, string bstrStudyCreatorName, string bstrStudyCreatorFolderPath)
        {
            // Only the last folder segment is kept, so the expected value does not depend on the
            // temporary home path.
            Started = bstrStudyCreatorID + "|" + bstrStudyCreatorName + "|" + Path.GetFileName(bstrStudyCreatorFolderPath);
        }

        public StudyCreatorDlgResult Start(string bstrInputParameterString, ref string bstrStudyPath)
        {
            // The configured InputParameter (home\studies\<name>) is handed back through the ref
            // parameter as the study path, so each creator's study lands in its own folder.
            bstrStudyPath = bstrInputParameterString;
            Directory.CreateDirectory(Path.Combine(bstrStudyPath, "system"));
            // The written StudyPath element is what Pending and Dispose later look for in the
            // engine's queue entries.
            File.WriteAllText(Path.Combine(bstrStudyPath, "system", "study.xml"),
                "<StudyInfo><Parameters><StudyName>" + Path.GetFileName(bstrStudyPath) + "</StudyName><StudyPath>" + bstrStudyPath + "</StudyPath></Parameters></StudyInfo>");
            return StudyCreatorDlgResult.StudyCreatorDlgResult_OK;
        }
    }

    /// <summary>
    /// The study submitter started through its Main as the study manager starts it: a customer home (registry) whose
    /// study creator configuration names creators of this test assembly; the study a creator makes goes to the study engine.
    /// </summary>
    [Collection("Registry")]
    public class StudySubmitterTests : IDisposable
    {
        /// <summary>
        /// Globals is reached by reflection on the security assembly because its constants are read
        /// here rather than referenced.
        /// </summary>
        static readonly Type Globals = typeof(Agilent.MSAcquisition.Compliance.CTallalorSecurity).Assembly.GetType("Agilent.MSAcquisition.Compliance.Globals");
        /// <summary>
        /// Reads a static field of Globals as a string, e.g. the registry key under which
        /// compliance is switched on.
        /// </summary>
        static string Const(string name) { return (string)Globals.GetField(name).GetValue(null); }
        readonly string home;

        public StudySubmitterTests()
        {
            // An empty privilege list gives the Acquisition application no privileges. The
            // compliance test writes its own StudySystem map over it.
            home = ComplianceTests.MakeHome("");
            // Started is static and would otherwise still hold the previous test's creator.
            TestCreator.Started = null;
        }

        public void Dispose()
        {
            ITallalorStudyEng engine = Engine();
            Array ids = null, studies = null;
            // The engine hands back two parallel arrays, ids and study XML, matched by index.
            engine.GetStudyQueue(ref ids, ref studies);
            // Entries are matched by the "<StudyPath>" prefix of this home, so studies queued from
            // other homes stay in the queue.
            for (int i = 0; i < ids.Length; i++)
                if (studies.GetValue(i).ToString().Contains("<StudyPath>" + home))
                    engine.DeleteStudy(ids.GetValue(i).ToString());
            // Recursive delete removes the configuration, accounts file and study folders written
            // during the test.
            Directory.Delete(home, true);
        }

        static ITallalorStudyEng Engine()
        {
            object engine = null;
            // The launcher fills the ref object with the engine registered as "StudyEng". Every
            // call to Engine asks the launcher again.
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("StudyEng", ref engine);
            return (ITallalorStudyEng)engine;
        }

        /// <summary>A creator's configuration in its locale folder under the folder the code names (with backslashes, which Mono
        /// takes as one folder name when listing folders and as separators when loading the XML: both are written).</summary>
        void Creator(string folder, string name, string display, bool enabled)
        {
            // The locale folder is named by the installed UI culture's three-letter Windows
            // language name, so the file sits where the submitter looks on this machine.
            string file = Path.Combine(home, "Configuration\\study_creators\\", folder, CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName, "StudyCreator.xml");
            // Enabled is written as "Yes" or "No", and ProgID is TestCreator's full name in the
            // Tests assembly. Each creator's InputParameter is home\studies\<name>.
            TestUtil.WriteBoth(file, "<StudyCreatorConfiguration><StudyCreators><StudyCreator Enabled='" + (enabled ? "Yes" : "No") +
                "'><Name>" + name + "</Name><DisplayName>" + display + "</DisplayName><AssemblyName>Tests</AssemblyName><ProgID>" + typeof(TestCreator).FullName +
                "</ProgID><InputParameter>" + Path.Combine(home, "studies", name) + "</InputParameter><HelpText>h</HelpText></StudyCreator></StudyCreators></StudyCreatorConfiguration>");
        }

        /// <summary>Runs the program's Main; the message boxes it shows are closed and their texts returned.</summary>
        static List<string> RunMain()
        {
            var shown = new List<string>();
            // A Windows Forms timer ticks on the UI thread's message loop, so it fires while
            // Main's modal boxes run their loops.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Takes the newest visible message box and reads its text from the private field
                // msgbox_text. Setting DialogResult ends the modal loop so Main goes on.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box != null) { shown.Add((string)TestUtil.Get(box, "msgbox_text")); box.DialogResult = DialogResult.OK; }
            };
            timer.Start();
            // The finally disposes the timer even when Main throws, so it cannot close boxes of a
            // later test.
            try
            {
                // Program is found by simple name in the submitter assembly. Its non-public static
                // Main gets an empty argument array, as a start without a command line.
                Type program = Assembly.Load("AgtStudySubmitter").GetTypes().Single(t => t.Name == "Program");
                program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            }
            finally { timer.Dispose(); }
            return shown;
        }

        /// <summary>The folders of the engine's pending studies (the queue hands out each study's XML).</summary>
        static string[] Pending()
        {
            Array ids = null, studies = null;
            Engine().GetStudyQueue(ref ids, ref studies);
            // Each queue entry is parsed as XML and its Parameters/StudyPath value taken; entries
            // without a StudyPath are skipped.
            return studies.Cast<string>().Select(x => System.Xml.Linq.XElement.Parse(x).Element("Parameters").Element("StudyPath")).Where(p => p != null).Select(p => p.Value).ToArray();
        }

        [Fact]
        public void TheOnlyEnabledCreatorIsStartedAndItsStudyQueued()
        {
            // B is disabled, so A is the only creator offered and no selector or message is
            // expected.
            Creator("A", "CreatorA", "Creator A", true);
            Creator("B", "CreatorB", "Creator B", false);
            // Any message box fails the test, and its texts are joined with " | " into the failure
            // message.
            var shown = RunMain(); Assert.True(shown.Count == 0, string.Join(" | ", shown));
            Assert.Equal("CreatorA|Creator A|A", TestCreator.Started);
            Assert.Contains(Path.Combine(home, "studies", "CreatorA"), Pending());
        }

        [Fact]
        public void WithSeveralCreatorsTheUserPicksOneInTheSelector()
        {
            Creator("A", "CreatorA", "Creator A", true);
            Creator("B", "CreatorB", "Creator B", true);
            // With two enabled creators a selector form opens. This step picks B by its display
            // name and returns false for every other form.
            ComplianceTests.Answer(f =>
            {
                if (f.GetType().Name != "StudyCreatorSelector") return false;
                ((ListBox)TestUtil.Get(f, "lstStudyCreators")).SelectedItem = "Creator B";
                // The click is posted with BeginInvoke so it runs after the tick returns, letting
                // the timer keep ticking in any box the click opens.
                f.BeginInvoke((Action)((Button)TestUtil.Get(f, "btnOK")).PerformClick);
                return true;
            });
            var shown = RunMain(); Assert.True(shown.Count == 0, string.Join(" | ", shown));
            Assert.Equal("CreatorB|Creator B|B", TestCreator.Started);
            Assert.Contains(Path.Combine(home, "studies", "CreatorB"), Pending());
            // A being absent from the queue shows only the chosen creator ran.
            Assert.DoesNotContain(Path.Combine(home, "studies", "CreatorA"), Pending());
        }

        [Fact]
        public void WithComplianceOnlyAUserHoldingSubmitStudyStartsACreator()
        {
            // Compliance is switched on in the install key, and the role map is overwritten with a
            // StudySystem application. SUBMIT_STUDY belongs to root only and VIEW_STUDY to daemon,
            // neither asking validation or a reason.
            TestUtil.SetRegistry(Const("AGTPIC_AGILENT_ACQ"), "ComplianceOn", 1);
            File.WriteAllText(Path.Combine(home, "configuration/system/default/CommandRoleMap.xml"),
                "<CommandRoleMap><Version>1</Version><Roles><Role>root</Role><Role>daemon</Role></Roles><Applications><Application Name='StudySystem'><Privileges>" +
                ComplianceTests.Privilege("SUBMIT_STUDY", "ff", "root") + ComplianceTests.Privilege("VIEW_STUDY", "ff", "daemon") + "</Privileges></Application></Applications></CommandRoleMap>");
            Creator("A", "CreatorA", "Creator A", true);
            // daemon lacks SUBMIT_STUDY, so Main shows exactly one box containing "not allowed"
            // and no creator is initialized.
            ComplianceTests.Answer(ComplianceTests.SignIn("daemon", "daemonpw"));
            Assert.Contains("not allowed", Assert.Single(RunMain()));
            Assert.Null(TestCreator.Started);

            // Same home, second run: root holds SUBMIT_STUDY and Creator A starts without any
            // message box.
            ComplianceTests.Answer(ComplianceTests.SignIn("root", "rootpw"));
            var shown = RunMain(); Assert.True(shown.Count == 0, string.Join(" | ", shown));
            Assert.Equal("CreatorA|Creator A|A", TestCreator.Started);
        }
    }
}
