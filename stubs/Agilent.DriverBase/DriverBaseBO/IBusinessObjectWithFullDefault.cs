// Stand-in for the LC driver framework's business object marker contract IBusinessObjectWithFullDefault (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IBusinessObjectWithFullDefault : IBusinessObject
    {
    }
}
