/*
 * Checks that a method folder and its devices become a PDF method report that holds each device's
 * settings. Setup points the registry homes at a temp folder and writes a device catalog, an
 * export template, a method folder and a copy of the report configuration with a mapping file.
 * SetMethod gives the report's options control the method info, a sampler and a detector, and
 * Generate runs the report manager and returns the PDF text. Setup must run before SetMethod,
 * because SetMethod reads the method folder and set-point files that Setup writes. The last test
 * saves the report XML into a data file and reports from that saved XML, both on the calling
 * thread and on another thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.Reporting;
using Agilent.RapidControl.ProcessInterfaces;
using Xunit;

namespace Tests.P007
{
    /// <summary>
    /// The method report plug-in as the report manager creates it from the shipped report configuration: a method folder
    /// made in a temp folder, with a sampler (an RC device whose driver formats its settings) and a detector (a SCIC
    /// device exported through the method exporter, with the install home pointed at a temp folder through the registry,
    /// put back after each test), reported as PDF through the renderer stand-in.
    /// </summary>
    [Collection("Registry")]
    public class MethodReportTests
    {
        /// <summary>
        /// The Globals type is fetched by reflection from PelriBex's assembly, and its static
        /// fields give the registry key names that Setup writes under.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>A sampler driver: formats the method, configuration and pretreatment it was handed as report XML.</summary>
        public class SamplerDriver : IRCProcessIFFormatMethodSettingsXML, IRCProcessIFPretreat, IRCProcessIFFormatPretreatSettingsXML
        {
            /// <summary>
            /// Each settings string is kept as it was handed over and is parsed only when a Format
            /// method runs, so the matching Set call must come first.
            /// </summary>
            string config, method, pretreat;
            public void SetConfigSettings(string s) { config = s; }
            public void SetMethodSettings(string s) { method = s; }
            public void SetPretreatSettings(string s) { pretreat = s; }
            /// <summary>
            /// Gives no default pretreatment, so the report shows only what SetPretreatSettings
            /// supplied.
            /// </summary>
            public void GetDefaultPretreatSettings(out string s) { s = null; }

            /// <summary>
            /// Loads the XML and returns the inner text of the named child of its root;
            /// Value("&lt;Config&gt;&lt;VolumeUnit&gt;uL&lt;/VolumeUnit&gt;&lt;/Config&gt;",
            /// "VolumeUnit") gives "uL", and a null string or a missing child makes it throw.
            /// </summary>
            static string Value(string xml, string name) { var d = new XmlDocument(); d.LoadXml(xml); return d.DocumentElement[name].InnerText; }

            public string FormatMethodSettingsXML()
            {
                // Builds one Injection section with one parameter, taking the unit from the
                // configuration and the value from the method; with SetMethod's XML this gives uL
                // and 5, which the tests find as "Injection Volume  5  uL".
                return "<Sampler><ModuleDisplayName>Sampler</ModuleDisplayName><Section><Name>Injection</Name><ID>1</ID><Parameter><Name>Injection Volume</Name><ID>2</ID>" +
                    "<Unit>" + Value(config, "VolumeUnit") + "</Unit><Value>" + Value(method, "InjectionVolume") + "</Value></Parameter></Section></Sampler>";
            }

            public string FormatPretreatSettingsXML()
            {
                // Reports pretreatment as a table with one row; the Step text ("Draw" in
                // SetMethod) becomes the Function parameter's value.
                return "<Sampler><ModuleDisplayName>Sampler</ModuleDisplayName><Table><Name>Pretreatment</Name><ID>3</ID><Row><RowIndex>0</RowIndex><Parameter><Name>Function</Name><ID>4</ID>" +
                    "<Value>" + Value(pretreat, "Step") + "</Value></Parameter></Row></Table></Sampler>";
            }
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own temp folder and
        /// shares no files with the others.
        /// </summary>
        readonly string dir = TestUtil.TempDir();

        /// <summary>
        /// The install home with the detector's catalog entry and export template, a method folder iso.m holding its info and
        /// detector set-point, and the shipped report configuration with its folder copied to a temp folder, where the detector's
        /// set-point type (30) gets its mapping file. Returns the configuration's path.
        /// </summary>
        string Setup(out string method)
        {
            // Both homes point at dir, so the catalog, the templates and the method lookups all
            // resolve inside the temp folder; the Registry collection keeps tests that change
            // these keys from running in parallel.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", dir);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", dir);
            // The catalog maps model G1315 to the name DAD, which ties the set-point file's
            // ComponentModel to DAD_export.xsl below.
            TestUtil.Write(Path.Combine(dir, "Configuration/System/AllSCICDeviceTypes.xml"),
                "<AllSCICDeviceTypes><DeviceTypes><DeviceType><ModelNumber>G1315</ModelNumber><DisplayName>Diode Array Detector</DisplayName>" +
                "<Name>DAD</Name></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            // The path uses the installed UI culture's three-letter language name, so it matches
            // the language folder on whatever machine runs the test; the stylesheet copies only
            // the Wavelength element into a Detector root.
            TestUtil.WriteBoth(dir + "/ReportTemplates\\acquisitionmethod\\xml\\" + CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName + "\\DAD_export.xsl",
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output omit-xml-declaration=\"yes\" />" +
                "<xsl:template match=\"/*\"><Detector><xsl:copy-of select=\"Wavelength\" /></Detector></xsl:template></xsl:stylesheet>");
            method = Path.Combine(dir, "iso.m");
            // The tests expect iso.m, the description "Isocratic run" and 5.0 from this folder to
            // appear together in the report.
            TestUtil.Write(Path.Combine(method, "info.xml"), "<?xml version=\"1.0\"?><Properties><Version>B.05.00</Version>" +
                "<PreRunScript><ProjectName /><ProcedureName /><InParameter /><DisplayString /></PreRunScript><PostRunScript><ProjectName /><ProcedureName />" +
                "<InParameter /><DisplayString /></PostRunScript><Description>Isocratic run</Description><EstimatedRunTime>5</EstimatedRunTime></Properties>");
            // The set-point gives object type 30, the model and ordinal that link it to the
            // catalog entry, and a Wavelength of 254 for the mapping to report.
            TestUtil.Write(Path.Combine(method, "dad.stg"), "<Setpoint><Value Location=\"ObjType\">30</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">G1315</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value><Value Location=\"reg[setpoint].obj[1].ndr[Wavelength]\">254</Value></Setpoint>");

            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
            string folder = Path.Combine(dir, "AcqMethod");
            // Only the top-level files of the shipped AcqMethod folder are copied; the type-30
            // mapping under Config is written by the test.
            foreach (string f in Directory.GetFiles(Path.Combine(shipped, "AcqMethod")))
                TestUtil.Write(Path.Combine(folder, Path.GetFileName(f)), File.ReadAllText(f));
            // Section 1 selects /AcqMethod/Detector and parameter 2, a child of section 1, selects
            // its Wavelength; together they produce the "Section    Detector" and "Parameter
            // Detector  Wavelength  254" lines.
            TestUtil.Write(Path.Combine(folder, "Config", "30.xml"), "<ReportXmlConfig>" +
                "<Section><SectionId>1</SectionId><XPath>/AcqMethod/Detector</XPath><DisplayName>Detector</DisplayName></Section>" +
                "<Parameter><ParameterId>2</ParameterId><ParentId>1</ParentId><ParentTable>Section</ParentTable><XPath>Wavelength</XPath><DisplayName>Wavelength</DisplayName></Parameter></ReportXmlConfig>");
            string config = Path.Combine(dir, "MethodReportConfig.xml");
            // The placeholder path in the shipped configuration is replaced with the temp copy, so
            // the report reads the mapping written above.
            File.WriteAllText(config, File.ReadAllText(Path.Combine(shipped, "MethodReportConfig.xml")).Replace(@"{AppBase}\Reports\AcqMethod", folder));
            return config;
        }

        /// <summary>Hands the method and its two devices to the report's options control, as the method pane does.</summary>
        static void SetMethod(IReportOptions options, string method, string detectorType, int imoType = 30)
        {
            // The report gets its method and devices from this control; the cast requires the
            // configured report to use a MethodOptionsBase control.
            var control = (MethodOptionsBase)options.AssociatedReport.GetReportOptionControl();
            IDravoViaRW rw = new DravoViaRW();
            rw.LoadMethodInfo2(method);
            control.MethodInfo = rw.GetMethodInfo();
            // The sampler's driver is named by assembly path and full type name, so the report can
            // create SamplerDriver from this test assembly.
            var samplerType = new RCModuleType { DisplayName = "Sampler", isRcDevice = true, ProcessIFAsm = typeof(SamplerDriver).Assembly.Location,
                ProcessIFObj = typeof(SamplerDriver).FullName, PretreatmentUIAsm = "Sampler.UI.dll", PretreatmentUIObj = "Sampler.Pretreat" };
            // This configuration, method and pretreatment XML is what SamplerDriver's Value
            // lookups read.
            var sampler = new DeviceInfo("ALS_1", samplerType, 1, new VoyModule { DevID = "ALS_1", DisplayName = "Sampler", ConfigXML = "<Config><VolumeUnit>uL</VolumeUnit></Config>" })
                { MethodXml = "<Method><InjectionVolume>5</InjectionVolume></Method>", PretreatXml = "<Pretreat><Step>Draw</Step></Pretreat>" };
            object imos = null;
            // Reads the method folder's set-point objects of imoType read-only; the detector takes
            // the first one, so a set-point file of that type must exist or GetValue(0) fails.
            new UtilityClass().GetIMOsOfType(imoType, method, IMO_ACCESS_MODE_ENUM.IMO_ACCESS_READ_ONLY, ref imos);
            // The detector's set-point type string picks the mapping file; "31" has no mapping
            // file, which is what the data-file test relies on.
            var detector = new DeviceInfo("DAD_1", new DeviceType { DisplayName = "Diode Array Detector", SetpointIMOTypeID = detectorType }, 1)
                { SPIMO = ((Array)imos).GetValue(0) };
            control.Devices = new[] { sampler, detector };
        }

        static string Pdf(string path)
        {
            Assert.True(File.Exists(path), "no report at " + path);
            return File.ReadAllText(path);
        }

        /// <summary>Generates the method folder's report with the report manager (no error raised) and gives the PDF's text.</summary>
        string Generate(IReportOptions options, string pdf)
        {
            ((IRdlXmlProviderReport)options.AssociatedReport).GetSourceXmlProvider().SetXmlSourceFilePath(options, dir);
            var manager = new RdlReportManager();
            Exception error = null;
            // The manager reports failures through this event instead of throwing, so the handler
            // keeps the error for the assertion that follows.
            manager.Error += (o, e) => error = e;
            manager.GenerateReport(options, false);
            Assert.Null(error);
            return Pdf(pdf);
        }

        [Fact]
        public void MethodReportOfAMethodFolderHoldsTheDriversAndTheExportersSettings()
        {
            string method;
            string config = Setup(out method);
            string pdf = Path.Combine(dir, "method.pdf");
            // Creates AcquisitionMethod options from the temp configuration, with PDF output
            // written to pdf.
            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("AcquisitionMethod", config, null, ReportOutput.Pdf, pdf);
            SetMethod(options, method, "30");

            string text = Generate(options, pdf);
            Assert.Contains("(Acquisition Method Report)", text);
            // In the PDF text, fields are separated by two spaces, so the expected strings spell
            // out that spacing.
            Assert.Contains("iso.m  " + method + "  Isocratic run  5.0", text);
            Assert.Contains("Sampler      Injection Volume  5  uL", text);
            Assert.Contains("Sampler    Pretreatment  Function  Draw", text);
            Assert.Contains("Section    Detector", text);
            Assert.Contains("Parameter  Detector  Wavelength  254", text);
        }

        [Fact]
        public void MethodReportOfTheShippedInstrumentsMethodShowsTheMSSetPointsThroughTheShippedMapping()
        {
            // the MS device (set-point type 442) beside the sampler, exported with 001's shipped template and reported with
            // the shipped report configuration and its mapping Config/442.xml
            string method;
            // The configuration path Setup returns is not used, because this test reports with the
            // shipped configuration and its own type-442 mapping.
            Setup(out method);
            // Overwrites the catalog so that model QTOF maps to the name QTOF and picks
            // QTOF_export.xsl.
            TestUtil.Write(Path.Combine(dir, "Configuration/System/AllSCICDeviceTypes.xml"),
                "<AllSCICDeviceTypes><DeviceTypes><DeviceType><ModelNumber>QTOF</ModelNumber><DisplayName>Q-TOF MS</DisplayName><Name>QTOF</Name></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            // The template is searched for under a path relative to the build output; Single
            // throws unless exactly one copy is found.
            string template = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../001_AgilentMSAcquisition/config"), "QTOF_export.xsl", SearchOption.AllDirectories).Single();
            TestUtil.WriteBoth(dir + "/ReportTemplates\\acquisitionmethod\\xml\\" + CultureInfo.InstalledUICulture.ThreeLetterWindowsLanguageName + "\\QTOF_export.xsl", File.ReadAllText(template));
            // With dad.stg removed, qtof.stg is the only set-point file, so the detector takes the
            // type-442 object.
            File.Delete(Path.Combine(method, "dad.stg"));
            TestUtil.Write(Path.Combine(method, "qtof.stg"), "<Setpoint><Value Location=\"ObjType\">442</Value><Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">QTOF</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">1</Value><Value Location=\"reg[setpoint].obj[1].ndr[GasTemp]\">325</Value></Setpoint>");
            string pdf = Path.Combine(dir, "method.pdf");
            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("AcquisitionMethod",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "MethodReportConfig.xml"), null, ReportOutput.Pdf, pdf);
            // 442 is used both as the mapping's type string and as the set-point type to read.
            SetMethod(options, method, "442", 442);

            string text = Generate(options, pdf);
            Assert.Contains("Sampler      Injection Volume  5  uL", text);
            Assert.Contains("Section    Q-TOF MS", text);
            Assert.Contains("MS Set-points  Parameter  GasTemp", text);
            Assert.Contains("MS Set-points  Value  325", text);
        }

        [Fact]
        public void MethodReportShowsThePumpsSettingsAsItsDriverFormatsThem()
        {
            // the pump's driver stand-in, as 062's catalog names it, beside the detector
            string method;
            string config = Setup(out method);
            string pdf = Path.Combine(dir, "method.pdf");
            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("AcquisitionMethod", config, null, ReportOutput.Pdf, pdf);
            SetMethod(options, method, "30");
            var control = (MethodOptionsBase)options.AssociatedReport.GetReportOptionControl();
            // This device uses the pump's own ProcessIF as its driver, so the reported unit mL/min
            // comes from that driver's formatting and not from the method XML.
            var pumpType = new RCModuleType { DisplayName = "LC Pump", isRcDevice = true, ProcessIFAsm = typeof(Agilent.LCDrivers.RapidControl.Pump.ProcessIF).Assembly.Location,
                ProcessIFObj = typeof(Agilent.LCDrivers.RapidControl.Pump.ProcessIF).FullName };
            // Replaces the device list with the pump and the detector that SetMethod created (its
            // last device), which drops the sampler.
            control.Devices = new[] { new DeviceInfo("Pump_1", pumpType, 1, new VoyModule { DevID = "Pump_1", DisplayName = "LC Pump", ConfigXML = "" })
                { MethodXml = "<Settings><Key ID=\"Flow\" Type=\"Double\">2.5</Key></Settings>" }, control.Devices.Last() };

            string text = Generate(options, pdf);
            Assert.Contains("Pump      Flow  2.5  mL/min", text);
            Assert.Contains("Parameter  Detector  Wavelength  254", text);
        }

        [Fact]
        public void MethodReportListsAChipCubesMethodValuesUnderItsDriversNames()
        {
            // the chip cube's driver (035), its configuration as discovery makes it and its default method with a flush volume
            string method, chip, defaults;
            string config = Setup(out method);
            string pdf = Path.Combine(dir, "method.pdf");
            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("AcquisitionMethod", config, null, ReportOutput.Pdf, pdf);
            SetMethod(options, method, "30");
            var control = (MethodOptionsBase)options.AssociatedReport.GetReportOptionControl();
            // The configuration comes from the chip cube's ConfigIF and is set on the driver
            // before the default method settings are read from it.
            new Agilent.LCDrivers.RapidControl.ChipCube.ConfigIF().GetConfigSettings(out chip);
            var driver = new Agilent.LCDrivers.RapidControl.ChipCube.ProcessIF();
            driver.SetConfigSettings(chip);
            driver.GetDefaultMethodSettings(out defaults);
            var chipType = new RCModuleType { DisplayName = "Chip Cube", isRcDevice = true, ProcessIFAsm = driver.GetType().Assembly.Location, ProcessIFObj = driver.GetType().FullName };
            // Replace changes the flush volume only if the defaults contain exactly
            // "<SampleFlushVolume>0<"; the report then shows 250, while the stop time of 10 comes
            // from the defaults unchanged.
            control.Devices = new[] { new DeviceInfo("ChipCube_1", chipType, 1, new VoyModule { DevID = "ChipCube_1", DisplayName = "Chip Cube", ConfigXML = chip })
                { MethodXml = defaults.Replace("<SampleFlushVolume>0<", "<SampleFlushVolume>250<") } };

            string text = Generate(options, pdf);
            Assert.Contains("Sample flush volume  250", text);
            Assert.Contains("Stop time stop time value  10", text);
        }

        [Fact]
        public void MethodReportSavedInADataFileIsMadeFromItAndAFaultyOneIsReportedByEvent()
        {
            string method;
            string config = Setup(out method);
            string dataFile = Path.Combine(dir, "run1.d");
            Directory.CreateDirectory(Path.Combine(dataFile, "AcqData"));
            // These options have no output path, because they are used only to save the report XML
            // into the data file.
            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("DataFileAcquisitionMethod", config);
            // The detector's set-point type has no mapping file: it is left out, and its error saved.
            SetMethod(options, method, "31");
            var creator = (IDataFileMethodReportXmlCreator)((IRdlXmlProviderReport)options.AssociatedReport).GetSourceXmlProvider();
            // Writes AcqData/AcqMethod.xml inside the data file, so the AcqData folder has to
            // exist beforehand.
            creator.SaveMethodReportXml(options, dataFile);

            var saved = new DataFileMethodReport();
            saved.ReadXml(Path.Combine(dataFile, "AcqData", "AcqMethod.xml"));
            Assert.Equal(new[] { "iso.m", "5.0" }, new[] { saved.MethodReport[0].MethodName, saved.MethodReport[0].Version });
            // The sampler is saved with an empty error and the detector with the error text, in
            // the order the devices were given.
            Assert.Equal(new[] { "ALS_1:", "DAD_1:Null or empty report XML" }, saved.Devices.Select(d => d.DeviceId + ":" + d.ReportCreationError));

            var generator = new DataFileMethodReportGenerator();
            MethodReportErrorEventArgs error = null;
            var raised = new ManualResetEvent(false);
            generator.Error += (o, e) => { error = e; raised.Set(); };
            string pdf = Path.Combine(dir, "run1.pdf");
            // Generates the report from the saved XML; the detector has no report XML, so no
            // Wavelength shows up.
            generator.GenerateReport(dataFile, new[] { new ReportOptionsProvider().CreateOptionsFromConfig("DataFileAcquisitionMethod", config, null, ReportOutput.Pdf, pdf) }, false);
            Assert.Null(error);
            string text = Pdf(pdf);
            Assert.Contains("iso.m  " + method, text);
            Assert.Contains("Sampler      Injection Volume  5  uL", text);
            Assert.DoesNotContain("Wavelength", text);

            // A saved report that can't be read is reported through the Error event, from the report's own thread.
            File.WriteAllText(Path.Combine(dataFile, "AcqData", "AcqMethod.xml"), "<DataFileMethodReport>");
            // With true the report runs on another thread, so the test waits up to 30 seconds for
            // the Error event.
            generator.GenerateReport(dataFile, new[] { new ReportOptionsProvider().CreateOptionsFromConfig("DataFileAcquisitionMethod", config, null, ReportOutput.Pdf, pdf) }, true);
            Assert.True(raised.WaitOne(30000));
            Assert.Equal("Method report xml for data file path " + dataFile + " was corrupt or not accessible. The xml was not generated while performing the analysis.", error.ErrorMessage);
            Assert.False(error.IsReportProcessingError);
            // Generating for a data file that was never created, with no options, throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => generator.GenerateReport(Path.Combine(dir, "none.d"), new IReportOptions[0], false));
        }
    }
}
