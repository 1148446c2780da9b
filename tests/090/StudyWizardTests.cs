/*
 * Drives the study wizard from the outside the way a submitter would: each test writes a page
 * configuration naming the two page classes here, starts the wizard on its own STA thread, and
 * steers it from the test thread through its button handlers. The pages are created by the wizard
 * from that configuration, so the test reaches them only through static fields: Folder says where
 * NamePage writes the study, and Valid says whether CheckPage lets the wizard finish. Results and
 * any thrown exception come back through fields set on the UI thread and read after it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MSAcquisition.MelviVan;
using AgtStudySystemIDLInterfacesLib;
using Xunit;

namespace Tests.P090
{
    /// <summary>A wizard page the test's configuration names: its WriteData names the study and where it goes.</summary>
    public class NamePage : UserControl, IAgtStudyWizardPage
    {
        /// <summary>
        /// Static because the wizard builds the page itself from its class name; set by the test
        /// constructor before each start.
        /// </summary>
        public static string Folder;
        IAgtStudyDataAccessor data;
        /// <summary>
        /// The accessor is kept for WriteData, which reads and replaces the shared study XML
        /// through it.
        /// </summary>
        public void Initialize(ref IAgtStudyDataAccessor accessor) { data = accessor; }
        public void SetHelpFile(string helpFilePath) { }
        public bool Show(out string error) { error = null; Visible = true; return true; }
        public bool Hide(out string error) { error = null; Visible = false; return true; }
        public bool ReadData(out string error) { error = null; return true; }
        public bool Validate(out string error) { error = null; return true; }
        public bool Output(out string error) { error = null; return true; }
        public void Release() { }

        /// <summary>
        /// Reads the study XML the wizard holds, names the study, points it at Folder and adds two
        /// operations, then hands the edited XML back and creates the study's folder on disk.
        /// </summary>
        public bool WriteData(out string error)
        {
            error = null;
            string xml = null;
            data.Get("StudyInfo", ref xml);
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            study.LoadStudyXML(xml);
            study.SetStudyInfoField("StudyName", "Study1");
            study.SetStudyInfoField("StudyPath", Folder);
            // Quant is added before Acquisition, yet the finished study lists Acquisition first,
            // matching the configuration's operation order.
            study.AddStudyOperation("Quant", "q.xml", 2, 10);
            study.AddStudyOperation("Acquisition", "wl.wkl", 3, 20);
            study.GetStudyXML(out xml);
            data.Set("StudyInfo", xml);
            // The folder lets the cancel test see the partly made study before the wizard removes
            // it.
            Directory.CreateDirectory(Path.Combine(Folder, "Study1"));
            return true;
        }
    }

    /// <summary>A second page: refuses to go on until told to.</summary>
    public class CheckPage : NamePage, IAgtStudyWizardPage
    {
        public static bool Valid;
        /// <summary>
        /// CheckPage lists the interface again, so these explicit members replace NamePage's
        /// Validate and WriteData whenever the wizard calls through the interface; the error text
        /// is what the finish test expects in the message box.
        /// </summary>
        bool IAgtStudyWizardPage.Validate(out string error) { error = Valid ? null : "Not yet"; return Valid; }
        /// <summary>
        /// Writes nothing, so the study is written only once, by NamePage.
        /// </summary>
        bool IAgtStudyWizardPage.WriteData(out string error) { error = null; return true; }
    }

    /// <summary>Plays the study submitter: Initialize and Start the wizard on a creator folder holding its page configuration.</summary>
    public class StudyWizardTests
    {
        /// <summary>
        /// Home under this key is set to the folder the tests run from, and each page's
        /// AssemblyName starts with this key in brackets followed by Tests.dll.
        /// </summary>
        const string Key = @"SOFTWARE\Tests\P090";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own temporary folder.
        /// </summary>
        readonly string dir = TestUtil.TempDir();
        IAgtStudyCreator wizard;
        StudyCreatorDlgResult result;
        string studyPath;
        Exception failure;

        public StudyWizardTests()
        {
            NamePage.Folder = Path.Combine(dir, "Studies");
            TestUtil.SetRegistry(Key, "Home", AppDomain.CurrentDomain.BaseDirectory);
            // {0} takes the class name, which also makes the title "NamePage page" or "CheckPage
            // page".
            string page = "<WizardPage><Name>{0}</Name><Title>{0} page</Title><AssemblyName>[HKEY_LOCAL_MACHINE\\" + Key + "]\\Tests.dll</AssemblyName><ClassName>Tests.P090.{0}</ClassName></WizardPage>";
            // The configuration goes into a subfolder named by the installed UI culture's
            // three-letter Windows language name, under the Creator folder passed to Initialize.
            TestUtil.Write(Path.Combine(dir, "Creator", System.Globalization.CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName, "Wizard.xml"),
                "<StudyWizardConfiguration><StudyOperations><StudyOperation>Acquisition</StudyOperation><StudyOperation>Quant</StudyOperation></StudyOperations>" +
                "<WizardConfiguration><WizardPages>" + string.Format(page, "NamePage") + string.Format(page, "CheckPage") + "</WizardPages></WizardConfiguration></StudyWizardConfiguration>");
        }

        /// <summary>Starts the wizard on a UI thread of its own and returns its window once shown.</summary>
        Thread ui;

        Form Start()
        {
            // Start blocks until the wizard closes, so it runs on its own thread; any exception is
            // kept in failure for the assertion below.
            ui = new Thread(() =>
            {
                try {
                wizard = new StudyWizard();
                // "QuantStudy" later appears as the study's StudyType, and "Quant" in the window
                // title.
                wizard.Initialize("QuantStudy", "Quant", Path.Combine(dir, "Creator"));
                string path = null;
                result = wizard.Start("Wizard.xml", ref path);
                studyPath = path;
                } catch (Exception e) { failure = e; }
            });
            // Windows Forms needs a single-threaded apartment on the thread that shows the window.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form form = null;
            // Polls every 100 ms, up to 300 times (about 30 seconds), for the wizard's window to
            // be visible.
            for (int i = 0; i < 300 && form == null; i++, Thread.Sleep(100))
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is StudyWizard && f.Visible);
            Assert.True(form != null, failure?.ToString());
            return form;
        }

        /// <summary>
        /// Invoke blocks until the handler returns, so a handler that shows a modal box keeps the
        /// caller waiting until the box is closed.
        /// </summary>
        static void Click(Form form, string button) { form.Invoke(new Action(() => TestUtil.Call(form, button + "_Click", null, EventArgs.Empty))); }

        static string Text(Form form, string control) { return (string)form.Invoke(new Func<string>(() => ((Control)TestUtil.Get(form, control)).Text)); }

        /// <summary>Closes the next message box shown and returns its text.</summary>
        public static string CloseMessage()
        {
            // Polls for up to about 10 seconds and gives null if no box appears; the box is read
            // and closed on its own thread through Invoke.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null) continue;
                string text = (string)box.Invoke(new Func<string>(() => (string)TestUtil.Get(box, "msgbox_text")));
                box.Invoke(new Action(box.Close));
                return text;
            }
            return null;
        }

        [Fact]
        public void FinishSavesTheStudyWithItsOperationsInTheConfiguredOrder()
        {
            // Set before the start, so the second page refuses the first Finish.
            CheckPage.Valid = false;
            Form form = Start();
            Assert.Equal("Quant Study Wizard", (string)form.Invoke(new Func<string>(() => form.Text)));
            Assert.Equal("NamePage page", Text(form, "lblWizardTitle"));
            // Next makes NamePage write the study, which the cancel test sees on disk.
            Click(form, "btnNext");
            Assert.Equal("CheckPage page", Text(form, "lblWizardTitle"));

            // Finish runs on a helper thread because its validation box would block Click, leaving
            // the test thread free to close the box.
            var finish = new Thread(() => Click(form, "btnFinish"));
            finish.Start();
            Assert.Contains("Not yet", CloseMessage());
            finish.Join();
            CheckPage.Valid = true;
            // Validation now passes, so the wizard closes and Start returns on the UI thread,
            // which the join waits for.
            Click(form, "btnFinish");
            ui.Join(10000);

            Assert.Equal(StudyCreatorDlgResult.StudyCreatorDlgResult_OK, result);
            // The returned path is Folder joined with the StudyName NamePage wrote.
            Assert.Equal(Path.Combine(NamePage.Folder, "Study1"), studyPath);
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            study.LoadStudy(studyPath);
            string[] names, inputs; double[] runTimes, timeouts;
            study.GetStudyOperations(out names, out inputs, out runTimes, out timeouts);
            Assert.Equal(new[] { "Acquisition", "Quant" }, names);
            string type;
            study.GetStudyInfoField("StudyType", out type);
            Assert.Equal("QuantStudy", type);
        }

        [Fact]
        public void CancelAfterAPageWasWrittenRemovesThePartlyMadeStudy()
        {
            Form form = Start();
            Click(form, "btnNext");
            Assert.True(Directory.Exists(Path.Combine(NamePage.Folder, "Study1")));
            Click(form, "btnCancel");
            ui.Join(10000);
            Assert.Equal(StudyCreatorDlgResult.StudyCreatorDlgResult_Cancel, result);
            // Cancel after a page wrote data gives the Cancel result and removes the folder
            // NamePage created.
            Assert.False(Directory.Exists(Path.Combine(NamePage.Folder, "Study1")));
        }
    }
}
