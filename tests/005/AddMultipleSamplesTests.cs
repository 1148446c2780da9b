/*
 * The tests drive the add-multiple-samples dialog the way its caller does, creating its classes
 * through their CLSID registration. Register writes a class's name and assembly path, and
 * CreateRegistered reads them back to load the assembly and create the instance. Pane builds a
 * worklist pane whose home holds the sample container, device catalog and default method files
 * copied from the build's config folders, and it registers both dialog classes. Some tests show
 * the dialog modelessly and work its private controls through TestUtil.Get. Others run the pane's
 * menu command, during which a WinForms Timer fills in the modal dialog, presses OK and closes
 * what stays open. The last two tests call ValidationUtility's private static checks by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.TorroVo;
using Tests.P110;
using Xunit;

namespace Tests.P005
{
    /// <summary>
    /// The add-multiple-samples dialog as its caller starts it: the worklist pane's Worklist menu entry, which the worklist
    /// editor stand-in carries out by creating the dialog through its COM registration (registry values put back after the test).
    /// </summary>
    [Collection("Registry")]
    public class AddMultipleSamplesTests
    {
        static void Register(Type type)
        {
            // The key is built from the type's GUID in braced "B" format, the same key
            // CreateRegistered opens. Class holds the full type name and CodeBase the assembly's
            // path.
            string key = @"SOFTWARE\Classes\CLSID\" + type.GUID.ToString("B") + @"\InprocServer32";
            TestUtil.SetRegistry(key, "Class", type.FullName);
            TestUtil.SetRegistry(key, "CodeBase", type.Assembly.Location);
        }

        [Fact]
        public void TheDialogTakesTheSamplePositionsChosenOnThePlateOfTheSelectedTray()
        {
            using (var p = Pane())
            {
                // Created through the registration rather than with new, so the load-by-CodeBase
                // and create-by-Class path is the one exercised.
                var info = (ITallalorVoyMultipleSamplesInfo)CreateRegistered(typeof(MultipleSamplesInfo));
                var samples = (ITallalorAddMultipleSamples)CreateRegistered(typeof(TallalorAddMultipleSamples));
                samples.Init("Add Multiple Samples", false, info, false, string.Empty);
                // The wrapper keeps the form in a private field, so the dialog is reached by
                // reflection. The caption given to Init is checked as its title.
                var dialog = (Form)TestUtil.Get(samples, "m_addMultipleSamples");
                try
                {
                    // Shown modelessly, so this thread can set its controls without a timer. The
                    // finally block disposes it, because Show alone does not free it.
                    dialog.Show();
                    Assert.Equal("Add Multiple Samples", dialog.Text);
                    var plate = (TITERPLATEOcx.TiterPlateControl)((TITERPLATEOcx.AxHost)TestUtil.Get(dialog, "axTiterPlateControl1")).GetOcx();
                    // Wells (0,0) to (2,0) are three wells. The sample count follows as "3", and
                    // positions 0 to 2 must equal the plate's labels at (x, 0).
                    plate.SelectWells(new Point(0, 0), new Point(2, 0), false);
                    Assert.Equal("3", ((TextBox)TestUtil.Get(dialog, "txtNumberofSamples")).Text);
                    Assert.Equal(Enumerable.Range(0, 3).Select(x => plate.Label(x, 0)), Enumerable.Range(0, 3).Select(samples.GetSamplePositon));
                    Assert.NotNull(samples.GetPlateTrayPrefix());
                    int control;
                    // Choosing the SampleName set enables the sample group and disables the data
                    // file group. The out value is not checked.
                    samples.EnableSpecificControls(ControlSet.SampleName, out control);
                    Assert.False(((Control)TestUtil.Get(dialog, "DataFileGroupBox")).Enabled);
                    Assert.True(((Control)TestUtil.Get(dialog, "SampleGroupBox")).Enabled);
                }
                finally { dialog.Dispose(); }
            }
        }

        [Fact]
        public void WellsOfAPlateAndVialsOfATrayTakeThatPlatesOrTraysPrefix()
        {
            using (var p = Pane())
            {
                var samples = (ITallalorAddMultipleSamples)CreateRegistered(typeof(TallalorAddMultipleSamples));
                samples.Init("Add Multiple Samples", false, (ITallalorVoyMultipleSamplesInfo)CreateRegistered(typeof(MultipleSamplesInfo)), false, "Acquisition Only");
                var dialog = (Form)TestUtil.Get(samples, "m_addMultipleSamples");
                try
                {
                    dialog.Show();
                    // The children of the SelectTray node are the trays. Each tray's children are
                    // its plates or vial racks.
                    var trays = ((Infragistics.Win.UltraWinTree.UltraTree)TestUtil.Get(dialog, "trayPlateTree")).Nodes["SelectTray"].Nodes;
                    var plate = (TITERPLATEOcx.TiterPlateControl)((TITERPLATEOcx.AxHost)TestUtil.Get(dialog, "axTiterPlateControl1")).GetOcx();
                    // The whole catalogue (the box unticked): two wells of the first plate of the well plate tray, then two vials of the second vial tray.
                    Func<Infragistics.Win.UltraWinTree.UltraTreeNode, IEnumerable<string>> positions = node =>
                    {
                        // Selecting a node changes the plate shown before wells are picked. Wells
                        // (0,0) to (0,1) read as A1 and B1, so the second coordinate picks the row
                        // letter.
                        node.Selected = true;
                        plate.SelectWells(new Point(0, 0), new Point(0, 1), false);
                        // Each position is joined to GetPlateTrayPrefix, which gives P1-A1 for a
                        // plate's well and B5 for a vial.
                        return Enumerable.Range(0, 2).Select(i => samples.GetPlateTrayPrefix() + samples.GetSamplePositon(i));
                    };
                    Assert.Equal(new[] { "P1-A1", "P1-B1" }, positions(trays[1].Nodes[0]));
                    Assert.Equal(new[] { "B5", "B6" }, positions(trays[0].Nodes[1]));
                }
                finally { dialog.Dispose(); }
            }
        }

        /// <summary>The worklist pane, with the plates of the sample containers' configuration and the dialog registered as COM registers it.</summary>
        static WorklistPane Pane()
        {
            var p = new WorklistPane();
            // Files are copied from folders two levels above the test's base directory, so the
            // pane only works when the tests run from their usual output folder.
            TestUtil.WriteBoth(p.Home + "/Configuration\\System\\Core\\SampleContainerInfo.xml",
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../052_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/Core/SampleContainerInfo.xml")));
            // The device catalogs, where the dialog looks for a configured sampler.
            foreach (string catalog in new[] { "AllRCDeviceModuleTypes.xml", "AllSCICDeviceTypes.xml" })
                TestUtil.WriteBoth(p.Home + "/Configuration\\System\\" + catalog, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System", catalog)));
            // Registered here so every test that uses Pane can create the dialog by CLSID.
            Register(typeof(TallalorAddMultipleSamples));
            Register(typeof(MultipleSamplesInfo));
            // default.m is the method the dialog offers, and every added row is expected to name
            // it.
            TestUtil.Write(Path.Combine(p.Home, "methods/default.m/info.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../120_AgilentMassSpectrometryLCMSAcqui/config/CustomerHome/methods/default.m/info.xml")));
            // The data folder is the path the tests type into txtDataFilePath.
            Directory.CreateDirectory(Path.Combine(p.Home, "data"));
            return p;
        }

        [Fact]
        public void OkAddsEachReplicateOfTheChosenSamplesWithTheChosenMethodAndADataFileOfItsOwn()
        {
            using (var p = Pane())
            using (var timer = new Timer { Interval = 100 })
            {
                // clicked makes the dialog get filled only once. On a later tick the dialog still
                // being open (OK refused) or a message box is closed, so the modal Command call
                // returns instead of hanging.
                bool clicked = false;
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                        if (f.GetType().Name == "AddMultipleSamples" && !clicked)
                        {
                            clicked = true;
                            var plate = (TITERPLATEOcx.TiterPlateControl)((TITERPLATEOcx.AxHost)TestUtil.Get(f, "axTiterPlateControl1")).GetOcx();
                            plate.SelectWells(new Point(0, 0), new Point(1, 0), false);
                            ((TextBox)TestUtil.Get(f, "txtSampleName")).Text = "Std";
                            ((TextBox)TestUtil.Get(f, "txtNumberofReplicates")).Text = "2";
                            ((TextBox)TestUtil.Get(f, "txtDataFilePath")).Text = p.Home;
                            // BeginInvoke queues the click, so the tick handler returns before OK
                            // runs its checks and closes the dialog.
                            f.BeginInvoke(new Action(((Button)TestUtil.Get(f, "btnOk")).PerformClick));
                        }
                        else if (f.GetType().Name == "AddMultipleSamples" || f.GetType().Name == "MessageBoxForm")
                            // The dialog still open after OK (a check failed), or an error message, is closed so the test ends.
                            f.Close();
                };
                timer.Start();
                // The call blocks while the dialog is modal, and the timer drives it meanwhile.
                p.Command("WKLP.AddMultipleSamples");
                // The first row was not added by the dialog, so it is left out, and the other four
                // are checked.
                var rows = p.Editor.Samples.Rows.Cast<DataRow>().Skip(1).ToList();
                // Two wells times two replicates give four rows. The name is numbered per well:
                // Std001 twice, then Std002 twice.
                Assert.Equal(new[] { "Std001", "Std001", "Std002", "Std002" }, rows.Select(r => r["SampleName"]));
                Assert.Equal(2, rows.Select(r => (string)r["SamplePosition"]).Distinct().Count());
                Assert.All(rows, r => Assert.Equal("default.m", Path.GetFileName((string)r["Method"])));
                // Data files are numbered per added row, 001.d to 004.d, under the typed folder.
                Assert.Equal(new[] { "001.d", "002.d", "003.d", "004.d" }.Select(d => Path.Combine(p.Home, d)), rows.Select(r => r["Data File"]));
            }
        }

        [Fact]
        public void AnInjectionVolumeOutsideTheSamplersLimitsShowsTheSamplersTextAndOneWithinReachesTheRunsDataFiles()
        {
            using (var p = Pane())
            using (var timer = new Timer { Interval = 100 })
            {
                // A sampler configured beside the MS: the catalog's autosampler, with its driver's default settings (0.1 to 100 µL).
                ConfigureSampler("<Settings/>");
                // A new worklist from the shipped template (no sample yet), as the console's pane starts one.
                TestUtil.WriteBoth(p.Home + "/Worklist Templates\\default.wkt", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../081_WinFormGrid/config/Worklist Templates/default.wkt")));
                // Starts from the template so that the row count later holds only this test's
                // samples.
                p.Command("NewWorklist");
                string error = null;
                int oks = 0;
                timer.Tick += (s, e) =>
                {
                    // The sampler's settings name no plates, which the dialog says as it opens: that message is closed first.
                    var messages = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList();
                    // On a tick that closed a message, the dialog is left for a later tick, once
                    // no message covers it.
                    messages.ForEach(f => f.Close());
                    if (messages.Count > 0)
                        return;
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                        if (f.GetType().Name == "AddMultipleSamples" && oks < 2)
                        {
                            var volume = (Control)TestUtil.Get(f, "cboInjVol");
                            // The first pass fills the dialog and enters 500, which OK refuses as
                            // above 100 µL. The second pass reads the error and enters 50. With
                            // oks at 2, a later tick closes whatever stays open.
                            if (oks++ == 0)
                            {
                                // Two wells of the catalogue's well plate tray.
                                ((CheckBox)TestUtil.Get(f, "chkCurrentConfig")).Checked = false;
                                ((Infragistics.Win.UltraWinTree.UltraTree)TestUtil.Get(f, "trayPlateTree")).Nodes["SelectTray"].Nodes[1].Nodes[0].Selected = true;
                                ((TITERPLATEOcx.TiterPlateControl)((TITERPLATEOcx.AxHost)TestUtil.Get(f, "axTiterPlateControl1")).GetOcx()).SelectWells(new Point(0, 0), new Point(1, 0), false);
                                ((TextBox)TestUtil.Get(f, "txtDataFilePath")).Text = p.Home;
                                // "As Method" unchosen first, as typing over it does (Mono's combo box clears its text when its item is unchosen).
                                ((ComboBox)volume).SelectedIndex = -1;
                                // Typed after SelectedIndex = -1 so the text is not overwritten by
                                // a chosen item.
                                volume.Text = "500";
                            }
                            else
                            {
                                // Still open after OK: the error the volume shows, then a volume within the limits.
                                error = ((Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider)TestUtil.Get(f, "m_errorProvider"))
                                    .GetError(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.NotificationType.Icon, volume);
                                volume.Text = "50";
                            }
                            f.BeginInvoke(new Action(((Button)TestUtil.Get(f, "btnOk")).PerformClick));
                        }
                        else if (f.GetType().Name == "AddMultipleSamples")
                            // Still open after the second OK: closed so the test ends.
                            f.Close();
                };
                timer.Start();
                p.Command("WKLP.AddMultipleSamples");
                // Read on the second pass, while the refused dialog was still open.
                Assert.Equal("The injection volume must lie between 0.1 and 100 µL.", error);
                // A sample added by Add Sample, its volume left empty, then the run: each data file records its row's volume.
                var add = new AGTPICDYNMENUBUTTONSTATUSBARLib.SPaneDynMenu { m_dispName = "WKLP.AddSample" };
                // Add Sample appends a third row with an empty volume, and its data file is named
                // by hand below.
                p.Editor.SelectPaneDynMenu(ref add);
                p.Editor.Samples.Rows[2]["Data File"] = Path.Combine(p.Home, "typed.d");
                p.RunToItsEnd();
                // The two dialog rows record 50, and the row with an empty volume records "0" in
                // its sample_info.xml.
                Assert.Equal(new[] { "50", "50", "0" }, p.Editor.Samples.Rows.Cast<DataRow>().Select(r => (string)System.Xml.Linq.XDocument.Load(Path.Combine((string)r["Data File"], "AcqData/sample_info.xml"))
                    .Descendants("Field").Single(f => (string)f.Element("Name") == "Inj Vol (µl)").Element("Value")));
            }
        }

        /// <summary>The catalog's autosampler configured beside the MS, with the given settings.</summary>
        static void ConfigureSampler(string settings)
        {
            // Two modules are written: the MS without settings, and ALS as an RC device.
            // SecurityElement.Escape turns the settings XML into text inside ConfigXML instead of
            // nested elements.
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><ConfigXML>" + System.Security.SecurityElement.Escape(settings) + "</ConfigXML><isRCDevice>true</isRCDevice></VoyModule></VoyModuleList></instrDevice></InstrConfig>");
        }

        [Fact]
        public void CurrentConfigListsTheWellsOfThePlateTheSamplersSettingsName()
        {
            using (var p = Pane())
            using (var timer = new Timer { Interval = 100 })
            {
                // The settings as the sampler's driver keeps them: its well plate tray holding one 384 well plate.
                ConfigureSampler("<Settings><Key ID=\"Tray_Type\" Type=\"String\">WellPlateTray</Key><Key ID=\"Tray_Wellplate_Identifier\" Type=\"String\">WellPlate384</Key>" +
                    "<Key ID=\"Tray_Wellplate_NumberOfRows\" Type=\"Int\">16</Key><Key ID=\"Tray_Wellplate_NumberOfColumns\" Type=\"Int\">24</Key>" +
                    "<Key ID=\"Tray_Wellplate2_Identifier\" Type=\"String\"></Key></Settings>");
                var messages = new List<string>();
                string trays = null;
                timer.Tick += (s, e) =>
                {
                    // Once trays is set the dialog has been filled. Any form on later ticks is
                    // recorded and closed, so a refused OK shows up as "… stayed open" and fails
                    // Assert.Empty.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                        if (f.GetType().Name == "MessageBoxForm" || trays != null)
                        {
                            // A message, or the dialog still open after OK, is closed so the test ends.
                            messages.Add(f.GetType().Name == "MessageBoxForm" ? (string)TestUtil.Get(f, "msgbox_text") : f.Text + " stayed open");
                            f.Close();
                        }
                        else if (f.GetType().Name == "AddMultipleSamples")
                        {
                            var tree = ((Infragistics.Win.UltraWinTree.UltraTree)TestUtil.Get(f, "trayPlateTree")).Nodes["SelectTray"].Nodes;
                            // Gives "tray: plate, plate; tray: …". The plate's text carries the
                            // identifier from the sampler's settings and its position P1.
                            trays = string.Join("; ", tree.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Select(t => t.Text + ": " + string.Join(", ", t.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Select(n => n.Text))));
                            // The plate's last well, with a volume the sampler takes.
                            ((TITERPLATEOcx.TiterPlateControl)((TITERPLATEOcx.AxHost)TestUtil.Get(f, "axTiterPlateControl1")).GetOcx()).SelectWells(new Point(23, 15), new Point(23, 15), false);
                            ((TextBox)TestUtil.Get(f, "txtDataFilePath")).Text = p.Home;
                            var volume = (ComboBox)TestUtil.Get(f, "cboInjVol");
                            volume.SelectedIndex = -1;
                            // 5 lies inside the limits, so the volume does not refuse the OK.
                            volume.Text = "5";
                            f.BeginInvoke(new Action(((Button)TestUtil.Get(f, "btnOk")).PerformClick));
                        }
                };
                timer.Start();
                p.Command("WKLP.AddMultipleSamples");
                Assert.Empty(messages);
                Assert.StartsWith("Well Plate Tray: Plate Name : 'WellPlate384' , Pos : 'P1', ", trays);
                // On the 16-row by 24-column plate, (23, 15) is the 24th column and the 16th row
                // letter, P. With the P1- prefix that reads P1-P24.
                Assert.Equal(new[] { "P1-P24" }, p.Editor.Samples.Rows.Cast<DataRow>().Skip(1).Select(r => (string)r["SamplePosition"]));
            }
        }

        [Fact]
        public void TheDriveCheckCallsADriveThatRefusesItsProbeFolderNotWritable()
        {
            // IfDriveWritable is private and static, so it is found by reflection and invoked with
            // no target.
            var probe = typeof(TallalorAddMultipleSamples).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.ValidationUtility")
                .GetMethod("IfDriveWritable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            string drive = TestUtil.TempDir();
            // A fresh temp folder must pass, and it is deleted afterwards whatever the result.
            try { Assert.True((bool)probe.Invoke(null, new object[] { drive })); }
            finally { Directory.Delete(drive, true); }
            // The root of /sys takes no new folder, not even from an administrator.
            Assert.False((bool)probe.Invoke(null, new object[] { "/sys" }));
        }

        [Fact]
        public void ANewDataFolderPathWithAnIllegalCharacterGetsTheCheckMessageNotAnException()
        {
            // ValidateToCreateDirectory reports its message through an out parameter.
            var check = typeof(TallalorAddMultipleSamples).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.ValidationUtility")
                .GetMethod("ValidateToCreateDirectory", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // NUL is the character this system's paths refuse.
            var args = new object[] { Path.GetTempPath() + "a\0b", null };
            // Invoke writes the out value back into args[1], which is how the message is read
            // here.
            Assert.False((bool)check.Invoke(null, args));
            Assert.StartsWith("File name is invalid", (string)args[1]);
        }

        static object CreateRegistered(Type type)
        {
            // OpenSubKey returns null for an unregistered type, and the GetValue call then throws.
            // CreateInstance looks up the stored full name in the assembly loaded from CodeBase.
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID\" + type.GUID.ToString("B") + @"\InprocServer32"))
                return System.Reflection.Assembly.LoadFrom((string)key.GetValue("CodeBase")).CreateInstance((string)key.GetValue("Class"));
        }
    }
}
