// Stand-in for the LC base business objects' firmware platforms (outside code).
namespace Agilent.LCDrivers.LCBaseBO
{
    public enum FirmwarePlatformEnum
    {
        Unknown,
        Modular,
        Leonardo
    }
}
