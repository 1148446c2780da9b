// Stand-in for the LC base business objects' stop time modes (outside code), in the order of the XML's.
namespace Agilent.LCDrivers.LCBaseBO
{
    public enum StopTimeModeEnum
    {
        StopTime_NoLimit, StopTime_Set
    }
}
