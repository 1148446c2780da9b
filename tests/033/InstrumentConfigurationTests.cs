/*
 * Tests the instrument configuration form by setting and calling its non-public members through
 * reflection, inside a temp home. The constructor points the registry home keys at a temp folder
 * and writes a minimal RC catalog, an SCIC catalog and the shipped Techniques.xml there. The first
 * test fills in the form's controls, calls ConfigureInstrument, and then reads the saved
 * instrument configuration and the MS driver's settings file. The second test writes a truncated
 * configuration and checks that the form still closes and is disposed after its Load has failed.
 * Dispose removes the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Xunit;

namespace Tests.P033
{
    public class InstrumentConfigurationTests : IDisposable
    {
        // The home key path is read from a built part's constant (part 068).
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder. That
        /// folder serves as both the customer home and the workstation home.
        /// </summary>
        readonly string dir = TestUtil.TempDir();

        public InstrumentConfigurationTests()
        {
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            // The workstation key is the base key with \Workstation\Acq added.
            TestUtil.SetRegistry(Key + @"\Workstation\Acq", "Home", dir);
            // The RC catalog has a single LC module type, with no driver objects named.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>LC</Name><ModuleType><Name>LC</Name><Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique></ModuleType></DeviceModuleType>" +
                "</DeviceModuleTypes></instrType></InstrTypes>");
            // The device types, with the driver type ID of each (the MS, ADC and autosampler devices are set up whether chosen or not).
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes>" +
                string.Concat(new[] { "MSQQQ:443:G6460A", "MSQTOF:442:G6540A", "MSTOF:427:G6230A", "ADC:402:ADC", "CTCPAL:446:PAL", "CECluster:408:CE" }.Select(t => t.Split(':')).Select(t =>
                    $"<DeviceType><ModelNumber>{t[2]}</ModelNumber><DisplayName>{t[0]}</DisplayName><Name>{t[0]}</Name><DeviceDriverIMOTypeID>{t[1]}</DeviceDriverIMOTypeID>" +
                    "<Technique>MS</Technique><Priority>10</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported></DeviceType>")) +
                "</DeviceTypes></AllSCICDeviceTypes>");
            // The techniques the program ships, in the installation home.
            TestUtil.Write(Path.Combine(dir, "configuration/instruments/UI/Techniques.xml"),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuration/instruments/UI/Techniques.xml")));
        }

        /// <summary>
        /// Deletion errors are ignored so that a file still held open does not fail the test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        /// <summary>
        /// Reads a non-public field through TestUtil.Get and casts it to T.
        /// </summary>
        static T Field<T>(object form, string name) { return (T)TestUtil.Get(form, name); }

        /// <summary>
        /// GetField returns null for a name that does not exist, so a misspelt field name fails
        /// here with NullReferenceException.
        /// </summary>
        static void Set(object form, string name, object value)
        {
            form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, value);
        }

        [Fact]
        public void ConfigureInstrument_SavesTheMsAndLcConfiguration()
        {
            using (var form = new frmInstrConfig(new string[0]))
            {
                // What the form's Load makes before the user picks the devices (its data store host is left out here).
                var rw = new FensaVanRW();
                rw.LoadInstrConfig(string.Empty);
                Set(form, "m_InstrConfigRW", rw);
                Set(form, "m_objSysUtilsWrapper", Activator.CreateInstance(typeof(frmInstrConfig).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg.CSysUtilsWrapper")));
                // The device collection is a Dictionary<string, CDevice>. It is built with
                // MakeGenericType because CDevice is looked up by name.
                Set(form, "m_CollDevices", Activator.CreateInstance(typeof(System.Collections.Generic.Dictionary<,>).MakeGenericType(typeof(string),
                    typeof(frmInstrConfig).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg.CDevice"))));
                Set(form, "m_CollTechniques", new System.Collections.Generic.Dictionary<long, string>());
                // Fills m_CollTechniques from the Techniques.xml that the constructor wrote into
                // the home.
                TestUtil.Call(form, "ReadTechniqueInfoFiles");
                Field<TextBox>(form, "textBoxInstName").Text = "Bench 1";
                Field<CheckBox>(form, "checkBoxMassSpec").Checked = true;
                Field<RadioButton>(form, "radioButtonQqQ").Checked = true;
                Field<TextBox>(form, "textBoxIPQqQ").Text = "127.0.0.1";
                Field<CheckBox>(form, "checkBoxLC_CE").Checked = true;
                Field<RadioButton>(form, "radioButtonLC").Checked = true;
                Field<TextBox>(form, "textBoxIPLC").Text = "127.0.0.1";
                // 443 is the MSQQQ driver type ID in the SCIC catalog written above, which matches
                // radioButtonQqQ. The call returns true when the configuration was saved.
                Assert.True((bool)TestUtil.Call(form, "ConfigureInstrument", 443L));
            }

            // Backslashes in the reported path are turned into forward slashes before the file is
            // loaded.
            var config = XElement.Load(ConfigHelper.GetDefaultInstrConfigXml().Replace('\\', '/'));
            // Devices are keyed by DevID. The LC module is saved as LC_1, with the address typed
            // into the form.
            var devices = config.Descendants("VoyInstrDevice").ToDictionary(d => (string)d.Element("DevID"));
            Assert.Equal("127.0.0.1", (string)devices["LC_1"].Element("ConnectionInfo"));
            Assert.Equal("Bench 1", (string)config.Descendants("InstrName").Single());
            // The MS driver keeps its address, and is marked for a firmware update in the LC/MS technique.
            string driver = Directory.GetFiles(dir, "443.xml", SearchOption.AllDirectories).Single();
            // Locations are matched without regard to case.
            var values = XElement.Load(driver).Elements("Value").ToDictionary(v => (string)v.Attribute("Location"), v => v.Value, StringComparer.OrdinalIgnoreCase);
            Assert.Equal("127.0.0.1", values["reg[configuration].obj[1].ndr[LinkAddress]"]);
            Assert.Equal("1", values["reg[configuration].obj[1].ndr[Dirty]"]);
            Assert.Equal("LCMS", values["reg[configuration].obj[1].ndr[InstrumentTechnique]"]);
        }

        [Fact]
        public void ADamagedConfigurationFailsTheLoadAndTheFormStillCloses()
        {
            // A cut-off InstrConfig.xml: the form's Load throws before it creates its data store engine (the window's
            // framework hands the error on), and the form is then closed with no engine to dispose.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice>");
            Exception loadError = null;
            // An exception thrown by the form's Load reaches Application.ThreadException, and this
            // handler keeps it.
            System.Threading.ThreadExceptionEventHandler handed = (s, e) => loadError = e.Exception;
            Application.ThreadException += handed;
            try
            {
                using (var form = new frmInstrConfig(new string[0]))
                {
                    // Show raises Load, which fails on the truncated XML. Close then has to get
                    // through with no data store engine in place.
                    form.Show();
                    form.Close();
                    Assert.NotNull(loadError);
                    Assert.True(form.IsDisposed);
                    // dataStoreEngine stays null because Load stopped before creating it.
                    Assert.Null(TestUtil.Get(form, "dataStoreEngine"));
                }
            }
            finally
            {
                // Removes the handler so that later tests do not write into this test's local
                // variable.
                Application.ThreadException -= handed;
            }
        }
    }
}
