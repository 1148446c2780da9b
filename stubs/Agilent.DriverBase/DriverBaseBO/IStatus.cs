// Stand-in for the LC driver framework's contract IStatus (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IStatus : IBusinessObject
    {
    }
}
