using System;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using AGTPICWORKLISTLib;
using Xunit;

namespace Tests.P030
{
    public class VolumeKey : IRCKeyIdentificationInt, IRCKeyIdentificationDefault
    {
        public string ID { get { return "Volume"; } }
        public string Name { get { return "Injection volume"; } }
        public IRCKeyValue CreateDefaultValue() { return new Five(); }
        class Five : IRCKeyValueInt { public string ID { get { return "Volume"; } } public int Value { get { return 5; } set { } } }
    }

    public class NoteKey : IRCKeyIdentificationString
    {
        public string ID { get { return "Note"; } }
        public string Name { get { return null; } }
    }

    public class Outcome : IRCSampleExtensionValidationResult
    {
        public ESampleExtensionValidationResult Result { get; set; }
        public string ResultString { get; set; }
    }

    /// <summary>A module driver named by the test catalogs: two sample keys, and volumes above 10 refused.</summary>
    public class SampleDriver : IRCConfigIFBase, IRCConfigIFSampleExtension, IRCProcessIFBase, IRCProcessIFSampleExtension
    {
        public void SetConfigSettings(string settings) { }
        public void GetDefaultConfigSettings(out string settings) { settings = null; }
        public void GetConfigOptions(out Agilent.RapidControl.DataInterfaces.IRCConfigOptions options) { options = null; }
        public virtual IRCKeyIdentification[] GetSampleExtensions() { return new IRCKeyIdentification[] { new VolumeKey(), new NoteKey() }; }
        public IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] values, out IRCSampleExtensionValidationResult[] details)
        {
            bool valid = !(values[0] is IRCKeyValueInt) || ((IRCKeyValueInt)values[0]).Value <= 10;
            details = new IRCSampleExtensionValidationResult[] { new Outcome { Result = valid ? ESampleExtensionValidationResult.ESEVR_VALID : ESampleExtensionValidationResult.ESEVR_INVALID, ResultString = valid ? "" : "at most 10" } };
            return details[0];
        }
    }

    /// <summary>A driver naming the same key twice.</summary>
    public class TwiceDriver : SampleDriver
    {
        public override IRCKeyIdentification[] GetSampleExtensions() { return new IRCKeyIdentification[] { new NoteKey(), new NoteKey() }; }
    }

    [Collection("Registry")]
    public class DeviceColumnTests
    {
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>An instrument of one RC pump driven by SampleDriver and one MS, in temp homes the registry names.</summary>
        static IDeviceColumnManager Manager(Type driver = null)
        {
            string home = TestUtil.TempDir();
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            string asm = typeof(SampleDriver).Assembly.Location, type = (driver ?? typeof(SampleDriver)).FullName;
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name><ModuleType>" +
                "<Name>Pump</Name><Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique>" +
                $"<ConfigIFObj>{type}</ConfigIFObj><ConfigIFAsm>{asm}</ConfigIFAsm><ProcessIFObj>{type}</ProcessIFObj><ProcessIFAsm>{asm}</ProcessIFAsm>" +
                "</ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>QTOF</Name><Technique>MS</Technique><Priority>10</Priority>" +
                "<isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML>&lt;p/&gt;</ConfigXML><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><isVirtual>true</isVirtual></instrumentInfo></InstrConfig>");
            IDeviceColumnManager manager = new DeviceColumnManager();
            if (driver == null)
                manager.Initialize();
            return manager;
        }

        [Fact]
        public void TheConfiguredDriversSampleKeysBecomeColumnsFoundByNameInAnyCase()
        {
            IDeviceColumnManager m = Manager();
            var columns = m.GetColumns();
            Assert.Equal(new[] { "Pump_1:Volume", "Pump_1:Note" }, columns.Select(c => c.Name));
            Assert.Equal(new[] { "Injection volume", "Note" }, columns.Select(c => c.DisplayName));
            Assert.Equal(new[] { ColumnDataType.Numeric, ColumnDataType.String }, columns.Select(c => c.ColumnType).ToArray());
            Assert.Equal("5", columns[0].DefaultDataValue);
            Assert.Equal("Pump_1", ((IDeviceColumn)m.GetColumn("pump_1:volume")).DeviceId);
            Assert.True(m.IsConfiguredColumn("Pump_1:Note"));
            Assert.False(m.IsConfiguredColumn("Sample Name"));

            Assert.Throws<InvalidOperationException>(() => Manager(typeof(TwiceDriver)).Initialize());
        }

        [Fact]
        public void AddConfiguredColumnsAddsEachColumnOnceHiddenAfterTheShownOnesExceptForDataAnalysisOnly()
        {
            IDeviceColumnManager m = Manager();
            var wdm = new AgtPicWklDataManagerClass();
            wdm.Initialize();
            var info = new SWkl_AttributeInfo { m_bstrAttrSystemName = "Sample Name", m_bstrAttrHeaderName = "Name" };
            string name;
            wdm.AddAttribute(0, ref info, out name);
            Array orders = new[] { 0 }, shown = new[] { true }, widths = new[] { 80 };
            wdm.SetUIAttributeInfo(0, ref orders, ref shown, ref widths);

            Assert.Equal(2, m.AddConfiguredColumns(wdm));
            Assert.Equal(0, m.AddConfiguredColumns(wdm));
            var headers = (SWkl_AttributeInfo[])wdm.GetAttributeHeaderArray(0);
            Assert.Equal(new[] { "Sample Name", "Pump_1:Volume", "Pump_1:Note" }, headers.Select(h => h.m_bstrAttrSystemName));
            Assert.Equal(new[] { "Name", "Injection volume", "Note" }, headers.Select(h => h.m_bstrAttrHeaderName));
            wdm.GetUIAttributeInfo(0, ref orders, ref shown, ref widths);
            Assert.Equal(new[] { 0, 1, 2 }, (int[])orders);
            Assert.Equal(new[] { true, false, false }, (bool[])shown);

            var daOnly = new AgtPicWklDataManagerClass { ProcessingMode = EnumProcessingMode.DA_ONLY };
            daOnly.Initialize();
            Assert.Equal(0, Manager().AddConfiguredColumns(daOnly));
            Assert.Equal(0, daOnly.GetTotalAttributes(0));
        }

        [Fact]
        public void ValidateColumnValueChecksTheTypeThenAsksTheDriver()
        {
            IDeviceColumnManager m = Manager();
            string error;
            Assert.True(m.ValidateColumnValue("Pump_1:Volume", "7", out error));
            Assert.Equal("", error);
            Assert.False(m.ValidateColumnValue("Pump_1:Volume", "12", out error));
            Assert.Equal("at most 10", error);
            Assert.False(m.ValidateColumnValue("Pump_1:Volume", "abc", out error));
            Assert.Equal("'abc' is not a valid integer value.", error);
            Assert.True(m.ValidateColumnValue("Pump_1:Volume", "", out error));
            Assert.Throws<ArgumentException>(() => m.ValidateColumnValue("Sample Name", "1", out error));
        }
    }
}
