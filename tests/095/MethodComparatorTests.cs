using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MSAcquisition.MethodComparator;
using Agilent.RapidControl.ProcessInterfaces;
using Xunit;

namespace Tests.P095
{
    /// <summary>An LC pump driver named by the test catalog: lists the settings whose values differ between two methods.</summary>
    public class PumpAuditDriver : IRCProcessIFMethodSettingsAuditTrailXML
    {
        public void SetConfigSettings(string configSettings) { }

        public string GetMethodSettingsAuditTrailXML(string first, string second)
        {
            var a = new XmlDocument(); a.LoadXml(first);
            var b = new XmlDocument(); b.LoadXml(second);
            string entries = "";
            foreach (XmlNode node in a.DocumentElement.ChildNodes)
            {
                XmlNode other = b.DocumentElement.SelectSingleNode(node.Name);
                if (other != null && other.InnerText != node.InnerText)
                    entries += "<AuditTrailEntryType><Operation>Changed</Operation><AuditTrailText>" + node.Name + ": " + node.InnerText + " -> " + other.InnerText + "</AuditTrailText></AuditTrailEntryType>";
            }
            return "<ArrayOfAuditTrailEntryType>" + entries + "</ArrayOfAuditTrailEntryType>";
        }
    }

    /// <summary>
    /// The comparator as the comparison viewer (026) creates it, on homes made in a temp folder: the QTOF device's catalog
    /// entry and export template, the shipped master table (MethodXmlConfig.xml), an instrument configuration with an LC
    /// pump (its driver above) and the QTOF; methods hold a QTOF set-point (*.stg) and the pump's settings (Pump_1.xml).
    /// </summary>
    [Collection("Registry")]
    public class MethodComparatorTests
    {
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        readonly string home = Homes();

        /// <summary>Customer and install home in a temp folder (set in the registry), with the catalogs, the instrument
        /// configuration, the QTOF's export template and the shipped master table; returns it.</summary>
        public static string Homes()
        {
            string home = TestUtil.TempDir();
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acq, "Home", home);
            // The instrument configuration reader spells the customer home's key as the acquisition key's parent (Mono caches
            // values per spelling).
            TestUtil.SetRegistry(acq.Substring(0, acq.IndexOf(@"\Workstation", StringComparison.Ordinal)), "CustomerHome", home);
            TestUtil.WriteBoth(home + "/Configuration\\system\\default\\MethodXmlConfig.xml",
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration/system/default/MethodXmlConfig.xml")));
            TestUtil.WriteBoth(home + "/Configuration\\System\\AllSCICDeviceTypes.xml",
                "<AllSCICDeviceTypes><DeviceTypes><DeviceType><ModelNumber>QTOF</ModelNumber><DisplayName>Q-TOF MS</DisplayName><Name>QTOF</Name>" +
                "<SetpointIMOTypeID>30</SetpointIMOTypeID><Technique>MS</Technique><Priority>10</Priority><isSampler>false</isSampler></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(home + "/Configuration\\System\\AllRCDeviceModuleTypes.xml",
                "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name><ModuleType><Name>Pump</Name>" +
                "<ProcessIFAsm>" + typeof(PumpAuditDriver).Assembly.Location + "</ProcessIFAsm><ProcessIFObj>" + typeof(PumpAuditDriver).FullName + "</ProcessIFObj>" +
                "<Priority>1</Priority><isSampler>false</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(home + "/instr\\default\\InstrConfig.xml", "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><ConfigXML /><isRCDevice>true</isRCDevice></VoyModule>" +
                "<VoyModule><DevID>QTOF_MS_1</DevID><DevName>QTOF</DevName><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            TestUtil.WriteBoth(home + "/ReportTemplates\\acquisitionmethod\\xml\\" + CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName + "\\QTOF_export.xsl",
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output omit-xml-declaration=\"yes\" /><xsl:param name=\"Device\" />" +
                "<xsl:template match=\"/*\"><xsl:element name=\"{$Device}\"><xsl:copy-of select=\"*\" /></xsl:element></xsl:template></xsl:stylesheet>");
            return home;
        }

        /// <summary>A method folder (or version folder) with the QTOF set-point values and, when given, the pump's flow.</summary>
        public static string Method(string path, string flow, params string[] values)
        {
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PreRunScript><PostRunScript><ProjectName /><ProcedureName />" +
                "<InParameter /><DisplayString /></PostRunScript><Description>d</Description><EstimatedRunTime>5</EstimatedRunTime></Properties>");
            string s = "<Setpoint><Value Location=\"ObjType\">30</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">QTOF</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value>";
            for (int i = 0; i < values.Length; i += 2)
                s += "<Value Location=\"reg[setpoint].obj[1].ndr[" + values[i] + "]\">" + values[i + 1] + "</Value>";
            File.WriteAllText(Path.Combine(path, "30_qtof.stg"), s + "</Setpoint>");
            if (flow != null)
                File.WriteAllText(Path.Combine(path, "Pump_1.xml"), "<PumpMethod><Flow>" + flow + "</Flow><StopTime>5</StopTime></PumpMethod>");
            return path;
        }

