// Stand-in for the RC driver framework's configuration interface of a module driver (outside code): its settings are the "config" container;
// it names the module's sample keys and its traces, whose points it hands on from the module the driver drives.
using System.Linq;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueConfigIF : RCKeyValueDriverIF, IRCConfigIFBase, IRCConfigIFAutoCFGBase, IRCConfigIFSampleExtension, IRCConfigIFChromTrace,
        IRCControlChromTraces
    {
        protected RCKeyValueConfigIF(string moduleType)
        {
            ModuleType = moduleType;
        }

        public string ModuleType { get; private set; }

        public void SetConfigSettings(string configSettings)
        {
            Container(ConfigContainer).Load(configSettings);
        }

        public void GetConfigSettings(out string configSettings)
        {
            configSettings = Container(ConfigContainer).Save();
        }

        public void GetDefaultConfigSettings(out string configSettings)
        {
            configSettings = NewContainer(ConfigContainer).Save();
        }

        public void GetConfigOptions(out IRCConfigOptions configOptions)
        {
            configOptions = new ConfigOptions();
        }

        /// <summary>A detected module's settings are taken as the configuration.</summary>
        public void SetAutoConfigSettings(string autoConfigSettings)
        {
            SetConfigSettings(autoConfigSettings);
        }

        public IRCKeyIdentification[] GetSampleExtensions()
        {
            return (DefineKeys(SampleContainer) ?? new RCKeyValueBase[0]).OfType<RCKeyValueDouble>().Select(k => (IRCKeyIdentification)new RCSampleKeyDouble(k)).ToArray();
        }

        public int GetTotalNumberOfChromTraces()
        {
            return DefineTraces().Length;
        }

        public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig)
        {
            traceConfig = DefineTraces()[traceNumber - 1];
        }

        /// <summary>The trace's points recorded by the module since the last call; none while the driver drives no module.</summary>
        public void GetChromTraceData(int traceNumber, out double[] timeData, out double[] signalData, out IRCChromTraceDataInfo traceDataInfo)
        {
            RCKeyValueControlIF module = RCKeyValueControlIF.Module(GetType().Assembly);
            if (module == null)
            {
                timeData = signalData = null;
                traceDataInfo = new RCChromTraceDataInfo(DefineTraces()[traceNumber - 1], true, false);
                return;
            }
            module.GetTraceData(traceNumber, out timeData, out signalData, out traceDataInfo);
        }
    }
}
