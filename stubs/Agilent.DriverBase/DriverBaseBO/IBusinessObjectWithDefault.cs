// Stand-in for the LC driver framework's business object marker contract IBusinessObjectWithDefault (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IBusinessObjectWithDefault : IBusinessObject
    {
    }
}