        static XmlDocument Compare(Func<IAcqMethodComparator, string> compare)
        {
            var comparator = new AcqMethodComparator();
            string xml;
            try { xml = compare(comparator); }
            finally { comparator.Dispose(); }
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        static string Text(XmlDocument doc, string xpath) { return doc.SelectSingleNode(xpath).InnerText; }

        [Fact]
        public void ComparesTheSetpointsAndTheLcSettingsOfTwoMethods()
        {
            string dir = TestUtil.TempDir();
            string a = Method(Path.Combine(dir, "A.m"), "0.5", "Polarity", "Positive", "GasTemp", "300");
            string b = Method(Path.Combine(dir, "B.m"), "0.7", "Polarity", "Negative", "GasTemp", "325", "VCap", "3500");
            XmlDocument diff = Compare(c => { string x; Assert.True(c.CompareMethods(false, a, b, out x)); return x; });

            Assert.Equal("Pump,QTOF", Text(diff, "//DeviceList/DevicesWithDiff"));
            Assert.Equal("Flow: 0.5 -> 0.7", Text(diff, "//Pump/AuditTrailEntryType/AuditTrailText"));
            XmlNodeList entries = diff.SelectNodes("//QTOF/AuditTrailEntryType/AuditTrailText");
            Assert.Equal(new[] { "Changed Polarity from 'Positive' to 'Negative'", "Changed Gas Temperature from 300 to 325", "Added VCap = 3500" },
                new[] { entries[0].InnerText, entries[1].InnerText, entries[2].InnerText });
            Assert.Equal("Added", diff.SelectNodes("//QTOF/AuditTrailEntryType/Operation")[2].InnerText);
            // The exports went to the customer home's Temp folder, not beside the methods.
            Assert.True(File.Exists(Path.Combine(home, "Temp", "A.xml")));
            Assert.Equal(new[] { a, b }, Directory.GetDirectories(dir));

            // Identical methods: no difference and no XML.
            Compare(c => { string x; Assert.False(c.CompareMethods(false, a, a, out x)); Assert.Equal("", x); return "<none/>"; });

            // A pump settings file that cannot be read fails the comparison; it does not read as no difference.
            string broken = Method(Path.Combine(dir, "C.m"), "0.5", "Polarity", "Positive", "GasTemp", "300");
            File.WriteAllText(Path.Combine(broken, "Pump_1.xml"), "<PumpMethod><Flow>0.5");
            Assert.ThrowsAny<Exception>(() => Compare(c => { string x; c.CompareMethods(false, a, broken, out x); return "<none/>"; }));
        }

        [Fact]
        public void ComparesASavedVersionWithTheCurrentMethod()
        {
            string method = Method(Path.Combine(TestUtil.TempDir(), "Run.m"), null, "Polarity", "Positive", "MassRangeMax", "1700");
            Method(Path.Combine(method, "Versions", "1"), null, "Polarity", "Positive", "MassRangeMax", "1000");
            XmlDocument diff = Compare(c => { string x; Assert.True(c.CompareMethodVersions(false, method, "1", "current", out x)); return x; });
            Assert.Equal("QTOF", Text(diff, "//DeviceList/DevicesWithDiff"));
            Assert.Equal("Changed Mass Range Max from 1000 to 1700", Text(diff, "//QTOF/AuditTrailEntryType/AuditTrailText"));
        }

        [Fact]
        public void ComparesTwoMethodsOfTheSameNameInDifferentFolders()
        {
            string a = Method(Path.Combine(TestUtil.TempDir(), "Run.m"), null, "Polarity", "Positive");
            string b = Method(Path.Combine(TestUtil.TempDir(), "Run.m"), null, "Polarity", "Negative");
            XmlDocument diff = Compare(c => { string x; Assert.True(c.CompareMethods(false, a, b, out x)); return x; });
            Assert.Equal("Changed Polarity from 'Positive' to 'Negative'", Text(diff, "//QTOF/AuditTrailEntryType/AuditTrailText"));
        }

        [Fact]
        public void OnlineTakesTheDevicesOfTheInstrumentConfiguration()
        {
            string dir = TestUtil.TempDir();
            string a = Method(Path.Combine(dir, "A.m"), "0.5", "Fragmentor", "175");
            // The second method lacks the pump's settings: the configured pump is listed as only in the first method.
            string b = Method(Path.Combine(dir, "B.m"), null, "Fragmentor", "200");
            XmlDocument diff = Compare(c => { string x; Assert.True(c.CompareMethods(true, a, b, out x)); return x; });
            // The device lists of the pump and the QTOF are joined by a comma even when the QTOF's is empty.
            Assert.Equal("Pump,", Text(diff, "//DeviceList/OnlyInFirstMethod"));
            Assert.Equal("Changed Fragmentor from 175 to 200", Text(diff, "//QTOF/AuditTrailEntryType/AuditTrailText"));

            File.Delete(home + "/instr\\default\\InstrConfig.xml");
            File.Delete(home + "/instr/default/InstrConfig.xml");
            Assert.ThrowsAny<Exception>(() => Compare(c => { string x; c.CompareMethods(true, a, b, out x); return x; }));
        }
    }
}
