// Stand-in for the LC driver framework's business object marker contract IMethodPart (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IMethodPart : IBusinessObject
    {
    }
}
