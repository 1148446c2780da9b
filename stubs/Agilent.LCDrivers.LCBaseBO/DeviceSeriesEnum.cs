// Stand-in for the LC base business objects' device series (outside code): the instrument family of a module type.
namespace Agilent.LCDrivers.LCBaseBO
{
    public enum DeviceSeriesEnum
    {
        Unknown,
        Series1200,
        Series1120,
        G4226
    }
}
