// Stand-in for the LC driver framework's business object marker contract IConfigDependentBusinessObject (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IConfigDependentBusinessObject : IBusinessObject
    {
    }
}
