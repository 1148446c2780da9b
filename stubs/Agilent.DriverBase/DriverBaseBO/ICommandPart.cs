// Stand-in for the LC driver framework's business object marker contract ICommandPart (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ICommandPart : IBusinessObject
    {
    }
}
