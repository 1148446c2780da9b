// Stand-in for the LC driver framework's business object marker contract IDiagPart (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDiagPart : IBusinessObject
    {
    }
}
