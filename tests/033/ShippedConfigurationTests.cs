/*
 * Tests the instrument configuration form against the shipped device-type catalogs and instrument
 * configuration. The constructor points the customer and acquisition homes in the registry at a
 * temp folder and copies the catalogs, the default InstrConfig.xml and the technique file there.
 * Dispose deletes that folder. Open builds the form and fills by reflection the private fields its
 * Load would set. Each test then drives the private ConfigureInstrument and reads the saved XML
 * back through Device. xUnit makes a new instance for each test, so every test gets its own
 * folder, while Key and Shipped are shared statics.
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
    /// <summary>The instrument configuration saved over the device-type catalogs and the configuration that part 062 ships.</summary>
    public class ShippedConfigurationTests : IDisposable
    {
        /// <summary>
        /// The registry key is read by reflection from a public static field of a Globals type in
        /// the data access manager's assembly, so the values below go under the key spelling that
        /// assembly itself uses.
        /// </summary>
        static readonly string Key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
            .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
        /// <summary>
        /// This path is relative to the test binary's folder. It keeps its trailing slash because
        /// every use appends a relative path by plain string concatenation rather than
        /// Path.Combine.
        /// </summary>
        static readonly string Shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/");
        /// <summary>
        /// The folder is per test instance and is removed in Dispose.
        /// </summary>
        readonly string dir = TestUtil.TempDir();

        public ShippedConfigurationTests()
        {
            // Both homes point at the same temp folder, so every configuration path the program
            // builds from them lands under dir.
            TestUtil.SetRegistry(Key, "CustomerHome", dir);
            TestUtil.SetRegistry(Key + @"\Workstation\Acq", "Home", dir);
            // The catalog paths come from ConfigHelper after the homes are set, and the shipped
            // catalog text is written to them.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(Shipped + "Configuration/System/AllRCDeviceModuleTypes.xml"));
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(Shipped + "Configuration/System/AllSCICDeviceTypes.xml"));
            // The form writes the instrument's details and drivers under Instr, the configuration is read from instr\default: Mono maps
            // the backslashes but looks the case up only when it makes a folder, so the second name is a link made outside the runtime.
            TestUtil.Write(Path.Combine(dir, "Instr/default/InstrConfig.xml"), File.ReadAllText(Shipped + "instr/default/InstrConfig.xml"));
            // ln resolves the relative target "Instr" against the link's own folder. WaitForExit
            // makes sure the link exists before any configuration is read through "instr".
            using (var link = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ln", "-s Instr \"" + Path.Combine(dir, "instr") + "\"") { UseShellExecute = false }))
                link.WaitForExit();
            // This technique file is taken from the test's output folder, not from the shipped
            // tree.
            TestUtil.Write(Path.Combine(dir, "configuration/instruments/UI/Techniques.xml"),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuration/instruments/UI/Techniques.xml")));
        }

        /// <summary>
        /// Errors are swallowed so that a failed cleanup never fails a test whose assertions have
        /// passed.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        /// <summary>
        /// The value of the private member is cast to T. A member of another type fails here with
        /// an InvalidCastException rather than later.
        /// </summary>
        static T Field<T>(object form, string name) { return (T)TestUtil.Get(form, name); }

        /// <summary>The form as its Load leaves it (its data store host left out): the saved configuration read and shown.</summary>
        static frmInstrConfig Open(params string[] args)
        {
            var form = new frmInstrConfig(args);
            var rw = new FensaVanRW();
            // The reader loads whatever sits at the default configuration path: the constructor's
            // copy, or the file a test has just copied or saved.
            rw.LoadInstrConfig(ConfigHelper.GetDefaultInstrConfigXml());
            // Each type named here is looked up by name in the form's assembly and namespace.
            Type type(string name) => typeof(frmInstrConfig).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg." + name);
            // Four fields get what Load would set: the reader, a new system utilities wrapper, an
            // empty string-keyed dictionary of the form's CDevice type, and an empty technique
            // dictionary. The CDevice dictionary type is built with MakeGenericType because
            // CDevice is only reached through reflection. A misspelled field name makes GetField
            // return null, and SetValue then throws.
            foreach (var field in new[] { Tuple.Create("m_InstrConfigRW", (object)rw), Tuple.Create("m_objSysUtilsWrapper", Activator.CreateInstance(type("CSysUtilsWrapper"))),
                Tuple.Create("m_CollDevices", Activator.CreateInstance(typeof(System.Collections.Generic.Dictionary<,>).MakeGenericType(typeof(string), type("CDevice")))),
                Tuple.Create("m_CollTechniques", (object)new System.Collections.Generic.Dictionary<long, string>()) })
                form.GetType().GetField(field.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, field.Item2);
            // The m_Enable flags that the loop below reads come from this call, so it must run
            // first.
            TestUtil.Call(form, "ReadTechniqueInfoFiles");
            // As Load does, an MS is offered only where a technique file names it.
            foreach (string ms in new[] { "QTOF", "QQQ", "TOF" })
                Field<RadioButton>(form, "radioButton" + (ms == "QQQ" ? "QqQ" : ms)).Enabled = Field<bool>(form, "m_Enable" + ms);
            // A false result fails the test here, before any test goes on with a half-initialised
            // form.
            Assert.True((bool)TestUtil.Call(form, "InitializeUI"));
            return form;
        }

        XElement Device(string id)
        {
            // The file is reloaded on each call so that it reflects the latest save. Single throws
            // if no device or more than one carries the id.
            return XElement.Load(Path.Combine(dir, "Instr/default/InstrConfig.xml")).Descendants("VoyInstrDevice").Single(d => (string)d.Element("DevID") == id);
        }

        [Fact]
        public void ConfigureInstrument_SavesTheQqqAndThenLcOnly()
        {
            using (var form = Open())
            {
                Field<TextBox>(form, "textBoxInstName").Text = "Bench A";
                Field<RadioButton>(form, "radioButtonQqQ").Checked = true;
                Field<TextBox>(form, "textBoxIPQqQ").Text = "127.0.0.2";
                // 443 is the driver type id of the QQQ module, the one the shipped QQQ test finds.
                // It is passed as a long to match the private method's parameter.
                Assert.True((bool)TestUtil.Call(form, "ConfigureInstrument", 443L));
            }
            Assert.Equal(new[] { "true", "127.0.0.2" }, new[] { (string)Device("MSQQQ_1").Element("Configured"), (string)Device("MSQQQ_1").Element("ConnectionInfo") });
            // The QQQ driver keeps the address and the model its catalog entry names.
            var values = XElement.Load(Directory.GetFiles(Path.Combine(dir, "Instr"), "443.xml", SearchOption.AllDirectories).Single()).Elements("Value")
                .ToDictionary(v => (string)v.Attribute("Location"), v => v.Value, StringComparer.OrdinalIgnoreCase);
            Assert.Equal("127.0.0.2", values["reg[configuration].obj[1].ndr[LinkAddress]"]);
            Assert.False(string.IsNullOrEmpty(values["reg[Configuration].obj[1].ndr[ComponentModel]"]));

            // The next start shows the QQQ and its address; the LC alone is saved from there.
            using (var form = Open())
            {
                Assert.True(Field<RadioButton>(form, "radioButtonQqQ").Checked);
                Assert.Equal("127.0.0.2", Field<TextBox>(form, "textBoxIPQqQ").Text);
                Field<TextBox>(form, "textBoxInstName").Text = "Bench B";
                Field<RadioButton>(form, "radioButtonQqQ").Checked = false;
                Field<CheckBox>(form, "checkBoxMassSpec").Checked = false;
                // A driver type id of 0 goes with the mass spectrometer box unchecked, so only the
                // LC is left configured.
                Assert.True((bool)TestUtil.Call(form, "ConfigureInstrument", 0L));
            }
            Assert.Equal("Bench B", (string)XElement.Load(Path.Combine(dir, "Instr/default/InstrConfig.xml")).Descendants("InstrName").Single());
            Assert.Equal(new[] { "false", "true" }, new[] { (string)Device("MSQQQ_1").Element("Configured"), (string)Device("LC_1").Element("Configured") });
        }

        [Fact]
        public void TheShippedQqqConfigurationOpensWithTheQqqChosenAndItsModuleOfTheQqqsType()
        {
            // What tools/setup-registry.sh copies with MS_DEVICE=QQQ.
            File.Copy(Shipped + "QQQ/instr/default/InstrConfig.xml", Path.Combine(dir, "Instr/default/InstrConfig.xml"), true);
            using (var form = Open())
                Assert.True(Field<RadioButton>(form, "radioButtonQqQ").Checked && !Field<RadioButton>(form, "radioButtonQTOF").Checked);
            // A fresh reader over the same file keeps only the non-RC modules and maps each one to
            // its type's driver id, so exactly one id, "443", must come back.
            var rw = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
            Assert.Equal(new[] { "443" }, rw.GetConfiguredModule().Where(m => !m.isRCDevice).Select(m => ((IVoySCICModuleType)rw.GetModuleType(m.DevID)).DeviceDriverIMOTypeID));
        }

        [Fact]
        public void TheDisableMsSelectionSwitchLeavesTheMsBoxDisabled()
        {
            // The form gets this command-line argument as if passed at start.
            using (var form = Open("/disabledMSselection"))
                Assert.False(Field<CheckBox>(form, "checkBoxMassSpec").Enabled);
        }

        [Fact]
        public void ConfigureInstrument_RefusesTheShippedQtofWhoseDriverCannotBeCreatedWithAMessage()
        {
            // The message texts are collected by the timer handler, which runs on the UI thread
            // during the modal box's loop.
            var texts = new System.Collections.Generic.List<string>();
            using (var form = Open())
            using (var timer = new Timer { Interval = 100 })
            {
                Assert.True(Field<RadioButton>(form, "radioButtonQTOF").Checked && Field<RadioButton>(form, "radioButtonQTOF").Enabled);
                // The Q-TOF's driver is created by ProgID, which Mono lacks: the message box it shows is answered.
                timer.Tick += (s, e) =>
                {
                    // Mono's message box is found by its type name. LastOrDefault takes the most
                    // recently opened one.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    // Setting DialogResult closes the modal box, which lets ConfigureInstrument
                    // return.
                    if (box != null) { texts.Add((string)TestUtil.Get(box, "msgbox_text")); box.DialogResult = DialogResult.OK; }
                };
                timer.Start();
                Assert.False((bool)TestUtil.Call(form, "ConfigureInstrument", 442L));
            }
            // Assert.Single requires that exactly one box was shown.
            Assert.Contains("Unable to instantiate device driver: Type Id = 442", Assert.Single(texts));
            // A refused configuration leaves the saved Q-TOF as it was shipped.
            Assert.Equal("true", (string)Device("MSQTOF_1").Element("Configured"));
        }
    }
}
