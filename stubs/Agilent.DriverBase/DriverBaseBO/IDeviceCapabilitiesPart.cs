// Stand-in for the LC driver framework's business object marker contract IDeviceCapabilitiesPart (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDeviceCapabilitiesPart : IBusinessObject
    {
    }
}
