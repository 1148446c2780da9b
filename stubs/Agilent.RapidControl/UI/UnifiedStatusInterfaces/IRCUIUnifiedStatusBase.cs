// Stand-in for the device-control framework's unified status view shared by several modules (outside code).
namespace Agilent.RapidControl.UI.UnifiedStatusInterfaces
{
    public interface IRCUIUnifiedStatusBase
    {
        void SetConfigSettings(int moduleIndex, string configSettings);
    }
}
