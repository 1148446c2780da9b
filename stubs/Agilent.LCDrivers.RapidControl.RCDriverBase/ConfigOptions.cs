// Stand-in for the RC driver framework's configuration options a driver's config interface fills in (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class ConfigOptions : IRCConfigOptions
    {
        public string UniqueStorageName { get; set; }
        public bool WantPrePostSequencePhases { get; set; }
        public bool HideExpectedTraceGraph { get; set; }
        public bool EnablePDA { get; set; }
        public bool EnableSEC { get; set; }
        public bool SampleIdentification { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
        public string ModuleID { get; set; }
    }
}
