// Stand-in for the LC driver framework's business object marker contract IBusinessObjectWithUnits (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IBusinessObjectWithUnits : IBusinessObject
    {
    }
}
