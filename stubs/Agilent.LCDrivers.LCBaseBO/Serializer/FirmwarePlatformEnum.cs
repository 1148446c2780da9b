// Stand-in for the LC driver framework's XML enumeration FirmwarePlatformEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum FirmwarePlatformEnum
    {
        Unknown, Leonardo, Nucleus
    }
}
