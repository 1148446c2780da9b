// Stand-in for the device-control framework's one injection (vial, volume, sample) (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCInjectionType
    {
        string InjectionVial { get; set; }

        double InjectionVolume { get; set; }

        bool VolumeSpecified { get; set; }

        string SampleID { get; set; }
    }
}
