// Stand-in for the device-control framework's unified control interface shared by several modules (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlIFBase
    {
        void SetConfigSettings(int moduleIndex, string configSettings);

        /// <summary>Hands the module at this index its new configuration settings (XML).</summary>
        void DownloadConfigSettings(int moduleIndex, string configSettings);
    }
}
