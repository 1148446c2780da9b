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
            string key = @"SOFTWARE\Classes\CLSID\" + type.GUID.ToString("B") + @"\InprocServer32";
            TestUtil.SetRegistry(key, "Class", type.FullName);
            TestUtil.SetRegistry(key, "CodeBase", type.Assembly.Location);
        }

        [Fact]
        public void TheDialogTakesTheSamplePositionsChosenOnThePlateOfTheSelectedTray()
        {
            using (var p = new WorklistPane())
            {
                TestUtil.WriteBoth(p.Home + "/Configuration\\System\\Core\\SampleContainerInfo.xml",
                    File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../052_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System/Core/SampleContainerInfo.xml")));
                // Created as its caller (the worklist editor) creates it: by its COM registration.
                Register(typeof(TallalorAddMultipleSamples));
                Register(typeof(MultipleSamplesInfo));
                var info = (ITallalorVoyMultipleSamplesInfo)CreateRegistered(typeof(MultipleSamplesInfo));
                var samples = (ITallalorAddMultipleSamples)CreateRegistered(typeof(TallalorAddMultipleSamples));
                samples.Init("Add Multiple Samples", false, info, false, string.Empty);
                var dialog = (Form)TestUtil.Get(samples, "m_addMultipleSamples");
                try
                {
                    dialog.Show();
                    Assert.Equal("Add Multiple Samples", dialog.Text);
                    var plate = (TITERPLATEOcx.TiterPlateControl)((TITERPLATEOcx.AxHost)TestUtil.Get(dialog, "axTiterPlateControl1")).GetOcx();
                    plate.SelectWells(new Point(0, 0), new Point(2, 0), false);
                    Assert.Equal("3", ((TextBox)TestUtil.Get(dialog, "txtNumberofSamples")).Text);
                    Assert.Equal(Enumerable.Range(0, 3).Select(x => plate.Label(x, 0)), Enumerable.Range(0, 3).Select(samples.GetSamplePositon));
                    Assert.NotNull(samples.GetPlateTrayPrefix());
                    int control;
                    samples.EnableSpecificControls(ControlSet.SampleName, out control);
                    Assert.False(((Control)TestUtil.Get(dialog, "DataFileGroupBox")).Enabled);
                    Assert.True(((Control)TestUtil.Get(dialog, "SampleGroupBox")).Enabled);
                }
                finally { dialog.Dispose(); }
            }
        }

        static object CreateRegistered(Type type)
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID\" + type.GUID.ToString("B") + @"\InprocServer32"))
                return System.Reflection.Assembly.LoadFrom((string)key.GetValue("CodeBase")).CreateInstance((string)key.GetValue("Class"));
        }
    }
}
