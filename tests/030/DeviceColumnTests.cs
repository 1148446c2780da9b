/*
 * Tests the device column manager against an instrument written into temporary homes. Registry
 * values point the configuration lookups at a fresh temp folder, the RC, SCIC and instrument XML
 * files are written there, and a new manager is then initialized. The tests check that the sample
 * keys of the configured drivers become columns named DeviceId:Key, that these columns are added
 * to a worklist data manager once and hidden, and that values are type-checked before the driver
 * is asked. The Registry collection makes xUnit run this class one test at a time with the other
 * classes that change the same keys.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using AGTPICWORKLISTLib;
using Xunit;

namespace Tests.P030
{
    [Collection("Registry")]
    public class DeviceColumnTests
    {
        /// <summary>
        /// G is the Globals type, found by name in the assembly that holds PelriBex. Its static
        /// string fields MASSHUNTERBASEREGKEY and MASSHUNTER_WORKSTATION_ACQ give the registry key
        /// paths that the tests set, so the tests use whatever paths those constants hold.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>An instrument of the shipped catalogs' RC pump and sampler (their stand-in drivers beside the program) and one MS, in temp
        /// homes the registry names; with the pump listed twice when asked.</summary>
        static IDeviceColumnManager Manager(bool twice = false)
        {
            // Each call gets a new temp home. The shipped catalogs are found by a path relative to
            // the test binaries' base directory, so the tests depend on that folder layout.
            string home = TestUtil.TempDir(), shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/Configuration/System");
            // The customer home and the workstation home both name the same temp folder, so the
            // configuration paths that ConfigHelper reports below resolve inside it.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            // The key as part 062 spells it (Mono keeps one value cache per spelling of a key in a process).
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // The RC and SCIC catalogs are copied word for word from the shipped ones, so the
            // column names, types and defaults checked later come from the drivers those catalogs
            // name.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), File.ReadAllText(Path.Combine(shipped, "AllRCDeviceModuleTypes.xml")));
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), File.ReadAllText(Path.Combine(shipped, "AllSCICDeviceTypes.xml")));
            // The modules are listed in the order pump, sampler, MS. The MS is marked isRCDevice
            // false and has no ConfigXML, and the first test shows it adds no column. With twice,
            // Pump_1 appears two times.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" +
                (twice ? "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" : "") +
                "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><isVirtual>true</isVirtual></instrumentInfo></InstrConfig>");
            // With twice, the manager is returned uninitialized so that the caller can watch
            // Initialize fail on the duplicate DevID.
            IDeviceColumnManager manager = new DeviceColumnManager();
            if (!twice)
                manager.Initialize();
            return manager;
        }

        [Fact]
        public void TheConfiguredDriversSampleKeysBecomeColumnsFoundByNameInAnyCase()
        {
            IDeviceColumnManager m = Manager();
            var columns = m.GetColumns();
            // Columns follow the instrument's module order, pump before sampler. Name is
            // DeviceId:Key, while DisplayName is the key alone.
            Assert.Equal(new[] { "Pump_1:Flow", "ALS_1:InjectionVolume" }, columns.Select(c => c.Name));
            Assert.Equal(new[] { "Flow", "InjectionVolume" }, columns.Select(c => c.DisplayName));
            Assert.Equal(new[] { ColumnDataType.Numeric, ColumnDataType.Numeric }, columns.Select(c => c.ColumnType).ToArray());
            // The expected default is built with the current culture's number format, so the
            // manager formats the driver's default value the same way.
            Assert.Equal(1.0.ToString(), columns[0].DefaultDataValue);
            // Lookup by name ignores case: "als_1:injectionvolume" finds ALS_1's column. The
            // column is cast to IDeviceColumn to read its DeviceId.
            Assert.Equal("ALS_1", ((IDeviceColumn)m.GetColumn("als_1:injectionvolume")).DeviceId);
            Assert.True(m.IsConfiguredColumn("ALS_1:InjectionVolume"));
            // An ordinary worklist attribute such as Sample Name does not count as a configured
            // column.
            Assert.False(m.IsConfiguredColumn("Sample Name"));

            // Two modules with the same DevID make Initialize throw InvalidOperationException
            // instead of keeping one of them.
            Assert.Throws<InvalidOperationException>(() => Manager(true).Initialize());
        }

        [Fact]
        public void AddConfiguredColumnsAddsEachColumnOnceHiddenAfterTheShownOnesExceptForDataAnalysisOnly()
        {
            IDeviceColumnManager m = Manager();
            // The worklist starts with one shown attribute, Sample Name, at order 0 with width 80.
            // The placement of the device columns is checked against it.
            var wdm = new AgtPicWklDataManagerClass();
            wdm.Initialize();
            var info = new SWkl_AttributeInfo { m_bstrAttrSystemName = "Sample Name", m_bstrAttrHeaderName = "Name" };
            string name;
            wdm.AddAttribute(0, ref info, out name);
            Array orders = new[] { 0 }, shown = new[] { true }, widths = new[] { 80 };
            wdm.SetUIAttributeInfo(0, ref orders, ref shown, ref widths);

            // The first call adds both device columns and returns 2. The second call finds them
            // already present and returns 0, so repeating the call adds nothing.
            Assert.Equal(2, m.AddConfiguredColumns(wdm));
            Assert.Equal(0, m.AddConfiguredColumns(wdm));
            var headers = (SWkl_AttributeInfo[])wdm.GetAttributeHeaderArray(0);
            Assert.Equal(new[] { "Sample Name", "Pump_1:Flow", "ALS_1:InjectionVolume" }, headers.Select(h => h.m_bstrAttrSystemName));
            Assert.Equal(new[] { "Name", "Flow", "InjectionVolume" }, headers.Select(h => h.m_bstrAttrHeaderName));
            wdm.GetUIAttributeInfo(0, ref orders, ref shown, ref widths);
            // The added columns take the orders after the existing attribute (1 and 2) and are
            // hidden, while Sample Name stays shown.
            Assert.Equal(new[] { 0, 1, 2 }, (int[])orders);
            Assert.Equal(new[] { true, false, false }, (bool[])shown);

            // ProcessingMode is set before Initialize. In DA_ONLY mode no device column is added:
            // the call returns 0 and the worklist holds zero attributes.
            var daOnly = new AgtPicWklDataManagerClass { ProcessingMode = EnumProcessingMode.DA_ONLY };
            daOnly.Initialize();
            Assert.Equal(0, Manager().AddConfiguredColumns(daOnly));
            Assert.Equal(0, daOnly.GetTotalAttributes(0));
        }

        [Fact]
        public void ValidateColumnValueChecksTheTypeThenAsksTheDriver()
        {
            // ValidateColumnValue first parses the text as the column's type and then gives the
            // value to the driver. The driver's message is returned unchanged in error, and a
            // valid value gives an empty string.
            IDeviceColumnManager m = Manager();
            string error;
            // The sampler's configured volumes (0.1 to 100 µL), the pump's flows (up to 5 mL/min).
            Assert.True(m.ValidateColumnValue("ALS_1:InjectionVolume", "7", out error));
            Assert.Equal("", error);
            Assert.False(m.ValidateColumnValue("ALS_1:InjectionVolume", "120", out error));
            Assert.Equal("The injection volume must lie between 0.1 and 100 µL.", error);
            Assert.False(m.ValidateColumnValue("Pump_1:Flow", "6", out error));
            Assert.Equal("The flow must lie between 0 and 5 mL/min.", error);
            // Text that fails the numeric parse is rejected with the type message before any
            // driver range check.
            Assert.False(m.ValidateColumnValue("Pump_1:Flow", "abc", out error));
            Assert.Equal("'abc' is not a valid numeric value.", error);
            // Empty text is accepted and produces no type error.
            Assert.True(m.ValidateColumnValue("Pump_1:Flow", "", out error));
            // A name that is not a configured column throws ArgumentException instead of returning
            // false.
            Assert.Throws<ArgumentException>(() => m.ValidateColumnValue("Sample Name", "1", out error));
        }

        /// <summary>
        /// CountKey is an integer key identification with ID Count. When it is given to a column,
        /// that column creates integer key values. Name is null because only the ID is used.
        /// </summary>
        class CountKey : Agilent.RapidControl.KeyValueIdentificationInterfaces.IRCKeyIdentificationInt { public string ID { get { return "Count"; } } public string Name { get { return null; } } }

        [Fact]
        public void AnIntegerColumnReadsTheUsersCommaDecimal()
        {
            var column = new DeviceColumn("Pump_1", "Pump_1:Count", "Count", ColumnDataType.Numeric);
            // KeyIdentification is set through reflection to CountKey, which turns this hand-built
            // Numeric column into an integer column.
            typeof(DeviceColumn).GetProperty("KeyIdentification").SetValue(column, new CountKey());
            var ui = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // Only the UI culture is changed. Under de-DE, '.' is the group separator and ',' the
            // decimal separator, so "1.000" parses to 1000, and "1,5" is refused because it is not
            // a whole number.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue value;
                string error;
                Assert.True(column.TryCreateValue("1.000", out value, out error));
                Assert.Equal(1000, ((Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueInt)value).Value);
                Assert.False(column.TryCreateValue("1,5", out value, out error));
            }
            finally
            {
                // Puts back the thread's UI culture so that later tests on the same thread read
                // numbers as before.
                System.Threading.Thread.CurrentThread.CurrentUICulture = ui;
            }
        }

        /// <summary>A module driver with one string sample key ("Note"), noting the values it is asked to validate.</summary>
        public class NoteDriver : Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase, Agilent.RapidControl.SampleExtensionInterfaces.IRCConfigIFSampleExtension,
            Agilent.RapidControl.ProcessInterfaces.IRCProcessIFBase, Agilent.RapidControl.SampleExtensionInterfaces.IRCProcessIFSampleExtension,
            Agilent.RapidControl.KeyValueIdentificationInterfaces.IRCKeyIdentificationString, Agilent.RapidControl.SampleExtensionInterfaces.IRCSampleExtensionValidationResult
        {
            /// <summary>
            /// Validated is static and shared by every NoteDriver instance, so the test can see
            /// what the driver received even though the program creates its own instances.
            /// </summary>
            public static readonly System.Collections.Generic.List<string> Validated = new System.Collections.Generic.List<string>();
            public string ID { get { return "Note"; } }
            public string Name { get { return null; } }
            public Agilent.RapidControl.SampleExtensionInterfaces.ESampleExtensionValidationResult Result { get { return Agilent.RapidControl.SampleExtensionInterfaces.ESampleExtensionValidationResult.ESEVR_VALID; } }
            public string ResultString { get { return ""; } }
            public void SetConfigSettings(string settings) { }
            public void GetDefaultConfigSettings(out string settings) { settings = null; }
            public void GetConfigOptions(out Agilent.RapidControl.DataInterfaces.IRCConfigOptions options) { options = null; }
            /// <summary>
            /// The single sample key is a new NoteDriver. Its ID gives the key name Note, and its
            /// string identification makes the column a string column.
            /// </summary>
            public Agilent.RapidControl.KeyValueIdentificationInterfaces.IRCKeyIdentification[] GetSampleExtensions() { return new[] { new NoteDriver() }; }
            public Agilent.RapidControl.SampleExtensionInterfaces.IRCSampleExtensionValidationResult ValidateSampleExtensionValues(Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue[] values,
                out Agilent.RapidControl.SampleExtensionInterfaces.IRCSampleExtensionValidationResult[] details)
            {
                // Records the text of the first value, cast to a string key value. The driver then
                // returns itself as the overall result and as the only detail, and both report
                // ESEVR_VALID with an empty message.
                Validated.Add(((Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueString)values[0]).Value);
                details = new[] { this };
                return this;
            }
        }

        [Fact]
        public void AStringColumnTakesAnyText()
        {
            // A pump whose driver has a string sample key.
            string home = TestUtil.TempDir(), asm = typeof(NoteDriver).Assembly.Location, type = typeof(NoteDriver).FullName;
            // These are the same three registry values Manager sets, but pointing at a new temp
            // home.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // The RC catalog names this test assembly and NoteDriver as both the config object and
            // the process object, so the program loads its driver from here.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name><ModuleType>" +
                "<Name>Pump</Name><Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique>" +
                $"<ConfigIFObj>{type}</ConfigIFObj><ConfigIFAsm>{asm}</ConfigIFAsm><ProcessIFObj>{type}</ProcessIFObj><ProcessIFAsm>{asm}</ProcessIFAsm>" +
                "</ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            // The SCIC catalog is empty, so the pump is the only device.
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName>" +
                "<ConfigXML /><isRCDevice>true</isRCDevice></VoyModule></VoyModuleList></instrDevice><instrumentInfo><isVirtual>true</isVirtual></instrumentInfo></InstrConfig>");
            IDeviceColumnManager m = new DeviceColumnManager();
            m.Initialize();
            string error;
            // Validated is static, so it is emptied before this run.
            NoteDriver.Validated.Clear();
            // The second text contains a comma and a unit, and it is still accepted, which shows
            // that no numeric parsing is applied to a string column.
            foreach (string note in new[] { "x", "second vial, 2 µl" })
            {
                Assert.True(m.ValidateColumnValue("Pump_1:Note", note, out error));
                Assert.Equal("", error);
            }
            // Each text went to the driver as it is.
            Assert.Equal(new[] { "x", "second vial, 2 µl" }, NoteDriver.Validated);
        }
    }
}
