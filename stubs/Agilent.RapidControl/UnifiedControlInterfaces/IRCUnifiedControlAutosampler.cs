// Stand-in for the device-control framework's sampler control interface of a driver shared by several modules (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlAutosampler
    {

        void PerformInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo);

        void PerformPretreatInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo);

        void DownloadPretreatSettings(int deviceNum, string pretreatment);
    }
}
