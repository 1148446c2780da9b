// Stand-in for the LC driver framework's XML enumeration AnalogOutputRangeEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum AnalogOutputRangeEnum
    {
        _100mV, _1V
    }
}
