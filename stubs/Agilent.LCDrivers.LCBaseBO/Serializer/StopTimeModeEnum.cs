// Stand-in for the LC driver framework's XML enumeration StopTimeModeEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum StopTimeModeEnum
    {
        StopTime_NoLimit, StopTime_Set
    }
}
