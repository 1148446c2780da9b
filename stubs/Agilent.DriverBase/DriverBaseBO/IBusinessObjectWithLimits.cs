// Stand-in for the LC driver framework's business object marker contract IBusinessObjectWithLimits (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IBusinessObjectWithLimits : IBusinessObject
    {
    }
}
