// Stand-in for the LC drivers' one injection: vial, volume and sample (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.DataHelper
{
    public class InjectionType : IRCInjectionType
    {
        public string InjectionVial { get; set; }

        public double InjectionVolume { get; set; }

        public bool VolumeSpecified { get; set; }

        public string SampleID { get; set; }
    }
}
