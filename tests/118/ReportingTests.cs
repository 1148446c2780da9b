/*
 * Tests for the report library. Report options are built from a ReportConfig.xml that Setup
 * writes. Its path keys resolve by reflection to public static methods of ReportingTests, and
 * RdlReportManager renders the options to PDF, Excel, screen or printer. Setup also sets the
 * static s_home that Home returns, so it must run before anything resolves {Home}. The dialog
 * tests drive modal WinForms windows with Forms timers whose ticks run inside the modal message
 * loop, and PlotOptions keeps its settings in static fields. Further tests cover the
 * XML-to-section transformer, the plot provider and the cleanup of the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.Config;
using Agilent.MassSpectrometry.Reporting.XmlProviders;
using Agilent.MassSpectrometry.Reporting.XmlTransform;
using Xunit;

namespace Tests.P118
{
    /// <summary>Source XML provider a test configuration names: writes the plot report's data.</summary>
    public class PlotSource : IReportSourceXmlProvider
    {
        /// <summary>
        /// Only the report named Chromatogram gets source XML from this provider; any other name
        /// gets false.
        /// </summary>
        public bool CanProvideSourceXml(string reportName) { return reportName == "Chromatogram"; }

        /// <summary>
        /// Writes Data as plot.xml into the given folder and points the options at that file. The
        /// dialog test's PDF text comes from here.
        /// </summary>
        public void SetXmlSourceFilePath(IReportOptions options, string folder)
        {
            File.WriteAllText(Path.Combine(folder, "plot.xml"), ReportingTests.Data);
            options.XmlSourceFilePath = Path.Combine(folder, "plot.xml");
        }
    }

    /// <summary>Options control a test configuration names: its settings are persisted by the dialog.</summary>
    public class PlotOptions : UserControl, IReportOptionControlSetting
    {
        /// <summary>
        /// The library creates this control itself from the class name in the configuration, so the
        /// test reaches it only through statics. GetSettings hands back Saved, and whatever the
        /// library passes to SetSettings is kept in Applied.
        /// </summary>
        public static string Saved, Applied;
        public string Title { get { return "Plot"; } }
        public void LoadLayout() { }
        public bool ValidateAndCreateOptions() { return true; }
        public void SetSettings(string s) { Applied = s; }
        public string GetSettings() { return Saved; }
        public string GetDefaultSettings() { return "default"; }
    }

    /// <summary>
    /// Tests in a named collection do not run in parallel with each other. The plot provider test
    /// writes registry values.
    /// </summary>
    [Collection("Registry")]
    public class ReportingTests
    {
        /// <summary>
        /// The header's XML order is MethodName, DataFileName, InstrumentName, but the rendered
        /// report puts InstrumentName first, as the PDF assertion expects.
        /// </summary>
        public const string Data = "<RTP><HeaderInfo><MethodName>m1.m</MethodName><DataFileName>d1.d</DataFileName><InstrumentName>LC-MS 7</InstrumentName></HeaderInfo>" +
            "<RtpPane><PaneId>1</PaneId><PaneType>Chromatogram</PaneType><Title>TIC</Title><ImagePath>file:///p.png</ImagePath></RtpPane></RTP>";
        /// <summary>
        /// The field is static because Home is a static method that the configuration calls by
        /// reflection.
        /// </summary>
        static string s_home;
        /// <summary>
        /// Each test instance gets its own temporary folder, which holds the copied templates, the
        /// configuration and the outputs.
        /// </summary>
        readonly string dir = TestUtil.TempDir();

        /// <summary>Path key of the test configurations: the report folder.</summary>
        public static string Home(string key) { return key == "Home" ? s_home : null; }

        /// <summary>A copy of the shipped report templates and a configuration naming them through the {Home} key.</summary>
        string Setup(string report = "", string folder = "{Home}")
        {
            // Each call resets s_home and overwrites the same ReportConfig.xml, so a later call in
            // a test replaces the earlier configuration.
            s_home = Path.Combine(dir, "Chromatogram");
            Directory.CreateDirectory(s_home);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "Chromatogram")))
                File.Copy(f, Path.Combine(s_home, Path.GetFileName(f)), true);
            string config = Path.Combine(dir, "ReportConfig.xml");
            // The report argument is spliced into RdlReport after RdlFolderPath, and folder
            // replaces {Home}, for example with {Nope}. XsdInfo ties Chromatogram.rdlc, the
            // default template, to RTP.xsd.
            File.WriteAllText(config, "<ReportsConfig><PathResolver><PathResolverName>RDLReportPathResolver</PathResolverName></PathResolver>" +
                "<PathKey><PathResolverName>RDLReportPathResolver</PathResolverName><PathKeyName>Home</PathKeyName><AssemblyName>Tests</AssemblyName>" +
                "<ClassName>Tests.P118.ReportingTests</ClassName><MethodName>Home</MethodName></PathKey>" +
                "<RdlReport><Name>Chromatogram</Name><DefaultTemplateName>Chromatogram.rdlc</DefaultTemplateName><RdlFolderPath>" + folder + "</RdlFolderPath>" + report + "</RdlReport>" +
                "<XsdInfo><ReportName>Chromatogram</ReportName><TemplateFileNames>Other.rdlc|Chromatogram.rdlc</TemplateFileNames><XsdFileName>RTP.xsd</XsdFileName></XsdInfo></ReportsConfig>");
            return config;
        }

        string Source(string text = Data)
        {
            // A new Guid names each source file, so several sources in one test never overwrite
            // each other.
            string path = Path.Combine(dir, Guid.NewGuid() + ".xml");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void GenerateReportWritesPdfAndExcelFilesHoldingTheSourceData()
        {
            // The out folder is never created here, so generating the PDF makes it.
            string config = Setup(), src = Source(), pdfPath = Path.Combine(dir, "out", "r.pdf"), xlsPath = Path.Combine(dir, "r.xls");
            var provider = new ReportOptionsProvider();
            var pdf = provider.CreateOptionsFromConfig("Chromatogram", config, src, ReportOutput.Pdf, pdfPath);
            var xls = provider.CreateOptionsFromConfig("Chromatogram", config, src, ReportOutput.Excel, xlsPath);
            var manager = new RdlReportManager();
            var done = new List<string>();
            manager.ReportGenerated += o => done.Add(o.DestinationFilePath);
            manager.Error += (o, e) => done.Add(e.Message);
            // With false, both reports are finished when the call returns, because done is checked
            // right after.
            manager.GenerateMultipleReports(new[] { pdf, xls }, false);

            // Each report adds its destination in request order; a failure would put its error
            // message in that slot instead.
            Assert.Equal(new[] { pdfPath, xlsPath }, done);
            string text = File.ReadAllText(pdfPath);
            Assert.StartsWith("%PDF-1.4", text);
            // The PDF's text operators hold the title, the header table name, its columns in order
            // and the data row.
            Assert.Contains("(Chromatogram Report) Tj T* (RTP_HeaderInfo) Tj T* (InstrumentName  MethodName  DataFileName) Tj T* (LC-MS 7  m1.m  d1.d) Tj", text);
            Assert.Contains("(1  Chromatogram  TIC  file:///p.png)", text);
            // The Excel output holds the pane title as a String cell.
            Assert.Contains("\"String\">TIC</", File.ReadAllText(xlsPath));
        }

        /// <summary>Runs a report in threaded mode; screen output is closed once generated and its text returned.</summary>
        static string RunThreaded(IReportOptions options, out Exception error)
        {
            // Holds the window title and text of the shown report, or null if no report window
            // opened.
            string shown = null;
            Exception failure = null;
            var finished = new ManualResetEvent(false);
            var manager = new RdlReportManager();
            manager.Error += (o, e) => { failure = e; finished.Set(); };
            manager.ReportGenerated += o =>
            {
                // The last open form whose title ends in " Report" is the window just shown by the
                // threaded generation.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text.EndsWith(" Report"));
                if (form != null)
                {
                    // Joins the window title with the text of the first control nested in the
                    // form's first control.
                    shown = form.Text + "|" + form.Controls[0].Controls[0].Text;
                    // Close goes through BeginInvoke so that it runs on the thread that owns the
                    // form.
                    form.BeginInvoke(new Action(form.Close));
                }
                // The event is set whether or not a window was found, so printer output returns
                // null instead of timing out.
                finished.Set();
            };
            // True asks for threaded generation; completion then comes only through
            // ReportGenerated or Error.
            manager.GenerateReport(options, true);
            Assert.True(finished.WaitOne(30000));
            error = failure;
            return shown;
        }

        [Fact]
        public void ThreadedScreenReportShowsDataOrTheErrorReportAndABadPrinterRaisesError()
        {
            string config = Setup();
            var provider = new ReportOptionsProvider();
            Exception error;
            string shown = RunThreaded(provider.CreateOptionsFromConfig("Chromatogram", config, Source(), ReportOutput.Screen, null), out error);
            Assert.Null(error);
            // The title appears twice: once as the window title and once in the report text.
            Assert.StartsWith("Chromatogram Report|Chromatogram Report", shown);
            Assert.Contains("LC-MS 7\tm1.m\td1.d", shown);

            // Source XML that is not XML: the error report is shown with the reason.
            shown = RunThreaded(provider.CreateOptionsFromConfig("Chromatogram", config, Source("not xml"), ReportOutput.Screen, null), out error);
            // Source text that is not XML still shows a window: the error report with its reason.
            // No Error event is asserted here.
            Assert.Contains("The report could not be generated.", shown);
            Assert.Contains("the source XML for schema", shown);

            var print = provider.CreateOptionsFromConfig("Chromatogram", config, Source(), ReportOutput.Printer, "no such printer");
            // Printing shows no window, so null is returned, and the failure arrives through the
            // Error event.
            Assert.Null(RunThreaded(print, out error));
            Assert.StartsWith("Report 'Chromatogram' could not be printed on 'no such printer'", error.Message);
        }

        [Fact]
        public void OptionsDialogPersistsChoicesAndThenGeneratesTheReportFromTheConfiguredProviders()
        {
            // Both the option control and the default source provider are named by assembly and
            // class, so the library loads PlotOptions and PlotSource itself.
            string config = Setup("<ReportOptionControlAssembly>Tests</ReportOptionControlAssembly><ReportOptionControlClass>Tests.P118.PlotOptions</ReportOptionControlClass>" +
                "<DefaultSourceXmlProviderAssembly>Tests</DefaultSourceXmlProviderAssembly><DefaultSourceXmlProviderClass>Tests.P118.PlotSource</DefaultSourceXmlProviderClass>");
            string pdfPath = Path.Combine(dir, "dialog.pdf");
            // A fresh Guid makes sure the value checked as Applied can only come from this test's
            // GetSettings.
            PlotOptions.Saved = "zoom=" + Guid.NewGuid();
            var manager = new RdlReportManager();
            manager.Configure(config);
            string generated = null;
            manager.ReportGenerated += o => generated = o.DestinationFilePath;
            bool pdfChecked = false;
            string pdfText = null;

            // Browse with no legal path in the box (only spaces) opens the file dialog, which is then cancelled.
            Form browsed = null;
            // While the Browse click below is blocked in the modal file dialog, this timer's ticks
            // run inside that dialog's loop and close any visible form other than the options
            // dialog.
            var closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !(f is ReportOptionsUI));
                if (box == null) return;
                browsed = box;
                box.Close();
            };
            // Drive must be armed before ShowOptions, because ShowOptions blocks until the dialog
            // closes.
            Drive(dlg =>
            {
                ((RadioButton)TestUtil.Get(dlg, "rdoPdfFile")).Checked = true;
                ((TextBox)TestUtil.Get(dlg, "txtPdfFile")).Text = "   ";
                // The timer is stopped in finally so it cannot close a form after the click
                // returns.
                closer.Start();
                try { ((Button)TestUtil.Get(dlg, "btnBrowsePdf")).PerformClick(); }
                finally { closer.Stop(); }
                ((TextBox)TestUtil.Get(dlg, "txtPdfFile")).Text = pdfPath;
            });
            IReportOptions options;
            // ShowOptions returns true once OK has been pressed.
            Assert.True(manager.ShowOptions("Chromatogram", out options));
            Assert.NotNull(browsed);
            // The template is the configuration's DefaultTemplateName.
            Assert.Equal(new object[] { ReportOutput.Pdf, pdfPath, "Chromatogram.rdlc" }, new object[] { options.ReportOutputOption, options.DestinationFilePath, options.SelectedReportTemplate.FileName });

            // The second dialog starts from the persisted choices; OK generates the report from the configured source provider.
            Drive(dlg =>
            {
                pdfChecked = ((RadioButton)TestUtil.Get(dlg, "rdoPdfFile")).Checked;
                pdfText = ((TextBox)TestUtil.Get(dlg, "txtPdfFile")).Text;
            });
            // False makes generation finish before the assertions below read its results.
            manager.GetOptionsAndGenerateReport("Chromatogram", false);
            Assert.True(pdfChecked);
            // pdfText shows the second dialog restored the saved path, and Applied equal to Saved
            // shows the persisted control settings were fed back into the control.
            Assert.Equal(new[] { pdfPath, pdfPath, PlotOptions.Saved }, new[] { pdfText, generated, PlotOptions.Applied });
            Assert.Contains("(LC-MS 7  m1.m  d1.d)", File.ReadAllText(pdfPath));
        }

        /// <summary>Acts on the options dialog once it is shown, then presses OK.</summary>
        static void Drive(Action<Form> act)
        {
            // The timer ticks on the UI thread, so it can act on the modal dialog while
            // ShowOptions blocks.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.OfType<ReportOptionsUI>().FirstOrDefault(f => f.Visible);
                if (dlg == null) return;
                // The timer stops before acting, so each Drive acts on only one dialog.
                timer.Stop();
                act(dlg);
                ((Button)TestUtil.Get(dlg, "btnOk")).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void OptionsProviderChecksDestinationPrinterAndReportName()
        {
            string config = Setup();
            var provider = new ReportOptionsProvider();
            string template = Path.Combine(s_home, "Chromatogram.rdlc");
            // A schema named DefaultTemplate.xsd is placed beside the template as a copy of
            // RTP.xsd.
            File.Copy(Path.Combine(s_home, "RTP.xsd"), Path.Combine(s_home, "DefaultTemplate.xsd"));
            // The report name comes from the argument, not from the configuration.
            IReportOptions options = provider.CreateOptions("Adhoc", template, ReportOutput.Excel, "a.xls", null);
            Assert.Equal(new object[] { "Adhoc", "Chromatogram.rdlc", ReportOutput.Excel, "a.xls" },
                new object[] { options.AssociatedReport.Name, options.SelectedReportTemplate.FileName, options.ReportOutputOption, options.DestinationFilePath });
            // A PDF request without a destination is rejected, and the ParamName is destination.
            Assert.Equal("destination", Assert.Throws<ArgumentException>(() => provider.CreateOptions("Adhoc", template, ReportOutput.Pdf, null, null)).ParamName);
            // No printer is installed here: the default printer settings are not valid.
            Assert.Equal("printerSettings", Assert.Throws<ArgumentException>(() => provider.CreatePrintOptions("Adhoc", template, null, null)).ParamName);
            // A report name that the configuration does not define fails with a ReportException.
            Assert.Equal("Report 'Tune' is not supported.", Assert.Throws<ReportException>(() => provider.CreateOptionsFromConfig("Tune", config)).Message);
        }

        [Fact]
        public void ProviderFindsTemplatesSubreportsTransformAndSchemasAndReportUsesThem()
        {
            string config = Setup("<DisplayOnTop>true</DisplayOnTop>");
            string sub = Path.Combine(s_home, "SubReports");
            Directory.CreateDirectory(sub);
            string rdl = File.ReadAllText(Path.Combine(s_home, "Chromatogram.rdlc"));
            // A subreport element referencing Panes is inserted before the closing ReportItems tag
            // of the main template.
            File.WriteAllText(Path.Combine(s_home, "Chromatogram.rdlc"), rdl.Replace("</ReportItems>", "<Subreport Name=\"s\"><ReportName>Panes</ReportName></Subreport></ReportItems>"));
            // The subreport is the same template with its title changed, placed in the SubReports
            // folder.
            File.WriteAllText(Path.Combine(sub, "Panes.rdlc"), rdl.Replace("Chromatogram Report", "Pane list"));
            File.Copy(Path.Combine(s_home, "RTP.xsd"), Path.Combine(s_home, "DefaultTemplate.xsd"));
            // The transform beside the template renames the instrument.
            File.WriteAllText(Path.Combine(s_home, "Chromatogram.xslt"), "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:template match=\"@*|node()\"><xsl:copy><xsl:apply-templates select=\"@*|node()\"/></xsl:copy></xsl:template>" +
                "<xsl:template match=\"InstrumentName/text()\">Renamed</xsl:template></xsl:stylesheet>");

            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", config);
            // Single requires exactly one subreport template to be found.
            IRdlReportTemplate template = options.SelectedReportTemplate, panes = template.GetSubReportTemplates().Single();
            Assert.True(options.AssociatedReport.DisplayOnTop);
            // The main template takes its schema from XsdInfo, while the subreport, which XsdInfo
            // does not list, takes DefaultTemplate.xsd. The transform is found by the template's
            // name.
            Assert.Equal(new[] { "Chromatogram.xslt", "RTP.xsd", "Panes.rdlc", "DefaultTemplate.xsd" },
                new[] { Path.GetFileName(template.XslPath), Path.GetFileName(template.RdlXsdPath), panes.FileName, Path.GetFileName(panes.RdlXsdPath) });

            options.XmlSourceFilePath = Source();
            options.ReportOutputOption = ReportOutput.Excel;
            options.DestinationFilePath = Path.Combine(dir, "sub.xls");
            new RdlReportManager().GenerateReport(options, false);
            string xls = File.ReadAllText(options.DestinationFilePath);
            Assert.Contains(">  Pane list<", xls);
            // Split yields one more piece than there are matches, so Length - 1 counts the
            // occurrences of "Renamed</"; two are expected.
            Assert.Equal(2, xls.Split(new[] { "Renamed</" }, StringSplitOptions.None).Length - 1);

            File.Delete(Path.Combine(s_home, "DefaultTemplate.xsd"));
            // Without DefaultTemplate.xsd, building options fails with a message naming that file.
            Assert.Contains("DefaultTemplate.xsd", Assert.Throws<ReportException>(() => new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", config)).Message);
        }

        /// <summary>
        /// Takes no string, so a path key whose method is Number is rejected by the resolver.
        /// </summary>
        public static int Number() { return 1; }

        [Fact]
        public void PathKeysResolveThroughTheConfiguredMethodAndUnknownOrBadKeysFail()
        {
            // The key method gets the key's name and returns a rooted folder, which stays rooted.
            string config = Setup();
            // Home returns the rooted s_home, and the template folder equals it unchanged.
            Assert.Equal(s_home, new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", config).SelectedReportTemplate.RdlFolderPath);
            // No key named Nope is configured, so resolution fails.
            Assert.Throws<PathResolutionExeption>(() => new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", Setup(folder: "{Nope}")));
            config = Setup(folder: "{Bad}");
            // Renames the key Home to Bad and points it at Number, matching the {Bad} folder.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<PathKeyName>Home</PathKeyName>", "<PathKeyName>Bad</PathKeyName>").Replace("<MethodName>Home<", "<MethodName>Number<"));
            Assert.Contains("must take a string", Assert.Throws<PathResolutionExeption>(() => new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", config)).Message);
        }

        /// <summary>Path keys of the output folder test: a drive folder, a run folder and a key with no value.</summary>
        public static string Output(string key) { return key == "Drive" ? @"D:\Reports" : key == "Run" ? "Run1" : null; }

        [Theory]
        [InlineData(@"{Drive}\{Run}\Pdf", @"D:\Reports\Run1\Pdf")]
        [InlineData(@"{Drive}\{Run}\{None}", @"D:\Reports\Run1\")]
        public void OutputFolderWithSeveralKeysResolvesEachKeyInPlace(string folder, string expected)
        {
            string keys = "";
            // All three keys call Output, which tells them apart by the key name it is passed.
            foreach (string key in new[] { "Drive", "Run", "None" })
                keys += "<PathKey><PathResolverName>RDLReportPathResolver</PathResolverName><PathKeyName>" + key + "</PathKeyName><AssemblyName>Tests</AssemblyName>" +
                    "<ClassName>Tests.P118.ReportingTests</ClassName><MethodName>Output</MethodName></PathKey>";
            string config = Setup("<DefaultReportOutputFolder>" + folder + "</DefaultReportOutputFolder>");
            // The extra keys go before RdlReport, beside the Home key Setup wrote.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<RdlReport>", keys + "<RdlReport>"));
            // None resolves to null, which leaves nothing in place of {None}, so the second case
            // ends in a backslash.
            Assert.Equal(expected, new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", config).AssociatedReport.DefaultReportOutputFolder);
        }

        [Fact]
        public void ConfigTransformerMapsDeviceXmlToSectionRows()
        {
            string config = Source("<ReportXmlConfig>" +
                "<Section><SectionId>1</SectionId><XPath>/Device</XPath><DisplayName>Pump {Name}</DisplayName></Section>" +
                "<Parameter><ParameterId>2</ParameterId><XPath>/Device/@model</XPath><DisplayName>Model</DisplayName></Parameter>" +
                "<Parameter><ParameterId>3</ParameterId><ParentId>1</ParentId><ParentTable>Section</ParentTable><XPath>Mode</XPath><DisplayName>Mode</DisplayName><HasValueKeyString>true</HasValueKeyString></Parameter>" +
                "<TableInfo><TableInfoId>4</TableInfoId><ParentId>1</ParentId><ParentTable>Section</ParentTable><XPath>Step</XPath><DisplayName>Timetable</DisplayName></TableInfo>" +
                "<ColumnInfo><ColumnInfoId>5</ColumnInfoId><TableInfoId>4</TableInfoId><ColumnXPath>Time</ColumnXPath><DisplayName>Time</DisplayName><DataType>System.Double</DataType><VisibleIndex>1</VisibleIndex></ColumnInfo>" +
                "<ColumnInfo><ColumnInfoId>6</ColumnInfoId><TableInfoId>4</TableInfoId><ColumnXPath>{{EXP}replace(string(Flow), ',', '.')}</ColumnXPath><DisplayName>Flow</DisplayName><VisibleIndex>2</VisibleIndex></ColumnInfo>" +
                "<ColumnInfo><ColumnInfoId>7</ColumnInfoId><TableInfoId>4</TableInfoId><ColumnXPath>{{EXP}translate(Flow, ',', '.') * 1.5}</ColumnXPath><DisplayName>Rate</DisplayName><DataType>System.Double</DataType><VisibleIndex>3</VisibleIndex></ColumnInfo>" +
                "<TableInfo><TableInfoId>8</TableInfoId><ParentId>1</ParentId><ParentTable>Section</ParentTable><XPath>Event</XPath><DisplayName>Events</DisplayName><ShowAlways>true</ShowAlways></TableInfo>" +
                "<ColumnInfo><ColumnInfoId>9</ColumnInfoId><TableInfoId>8</TableInfoId><ColumnXPath>Time</ColumnXPath><ShowAlways>true</ShowAlways></ColumnInfo>" +
                "<ColumnInfo><ColumnInfoId>10</ColumnInfoId><TableInfoId>8</TableInfoId><ColumnXPath>Kind</ColumnXPath><ShowAlways>true</ShowAlways></ColumnInfo>" +
                "<KeyInfo><Key>1</Key><Value>Isocratic</Value></KeyInfo></ReportXmlConfig>");
            // Time is written in exponent form, and Flow uses a comma as its decimal mark.
            string input = Source("<Device model=\"G7\"><Name>A</Name><Mode>1</Mode><Step><Time>1.50E+00</Time><Flow>0,5</Flow></Step><Step><Time>3</Time><Flow>1,0</Flow></Step></Device>");
            string output = Path.Combine(dir, "rdl.xml");

            // A machine whose decimal separator is a comma.
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the output still uses dots. 1.50E+00 becomes 1.5; replace turns "0,5"
            // into "0.5"; translate gives 0.5 * 1.5 = 0.75. Flow has no DataType, so "1,0" stays
            // the string "1.0".
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { new RdlUnifiedXmlTransformer().TrasformXmlToRdlFormat(new IRdlXmlTrasformationDataProvider[] { new RdlXmlTrasformationDataProviderFactory().Create(config, input) }, output); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            var report = new DSRdlReport();
            report.ReadXml(output);
            // Mode 1 becomes Isocratic through KeyInfo, and "Pump {Name}" becomes "Pump A". The
            // Events table and its columns appear with empty values even though no Event element
            // exists, because they are marked ShowAlways.
            Assert.Equal(new[] { "Model=G7", "Pump A=", "Mode=Isocratic", "Timetable=", "Time=1.5", "Flow=0.5", "Rate=0.75", "Time=3", "Flow=1.0", "Rate=1.5", "Events=", "Time=", "Kind=" },
                report.SectionInfo.Select(r => r.Name + "=" + r.Value));
            // Column rows carry their row in the table: three columns of step 0, three of step 1,
            // then two of the empty events row at 0.
            Assert.Equal(new long[] { 0, 0, 0, 1, 1, 1, 0, 0 }, report.SectionInfo.Where(r => r.SectionType == "Column").Select(r => r.RowIndex));
        }

        [Fact]
        public void PlotProviderWritesHeaderAndPanesThatMakeTheShippedReportAndMergesTwoSources()
        {
            // The registry key's name is read from a field of a library class by reflection rather
            // than written out here.
            string key = (string)typeof(Agilent.MassSpectrometry.Optimator.DataAccessManager.TallalorDataAccessManager).Assembly
                .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
            TestUtil.SetRegistry(key, "CustomerHome", dir);
            TestUtil.SetRegistry(key + @"\Workstation\Acq", "Home", dir);
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            // Substring(dir.Length) relies on each config path lying under dir, which the homes
            // set just above point to. The rest, with forward slashes, finds the same relative
            // file among the shipped binaries.
            foreach (var f in new[] { ConfigHelper.GetDefaultInstrConfigXml(), ConfigHelper.GetAllRCDeviceXML(), ConfigHelper.GetAllSCICCDeviceXML() })
                TestUtil.WriteBoth(f, File.ReadAllText(Path.Combine(shipped, f.Substring(dir.Length).Replace('\\', '/').TrimStart('/'))));

            // No source is given here; the provider call below sets XmlSourceFilePath.
            IReportOptions options = new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", Setup(), null, ReportOutput.Pdf, Path.Combine(dir, "plot.pdf"));
            var images = new IRtpImageInfo[] { new RtpImageInfo { ImagePath = @"c:\a.png", PaneType = RtpReportType.Spectrum, Title = "MS", Technique = "ESI" },
                new RtpImageInfo { PaneType = RtpReportType.RTP }, new RtpImageInfo { ImagePath = "/b.png", PaneType = RtpReportType.Chromatogram } };
            new RtpXmlProvider(images).SetXmlSourceFilePath(options, dir, "m.m", "d.d");
            string first = options.XmlSourceFilePath;
            var rtp = new Agilent.MassSpectrometry.Reporting.RdlReports.RTP();
            rtp.ReadXml(first);
            Assert.Equal("m.m|d.d|Instrument 1", string.Join("|", rtp.HeaderInfo.Rows[0].ItemArray));
            Assert.Equal(new[] { "1|Spectrum|file://c:/a.png|MS|ESI", "2|Chromatogram|file:///b.png||" },
                rtp.RtpPane.Select(r => string.Join("|", r.PaneId, r.PaneType, r.ImagePath, r.Title, r.Technique)));
            // There is one ReportInfo row for each written pane, titled by its pane type.
            Assert.Equal(new[] { "Spectrum", "Chromatogram" }, rtp.ReportInfo.Select(r => r.Title));

            new RdlReportManager().GenerateReport(options, false);
            Assert.Contains("(Instrument 1  m.m  d.d)", File.ReadAllText(options.DestinationFilePath));

            // Merging the file with itself keeps one header, doubles the panes to 2 + 2 = 4 and
            // leaves a single ReportInfo titled Real-Time Plot.
            RtpXmlProvider.SetMergeXmlPath(options, first, first);
            rtp = new Agilent.MassSpectrometry.Reporting.RdlReports.RTP();
            rtp.ReadXml(options.XmlSourceFilePath);
            Assert.Equal(new[] { 1, 4, 1 }, new[] { rtp.HeaderInfo.Count, rtp.RtpPane.Count, rtp.ReportInfo.Count });
            Assert.Equal("Real-Time Plot", rtp.ReportInfo.Single().Title);
        }

        [Fact]
        public void TempCleanupDeletesFilesAndFoldersOlderThanFiveDays()
        {
            // The folder checked is the parent of the report's temp folder.
            string temp = Path.GetDirectoryName(Utility.GetTempFolderPath(new ReportOptionsProvider().CreateOptionsFromConfig("Chromatogram", Setup()).AssociatedReport));
            string oldFile = Path.Combine(temp, Guid.NewGuid() + ".xml"), newFile = Path.Combine(temp, Guid.NewGuid() + ".xml"), oldDir = Path.Combine(temp, Guid.NewGuid().ToString());
            File.WriteAllText(oldFile, "");
            File.WriteAllText(newFile, "");
            Directory.CreateDirectory(oldDir);
            // Six days back is past the five-day limit; the other file keeps its fresh write time.
            File.SetLastWriteTime(oldFile, DateTime.Now.AddDays(-6));
            Directory.SetLastWriteTime(oldDir, DateTime.Now.AddDays(-6));
            // The private static method is invoked by reflection with a null argument.
            typeof(RdlReportManager).GetMethod("DeleteOldTempFiles", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null });
            // The old file and the old folder are removed, and the new file is kept.
            Assert.Equal(new[] { false, true, false }, new[] { File.Exists(oldFile), File.Exists(newFile), Directory.Exists(oldDir) });
        }
    }
}
