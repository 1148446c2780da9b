// Stand-in for the LC driver framework's contract IDiag (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDiag : IBusinessObject
    {
    }
}
