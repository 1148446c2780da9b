// Stand-in for the device-control framework's driver data modes (outside code): read only, or read and lock for writing.
namespace Agilent.RapidControl.DataInterfaces
{
    public enum EDriverDataMode
    {
        DDM_READONLY = 0,
        DDM_READWRITE = 1
    }
}
