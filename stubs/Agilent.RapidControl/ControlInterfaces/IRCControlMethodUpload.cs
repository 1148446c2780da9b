// Stand-in for the device-control framework's method upload of a module driver (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlMethodUpload
    {
        void UploadSettings(out string methodXml);
    }
}
