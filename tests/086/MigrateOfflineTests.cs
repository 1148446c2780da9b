/*
 * Drives the offline method migration window through its toolbar, on method files that
 * MigrationSetup creates under a temporary root. Start creates and shows the window; Pane and
 * Toolbar fetch its private fields by name, and Click raises the toolbar manager's tool click
 * directly. After a migration is started, the tests poll with WaitFor until the Start button is
 * enabled again and setup.Messages holds the expected text, collected while setup.AnswerDialogs
 * answers the window's dialogs. Dispose cleans up the pane before disposing the window, then
 * disposes the setup. One test checks the single-instance mutex through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo;
using Agilent.MassSpectrometry.LCMSAcquisition.DalriVik;
using Infragistics.Win.UltraWinToolbars;
using Tests.P032;
using Xunit;

namespace Tests.P086
{
    [Collection("Registry")]
    public class MigrateOfflineTests : IDisposable
    {
        /// <summary>
        /// Static members of any visibility, needed for the private singleton members read below.
        /// </summary>
        const BindingFlags All = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        readonly MigrationSetup setup = new MigrationSetup();
        /// <summary>
        /// Set only by Start, so Dispose skips the window cleanup in tests that never open it.
        /// </summary>
        TallalorVoyMigrateOffline form;

        public void Dispose()
        {
            // The pane is cleaned up while the form still exists, since Pane reads it through a
            // field of the form.
            if (form != null) { Pane.Cleanup(); form.Dispose(); }
            setup.Dispose();
        }

        TallalorVoyMigrateOffline Start()
        {
            form = new TallalorVoyMigrateOffline();
            form.Show();
            return form;
        }

        UltraToolbarsManager Toolbar { get { return (UltraToolbarsManager)TestUtil.Get(form, "ultraToolbarsManager1"); } }
        TallalorVoyMethodMigratorControl Pane { get { return (TallalorVoyMethodMigratorControl)TestUtil.Get(form, "m_MMControl"); } }

        void Click(string tool)
        {
            // as the drawn button does: the manager raises ToolClick with the tool
            TestUtil.Call(Toolbar, "OnToolClick", Toolbar.Tools[tool]);
        }

        [Fact]
        public void OnlyTheFirstInstanceRuns()
        {
            // A nested type is named with "+" for reflection lookup.
            Type app = typeof(TallalorVoyMigrateOffline).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.DalriVik.MainProgram+SingletonApp");
            MethodInfo isFirst = app.GetMethod("IsFirstInstance", All);
            FieldInfo mutex = app.GetField("m_Mutex", All);
            // The first call, on this thread, takes the mutex; this thread then owns it and
            // releases it in finally.
            Assert.True((bool)isFirst.Invoke(null, null));
            var first = (Mutex)mutex.GetValue(null);
            try
            {
                bool second = true;
                // The second call must come from another thread, because a mutex is re-entrant for
                // its owning thread; there IsFirstInstance has to report false, and that thread
                // closes the handle it left in the field.
                var other = new Thread(() => { second = (bool)isFirst.Invoke(null, null); ((Mutex)mutex.GetValue(null)).Close(); });
                other.Start();
                other.Join();
                Assert.False(second);
            }
            finally
            {
                // ReleaseMutex has to be called by the owning thread, which is this one.
                first.ReleaseMutex();
                first.Close();
            }
        }

        [Fact]
        public void TheWindowHostsTheInitialisedMigratorPane()
        {
            Start();
            // FindForm returning this form shows the pane is hosted in the window.
            Assert.Same(form, Pane.FindForm());
            Assert.NotNull(TestUtil.Get(Pane, "m_cybeVoRW"));
            Assert.Equal(DockStyle.Fill, Pane.Dock);
            Assert.False(Toolbar.Tools["btnCancel"].SharedProps.Enabled);
            Assert.False(Toolbar.Tools["btnSaveLog"].SharedProps.Enabled);
        }

        /// <summary>Two methods of the older format in a folder, chosen in the pane with an output folder.</summary>
        string ChooseTwoMethods()
        {
            // Each method gets a different pump model and flow, so an output file can be traced to
            // its source: A carries 0.3 and B carries 0.7.
            string tree = Path.Combine(setup.Root, "Methods"), output = Path.Combine(setup.Root, "Out");
            setup.Method(tree, "A.m", "154_1", MigrationSetup.Pump("G1312A", 0.3));
            setup.Method(tree, "B.m", "154_1", MigrationSetup.Pump("G1311A", 0.7));
            ((TextBox)TestUtil.Get(Pane, "txtMethodPath")).Text = tree;
            ((TextBox)TestUtil.Get(Pane, "txtOutputPath")).Text = output;
            // From here on, the dialogs the window opens are answered by the setup, and their
            // texts are kept in Messages.
            setup.AnswerDialogs(form);
            return output;
        }

        /// <summary>
        /// The tests take an enabled Start button as the sign that no migration is running.
        /// </summary>
        bool Idle() { return Toolbar.Tools["btnStartMigration"].SharedProps.Enabled; }

        [Fact]
        public void StartMigrationButtonMigratesTheChosenMethodsAndIsResetWhenItEnds()
        {
            Start();
            string output = ChooseTwoMethods();

            Click("btnStartMigration");

            // Waits for both the reset toolbar and the first message, since both are checked
            // below.
            Assert.True(MigrationSetup.WaitFor(() => Idle() && setup.Messages.Count > 0));
            // The output file name follows the pump model: A's pump gives BinPump_1.xml and B's
            // gives QuatPump_1.xml.
            Assert.Contains("0.3</Key>", MigrationSetup.Xml(Path.Combine(output, "A.m", "BinPump_1.xml")));
            Assert.Contains("0.7</Key>", MigrationSetup.Xml(Path.Combine(output, "B.m", "QuatPump_1.xml")));
            Assert.Contains("Migration completed successfully.", setup.Messages[0]);
            Assert.False(Toolbar.Tools["btnCancel"].SharedProps.Enabled);
            // After a finished run, Cancel is disabled again and Save Log becomes available.
            Assert.True(Toolbar.Tools["btnSaveLog"].SharedProps.Enabled);
        }

        [Fact]
        public void CancelButtonStopsTheMigration()
        {
            Start();
            ChooseTwoMethods();
            // The user cancels when the log's first line shows (the migration waits on the window meanwhile).
            var log = (RichTextBox)TestUtil.Get(Pane, "rtxtLog");
            bool asked = false;
            // The asked flag keeps it to a single cancel click, because the log keeps changing
            // after its first line.
            log.TextChanged += delegate { if (log.Text != "" && !asked) { asked = true; Click("btnCancel"); } };

            Click("btnStartMigration");

            // The stop question comes first, then the cancelled message, and no pump file is
            // written anywhere under the root.
            Assert.True(MigrationSetup.WaitFor(() => setup.Messages.Any(m => m.Contains("The migration was cancelled."))));
            Assert.Contains("Do you want to stop the migration?", setup.Messages[0]);
            Assert.Empty(Directory.GetFiles(setup.Root, "*Pump_1.xml", SearchOption.AllDirectories));
            Assert.True(Idle());
        }

        [Fact]
        public void SaveLogButtonWritesThePanesLogToTheChosenFile()
        {
            Start();
            ((RichTextBox)TestUtil.Get(Pane, "rtxtLog")).Text = "Migrating method: X\nOutput method: Y";
            string file = Path.Combine(setup.Root, "migration.txt");
            // Only a plain, editable ComboBox gets the path, which picks the save dialog's file
            // name box; derived combo types and drop-down lists are skipped.
            setup.Fill = f => f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).ToList().ForEach(c => c.Text = file);
            setup.AnswerDialogs(form);

            Click("btnSaveLog");

            // The "\n" line break in the log is saved as Environment.NewLine.
            Assert.Equal("Migrating method: X" + Environment.NewLine + "Output method: Y", File.ReadAllText(file));
        }

        [Fact]
        public void CopyLogButtonCopiesThePanesLog()
        {
            Start();
            var log = (RichTextBox)TestUtil.Get(Pane, "rtxtLog");
            log.Text = "Output method: Y";
            // The whole log is selected before the copy, so the clipboard must hold all of it.
            log.SelectAll();
            Click("btnCopyLog");
            Assert.Equal("Output method: Y", Clipboard.GetText());
        }

        [Fact]
        public void ClosingTheWindowSavesThePanesChoices()
        {
            Start();
            ((TextBox)TestUtil.Get(Pane, "txtBackupPath")).Text = Path.Combine(setup.Root, "Kept");
            form.Close();
            // The settings file is found by searching the customer folder tree, and the first
            // match is read.
            string settings = Directory.GetFiles(setup.Customer, "*MethodMigrationSettings.xml", SearchOption.AllDirectories)[0];
            Assert.Contains(Path.Combine(setup.Root, "Kept"), File.ReadAllText(settings));
        }
    }
}
