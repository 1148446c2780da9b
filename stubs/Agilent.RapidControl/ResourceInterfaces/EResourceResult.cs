// Stand-in for the device-control framework's outcome codes of reading or writing a resource property (the names its callers use for one outcome share a value) (outside code).
namespace Agilent.RapidControl.ResourceInterfaces
{
    public enum EResourceResult
    {
        rrSuccess,
        eResourceResultOk = rrSuccess,
        rrFailed
    }
}
