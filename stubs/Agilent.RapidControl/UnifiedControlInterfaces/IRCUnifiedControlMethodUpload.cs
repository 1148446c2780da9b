// Stand-in for the device-control framework's method upload of a unified driver (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlMethodUpload
    {
        void UploadSettings(int deviceNum, out string methodXml);
    }
}
