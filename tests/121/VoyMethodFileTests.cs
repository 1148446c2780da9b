/*
 * Runs the method loader through its interface the way callers drive it: Init first, then
 * GetMethodFromFile, TestMethod, TestPretreatment, GetDevicesInconsistent and
 * GetDevicesWithNoMethod. The stub Driver picks its answer from marker words in the XML it is
 * handed, so each test steers the outcome by writing Ok, Old, None or Bad into method files.
 * Method builds a method folder in one temp folder and points the registry home values at another.
 * The Registry collection keeps these tests from running in parallel with other tests in that
 * collection. The last two tests swap the stub for real pump and chip cube drivers, to check the
 * loader against their own defaults and limit messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.QuareTra;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using HpChemIfc;
using Xunit;

namespace Tests.P121
{
    /// <summary>
    /// The method loader as the engine core and the method pane call it: Init, then the loads and checks, for an RC module
    /// (its driver's process interfaces handed in on the device object, as the instrument configuration creates them) and
    /// a SCIC module (its device object), on a method folder made in a temp folder.
    /// </summary>
    [Collection("Registry")]
    public class VoyMethodFileTests
    {
        /// <summary>
        /// Resolved by name from the assembly that holds PelriBex, with no compile-time reference
        /// to the type. Method reads two static string fields from it by reflection to get the
        /// registry key paths it overrides. If the name matched no type, this would be null and the
        /// first GetField call would fail.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");

        /// <summary>A module driver: checks a method against what it accepts (an Ok method) and resolves an Old one.</summary>
        public class Driver : IRCProcessIFMethod, IRCProcessIFPretreat, IRCProcessIFMethodResolution, IRCProcessIFPretreatResolution, IRCConfigOptions
        {
            /// <summary>
            /// The name is fixed and the setter discards any value, so a caller can't rename the
            /// storage.
            /// </summary>
            public string UniqueStorageName { get { return "PumpStorage"; } set { } }
            public bool WantPrePostSequencePhases { get { return false; } }
            public bool HideExpectedTraceGraph { get; set; }
            public bool EnablePDA { get; set; }
            public bool EnableSEC { get; set; }
            public bool SampleIdentification { get; set; }
            public string SerialNumber { get; set; }
            public string FirmwareRevision { get; set; }
            public string ModuleID { get; set; }
            public void SetPretreatSettings(string s) { }
            /// <summary>
            /// This is the text GetMethodFromFile falls back to when the pump's method file is
            /// absent and defaults are allowed; the load test expects exactly this string.
            /// </summary>
            public void GetDefaultMethodSettings(out string s) { s = "<Method>Default</Method>"; }
            public void SetConfigSettings(string s) { }
            public void SetMethodSettings(string s) { }
            public void GetDefaultPretreatSettings(out string s) { s = "<Pretreat>Default</Pretreat>"; }

            public EConsistentMethod IsConsistentMethod(string xml, out string inconsistencies)
            {
                // Only texts holding Old carry a message; TestsAndResolvesOneDeviceMethod expects
                // it back unchanged as the inconsistencies text.
                inconsistencies = xml.Contains("Old") ? "Flow out of range" : "";
                // The first marker found decides, checked in the order Ok, Old, None, so a text
                // holding both Ok and Old counts as Consistent. A text with none of them, such as
                // <Method>Bad</Method>, gets the raw value 99 cast to the enum, and
                // GetDevicesInconsistent must report it as code 99.
                return xml.Contains("Ok") ? EConsistentMethod.Consistent : xml.Contains("Old") ? EConsistentMethod.WasNotConsistentButConsistencyWasResolved
                    : xml.Contains("None") ? EConsistentMethod.NoMethodsAvailable : (EConsistentMethod)99;
            }

            /// <summary>
            /// Every Old becomes Ok, so &lt;Method&gt;Old&lt;/Method&gt; resolves to
            /// &lt;Method&gt;Ok&lt;/Method&gt;, which IsConsistentMethod would then call
            /// Consistent.
            /// </summary>
            public void AutomaticallyResolveMethod(string xml, out string resolved) { resolved = xml.Replace("Old", "Ok"); }

            public EConsistentPretreat IsConsistentPretreat(string xml, out string inconsistencies)
            {
                inconsistencies = "";
                // Pretreatments are only ever reported as resolved (Old) or consistent, and never
                // with a message.
                return xml.Contains("Old") ? EConsistentPretreat.WasNotConsistentButConsistencyWasResolved : EConsistentPretreat.Consistent;
            }

            public void AutomaticallyResolvePretreat(string xml, out string resolved) { resolved = xml.Replace("Old", "Ok"); }
        }

        /// <summary>A SCIC device object: its set-point type and configuration register.</summary>
        public class Device : IChemDataAccess
        {
            /// <summary>
            /// Keys are the full location paths the loader asks for. Get uses the indexer, so
            /// reading any other location throws KeyNotFoundException; a new read by the loader
            /// needs an entry here.
            /// </summary>
            readonly Dictionary<string, object> values = new Dictionary<string, object>
            {
                { "reg[setpoint].ObjType", "85" },
                { "reg[configuration].obj[1].ndr[ComponentModel]", "G1315" },
                { "reg[configuration].obj[1].ndr[ComponentOrdinal]", "1" },
            };
            public object Get(string location, string format, int wait) { return values[location]; }
            /// <summary>
            /// Set adds or overwrites, so a write to any location succeeds.
            /// </summary>
            public void Set(int cookie, string location, string format, int wait, ref object value) { values[location] = value; }
            public void Add(int cookie, string location, string type, int after) { }
            public IChemLocKeywords LocKeywords(string location) { return null; }
        }

        /// <summary>
        /// The three identifying values always come first, then locationValues as location/value
        /// pairs. For example ("reg[setpoint].obj[1].ndr[Wavelength]", "254") adds one Value
        /// element with that Location. An odd count throws IndexOutOfRangeException when the last
        /// pair is read.
        /// </summary>
        public static string Setpoint(string typeId, string model, string ordinal, params string[] locationValues)
        {
            string s = "<Setpoint><Value Location=\"ObjType\">" + typeId + "</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentModel]\">" + model + "</Value>" +
                "<Value Location=\"reg[configuration].obj[1].ndr[ComponentOrdinal]\">" + ordinal + "</Value>";
            for (int i = 0; i < locationValues.Length; i += 2)
                s += "<Value Location=\"" + locationValues[i] + "\">" + locationValues[i + 1] + "</Value>";
            return s + "</Setpoint>";
        }

        /// <summary>
        /// Each call builds a fresh pair. The RC pump uses one Driver instance as both process
        /// interface and config options; the non-RC detector is backed by a new Device. The tests
        /// read sets[0] as the pump and sets[1] as the detector, matching this array order.
        /// </summary>
        static IDeviceObj[] Devices()
        {
            var driver = new Driver();
            return new IDeviceObj[]
            {
                new DeviceObj { sResourceName = "Pump_1", IsRCDevice = true, ProcessIF = driver, ConfigOption = driver, OrderNumber = 1 },
                new DeviceObj { sResourceName = "DAD_1", IsRCDevice = false, IChemDastaAccess = new Device(), OrderNumber = 1 },
            };
        }

        /// <summary>Homes in temp folders (registry put back after the test) and a method folder holding the pump's method
        /// and pretreatment, the detector's set-point and the method information.</summary>
        static string Method(string pumpMethod)
        {
            // Both registry home values point at the same temp folder, so the loader's home
            // lookups stay inside the test.
            string home = TestUtil.TempDir();
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", home);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", home);
            // The method folder, run.m, lives in its own temp folder, separate from the home.
            string method = Path.Combine(TestUtil.TempDir(), "run.m");
            Directory.CreateDirectory(method);
            // A null pumpMethod leaves the pump without a method file; the chip cube test uses
            // this and writes its own device's file instead.
            if (pumpMethod != null) File.WriteAllText(Path.Combine(method, "Pump_1.xml"), pumpMethod);
            // The pretreatment always starts as Old, so the stub driver resolves it to Ok when the
            // folder is loaded.
            File.WriteAllText(Path.Combine(method, "Pump_1_Pretreatment.xml"), "<Pretreat>Old</Pretreat>");
            // The set-point repeats the three identifying values the Device stub holds and adds a
            // wavelength of 254, the value the load test reads back.
            File.WriteAllText(Path.Combine(method, "dad.stg"), Setpoint("85", "G1315", "1", "reg[setpoint].obj[1].ndr[Wavelength]", "254"));
            // The description Loaded run is what info.MethodDescription must return after the
            // load.
            File.WriteAllText(Path.Combine(method, "info.xml"), Tests.P017.DravoViaTests.Info("Loaded run", "", "", "", 2));
            return method;
        }

        [Fact]
        public void LoadsTheMethodOfEachDevice()
        {
            string method = Method("<Method>Old</Method>");
            // The metadata file sets UseInjectorProgram to 1, so the test can tell a read file
            // from the defaulted value 0 later on.
            File.WriteAllText(Path.Combine(method, "Pump_1_MethodMetaData.XML"), "<MethodMetaData><Name>UseInjectorProgram</Name><Value>1</Value></MethodMetaData>");
            IVoyMethodFile loader = new VoyMethodFile();
            loader.Init();
            bool missing, inconsistent;
            IMethodSet[] sets;
            IDravoVia info;
            // false here means the driver's defaults may not stand in for a missing method file.
            loader.GetMethodFromFile(method, Devices(), false, out missing, out inconsistent, out sets, out info);

            Assert.False(missing);
            Assert.False(inconsistent);
            Assert.Equal("Loaded run", info.MethodDescription);
            // The pump's method and pretreatment are resolved by its driver; its metadata is read from its file.
            Assert.Equal("<Method>Ok</Method>", sets[0].Method);
            Assert.Equal("<Pretreat>Ok</Pretreat>", sets[0].Pretreatment);
            Assert.Contains("<Value>1</Value>", sets[0].MethodMetaData);
            // The detector's set-point is the one of the method folder.
            var setpoint = (IChemDataAccess)sets[1].Method;
            Assert.Equal("254", setpoint.Get("reg[setpoint].obj[1].ndr[Wavelength]", "VARIANT", 0));
            // ReleaseIMO is given the sets before the folder is changed and loaded again.
            loader.ReleaseIMO(sets);

            // Without the pump's method: missing, unless the driver's defaults may stand in (the metadata then defaults too).
            File.Delete(Path.Combine(method, "Pump_1.xml"));
            File.Delete(Path.Combine(method, "Pump_1_MethodMetaData.XML"));
            loader.GetMethodFromFile(method, Devices(), false, out missing, out inconsistent, out sets, out info);
            Assert.True(missing);
            // When a method is missing and defaults aren't allowed, no sets are returned at all.
            Assert.Null(sets);
            // With true, the driver's default method stands in and the metadata falls back to
            // UseInjectorProgram 0.
            loader.GetMethodFromFile(method, Devices(), true, out missing, out inconsistent, out sets, out info);
            Assert.Equal("<Method>Default</Method>", sets[0].Method);
            Assert.Contains("<Name>UseInjectorProgram</Name><Value>0</Value>", sets[0].MethodMetaData);

            // A folder path that doesn't exist throws TallalorVoyException even when defaults are
            // allowed.
            Assert.Throws<TallalorVoyException>(() => loader.GetMethodFromFile(method + "x", Devices(), true, out missing, out inconsistent, out sets, out info));
        }

        [Fact]
        public void TestsAndResolvesOneDeviceMethod()
        {
            IVoyMethodFile loader = new VoyMethodFile();
            var driver = new Driver();
            string xml = "<Method>Old</Method>", inconsistencies;
            EConsistentMethod code;
            // Called with true, the ref xml comes back rewritten by the driver's resolution, and
            // the code says it was resolved.
            loader.TestMethod(driver, "Pump_1", ref xml, out inconsistencies, out code, true);
            Assert.Equal(EConsistentMethod.WasNotConsistentButConsistencyWasResolved, code);
            Assert.Equal("<Method>Ok</Method>", xml);
            Assert.Equal("Flow out of range", inconsistencies);

            xml = "<Method>None</Method>";
            // The None marker makes the driver answer NoMethodsAvailable, and TestMethod throws
            // instead of returning that code.
            Assert.Throws<TallalorVoyException>(() => loader.TestMethod(driver, "Pump_1", ref xml, out inconsistencies, out code, true));

            // A module without pretreatment resolution passes as consistent, its pretreatment untouched.
            string pretreat = "<Pretreat>Old</Pretreat>";
            EConsistentPretreat pcode;
            loader.TestPretreatment(new object(), "Pump_1", ref pretreat, out inconsistencies, out pcode, true);
            Assert.Equal(EConsistentPretreat.Consistent, pcode);
            // Given the stub driver, the same Old pretreatment is rewritten in place to Ok.
            loader.TestPretreatment(driver, "Pump_1", ref pretreat, out inconsistencies, out pcode, true);
            Assert.Equal("<Pretreat>Ok</Pretreat>", pretreat);
        }

        [Fact]
        public void ListsInconsistentDevicesAndDevicesWithoutMethod()
        {
            // Bad matches none of the stub's markers, so the pump's method comes out as code 99.
            string method = Method("<Method>Bad</Method>");
            var loader = new VoyMethodFile();
            loader.Init();
            string[] ids, settings, texts;
            int[] types, codes;
            loader.GetDevicesInconsistent(method, Devices(), out ids, out types, out codes, out settings, out texts);
            // The pump's method (not consistent, code 99), its metadata (code -1) and its pretreatment (resolved).
            Assert.Equal(new[] { "Pump_1", "Pump_1", "Pump_1" }, ids);
            // Entries follow the order method, metadata, pretreatment for the one device.
            Assert.Equal(new[] { (int)CommonEnum.MethodType.eMethod, (int)CommonEnum.MethodType.eMethodMetaData, (int)CommonEnum.MethodType.ePretreatment }, types);
            Assert.Equal(new[] { 99, -1, (int)EConsistentPretreat.WasNotConsistentButConsistencyWasResolved }, codes);
            // settings holds the method text as read, not resolved.
            Assert.Equal("<Method>Bad</Method>", settings[0]);

            string[] devices;
            loader.GetDevicesWithNoMethod(method, Devices(), out devices, out types);
            // No metadata file exists in this folder, yet nothing is listed, so missing metadata
            // doesn't count as a missing method.
            Assert.Empty(devices);
            File.Delete(Path.Combine(method, "Pump_1.xml"));
            File.Delete(Path.Combine(method, "dad.stg"));
            loader.GetDevicesWithNoMethod(method, Devices(), out devices, out types);
            // The order follows Devices(), pump then detector; deleting dad.stg is enough for the
            // detector to count as having no method.
            Assert.Equal(new[] { "Pump_1", "DAD_1" }, devices);
        }

        [Fact]
        public void LoadsTheMethodOfAModuleWithoutPretreatment()
        {
            // The LC pump's driver, as the catalogue names it (the offline method editor loads through this loader): it keeps no
            // pretreatment, so a method holding only its method file lacks nothing and loads with no pretreatment.
            var pump = new Agilent.LCDrivers.RapidControl.Pump.ProcessIF();
            string pumpMethod;
            // The real pump driver's own defaults become its method file.
            pump.GetDefaultMethodSettings(out pumpMethod);
            string method = Method(pumpMethod);
            // With the pretreatment file gone, the folder holds only the pump's method, info and
            // the detector's set-point.
            File.Delete(Path.Combine(method, "Pump_1_Pretreatment.xml"));
            var config = new Agilent.LCDrivers.RapidControl.Pump.ConfigIF();
            // An empty configuration is set before the options are asked for.
            config.SetConfigSettings("");
            IRCConfigOptions options;
            config.GetConfigOptions(out options);
            var devices = new IDeviceObj[] { new DeviceObj { sResourceName = "Pump_1", IsRCDevice = true, ProcessIF = pump, ConfigOption = options, OrderNumber = 1 } };
            var loader = new VoyMethodFile();
            loader.Init();
            string[] ids;
            int[] types;
            // Neither the missing pretreatment nor the missing metadata file gets the pump listed.
            loader.GetDevicesWithNoMethod(method, devices, out ids, out types);
            Assert.Empty(ids);
            bool missing, inconsistent;
            IMethodSet[] sets;
            IDravoVia info;
            loader.GetMethodFromFile(method, devices, true, out missing, out inconsistent, out sets, out info);

            Assert.False(missing);
            Assert.Contains("Flow", (string)sets[0].Method);
            // The pretreatment may be null or empty; as string keeps a non-string value from
            // throwing here.
            Assert.True(string.IsNullOrEmpty(sets[0].Pretreatment as string));
        }

        [Fact]
        public void LoadsAChipCubesMethodAndTellsOneOutsideItsLimits()
        {
            // The chip cube's driver, as the catalogue names it (the offline method editor loads through this loader), set to its configuration.
            var config = new Agilent.LCDrivers.RapidControl.ChipCube.ConfigIF();
            var chip = new Agilent.LCDrivers.RapidControl.ChipCube.ProcessIF();
            // Method(null) writes no pump file, so the only RC method file is the chip cube's.
            string xml, chipMethod, method = Method(null), said;
            config.ConfigBO.Config.SetNewChip("CHIP-A"); // a chip with carry-over reduction
            config.GetConfigSettings(out xml);
            // The configuration passes as XML from the config object to the process interface
            // before any defaults are taken.
            chip.SetConfigSettings(xml);
            chip.GetDefaultMethodSettings(out chipMethod);
            // The stop time is changed from 10 to 7 so the load can be shown to read the file
            // rather than defaults; the file is written as UTF-16 through Encoding.Unicode.
            File.WriteAllText(Path.Combine(method, "ChipCube_1.xml"), chipMethod.Replace("<StopTimeValue>10<", "<StopTimeValue>7<"), System.Text.Encoding.Unicode);
            IRCConfigOptions options;
            config.GetConfigOptions(out options);
            var devices = new IDeviceObj[] { new DeviceObj { sResourceName = "ChipCube_1", IsRCDevice = true, ProcessIF = chip, ConfigOption = options, OrderNumber = 1 } };
            var loader = new VoyMethodFile();
            loader.Init();
            bool missing, inconsistent;
            IMethodSet[] sets;
            IDravoVia info;
            loader.GetMethodFromFile(method, devices, false, out missing, out inconsistent, out sets, out info);
            Assert.Contains("<StopTimeValue>7<", (string)sets[0].Method);

            // A flush volume and solvent B's percentage past their limits: the driver's messages, and the method kept as it stands; loaded, it
            // is inconsistent and listed, with the driver's answer and messages, for the resolution dialog.
            string wide = chipMethod.Replace("<SampleFlushVolume>0<", "<SampleFlushVolume>999999<")
                .Replace("<EnableCarryOverRedution>false<", "<EnableCarryOverRedution>true<").Replace("<Percentage>0<", "<Percentage>150<");
            EConsistentMethod code;
            // Unlike the stub, this driver answers INCONSISTENT and leaves the text unchanged, as
            // the next checks show.
            loader.TestMethod(chip, "ChipCube_1", ref wide, out said, out code, true);
            Assert.Equal(EConsistentMethod.INCONSISTENT, code);
            Assert.Contains("Sample flush volume: 999999 is outside the limits 0 to 100000", said);
            Assert.Contains("solvent composition percentage: 150 is outside the limits 0 to 100", said);
            Assert.Contains("<SampleFlushVolume>999999<", wide);
            File.WriteAllText(Path.Combine(method, "ChipCube_1.xml"), wide, System.Text.Encoding.Unicode);
            // Loaded from the file, the out-of-limit method sets inconsistent instead of making
            // the load throw.
            loader.GetMethodFromFile(method, devices, false, out missing, out inconsistent, out sets, out info);
            Assert.True(inconsistent);
            string[] ids, settings, shown;
            int[] types, codes;
            loader.GetDevicesInconsistent(method, devices, out ids, out types, out codes, out settings, out shown);
            // Id, code and message are compared as one string array, with the code turned into a
            // string; shown must equal the TestMethod message exactly.
            Assert.Equal(new[] { "ChipCube_1", (int)EConsistentMethod.INCONSISTENT + "", said }, new[] { ids[0], codes[0] + "", shown[0] });
            Assert.Contains("<SampleFlushVolume>999999<", settings[0]);
        }
    }
}
