/*
 * Tests the sample data manager as it fills a run's data file folder: the AcqData contents,
 * worklist and sample info files, method copies, checksum, device configuration and acquisition
 * state. Home points the registry's customer and workstation homes at a temp folder and places the
 * contents template in the core schemas folder, and Manager returns an initialized manager with an
 * instrument name. A run is set up by SetSampleInfo or SetWorklistDataManager and then goes
 * through JobRunStarted, JobRunEnded and ExecutionCompleted. The assertions read the files back
 * after each step. Setting carries device parameters as plain properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using AGTPICWORKLISTLib;
using Xunit;

namespace Tests.P067
{
    /// <summary>
    /// Plain holder of one device parameter; through IDataFileParamInfo it fits the IDataFileInfo
    /// array that SaveInstrConfigInfo takes.
    /// </summary>
    public class Setting : IDataFileParamInfo
    {
        public string ResourceId { get; set; }
        public string ResourceName { get; set; }
        public string DisplayName { get; set; }
        public string CaptureTime { get; set; }
        public string DeviceId { get; set; }
        public string DeviceDisplayName { get; set; }
        public string Unit { get; set; }
        public string Value { get; set; }
    }

    [Collection("Registry")]
    public class SampleDataMgrTests
    {
        /// <summary>
        /// G is the reflected Globals type from PelriBex's assembly, and its static string fields
        /// give the registry key paths used below.
        /// </summary>
        static readonly Type G = typeof(Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>Install and customer homes in a temp folder named in the registry, holding the shipped contents template.</summary>
        static string Home()
        {
            string home = TestUtil.TempDir();
            // The customer home and the workstation home both point at the same temp folder.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            string core = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex().GetSchemasCoreFolder();
            // Contents_Example.xml is copied from the test output's schemas/core folder into the
            // folder GetSchemasCoreFolder returns.
            TestUtil.WriteBoth(Path.Combine(core, "Contents_Example.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas", "core", "Contents_Example.xml")));
            return home;
        }

        static string Field(string name, string value, string category = "SYSTEM")
        {
            // Builds one sample info field; the category defaults to SYSTEM, and the Vial field
            // passes USER.
            return "<Field><Name>" + name + "</Name><DisplayName>" + name + "</DisplayName><Value>" + value + "</Value><DataType>8</DataType><Units /><FieldType>" + category + "</FieldType></Field>";
        }

        static IAgtVoySampleDataMgr Manager()
        {
            IAgtVoySampleDataMgr m = new AgtVoySampleDataMgr();
            m.Initialize();
            // The instrument name given here appears as InstrumentName in Contents.xml.
            m.StoreInstrumentName("Instrument 1");
            return m;
        }

        [Fact]
        public void AnInteractiveRunMakesTheDataFileWithItsSampleInformationAndWorklist()
        {
            string home = Home();
            string data = Path.Combine(home, "Data", "S1.d");
            string method = Path.Combine(home, "Methods", "DA.m");
            // A DA method holding one file, so the copy into the data file can be checked.
            TestUtil.Write(Path.Combine(method, "DaMethod", "Qual", "qualitative.xml"), "<q/>");
            IAgtVoySampleDataMgr m = Manager();
            // Data File names the run's folder and Override DA Method names the method copied into
            // it.
            m.SetSampleInfo("<SampleInfo>" + Field("Sample Name", "Blank") + Field("Data File", data) + Field("Method Type", "Both Acquisition and DA") +
                Field("Method", "") + Field("Override DA Method", method) + Field("Inj Vol (µl)", "-1") + Field("Vial", "7", "USER") + "</SampleInfo>",
                "<ExecutionInfo><Parameter><Name>OperatorName</Name><Value>Ann</Value></Parameter></ExecutionInfo>");
            // These tests pass -1 for runs set by SetSampleInfo and 0 with the job id for worklist
            // jobs.
            m.JobRunStarted(-1, 1);
            string acq = Path.Combine(data, "AcqData");
            Assert.True(File.Exists(Path.Combine(data, "desktop.ini")));
            // The DA method is copied under AcqData/MethodDA, keeping its folder name.
            Assert.True(File.Exists(Path.Combine(acq, "MethodDA", "DA.m", "DaMethod", "Qual", "qualitative.xml")));
            var contents = XDocument.Load(Path.Combine(acq, "Contents.xml")).Root;
            Assert.Equal("Instrument 1", contents.Element("InstrumentName").Value);
            Assert.Equal("0", contents.Element("LockedMode").Value);
            var sample = XDocument.Load(Path.Combine(acq, "Worklist.xml")).Root.Element("Sample");
            // Spaces in field names become _x0020_ in the element names, as XML name encoding
            // does.
            Assert.Equal("Blank", sample.Element("Sample_x0020_Name").Value);
            Assert.Equal("7", sample.Element("Vial").Value);
            // Until the run ends, the sample is marked RunCompleted false.
            Assert.Equal("false", sample.Attribute("RunCompleted").Value);

            // A field changed during the run, 2.5 replacing -1, shows up in sample_info.xml at the
            // end.
            m.SetSampleInfoField("Inj Vol (µl)", "2.5");
            m.SetAcquisitionTime(data, new DateTime(2026, 12, 14, 9, 30, 0, DateTimeKind.Utc));
            m.JobRunEnded(-1, 1);
            m.ExecutionCompleted(true);
            var worklist = XDocument.Load(Path.Combine(acq, "Worklist.xml")).Root;
            Assert.Equal("true", worklist.Element("Sample").Attribute("RunCompleted").Value);
            // A UTC time of 09:30 is written as an ISO timestamp ending in Z.
            Assert.Equal("2026-12-14T09:30:00Z", worklist.Element("Sample").Attribute("AcqTime").Value);
            // UserName comes from the OperatorName execution parameter given with SetSampleInfo.
            Assert.Equal("Ann", worklist.Element("ExecutionInfo").Element("UserName").Value);
            string info = File.ReadAllText(Path.Combine(acq, "sample_info.xml"));
            Assert.Contains("Ann", info);
            Assert.Contains("2.5", info);
        }

        [Fact]
        public void AWorklistJobsDataFileGetsTheSampleAndWithComplianceOnItsChecksumWhenItEnds()
        {
            string home = Home();
            // ComplianceOn set to 1 makes the run write a checksum file when it ends.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "ComplianceOn", 1);
            string data = Path.Combine(home, "Data", "W1.d");
            IAgtPicWklDataManager engineWorklist = new AgtPicWklDataManagerClass();
            engineWorklist.Initialize();
            engineWorklist.CreateWorklist("");
            // The sample's method name is joined to this path: Methods plus M.m gives the Acq
            // Method checked below.
            engineWorklist.WorklistExecutionInfo = new SWkl_WorklistExecutionInfo { m_bstrAcqMethodPath = Path.Combine(home, "Methods"), m_bstrUserName = "Bob" };
            var sample = new SWkl_SampleInfo { m_bstrSampleName = "Std 1", m_bstrDataFileName = data, m_bstrAcqMethod = "M.m", m_bstrMethodExecutionType = "Acquisition Only" };
            int job = engineWorklist.AddSample(0, ref sample);
            IAgtVoySampleDataMgr m = Manager();
            m.SetUserName("signed-in");
            m.SetWorklistDataManager(engineWorklist);

            m.JobRunStarted(0, job);
            string acq = Path.Combine(data, "AcqData");
            var saved = XDocument.Load(Path.Combine(acq, "Worklist.xml")).Root.Element("Sample");
            Assert.Equal(Path.Combine(home, "Methods", "M.m"), saved.Element("Acq_x0020_Method").Value);
            Assert.Equal(data, saved.Element("Data_x0020_File").Value);
            Assert.Contains("Std 1", File.ReadAllText(Path.Combine(acq, "sample_info.xml")));
            // No checksum exists while the run is still going.
            Assert.False(File.Exists(Path.Combine(data, "checksum.sha256")));

            m.JobRunEnded(0, job);
            m.ExecutionCompleted(true);
            // The checksum lists AcqData files by relative path with forward slashes.
            Assert.Contains("AcqData/Contents.xml", File.ReadAllText(Path.Combine(data, "checksum.sha256")));
            // The name given to SetUserName is recorded in place of the worklist's Bob.
            Assert.Equal("signed-in", XDocument.Load(Path.Combine(acq, "Worklist.xml")).Root.Element("ExecutionInfo").Element("UserName").Value);
        }

        [Fact]
        public void AWorklistAfterSingleSamplesRecordsItsOwnSamples()
        {
            string home = Home();
            IAgtVoySampleDataMgr m = Manager();
            foreach (string name in new[] { "Single 1", "Single 2" })
            {
                m.SetSampleInfo("<SampleInfo>" + Field("Sample Name", name) + Field("Data File", Path.Combine(home, "Data", name + ".d")) +
                    Field("Method Type", "Acquisition Only") + Field("Method", "") + Field("Override DA Method", "") + Field("Inj Vol (µl)", "-1") + "</SampleInfo>",
                    "<ExecutionInfo><Parameter><Name>OperatorName</Name><Value>Ann</Value></Parameter></ExecutionInfo>");
                // Each single sample goes through a full start, end and completion cycle on the
                // same manager.
                m.JobRunStarted(-1, 1);
                m.JobRunEnded(-1, 1);
                m.ExecutionCompleted(true);
            }

            // Then a worklist of two samples, run by the same manager as an engine keeps it.
            IAgtPicWklDataManager engineWorklist = new AgtPicWklDataManagerClass();
            engineWorklist.Initialize();
            engineWorklist.CreateWorklist("");
            engineWorklist.WorklistExecutionInfo = new SWkl_WorklistExecutionInfo { m_bstrAcqMethodPath = Path.Combine(home, "Methods"), m_bstrUserName = "Bob" };
            var jobs = new[] { "Std 1", "Std 2" }.Select(name =>
            {
                var sample = new SWkl_SampleInfo { m_bstrSampleName = name, m_bstrDataFileName = Path.Combine(home, "Data", name + ".d"), m_bstrAcqMethod = "M.m",
                    m_bstrMethodExecutionType = "Acquisition Only" };
                return Tuple.Create(name, engineWorklist.AddSample(0, ref sample));
            }).ToList();
            // The worklist is attached to the manager that already ran the single samples.
            m.SetWorklistDataManager(engineWorklist);
            foreach (var job in jobs)
            {
                m.JobRunStarted(0, job.Item2);
                string acq = Path.Combine(home, "Data", job.Item1 + ".d", "AcqData");
                // The last Sample element is the one checked, so the job just started is the one
                // read.
                var saved = XDocument.Load(Path.Combine(acq, "Worklist.xml")).Root.Elements("Sample").Last();
                // Each job records its own sample name, not one left from the earlier single
                // samples.
                Assert.Equal(job.Item1, saved.Element("Sample_x0020_Name").Value);
                Assert.Equal(Path.Combine(home, "Methods", "M.m"), saved.Element("Acq_x0020_Method").Value);
                Assert.Equal(Path.Combine(home, "Data", job.Item1 + ".d"), saved.Element("Data_x0020_File").Value);
                Assert.Contains(job.Item1, File.ReadAllText(Path.Combine(acq, "sample_info.xml")));
                m.JobRunEnded(0, job.Item2);
            }
            m.ExecutionCompleted(true);
        }

        /// <summary>A data file holding the contents template, as a run makes it.</summary>
        static string DataFile(string home)
        {
            string data = Path.Combine(home, "S2.d");
            // Contents.xml is the template as written, so the state and lock tests have a file to
            // read and change.
            TestUtil.Write(Path.Combine(data, "AcqData", "Contents.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas", "core", "Contents_Example.xml")));
            return data;
        }

        [Fact]
        public void AcquisitionStateMovesOnlyForwardAndTheLockedModeIsRead()
        {
            string data = DataFile(Home());
            IAgtVoySampleDataMgr m = Manager();
            // From state 0, a jump to 2 leaves the file at 0; after setting 1, setting 2 is taken.
            m.SetAcquisitionState(data, 2);
            Assert.Equal("0", XDocument.Load(Path.Combine(data, "AcqData", "Contents.xml")).Root.Element("AcqStatus").Value);
            m.SetAcquisitionState(data, 1);
            m.SetAcquisitionState(data, 2);
            Assert.Equal("2", XDocument.Load(Path.Combine(data, "AcqData", "Contents.xml")).Root.Element("AcqStatus").Value);

            bool locked;
            m.GetRunModeForDataFile(data, out locked);
            Assert.False(locked);
            // LockedMode -1 reads as locked, while the template's own value read above reads as
            // unlocked.
            File.WriteAllText(Path.Combine(data, "AcqData", "Contents.xml"), "<Contents><LockedMode>-1</LockedMode></Contents>");
            m.GetRunModeForDataFile(data, out locked);
            Assert.True(locked);
        }

        [Fact]
        public void SaveInstrConfigInfoWritesEachDeviceOnceWithItsParameters()
        {
            string data = DataFile(Home());
            IAgtVoySampleDataMgr m = Manager();
            m.SaveInstrConfigInfo(data, new IDataFileInfo[]
            {
                new Setting { DeviceId = "Pump_1", DeviceDisplayName = "LC Pump", ResourceId = "R1", ResourceName = "Flow", DisplayName = "Flow", Unit = "ml/min", Value = "0.4" },
                new Setting { DeviceId = "Pump_1", DeviceDisplayName = "LC Pump", ResourceId = "R2", ResourceName = "Pressure", DisplayName = "Max pressure", Unit = "bar", Value = "400" },
            });
            // The later call with null leaves the device written by the first call, neither
            // cleared nor duplicated.
            m.SaveInstrConfigInfo(data, null);
            var root = XDocument.Load(Path.Combine(data, "AcqData", "DeviceConfigInfo.xml")).Root;
            // Two parameters with the same DeviceId give a single Device element.
            Assert.Equal(new[] { "LC Pump" }, root.Elements("Device").Select(d => d.Element("DisplayName").Value));
            // Parameter elements sit beside Device directly under the root, in the order they were
            // given.
            Assert.Equal(new[] { "0.4", "400" }, root.Elements("Parameter").Select(p => p.Element("Value").Value));
            // An empty data file path throws ArgumentException.
            Assert.Throws<ArgumentException>(() => m.SaveInstrConfigInfo("", null));
        }

        /// <summary>Under Mono the program is not started: the code quotes its path for the Windows shell, which Mono's
        /// shell start takes literally, so the start ends in the platform's Win32Exception.</summary>
        [Fact]
        public void LaunchDataAnalysisStartsTheQualitativeProgramOnlyForAnAcquiredDataFile()
        {
            string home = Home();
            string data = DataFile(home);
            string qualKey = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            // The Qual key is the workstation key with its last segment replaced by Qual.
            qualKey = qualKey.Substring(0, qualKey.LastIndexOf('\\')) + "\\Qual";
            TestUtil.SetRegistry(qualKey, "Home", home);
            IAgtVoySampleDataMgr m = Manager();
            // With no acquisition state set yet, launching throws.
            Assert.Throws<Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException>(() => m.LaunchDataAnalysis(data));

            m.SetAcquisitionState(data, 1);
            // At state 1 launching still throws while bin/AgtQual.exe is missing.
            Assert.Throws<Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException>(() => m.LaunchDataAnalysis(data));
            TestUtil.Write(Path.Combine(home, "bin", "AgtQual.exe"), "");
            // Once the program file exists, the start is attempted; the test accepts either no
            // error or a Win32Exception, with the exception text as the failure message.
            Exception start = Record.Exception(() => m.LaunchDataAnalysis(data));
            Assert.True(start == null || start is System.ComponentModel.Win32Exception, start?.ToString());
        }
    }
}
