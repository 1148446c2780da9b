// Stand-in for the LC driver framework's XML enumeration EMFStateEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum EMFStateEnum
    {
        Ok, Warning, Unknown
    }
}
