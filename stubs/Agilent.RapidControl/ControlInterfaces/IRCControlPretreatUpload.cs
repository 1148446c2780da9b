// Stand-in for the device-control framework's pretreatment upload of a module driver (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlPretreatUpload
    {
        void UploadPretreatSettings(out string pretreatmentXml);
    }
}
