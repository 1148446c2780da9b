// Stand-in for the LC driver framework's contract IMethod (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IMethod : IBusinessObject
    {
    }
}
