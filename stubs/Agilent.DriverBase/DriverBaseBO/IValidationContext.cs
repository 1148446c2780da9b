// Stand-in for the LC driver framework's validation context (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IValidationContext
    {
    }
}
