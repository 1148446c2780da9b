using System;
using System.IO;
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
        const BindingFlags All = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        readonly MigrationSetup setup = new MigrationSetup();
        TallalorVoyMigrateOffline form;

        public void Dispose()
        {
            if (form != null) form.Dispose();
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
            Type app = typeof(TallalorVoyMigrateOffline).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.DalriVik.MainProgram+SingletonApp");
            MethodInfo isFirst = app.GetMethod("IsFirstInstance", All);
            FieldInfo mutex = app.GetField("m_Mutex", All);
            Assert.True((bool)isFirst.Invoke(null, null));
            var first = (Mutex)mutex.GetValue(null);
            try
            {
                bool second = true;
                var other = new Thread(() => { second = (bool)isFirst.Invoke(null, null); ((Mutex)mutex.GetValue(null)).Close(); });
                other.Start();
                other.Join();
                Assert.False(second);
            }
            finally
            {
                first.ReleaseMutex();
                first.Close();
            }
        }

        [Fact]
        public void TheWindowHostsTheInitialisedMigratorPane()
        {
            Start();
            Assert.Same(form, Pane.FindForm());
            Assert.NotNull(TestUtil.Get(Pane, "m_cybeVoRW"));
            Assert.Equal(DockStyle.Fill, Pane.Dock);
            Assert.False(Toolbar.Tools["btnCancel"].SharedProps.Enabled);
            Assert.False(Toolbar.Tools["btnSaveLog"].SharedProps.Enabled);
        }

        [Fact]
        public void StartMigrationButtonRunsThePaneCommandAndIsResetWhenItEnds()
        {
            // (a source that does not exist: the pane ends the command at once, unsuccessful)
            Start();
            ((TextBox)TestUtil.Get(Pane, "txtMethodPath")).Text = Path.Combine(setup.Root, "Missing.m");
            setup.AnswerDialogs(form);

            Click("btnStartMigration");

            Assert.True(Toolbar.Tools["btnStartMigration"].SharedProps.Enabled);
            Assert.False(Toolbar.Tools["btnCancel"].SharedProps.Enabled);
            Assert.True(Toolbar.Tools["btnCopyLog"].SharedProps.Enabled);
        }

        [Fact]
        public void CopyLogButtonCopiesThePanesLog()
        {
            Start();
            var log = (RichTextBox)TestUtil.Get(Pane, "rtxtLog");
            log.Text = "Output method: Y";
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
            string settings = Directory.GetFiles(setup.Customer, "*MethodMigrationSettings.xml", SearchOption.AllDirectories)[0];
            Assert.Contains(Path.Combine(setup.Root, "Kept"), File.ReadAllText(settings));
        }
    }
}
