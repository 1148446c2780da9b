// Stand-in for the device-control framework's texts that explain a device's states (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCBasicStateInfos
    {
        string[] ErrorInfo { get; }

        string[] NotReadyInfo { get; }

        string[] OfflineInfo { get; }
    }
}
