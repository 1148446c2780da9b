using System;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.WellaVel;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Xunit;

namespace Tests.P036
{
    [Collection("Registry")]
    public class InstrumentStatusPaneTests : IDisposable
    {
        // The keys as part 062 spells them (Mono keeps one value cache per spelling of a key in a process).
        const string Key = @"SOFTWARE\Agilent\MassHunter", AcqKey = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        readonly string home = TestUtil.TempDir();
        string copiedProvider;
        InstrumentStatusControl pane;

        public InstrumentStatusPaneTests()
        {
            TestUtil.SetRegistry(Key, "CustomerHome", home);
            TestUtil.SetRegistry(AcqKey, "Home", home);
            // The device image configuration: the statuses the ADC reports (the engine stand-in answers from it). Written first,
            // so that where file names are matched without case the catalogs below go to the same folder.
            TestUtil.Write(Path.Combine(home, "Configuration", "system", "SCICDeviceImageConfig.xml"),
                "<SCICDeviceImageConfig><DeviceList><Device><Name>ADC_1</Name><StatusXML>" +
                "<Item><Actual>RunState</Actual><LocationStrings><LocationString>actual.ndr[RunState]</LocationString></LocationStrings></Item>" +
                "</StatusXML></Device></DeviceList></SCICDeviceImageConfig>");
            // One configured device, the ADC (an SCIC device), whose catalog entry names its dashboard plug-in provider.
            TestUtil.WriteBoth(Path.Combine(home, @"instr\default\InstrConfig.xml"),
                "<InstrConfig><instrDevice><VoyModuleList><VoyModule><DevID>ADC_1</DevID><DevName>ADC</DevName><DisplayName>ADC</DisplayName>" +
                "<OrdinalNumber>1</OrdinalNumber><ConfigXML /><isRCDevice>false</isRCDevice></VoyModule></VoyModuleList></instrDevice>" +
                "<instrumentInfo><DevConfigs /><InstrName>Instrument 1</InstrName><InstrID>LCMS</InstrID></instrumentInfo><instrType>LC</instrType></InstrConfig>");
            TestUtil.WriteBoth(Path.Combine(home, @"Configuration\System\AllSCICDeviceTypes.xml"),
                "<AllSCICDeviceTypes version=\"1.0\"><DeviceTypes><DeviceType><ModelNumber>ADC</ModelNumber><DisplayName>ADC</DisplayName><Name>ADC</Name>" +
                "<Technique>LC</Technique><Priority>1</Priority><isSampler>false</isSampler><NoInjectionSupported>false</NoInjectionSupported>" +
                "<DashboardPluginProviderAsm>ADCDeviceImage.dll</DashboardPluginProviderAsm>" +
                "<DashboardPluginProviderObj>Agilent.MassSpectrometry.LCMSAcquisition.ADCDevImg.ADCPlugInProvider</DashboardPluginProviderObj>" +
                "</DeviceType></DeviceTypes></AllSCICDeviceTypes>");
            TestUtil.WriteBoth(Path.Combine(home, @"Configuration\System\AllRCDeviceModuleTypes.xml"), "<InstrTypes version=\"1.0\"><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>Pump</Name>" +
                "<ModuleType><Name>Pump</Name></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            // The pane loads a provider from beside the program's assembly; a shadow-copying test host keeps the pane's
            // assembly in a folder of its own, so the provider is put there too.
            string paneDir = Path.GetDirectoryName(typeof(InstrumentStatusControl).Assembly.Location);
            string binDir = Path.GetDirectoryName(new Uri(typeof(InstrumentStatusControl).Assembly.CodeBase).LocalPath);
            if (!File.Exists(Path.Combine(paneDir, "ADCDeviceImage.dll")))
                File.Copy(Path.Combine(binDir, "ADCDeviceImage.dll"), copiedProvider = Path.Combine(paneDir, "ADCDeviceImage.dll"));
        }

        public void Dispose()
        {
            try
            {
                if (pane != null)
                {
                    pane.ClosePane();
                    pane.Dispose();
                }
            }
            finally
            {
                TestUtil.RestoreRegistry();
                Directory.Delete(home, true);
                if (copiedProvider != null)
                    File.Delete(copiedProvider);
            }
        }

        [Fact]
        public void Init_MapsConfiguredDevicesToTheirProvidersAndForwardsDashboardCommands()
        {
            pane = new InstrumentStatusControl();
            ((ITallalorVoyConsolePane)pane).Init(null);

            // The device list Init builds: ADC_1 is device 1, served by the provider its catalog names, with its status.
            object mapper = TestUtil.Get(pane, "m_DeviceIDAndDeviceNumMapper");
            Assert.Equal(1, TestUtil.Call(mapper, "GetDeviceNum", "ADC_1"));
            Assert.Equal("ADC_1", TestUtil.Call(mapper, "GetDeviceID", 1));
            var providers = (IRCStatusDashboardPlugInProviderBase[])TestUtil.Call(mapper, "GetPluginProviders");
            Assert.Equal("ADCPlugInProvider", Assert.Single(providers).GetType().Name);
            var statuses = (System.Collections.Generic.Dictionary<string, string>)TestUtil.Get(pane, "m_DeviceIDToStatusXml");
            Assert.Contains("actual.ndr[RunState]", statuses["ADC_1"]);
            Assert.NotNull(TestUtil.Get(pane, "m_StatusTimer"));

            // A direct command from the dashboard for device 1 goes to the engine for ADC_1.
            TestUtil.Call(pane, "m_DashboardControl_UnifiedDirectControl", 1, "<DirectControlString>TurnOn</DirectControlString>");
            var engine = (AgtVoyAcgEngLib.AgtVoyAcqEngClass)TestUtil.Get(pane, "m_AcqEngine");
            Assert.Contains("ADC_1: <DirectControlString>TurnOn</DirectControlString>", engine.Commands);
        }
    }
}
