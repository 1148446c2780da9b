// Stand-in for the device-control framework's unified control interface shared by several modules (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlIFBase
    {
        void SetConfigSettings(int moduleIndex, string configSettings);
    }
}
