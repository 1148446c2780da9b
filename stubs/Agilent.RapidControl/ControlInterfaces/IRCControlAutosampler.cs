// Stand-in for the device-control framework's control interface of a sampler module's driver (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlAutosampler
    {

        void PerformInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo);

        void PerformPretreatInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo);

        void DownloadPretreatSettings(string pretreatment);
    }
}
