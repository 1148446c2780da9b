// Stand-in for the LC autosampler driver's control interface (outside code): a connected, idle, ready sampler (see RCKeyValueControlIF) that
// also keeps the pretreatment downloaded to it (handed back on upload) and injects when asked, starting the LC system as a start does.
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ControlIF : RCKeyValueControlIF, IRCControlAutosampler, IRCControlPretreatUpload
    {
        string pretreatment = string.Empty;

        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return SamplerKeys.Define(containerID, null);
        }

        public void PerformInjection(IRCInjectionInfo injectionInfo) { Inject("PerformInjection", injectionInfo); }

        public void PerformPretreatInjection(IRCInjectionInfo injectionInfo) { Inject("PerformPretreatInjection", injectionInfo); }

        void Inject(string operation, IRCInjectionInfo injectionInfo)
        {
            Run(EDeviceRunStates.eInjecting);
            StartSystem();
            Told(operation + " " + injectionInfo.Injectors[0].Injection.InjectionVial);
        }

        public void DownloadPretreatSettings(string pretreatment)
        {
            Told("DownloadPretreatSettings");
            this.pretreatment = pretreatment;
        }

        public void UploadPretreatSettings(out string pretreatmentXml) { pretreatmentXml = pretreatment; }
    }
}
