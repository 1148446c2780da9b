// Stand-in for the LC driver framework's business object service of one driver (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IBOService
    {
        ICapabilities Capabilities { get; }
    }
}
