using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MSAcquisition.MelviVan;
using AgtStudySystemIDLInterfacesLib;
using Xunit;

namespace Tests.P011
{
    /// <summary>Plays the study submitter: starts the study wizard (090) on the page configuration 090 ships, whose pages are 011's.</summary>
    public class StudyWizardPagesTests : IDisposable
    {
        const string Key = @"SOFTWARE\StudyWizardPages";
        readonly string dir = TestUtil.TempDir();
        IAgtStudyCreator wizard;
        StudyCreatorDlgResult result;
        string studyPath;
        Exception failure;
        Thread ui;
        Form form;

        public StudyWizardPagesTests()
        {
            TestUtil.SetRegistry(Key, "Home", AppDomain.CurrentDomain.BaseDirectory);
            Instrument(Home);
            Creator = Path.Combine(dir, "Creator");
            Copy(Path.Combine(Root(), "090_Agilent", "config", "Configuration", "study_creators", "StudyWizard"), Creator);
            Copy(Path.Combine(Root(), "060_AgilentMassSpectrometryOptimator", "config", "Configuration", "study_creators", "StudyWizard"), Creator);
        }

        /// <summary>The study creator's folder as 090 and 060 ship it (the creator entries, the page configurations by UI language, the quantitation
        /// scripts and report template), copied for the test: the pages keep their last settings in it.</summary>
        readonly string Creator;

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from)) Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        /// <summary>The homes, one for the test process: Mono caches registry values by key spelling, so the pages may read the first test's.</summary>
        static readonly string Home = TestUtil.TempDir();

        static readonly Type Globals = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>Homes in the folder (keys from part 075's constants) with an instrument whose sampler (ALS_1) holds a
        /// 96-well plate on tray 1 and vials on tray 2, and the shipped sample container catalogue.</summary>
        static void Instrument(string dir)
        {
            string acq = (string)Globals.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acq.Substring(0, acq.Length - @"\Workstation\Acq".Length), "CustomerHome", dir);
            TestUtil.SetRegistry(acq, "Home", dir);
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>ALS</Name><ModuleType><Name>ALS</Name><Priority>1</Priority><isSampler>true</isSampler><Technique>LC</Technique></ModuleType></DeviceModuleType>" +
                "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            string trays = "<Config><Tray_Type>WellPlateTray</Tray_Type><Tray_Wellplate_Identifier>WellPlate96</Tray_Wellplate_Identifier>" +
                "<Tray_Wellplate_NumberOfRows>8</Tray_Wellplate_NumberOfRows><Tray_Wellplate_NumberOfColumns>12</Tray_Wellplate_NumberOfColumns><Tray2_Type>VialTray54</Tray2_Type></Config>";
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><ConfigXML>" +
                System.Security.SecurityElement.Escape(trays) + "</ConfigXML><isRCDevice>true</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs /><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
            TestUtil.WriteBoth(Path.Combine(dir, @"Configuration\System\Core\SampleContainerInfo.xml"),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration/System/Core/SampleContainerInfo.xml")));
            // The worklist page starts its editor from the shipped blank template.
            TestUtil.WriteBoth(Path.Combine(dir, @"Worklist Templates\default.wkt"),
                File.ReadAllText(Path.Combine(Root(), "011_AgilentMassSpectrometryLCMSAcqui", "config", "default.wkt")));
            // The worklist's columns, shipped in 100's config.
            TestUtil.WriteBoth(Path.Combine(dir, @"Configuration\system\default\WklsColumns.xml"), File.ReadAllText(WklsColumns));
        }

        static readonly string WklsColumns = Path.Combine(Root(), "100_AgilentMSAcquisitionMapFileGener", "config", "configuration", "system", "default", "WklsColumns.xml");

        /// <summary>A map of the sample list's Name, Vial and File to the worklist's Sample Name, Sample Position and Data File as 100 saves it: a system
        /// column by its Name in the shipped WklsColumns.xml, the column 100 shows by that display name; with the value mapping given (input column,
        /// import string, map to).</summary>
        static string MapAs100Makes(params string[] value)
        {
            var columns = System.Xml.Linq.XDocument.Load(WklsColumns).Descendants("StaticColumn");
            Func<string, string, string> map = (input, shown) => "<ColumnMapping><Worksheet>&lt;CSV&gt;</Worksheet><InputColumn>" + input + "</InputColumn><MapColumnName>" +
                (string)columns.Single(c => (string)c.Element("DisplayName") == shown).Element("Name") + "</MapColumnName><MapColumnDisplayName>" + shown +
                "</MapColumnDisplayName><MapColumnDataType>8</MapColumnDataType><MapColumnUnits /><MapColumnFieldType>System</MapColumnFieldType><MapColumnDefaultValue /></ColumnMapping>";
            return "<MapInfo><SampleList><ColumnMappings>" + map("Name", "Sample Name") + map("Vial", "Sample Position") + map("File", "Data File") + "</ColumnMappings>" +
                (value.Length == 0 ? "" : "<DataValueMappings><DataValueMapping><MapCategory>SampleList</MapCategory><InputColumn>" + value[0] + "</InputColumn><ImportDataString>" +
                value[1] + "</ImportDataString><MapTo>" + value[2] + "</MapTo></DataValueMapping></DataValueMappings>") + "</SampleList></MapInfo>";
        }

        /// <summary>The checkout, above the test's folder or this source file.</summary>
        static string Root([System.Runtime.CompilerServices.CallerFilePath] string source = null)
        {
            foreach (string start in new[] { AppDomain.CurrentDomain.BaseDirectory, source })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "All.sln")))
                        return d.FullName;
            throw new DirectoryNotFoundException("The checkout is not found.");
        }

        public void Dispose()
        {
            if (form != null && ui.IsAlive)
                try { form.Invoke(new Action(form.Close)); } catch (Exception) { }
            if (ui != null) ui.Join(10000);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>The shipped creator entry (StudyCreator.xml) of that display name, as the study submitter reads it.</summary>
        System.Xml.Linq.XElement Entry(string displayName)
        {
            return System.Xml.Linq.XDocument.Load(Path.Combine(Creator, "enu", "StudyCreator.xml")).Descendants("StudyCreator")
                .Single(e => (string)e.Element("DisplayName") == displayName);
        }

        /// <summary>Starts the wizard as the study submitter starts a shipped creator entry: its Name and its page configuration.</summary>
        Form Start(System.Xml.Linq.XElement entry) { return Start((string)entry.Element("Name"), null, (string)entry.Element("InputParameter")); }

        Form Start(string studyType, string creator = null, string configuration = "StudyWizardConfig.xml")
        {
            Form shown = null;
            ui = new Thread(() =>
            {
                try
                {
                    wizard = new StudyWizard();
                    // Acted on once shown: Mono lists the wizard as open and visible while its Load still loads the start page, and a
                    // call made then runs on the caller's thread alongside it (the page's defaults then overwrite what the test set).
                    ((Form)wizard).Shown += (s, e) => shown = (Form)s;
                    wizard.Initialize(studyType, studyType, creator ?? Creator);
                    string path = null;
                    result = wizard.Start(configuration, ref path);
                    studyPath = path;
                }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            for (int i = 0; i < 300 && form == null && ui.IsAlive; i++, Thread.Sleep(100))
                form = shown;
            Assert.True(form != null, failure?.ToString());
            return form;
        }

        static T On<T>(Form form, Func<T> f) { return (T)form.Invoke(f); }

        static void Click(Form form, string button) { form.Invoke(new Action(() => TestUtil.Call(form, button + "_Click", null, EventArgs.Empty))); }

        static string Text(Form form, string control) { return On(form, () => ((Control)TestUtil.Get(form, control)).Text); }

        [Fact]
        public void TheWizardLoadsThePagesItsShippedConfigurationNames()
        {
            Form form = Start("PKwithLIMS");
            Assert.Equal("Study and sample list", Text(form, "lblWizardTitle"));
            UserControl[] pages = On(form, () => (UserControl[])TestUtil.Get(form, "m_WizardPages"));
            Assert.Equal(new[] { "ImportWizardPage", "AcquisitionWizardPage", "QuantitationWizardPage", "WorklistWizardPage" }, pages.Select(p => p.GetType().Name));
        }

        /// <summary>The shipped optimizer entry opens the wizard on the optimizer's pages, for a study type they are written for.</summary>
        [Fact]
        public void TheShippedOptimizerEntryOpensTheOptimizerPages()
        {
            System.Xml.Linq.XElement entry = Entry("Optimizer Study Wizard");
            Assert.Contains((string)entry.Element("Name"), new[] { "OptimizerOnly", "ADME" });
            Form form = Start(entry);
            Assert.Equal("Study and sample list", Text(form, "lblWizardTitle"));
            UserControl[] pages = On(form, () => (UserControl[])TestUtil.Get(form, "m_WizardPages"));
            Assert.Equal(new[] { "ImportWizardPage", "OptimizerInputWizard", "WorklistWizardPage" }, pages.Select(p => p.GetType().Name));
        }

        /// <summary>A field's value in each sample of a sample list.</summary>
        static string[] Field(string sampleList, string name)
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(sampleList);
            return doc.SelectNodes("//SampleInfo/Field[Name='" + name + "']/Value").Cast<System.Xml.XmlNode>().Select(n => n.InnerText).ToArray();
        }

        /// <summary>Clicks the button; returns the text of the message box it shows (closed), or null when it shows none.</summary>
        static string Press(Form form, string button)
        {
            var click = new Thread(() => Click(form, button));
            click.Start();
            string text = null;
            while (click.IsAlive && text == null)
            {
                Thread.Sleep(100);
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null) continue;
                text = (string)box.Invoke(new Func<string>(() => (string)TestUtil.Get(box, "msgbox_text")));
                box.Invoke(new Action(box.Close));
            }
            click.Join();
            return text;
        }

        /// <summary>Sets controls of the wizard's current page (by field name) on its UI thread.</summary>
        static void Fill(Form form, int page, params string[] nameValue)
        {
            form.Invoke(new Action(() =>
            {
                object p = ((UserControl[])TestUtil.Get(form, "m_WizardPages"))[page];
                for (int i = 0; i < nameValue.Length; i += 2)
                {
                    object member = TestUtil.Get(p, nameValue[i]);
                    if (member is ButtonBase && (nameValue[i + 1] == "True" || nameValue[i + 1] == "False"))
                        ((dynamic)member).Checked = nameValue[i + 1] == "True";
                    else if (member is Control) ((Control)member).Text = nameValue[i + 1];
                    else p.GetType().GetField(nameValue[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(p, nameValue[i + 1]);
                }
            }));
        }

        string Data(Form form, string category)
        {
            return On(form, () =>
            {
                string xml = null;
                ((IAgtStudyDataAccessor)TestUtil.Get(form, "m_pStudyDataAccessor")).Get(category, ref xml);
                return xml;
            });
        }

        /// <summary>The import page reads a sample list (CSV) through a column map into the study's sample list, and names the study.</summary>
        [Fact]
        public void ImportPageReadsTheSampleListThroughItsMap()
        {
            Form form = Import();
            Assert.Equal("Acquisition and plates", Text(form, "lblWizardTitle"));
            string samples = Data(form, "StudySampleList");
            Assert.Contains("Blank 1", samples);
            Assert.Contains("s2.d", samples);
        }

        /// <summary>Starts the wizard and goes past its import page with a sample list of two samples (through the map given, else one made by hand).</summary>
        Form Import(string map = null, string mapFile = "map.xml", string sampleList = "Blank 1,b1.d,P1-A-01")
        {
            TestUtil.Write(Path.Combine(dir, "Input", "samples.csv"), "Name,File,Vial,Method,~peaknam1,~peakcon1\r\n" + sampleList + ",,Caffeine,1\r\nStd 2,s2.d,P1-A-02,,Caffeine,1\r\n");
            TestUtil.Write(Path.Combine(dir, "Maps", mapFile), map ?? "<MapInfo><SampleList><ColumnMappings>" +
                "<ColumnMapping><Worksheet>Sample List</Worksheet><InputColumn>Name</InputColumn><MapColumnName>Sample Name</MapColumnName><MapColumnDisplayName>Name</MapColumnDisplayName><MapColumnDefaultValue /></ColumnMapping>" +
                "<ColumnMapping><Worksheet>Sample List</Worksheet><InputColumn>File</InputColumn><MapColumnName>Data File</MapColumnName><MapColumnDisplayName>Data File</MapColumnDisplayName><MapColumnDefaultValue /></ColumnMapping>" +
                "<ColumnMapping><Worksheet>Sample List</Worksheet><InputColumn>Vial</InputColumn><MapColumnName>Sample Position</MapColumnName><MapColumnDisplayName>Position</MapColumnDisplayName><MapColumnDefaultValue /></ColumnMapping>" +
                "<ColumnMapping><Worksheet>Sample List</Worksheet><InputColumn>Method</InputColumn><MapColumnName>Method</MapColumnName><MapColumnDisplayName>Method</MapColumnDisplayName><MapColumnDefaultValue /></ColumnMapping>" +
                "</ColumnMappings></SampleList></MapInfo>");
            Directory.CreateDirectory(Path.Combine(dir, "Studies"));
            Form form = Start(Entry("Study Wizard"));
            Fill(form, 0, "txtImportFilePath", Path.Combine(dir, "Input"), "cboImportFile", "samples.csv", "txtMapFilePath", Path.Combine(dir, "Maps"), "cboMapFile", mapFile,
                "txtStudyFilePath", Path.Combine(dir, "Studies"), "cboStudyNameItem1", "Date", "STUDYNAME_ITEM1_ID", "DAT", "STUDYNAME_ITEM2_ID", "BLK", "cboSubmitter", "analyst");
            string message = Press(form, "btnNext");
            Assert.True(message == null, message);
            return form;
        }

        /// <summary>A value mapping of the map changes the value in its own input column alone: vial 1 becomes P1-A-01, sample 1 keeps its name.</summary>
        [Fact]
        public void ImportPageMapsAValueOnlyInItsInputColumn()
        {
            string samples = Data(Import(MapAs100Makes("Vial", "1", "P1-A-01"), sampleList: "1,b1.d,1"), "StudySampleList");
            Assert.Equal(new[] { "1", "Std 2" }, Field(samples, "Sample Name"));
            Assert.Equal(new[] { "P1-A-01", "P1-A-02" }, Field(samples, "Sample Position"));
        }

        /// <summary>The acquisition page names the study's acquisition method for each sample.</summary>
        [Fact]
        public void AcquisitionPageSetsTheSamplesMethod()
        {
            TestUtil.Write(Path.Combine(dir, "Methods", "Caffeine.m", "info.xml"), "<MethodInfo />");
            Form form = Import();
            Fill(form, 1, "txtAcqMethodPath", Path.Combine(dir, "Methods"));
            string message = Press(form, "btnNext");
            Assert.True(message == null, message);
            Assert.Equal("Quantitation", Text(form, "lblWizardTitle"));
            string samples = Data(form, "StudySampleList");
            // Each sample names the study's own copy of the method.
            var methods = Field(samples, "Method");
            Assert.Equal(2, methods.Length);
            Assert.All(methods, m => Assert.EndsWith("methods\\Caffeine.m", m));
            Assert.True(File.Exists(Path.Combine(methods[0], "info.xml")), methods[0]);
        }

        /// <summary>The next study's wizard offers again the map and the method picked for the last study in folders of the user's, not the first of each folder.</summary>
        [Fact]
        public void TheNextStudyOffersTheMapAndMethodLastPicked()
        {
            foreach (string name in new[] { "A.m", "B.m" }) TestUtil.Write(Path.Combine(dir, "Methods", name, "info.xml"), "<MethodInfo />");
            foreach (string name in new[] { "a.xml", "b.xml" }) TestUtil.Write(Path.Combine(dir, "Maps", name), "<MapInfo />");
            Directory.CreateDirectory(Path.Combine(dir, "Reference.d"));
            // The second of the folder's maps, as the import page lists them, becomes the map.
            string map = new DirectoryInfo(Path.Combine(dir, "Maps")).GetFiles("*.xml")[1].Name;
            Form form = Import(MapAs100Makes(), map);
            Func<Form, int, string, ComboBox> combo = (f, page, name) => (ComboBox)TestUtil.Get(((UserControl[])TestUtil.Get(f, "m_WizardPages"))[page], name);
            Fill(form, 1, "txtAcqMethodPath", Path.Combine(dir, "Methods"));
            string method = On(form, () => (string)combo(form, 1, "cboAcqMethod").Items[1]);
            Fill(form, 1, "cboAcqMethod", method);
            Assert.Null(Press(form, "btnNext"));
            Fill(form, 2, "chkGenLIMSOutput", "False", "rdbRefDataFile", "True", "txtRefDataFile", Path.Combine(dir, "Reference.d"));
            Assert.Null(Press(form, "btnNext"));
            Assert.Null(Press(form, "btnFinish"));
            ui.Join(10000);
            Assert.Equal(StudyCreatorDlgResult.StudyCreatorDlgResult_OK, result);
            this.form = null;

            form = Start(Entry("Study Wizard"));
            Assert.Equal(map, On(form, () => combo(form, 0, "cboMapFile").Text));
            Fill(form, 0, "STUDYNAME_ITEM1_ID", "CTM", "cboStudyNameItem1", "Next");
            Assert.Null(Press(form, "btnNext"));
            Assert.Equal(method, On(form, () => combo(form, 1, "cboAcqMethod").Text));
        }

        /// <summary>Through a map made as 100 makes it, the quantitation page turns the samples' compound columns into calibration levels, and on Finish the
        /// worklist page saves the study's worklist: the study holds its acquisition and quantitation operations.</summary>
        [Fact]
        public void FinishSavesTheStudyWithItsWorklistAndQuantitation()
        {
            TestUtil.Write(Path.Combine(dir, "Methods", "Caffeine.m", "info.xml"), "<MethodInfo />");
            Directory.CreateDirectory(Path.Combine(dir, "Reference.d"));
            Form form = Import(MapAs100Makes());
            Fill(form, 1, "txtAcqMethodPath", Path.Combine(dir, "Methods"));
            string message = Press(form, "btnNext");
            Assert.True(message == null, message);
            Fill(form, 2, "chkGenLIMSOutput", "False", "rdbRefDataFile", "True", "txtRefDataFile", Path.Combine(dir, "Reference.d"));
            message = Press(form, "btnNext");
            Assert.True(message == null, message);
            Assert.Equal("Worklist", Text(form, "lblWizardTitle"));
            message = Press(form, "btnFinish");
            Assert.True(message == null, message);
            ui.Join(10000);
            Assert.Equal(StudyCreatorDlgResult.StudyCreatorDlgResult_OK, result);
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            study.LoadStudy(studyPath);
            string[] names, inputs; double[] runTimes, timeouts;
            study.GetStudyOperations(out names, out inputs, out runTimes, out timeouts);
            Assert.Equal(new[] { "ACQUISITION", "QUANTITATION" }, names);
            Assert.Equal(60, timeouts[1]);
            // The worklist holds the two samples, each with its position, the method chosen and a data file; the quantitation scripts were copied into the study.
            var samples = System.Xml.Linq.XDocument.Load(inputs[0].Replace('\\', '/')).Root.Elements("Sample").ToList();
            Assert.Equal(new[] { "Blank 1 P1-A-01", "Std 2 P1-A-02" }, samples.Select(e => (string)e.Element("Sample_x0020_Name") + " " + (string)e.Element("Sample_x0020_Position")));
            Assert.All(samples, e => Assert.EndsWith("methods\\Caffeine.m", (string)e.Element("Method")));
            Assert.All(samples, e => Assert.EndsWith(".d", (string)e.Element("Data_x0020_File")));
            Assert.True(File.Exists(Path.Combine(studyPath, "system", "GenerateMethodByInputFile.quant.script")));
        }

        /// <summary>The shipped worklist study entry: a saved worklist of two samples picked, then the worklist page and the worklist quant page,
        /// which takes the quant method into the study and adds the quantitation of the worklist's samples.</summary>
        [Fact]
        public void TheWorklistEntryMakesTheStudyOfASavedWorklistWithItsQuantitation()
        {
            string[] methods = { Path.Combine(dir, "Methods", "m1.m"), Path.Combine(dir, "Methods", "m2.m") };
            foreach (string method in methods) TestUtil.Write(Path.Combine(method, "info.xml"), "<MethodInfo />");
            TestUtil.Write(Path.Combine(dir, "Worklists", "run.wkl"), "<Worklist><Sample><SampleName>A</SampleName><SamplePosition>P1-A-01</SamplePosition><Method>" + methods[0] + "</Method><Data_x0020_File>a.d</Data_x0020_File></Sample>" +
                "<Sample><SampleName>B</SampleName><SamplePosition>P1-A-02</SamplePosition><Method>" + methods[1] + "</Method><Data_x0020_File>b.d</Data_x0020_File></Sample></Worklist>");
            TestUtil.Write(Path.Combine(dir, "QuantMethods", "quant.xml"), "<QuantMethod />");
            Directory.CreateDirectory(Path.Combine(dir, "Studies"));
            Form form = Start(Entry("Worklist Study Wizard"));
            Fill(form, 0, "txtWorklistFilePath", Path.Combine(dir, "Worklists"), "cboWorklists", "run.wkl", "txtStudyFilePath", Path.Combine(dir, "Studies"),
                "STUDYNAME_ITEM1_ID", "CTM", "cboStudyNameItem1", "Run", "STUDYNAME_ITEM2_ID", "BLK", "cboSubmitter", "analyst");
            Assert.Null(Press(form, "btnNext"));
            Assert.Null(Press(form, "btnNext"));
            Assert.Equal("Quantitation", Text(form, "lblWizardTitle"));
            Fill(form, 2, "chkQuantAutomation", "True", "chkGenerateReport", "False", "txtMethodPath", Path.Combine(dir, "QuantMethods"), "cboMethodFile", "quant.xml");
            string message = Press(form, "btnFinish");
            Assert.True(message == null, message);
            ui.Join(10000);
            Assert.Equal(StudyCreatorDlgResult.StudyCreatorDlgResult_OK, result);
            IAgtStudyInfoRW study = new AgtStudyInfoRW();
            study.LoadStudy(studyPath);
            string[] names, inputs; double[] runTimes, timeouts;
            study.GetStudyOperations(out names, out inputs, out runTimes, out timeouts);
            Assert.Equal(new[] { "ACQUISITION", "QUANTITATION" }, names);
            var samples = System.Xml.Linq.XDocument.Load(inputs[0].Replace('\\', '/')).Root.Elements("Sample").ToList();
            Assert.Equal(new[] { "A", "B" }, samples.Select(e => (string)e.Element("SampleName")));
            Assert.True(File.Exists(Path.Combine(studyPath, "system", "quant.xml")));
            // "Copy methods in study", ticked by default: each sample names its method's copy in the study.
            Assert.Equal(new[] { "m1.m", "m2.m" }.Select(m => Path.Combine(studyPath, "system", "methods", m)), samples.Select(e => (string)e.Element("Method")));
            Assert.All(samples, e => Assert.True(File.Exists(Path.Combine((string)e.Element("Method"), "info.xml"))));
        }

        /// <summary>The shipped worklist import entry: a sample list read through a map made as 100 makes it, its plate assigned on the
        /// acquisition page; the study's worklist holds each sample's name and assigned position.</summary>
        [Fact]
        public void TheWorklistImportEntryMakesTheWorklistOfTheSampleList()
        {
            Form form = ImportWorklist("Blank 1,P1-A-01", MapAs100Makes());
            form.Invoke(new Action(() => ((System.Data.DataTable)TestUtil.Get(((UserControl[])TestUtil.Get(form, "m_WizardPages"))[1], "m_PlateAssignmentDataTable")).Rows[0][1] = "P2"));
            Assert.Null(Press(form, "btnNext"));
            Assert.Null(Press(form, "btnNext"));
            string message = Press(form, "btnFinish");
            Assert.True(message == null, message);
            ui.Join(10000);
            Assert.Equal(StudyCreatorDlgResult.StudyCreatorDlgResult_OK, result);
            var samples = System.Xml.Linq.XDocument.Load(Path.Combine(studyPath, "system", "worklist.wkl")).Root.Elements("Sample");
            Assert.Equal(new[] { "Blank 1 P2-A-01", "Std 2 P2-A-02" }, samples.Select(e => (string)e.Element("Sample_x0020_Name") + " " + (string)e.Element("Sample_x0020_Position")));
        }

        /// <summary>Starts the shipped worklist import entry and goes past its first page with a sample list (the first sample given, then Std 2) read through the map.</summary>
        Form ImportWorklist(string firstSample, string map)
        {
            TestUtil.Write(Path.Combine(dir, "Input", "samples.csv"), "Name,Vial,File\r\n" + firstSample + ",b1.d\r\nStd 2,P1-A-02,s2.d\r\n");
            TestUtil.Write(Path.Combine(dir, "Maps", "map.xml"), map);
            Directory.CreateDirectory(Path.Combine(dir, "Studies"));
            // The acquisition page hides its method group for an import, yet still takes the first method of <CustomerHome>/methods.
            TestUtil.Write(Path.Combine(Home, "methods", "default.m", "info.xml"), "<MethodInfo />");
            Form form = Start(Entry("Worklist Import Study Wizard"));
            Fill(form, 0, "txtWorklistFilePath", Path.Combine(dir, "Input"), "cboWorklists", "samples.csv", "txtMapFilePath", Path.Combine(dir, "Maps"), "cboMapFile", "map.xml",
                "txtStudyFilePath", Path.Combine(dir, "Studies"), "STUDYNAME_ITEM1_ID", "CTM", "cboStudyNameItem1", "Run", "STUDYNAME_ITEM2_ID", "BLK", "cboSubmitter", "analyst");
            Assert.Null(Press(form, "btnNext"));
            return form;
        }

        /// <summary>The worklist import page, too, maps a value only in the value mapping's own input column.</summary>
        [Fact]
        public void TheWorklistImportEntryMapsAValueOnlyInItsInputColumn()
        {
            string samples = Data(ImportWorklist("1,1", MapAs100Makes("Vial", "1", "P1-A-01")), "StudySampleList");
            Assert.Equal(new[] { "1", "Std 2" }, Field(samples, "Sample Name"));
            Assert.Equal(new[] { "P1-A-01", "P1-A-02" }, Field(samples, "Sample Position"));
        }
    }
}
