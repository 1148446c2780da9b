// Stand-in for the device-control framework's pretreatment upload of a unified driver (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlPretreatUpload
    {
        void UploadPretreatSettings(int deviceNum, out string pretreatmentXml);
    }
}
