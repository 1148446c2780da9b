// Stand-in for the LC driver framework's XML enumeration AcquisitionJobStateEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum AcquisitionJobStateEnum
    {
        Idle, Paused, Running
    }
}
