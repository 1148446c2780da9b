using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
using Microsoft.Win32;

namespace Tests.P063
{
    /// <summary>
    /// The homes the optimizer reads, made in temp folders: the registry's install and customer homes (put back after each
    /// test), the QQQ model in the instrument information, the optimizer's configuration and a QQQ template method.
    /// </summary>
    public static class OptimizerHomes
    {
        const System.Reflection.BindingFlags All = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

        public static object Property(object target, string name) { return target.GetType().GetProperty(name, All).GetValue(target); }

        public static void SetField(object target, string name, object value) { target.GetType().GetField(name, All).SetValue(target, value); }

        const string OfficeOptions = @"Software\Microsoft\Office\14.0\Excel\Options";

        /// <summary>
        /// The spreadsheet program the report needs, as installed: its options key (HKCU, with an add-in already listed as OPEN)
        /// and the reporting add-ins in its add-in library (under a temp ApplicationData); disposing puts all back.
        /// </summary>
        public static IDisposable SpreadsheetProgram()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The first key of the options path that is missing now is removed with its subkeys afterwards.
            string[] parts = OfficeOptions.Split('\\');
            string created = Enumerable.Range(1, parts.Length).Select(n => string.Join("\\", parts.Take(n)))
                .FirstOrDefault(k => { using (RegistryKey key = Registry.CurrentUser.OpenSubKey(k)) return key == null; });
            // The values the key holds (a report run by hand leaves OPEN, OPEN1...) are set aside and put back afterwards.
            Dictionary<string, object> old = new Dictionary<string, object>();
            if (created == null) using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OfficeOptions, true))
                foreach (string name in key.GetValueNames()) { old[name] = key.GetValue(name); key.DeleteValue(name); }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestUtil.TempDir());
            TestUtil.Write(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Microsoft/AddIns/MassHunter Reporting Acq.xlam", "");
            TestUtil.Write(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Microsoft/AddIns/MassHunter Addin Loader.xla", "");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OfficeOptions))
                key.SetValue("OPEN", "\"other.xla\"");
            return new Restore(() =>
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                if (created != null) Registry.CurrentUser.DeleteSubKeyTree(created, false);
                else using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OfficeOptions, true))
                {
                    foreach (string name in key.GetValueNames()) key.DeleteValue(name);
                    foreach (KeyValuePair<string, object> value in old) key.SetValue(value.Key, value.Value);
                }
            });
        }

        sealed class Restore : IDisposable
        {
            readonly Action undo;
            public Restore(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>The configuration values the optimizer reads at Init (a copy of the shipped OptimizerConfig.xml).</summary>
        public static string Config(int maxScanSegment)
        {
            string[] values =
            {
                "DwellTime=100", "DwellTimeForPeptide=50", "PIScanTime=500", "PIScanNarrowTime=200", "MaxAdductIons=5",
                "amuWindowPrecursorIon=0.5", "amuWindowProductIon=0.5", "PIScanHighMassDelta=10", "PIScanMaxPeaks=4", "numProductIons=4",
                "numFineFragmentorSteps=5", "numFineCESteps=5", "interactiveRun=0", "lowMassMargin=10", "highMassMargin=10",
                "NarrowProfileLowMassWindow=1", "NarrowProfileHighMassWindow=1", "RequireProductIonsGreaterThanPrecursor=0",
                "timeFilterEnable=0", "timeFilterPeakWidth=0.07", "maxFragmentorSteps=10", "maxCESteps=12", "PIScanStepSize=0.1",
                "MRMStepSize=4", "MRMStepSizeForKnownCE=2", "UseEstimatedMZ=1", "PrintDetailedReport=0", "averageSpectrumThreshold=1000",
                "productIonAbundThreshold=100", "MaxScanSegment=" + maxScanSegment, "MaxScanSegmentForG6410A=50", "CellAccelVoltage=7",
                "CellAccelVoltageForPeptide=5",
            };
            return "<OptimizerConfig>" + string.Concat(values.Select(v => v.Split('=')).Select(v => "<" + v[0] + ">" + v[1] + "</" + v[0] + ">")) + "</OptimizerConfig>";
        }

        /// <summary>A QQQ method's or scan template's 192_1.xml: one time segment holding one scan segment of the type.</summary>
        public static string Method(string scanType)
        {
            return "<TallalorQqDAMethod><version>3.00</version><timeSegments><timeSegment><index>1</index><startTime>0</startTime><scanSegments><scanSegment>"
                + "<index>1</index><segmentName>" + scanType + "</segmentName><scanType>" + scanType + "</scanType><ionMode>ESI</ionMode><ionPolarity>Positive</ionPolarity>"
                + "<scanTime>500</scanTime><scheduledTime>0</scheduledTime><timeWindow>0</timeWindow><scanElements><scanElement><index>1</index><compoundName />"
                + "<ms1LowMz>0</ms1LowMz><ms1Res>Unit</ms1Res><ms2LowMz>0</ms2LowMz><ms2HighMz>0</ms2HighMz><ms2Stepsize>0.1</ms2Stepsize><ms2Res>Unit</ms2Res>"
                + "<dwell>100</dwell><fragmentor>0</fragmentor><collisionEnergy>0</collisionEnergy><cellAccVoltage>7</cellAccVoltage><deltaEMV>200</deltaEMV>"
                + "</scanElement></scanElements></scanSegment></scanSegments></timeSegment></timeSegments></TallalorQqDAMethod>";
        }

        public const string ReportTemplate = "<Optimator_Report><ProjectName /><InstrumentName /><InstrumentModel /><Compound><CompoundName /><Formula />"
            + "<NominalMass /><VialNumber /><Method><MethodName /><Polarity /><IonSource /><RetentionTime /><RTWindow /><Comments /><PrecursorIon><mz />"
            + "<Selected /><Fragmentor /><RampGraphFile /><Ramps><Fragmentor /><Abundance /></Ramps><ProductIon><mz /><CollisionEnergy /><Abundance /><Selected />"
            + "<Ramps><CollisionEnergy /><Abundance /></Ramps></ProductIon></PrecursorIon></Method></Compound></Optimator_Report>";

        /// <summary>The method list of a run: one method M1 (positive ESI) on the template method.</summary>
        public static string Methods(string home)
        {
            return "<Methods><Method><ProjectMethodID>M1</ProjectMethodID><MethodName>" + home + "methods/Template.m</MethodName><Polarity>Positive</Polarity>"
                + "<IonMode>Positive</IonMode><IonSource>ESI</IonSource><Comments /></Method></Methods>";
        }

        /// <summary>A compound of method M1 at vial P1-A1, with the result fields an optimization fills; empty values are unknown.</summary>
        public static string Compound(string id, string name, string formula, string mass, string precursor = "", string fragmentor = "")
        {
            return "<Compound><RowID>" + id + "</RowID><CompoundID>" + id + "</CompoundID><CompoundName>" + name + "</CompoundName><Formula>" + formula
                + "</Formula><NominalMass>" + mass + "</NominalMass><PrecursorIon>" + precursor + "</PrecursorIon><Fragmentor>" + fragmentor
                + "</Fragmentor><ProductIon /><CollisionEnergy /><VialNumber>P1-A1</VialNumber><ProjectMethodID>M1</ProjectMethodID>"
                + "<Abundance /><DateOptimized /><InstrumentID /><InstrumentModel /><Selected /><Flagged /></Compound>";
        }

        /// <summary>An optimizer initialized offline on new homes, with a caffeine run (adducts H+ and Na+, fragmentor 80 to 160 by 20, CE 10 to 30 by 10).</summary>
        public static Optimizer Offline(out string home, int maxScanSegment = 100)
        {
            home = Create(maxScanSegment);
            Optimizer optimizer = new Optimizer();
            optimizer.InitOffline(OPTIMIZER_APPMODE.NONE);
            IOptRunData data = optimizer.GetOptimatorRunDataObject();
            data.ProjectName = "Caffeine run";
            data.OptimatorDataPath = home + "out";
            data.PolarityMode = IonPolarity.Positive;
            data.SetAdductIons(new float[] { 1.007f, 22.989f }, new float[] { -1.007f });
            data.SetChargeStates(new float[] { 1 });
            data.SetFragmentorRange(80, 160, 20, 0, 0, 0, true);
            data.SetCollisionEnergyRange(10, 30, 10, 0, 0, 0, true);
            data.SetCompoundsInfo("<Compounds>" + Compound("C1", "Caffeine", "C8H10N4O2", "194.08") + "</Compounds>", Methods(home));
            return optimizer;
        }

        /// <summary>The QQQ's instrument folder that tools/setup-registry.sh copies with MS_DEVICE=QQQ (062's config/QQQ).</summary>
        public static readonly string ShippedQQQ = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../062_AgilentMassSpectrometryLCMSAcqui/config/QQQ/instr/default/");

        /// <summary>Configures a triple quadrupole (device type 443, the QQQ stand-in behind the acquisition engine) and its shipped driver files.</summary>
        public static void AddQQQ(string home)
        {
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes /></instrType></InstrTypes>");
            TestUtil.WriteBoth(Agilent.MassSpectrometry.LCMSAcquisition.FensaVan.ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes><DeviceType><Name>QQQ</Name>"
                + "<Technique>MS</Technique><Priority>10</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported>"
                + "<DeviceDriverIMOTypeID>443</DeviceDriverIMOTypeID></DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            File.WriteAllText(home + "instr/default/InstrConfig.xml", "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>QQQ_1</DevID><DevName>QQQ</DevName>"
                + "<isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice><instrumentInfo><isVirtual>false</isVirtual><InstrName>I1</InstrName></instrumentInfo><instrType>LC</instrType></InstrConfig>");
            foreach (string file in new[] { "qqqdevicedriver.xml", "qqqdeviceinfo.xml" })
                File.Copy(ShippedQQQ + file, home + "instr/default/" + file, true);
        }

        /// <summary>Makes the homes (model G6460A) and returns the customer home, ending with a separator.</summary>
        public static string Create(int maxScanSegment = 100)
        {
            string home = TestUtil.TempDir() + "/";
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // The instrument configuration reader (062) takes the customer home from the base key under another spelling.
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", home);
            // The MS model is read from Instr\default, the instrument configuration from instr\default: Mono maps the backslashes but
            // looks the case up only when it makes a folder, so the second name is a link made outside the runtime.
            Directory.CreateDirectory(home + "Instr/default");
            using (var link = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ln", "-s Instr \"" + home + "instr\"") { UseShellExecute = false }))
                link.WaitForExit();
            File.WriteAllText(home + "Instr/default/InstrumentInfo.xml",
                "<Application_Keys><Key><Name>ConfiguredMSDevice</Name><Value>QQQ</Value></Key><Key><Name>ConfiguredMSModel</Name><Value>G6460A</Value></Key></Application_Keys>");
            TestUtil.Write(home + "configuration/Optimizer/OptimizerConfig.xml", Config(maxScanSegment));
            string templates = home + "Schemas/QQQ/Optimizer/";
            TestUtil.Write(templates + "AgtOptMS2SIM_Template.xml", Method("MS2SIM"));
            TestUtil.Write(templates + "AgtOptMRM_Template.xml", Method("MRM"));
            TestUtil.Write(templates + "AgtOptDynamicMRM_Template.xml", Method("DynamicMRM"));
            TestUtil.Write(templates + "TallalorOptPIScan_Template.xml", Method("ProductIon"));
            TestUtil.Write(templates + "Optimizer_Reports_Template.xml", ReportTemplate);
            // The study schemas the executor (055) ships.
            foreach (string xsd in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../055_AgilentMassSpectrometry/config/Schemas/QQQ/Optimizer"), "*.xsd"))
                File.Copy(xsd, templates + Path.GetFileName(xsd));
            // The report add-in's options template 063 ships.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../063_AgilentMassSpectrometryOptimator/config/Schemas/QQQ/Optimizer/options.xml"), templates + "options.xml");
            // The contents template the sample data manager (067) copies into each data file the worklist engine's runs make.
            TestUtil.WriteBoth(Path.Combine(new PelriBex().GetSchemasCoreFolder(), "Contents_Example.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas/core/Contents_Example.xml")));
            TestUtil.Write(home + "methods/Template.m/192_1.xml", Method("MS2Scan").Replace("<version>", "<ionSource>ESI</ionSource><version>"));
            // An instrument of no modules: no QQQ driver behind the acquisition engine, no sampler.
            File.WriteAllText(home + "instr/default/InstrConfig.xml", "<InstrConfig><instrDevice><VoyModuleList /></instrDevice>"
                + "<instrumentInfo><isVirtual>true</isVirtual><InstrName>I1</InstrName></instrumentInfo><instrType>LC</instrType></InstrConfig>");
            return home;
        }
    }
}
