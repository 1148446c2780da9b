// Stand-in for the LC driver framework's direct command contract (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ICommand : IBusinessObject
    {
    }
}
