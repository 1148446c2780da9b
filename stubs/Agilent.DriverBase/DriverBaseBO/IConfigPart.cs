// Stand-in for the LC driver framework's business object marker contract IConfigPart (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IConfigPart : IBusinessObject
    {
    }
}
