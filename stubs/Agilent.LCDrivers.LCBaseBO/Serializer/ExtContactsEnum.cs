// Stand-in for the LC driver framework's XML enumeration ExtContactsEnum (outside code).
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public enum ExtContactsEnum
    {
        ExtContact_A, ExtContact_B, ExtContact_C, ExtContact_D
    }
}
