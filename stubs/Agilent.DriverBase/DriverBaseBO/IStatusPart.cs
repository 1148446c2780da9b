// Stand-in for the LC driver framework's business object marker contract IStatusPart (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IStatusPart : IBusinessObject
    {
    }
}
