// Stand-in for the device-control framework's method download options (outside code).
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCDownloadInfo
    {
        bool DownloadOnly { get; set; }

        string InjectionLocation { get; set; }
    }
}
