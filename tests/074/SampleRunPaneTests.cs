using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.Communication;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using AgtVoyEngLauncherLib;
using AgtVoyWklsEngLib;
using Xunit;

namespace Tests.P074
{
    /// <summary>The console's init options as its pane manager hands them to a pane.</summary>
    class InitOptions : ITallalorVoyInitOptions
    {
        public InstrumentMode InstrumentMode { get; set; }
        public string ApplicationId { get; set; }
        public bool IsReadOnly { get; set; }
    }

    /// <summary>The process interface of the test catalog's RC sampler (and, for the device columns, its configuration
    /// interface, which offers no sample columns): any vial of plate P1 is valid.</summary>
    public class Sampler : IRCProcessIFAutosampler, IRCProcessIFControl, IRCDriverDataEventsIF
    {
        public event RequestDriverDataEventHandler RequestDriverData;
        public event StoreDriverDataEventHandler StoreDriverData;
        public event UnlockDriverDataEventHandler UnlockDriverData;
        public void SetConfigSettings(string configSettings) { }
        public void SetDeviceStatus(string deviceStatusXml) { }
        public bool ValidateVial(string deviceId, string vial, out string errorString)
        {
            errorString = vial.StartsWith("P1-") ? string.Empty : "no such vial: " + vial;
            return errorString.Length == 0;
        }
        public bool ValidateInjectionVolume(string deviceId, double volume, string vial, out string errorString)
        {
            errorString = string.Empty;
            return true;
        }
    }

    [Collection("Registry")]
    public class SampleRunPaneTests : IDisposable
    {
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly string home = TestUtil.TempDir() + "/", cwd = Environment.CurrentDirectory;
        readonly List<Form> forms = new List<Form>();
        readonly IAgtVoyWklsEng engine;

        public SampleRunPaneTests()
        {
            string acq = (string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null);
            TestUtil.SetRegistry(acq.Substring(0, acq.Length - @"\Workstation\Acq".Length), "CustomerHome", home);
            TestUtil.SetRegistry(acq, "Home", home);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas/default/wklst_column.xsd"));
            TestUtil.Write(home + "schemas/default/wklst_column.xsd", schema);
            TestUtil.Write(home + "schemas/Default/wklst_column.xsd", schema);
            object e = null;
            new AgtVoyEngLauncherClass().GetEngine("WklsEng", ref e);
            engine = (IAgtVoyWklsEng)e;
            Environment.CurrentDirectory = home;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = cwd;
            foreach (Form f in forms)
                f.Dispose();
            engine.AbortExecution();
        }

        /// <summary>An instrument of a pump, and an RC sampler when asked (no run without injection).</summary>
        void Instrument(bool withSampler)
        {
            string asm = "<ConfigIFAsm>" + typeof(Sampler).Assembly.Location + "</ConfigIFAsm><ConfigIFObj>" + typeof(Sampler).FullName + "</ConfigIFObj>" +
                "<ProcessIFAsm>" + typeof(Sampler).Assembly.Location + "</ProcessIFAsm><ProcessIFObj>" + typeof(Sampler).FullName + "</ProcessIFObj>";
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes>" +
                "<DeviceModuleType><Name>Pump</Name><ModuleType><Name>Pump</Name><Priority>2</Priority><isSampler>false</isSampler><Technique>LC</Technique>" + asm + "</ModuleType></DeviceModuleType>" +
                "<DeviceModuleType><Name>ALS</Name><ModuleType><Name>ALS</Name><Priority>1</Priority><isSampler>true</isSampler><NoInjectionSupported>false</NoInjectionSupported><Technique>LC</Technique>" + asm + "</ModuleType></DeviceModuleType>" +
                "</DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>Pump_1</DevID><DevName>Pump</DevName><isRCDevice>true</isRCDevice></VoyModule>" +
                (withSampler ? "<VoyModule><DevID>ALS_1</DevID><DevName>ALS</DevName><DisplayName>Sampler</DisplayName><isRCDevice>true</isRCDevice></VoyModule>" : "") +
                "</VoyModuleList></instrDevice><instrumentInfo><DevConfigs /><isVirtual>false</isVirtual></instrumentInfo></InstrConfig>");
        }

