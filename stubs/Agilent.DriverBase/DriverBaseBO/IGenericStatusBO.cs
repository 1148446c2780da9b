// Stand-in for the LC driver framework's business object contract IGenericStatusBO (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGenericStatusBO
    {
        IStatus Status { get; }
    }
}
