/*
 * Tests the method migrator, both through its console pane and through CybeVoRW directly, on
 * old-format methods that MigrationSetup writes under its root folder. Pane loads the pane by
 * reflection, the way the console does, and hosts it in a shown form whose disposal runs the
 * pane's Cleanup; Dispose then disposes that form and the setup. Pane commands report their
 * outcome through CommandCompleted, whose ok flag and details the tests capture. The migrated
 * device files are checked by name and by content, which shows how model numbers choose the device
 * type.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Xunit;

namespace Tests.P032
{
    /// <summary>
    /// Shares the registry collection, so it never runs alongside the other tests that write the
    /// same keys.
    /// </summary>
    [Collection("Registry")]
    public class MethodMigratorTests : IDisposable
    {
        readonly MigrationSetup setup = new MigrationSetup();
        /// <summary>
        /// Pane sets this and replaces it when a test builds a second pane, so Dispose reaches only
        /// the latest form.
        /// </summary>
        Form host;

        public void Dispose()
        {
            if (host != null) host.Dispose();
            setup.Dispose();
        }

        /// <summary>The pane as the console makes it from its catalog (assembly beside the exe, class by name), initialised and shown.</summary>
        ITallalorVoyConsolePane Pane()
        {
            var pane = (ITallalorVoyConsolePane)Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CybeVo.dll"))
                .CreateInstance("Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.TallalorVoyMethodMigratorControl");
            pane.Init(null);
            host = new Form();
            // Disposing the form, whether in a test or in Dispose, is what runs the pane's
            // Cleanup.
            host.Disposed += delegate { ((TallalorVoyMethodMigratorControl)pane).Cleanup(); }; // (as its container does)
            host.Controls.Add((Control)pane);
            host.Show();
            return pane;
        }

        /// <summary>
        /// Writes into one of the pane's text box fields, reached by name.
        /// </summary>
        static void SetText(object pane, string box, string text) { ((TextBox)TestUtil.Get(pane, box)).Text = text; }

        [Fact]
        public void StartMigrationChecksTheSourceBeforeItStarts()
        {
            // (a source that does not exist: the pane marks it and reports the command done, unsuccessful; no worker is started)
            var pane = Pane();
            SetText(pane, "txtMethodPath", Path.Combine(setup.Root, "Missing.m"));
            SetText(pane, "txtOutputPath", Path.Combine(setup.Root, "Out"));
            // Stays null until the event fires, so asserting false proves that the event came with
            // an unsuccessful result rather than not at all.
            bool? completed = null;
            ((TallalorVoyMethodMigratorControl)pane).CommandCompleted += (s, ok, details) => completed = ok;
            setup.AnswerDialogs(host);

            object result; string error;
            // ExecuteCommand returns true because the command was handled; whether the migration
            // succeeded comes only through CommandCompleted.
            Assert.True(pane.ExecuteCommand("StartMigration", null, out result, out error));

            Assert.False(completed);
            Assert.Equal("The path is not valid.", ((Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider)TestUtil.Get(pane, "m_errorProvider"))
                .GetError(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.NotificationType.Error, (Control)TestUtil.Get(pane, "txtMethodPath")));
            // The output folder was never created, so the source is checked before anything is
            // written.
            Assert.False(Directory.Exists(Path.Combine(setup.Root, "Out")));
        }

        [Fact]
        public void StartMigrationMigratesTheChosenMethodWithItsBackupAndLog()
        {
            string source = setup.Method(setup.Root, "Old.m", "154_1", MigrationSetup.Pump("G1312A", 0.3));
            string output = Path.Combine(setup.Root, "Out"), backup = Path.Combine(setup.Root, "Backup");
            var pane = Pane();
            SetText(pane, "txtMethodPath", source);
            SetText(pane, "txtOutputPath", output);
            ((Infragistics.Win.UltraWinEditors.UltraCheckEditor)TestUtil.Get(pane, "ucbBackup")).Checked = true;
            SetText(pane, "txtBackupPath", backup);
            string details = null;
            ((TallalorVoyMethodMigratorControl)pane).CommandCompleted += (s, ok, d) => details = d;
            setup.AnswerDialogs(host);

            object result; string error;
            Assert.True(pane.ExecuteCommand("StartMigration", null, out result, out error));

            // The migration completes asynchronously, so the test waits until the event has
            // delivered its details.
            Assert.True(MigrationSetup.WaitFor(() => details != null));
            Assert.Equal("Migration completed successfully.", details);
            // The G1312A pump becomes BinPump_1.xml inside a folder named after the method and
            // keeps its 0.3 value, and the backup holds the original 154_1.stg under the same
            // method name.
            Assert.Contains("0.3</Key>", MigrationSetup.Xml(Path.Combine(output, "Old.m", "BinPump_1.xml")));
            Assert.True(File.Exists(Path.Combine(backup, "Old.m", "154_1.stg")));
            Assert.Contains("Migrating method for device : BinPump - (G1312A)", ((RichTextBox)TestUtil.Get(pane, "rtxtLog")).Text);
        }

        [Fact]
        public void MigrateMultipleMethodsWalksTheTreeBacksUpAndSealsEachMethod()
        {
            string tree = Path.Combine(setup.Root, "Methods");
            setup.Method(tree, "A.m", "154_1", MigrationSetup.Pump("G1312A", 0.3));
            setup.Method(Path.Combine(tree, "Sub"), "B.m", "154_1", MigrationSetup.Pump("G1311A", 0.7));
            File.WriteAllText(Path.Combine(tree, "A.m", "notes.txt"), "kept");
            string output = Path.Combine(setup.Root, "Out"), backup = Path.Combine(setup.Root, "Backup");
            var rw = new CybeVoRW();

            // The true argument turns on backup into the given folder; the layout under the tree,
            // Sub included, is kept in both the output and the backup.
            rw.MigrateMultipleMethods(tree, output, true, backup, false);

            Assert.Contains("0.3</Key>", MigrationSetup.Xml(Path.Combine(output, "A.m", "BinPump_1.xml")));
            // The G1311A pump in Sub/B.m maps to QuatPump, where the G1312A pump gave BinPump.
            Assert.Contains("0.7</Key>", MigrationSetup.Xml(Path.Combine(output, "Sub", "B.m", "QuatPump_1.xml")));
            // Files other than device methods are copied unchanged, and the checksum.sha256
            // written in A.m's output folder lists the migrated device file.
            Assert.Equal("kept", File.ReadAllText(Path.Combine(output, "A.m", "notes.txt")));
            Assert.Contains("BinPump_1.xml", File.ReadAllText(Path.Combine(output, "A.m", "checksum.sha256")));
            Assert.True(File.Exists(Path.Combine(backup, "A.m", "154_1.stg")));
            Assert.True(File.Exists(Path.Combine(backup, "Sub", "B.m", "154_1.stg")));
        }

        [Fact]
        public void MigrateSingleDeviceMethodWritesThatDevicesMethodOnly()
        {
            string source = setup.Method(setup.Root, "Old.m", "154_1", MigrationSetup.Pump("G1312A", 0.45), "150_1",
                "<Setpoint><Value Location=\"ObjType\">150</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">G1314B</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value></Setpoint>");
            string output = Path.Combine(setup.Root, "Out");
            var rw = new CybeVoRW();

            // Of the pump and the G1314B device in the source, only the named BinPump is written
            // to the output folder, with no VWD file.
            Assert.True(rw.MigrateSingleDeviceMethod(source, "BinPump", output));
            Assert.True(File.Exists(Path.Combine(output, "BinPump_1.xml")));
            Assert.Empty(Directory.GetFiles(output, "VWD*"));
            // A device name the method does not contain, here one with an ordinal suffix, is
            // rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => rw.MigrateSingleDeviceMethod(source, "BinPump_2", output));
        }

        [Fact]
        public void IsMethodValidNeedsAMethodFolderWithItsInfoFile()
        {
            // A method built with no device settings still gets an info.xml, and that file alone
            // decides validity: without it, or in a plain folder, IsMethodValid returns false.
            string method = setup.Method(setup.Root, "Old.m");
            var rw = new CybeVoRW();
            Assert.True(rw.IsMethodValid(method));
            File.Delete(Path.Combine(method, "info.xml"));
            Assert.False(rw.IsMethodValid(method));
            Assert.False(rw.IsMethodValid(Directory.CreateDirectory(Path.Combine(setup.Root, "NotAMethod")).FullName));
        }

        [Fact]
        public void DeviceParametersAreMappedByModelNumber()
        {
            // A low-flow pump (G1376A) takes its flow from the column flow; a VWD its wavelength; a model that is not known is left out.
            string source = setup.Method(setup.Root, "Old.m", "154_1", MigrationSetup.Pump("G1376A", 0.45), "150_1",
                "<Setpoint><Value Location=\"ObjType\">150</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">G1314B</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value>" +
                "<Value Location=\"reg[setpoint].obj[1].ndr[Wavelength]\" Type=\"Double\">280</Value></Setpoint>", "160_1",
                "<Setpoint><Value Location=\"ObjType\">160</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">G9999A</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value></Setpoint>");
            string output = Path.Combine(setup.Root, "Out");

            new CybeVoRW().MigrateMethod(source, output, false, null);

            // (and in µl/min: the older method holds it in nl/min)
            Assert.Contains("<Key ID=\"Flow\" Type=\"Double\">0.0045</Key>", MigrationSetup.Xml(Path.Combine(output, "LowflowPump_1.xml")));
            Assert.Contains("<Key ID=\"Wavelength\" Type=\"Double\">280</Key>", MigrationSetup.Xml(Path.Combine(output, "VWD_1.xml")));
            // Only two device files are written, LowflowPump_1 and VWD_1, and the G9999A device
            // produces none.
            Assert.Equal(2, Directory.GetFiles(output, "*_1.xml").Length);
        }

        [Fact]
        public void CopyMigrationLogPutsTheLogOnTheClipboard()
        {
            var pane = Pane();
            var log = (RichTextBox)TestUtil.Get(pane, "rtxtLog");
            log.Text = "Migrating method: X";
            // The whole log is selected before the command runs, and afterwards the clipboard
            // holds exactly that text.
            log.SelectAll();
            object result; string error;
            Assert.True(pane.ExecuteCommand("CopyMigrationLog", null, out result, out error));
            Assert.Equal("Migrating method: X", Clipboard.GetText());
        }

        [Fact]
        public void ClosingKeepsTheChoicesForTheNextStart()
        {
            string source = setup.Method(setup.Root, "Old.m");
            var pane = Pane();
            SetText(pane, "txtMethodPath", source);
            ((RadioButton)TestUtil.Get(pane, "rdbInPlaceMigration")).Checked = true;
            // Closing returns true and stores the path and the in-place choice; disposing the form
            // then cleans up the pane, and a new pane starts with both restored.
            Assert.True(pane.PerformClosingOperations());
            host.Dispose();

            pane = Pane();
            Assert.Equal(source, ((TextBox)TestUtil.Get(pane, "txtMethodPath")).Text);
            Assert.True(((RadioButton)TestUtil.Get(pane, "rdbInPlaceMigration")).Checked);
        }
    }
}