        /// <summary>The console's context of the shipped kind: the pane, its run action and the console's stop, owned by the pane.</summary>
        ITallalorVoyContextInfo Context()
        {
            string file = home + "contexts.xml";
            File.WriteAllText(file, "<DSContextInfo><Context><ContextID>Acquisition</ContextID><DisplayName>Acquisition</DisplayName><IsDefault>true</IsDefault></Context>" +
                "<SupportedPane><ContextID>Acquisition</ContextID><PaneID>SampleRunPane</PaneID></SupportedPane>" +
                "<Action><ContextID>Acquisition</ContextID><ActionID>SampleRunPane.RunSample</ActionID><OwnerID>SampleRunPane</OwnerID><IsAsynchronous>true</IsAsynchronous></Action>" +
                "<Action><ContextID>Acquisition</ContextID><ActionID>Console.Stop</ActionID><OwnerID>SampleRunPane</OwnerID><IsAsynchronous>false</IsAsynchronous></Action></DSContextInfo>");
            return new ContextInfoProvider().GetAvailableContext(new[] { file }, new ComplianceHandler())[0];
        }

        /// <summary>The pane as the console makes it: created, named, initialized, its commands routed to their owner, given the context, shown.</summary>
        SampleRunControl Pane(bool withSampler = false)
        {
            Instrument(withSampler);
            var pane = new SampleRunControl();
            ITallalorVoyConsolePane console = pane;
            console.PaneID = "SampleRunPane";
            console.Init(new InitOptions { InstrumentMode = InstrumentMode.Online, ApplicationId = "Console" });
            pane.RequestExecution += (IVoyCommandInfo c, out string reason) => { pane.Execute(c, false, out reason); return true; };
            pane.SetContext(Context());
            var form = new Form { Size = new System.Drawing.Size(440, 680) };
            forms.Add(form);
            pane.Dock = DockStyle.Fill;
            form.Controls.Add(pane);
            form.Show();
            Application.DoEvents();
            return pane;
        }

        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, All).GetValue(o); }

        [Fact]
        public void SampleInformationIsKeptInTheAppstore()
        {
            Instrument(false);
            var manager = new SampleInfoManager(new PelriBex());
            manager.Initialize();
            manager.AddOrUpdateSampleInfoField("Sample Name", "Blank 7", "SYSTEM", "8", false);
            manager.SaveSampleInfo();

            Assert.Contains("Blank 7", File.ReadAllText(home + @"appstore\SampleInfo.xml"));
            var again = new SampleInfoManager(new PelriBex());
            again.Initialize();
            Assert.Equal("Blank 7", again.GetColumnValue(InfoType.SampleInfo, "Sample Name"));
        }

        [Fact]
        public void NoInjectionNeedsTheSamplersLicence()
        {
            var pane = Pane(true);
            var position = Field<ComboBox>(pane, "cbSamplePosition");
            position.Text = "P1-A1";
            Assert.True((bool)typeof(SampleRunControl).GetMethod("ValidateSamplePosition", All, null, Type.EmptyTypes, null).Invoke(pane, null));

            position.Text = "No Injection";
            Assert.False((bool)typeof(SampleRunControl).GetMethod("ValidateSamplePosition", All, null, Type.EmptyTypes, null).Invoke(pane, null));
            var errors = Field<ITallalorVoyErrorProvider>(pane, "m_agtVoyErrorProvider");
            Assert.Equal("The sampler has no valid licence for running without injection.", errors.GetError(NotificationType.Error, position));
        }

        [Fact]
        public void ConsoleCommandsAndMenuReachThePane()
        {
            var pane = Pane();
            ITallalorVoyConsolePane console = pane;
            IMenuInfo[] menu;
            console.GetCurrentMenu(out menu);
            Assert.Contains(menu, m => m.Name == "SampleRunPane.Stop");

            var info = new CommandInfo { CommandID = "WorklistPane.RunWorklist" };
            pane.NotifyExecutionState(info, new CommandState { ExecutionState = ExecutionState.COMMAND_STATE_EXEC });
            Assert.False(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);
            pane.NotifyExecutionState(info, new CommandState { ExecutionState = ExecutionState.COMMAND_STATE_READY });
            Assert.True(Field<ToolStripButton>(pane, "tsbSampleRun").Enabled);

            object result;
            string error;
            Assert.True(console.ExecuteCommand("NoEventMessages", new object[] { true }, out result, out error));
            Assert.True(Field<bool>(pane, "m_noEventMessages"));
        }
    }
}
