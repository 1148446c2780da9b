// Stand-in for the LC driver framework's business object contract IGenericMethodBO (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGenericMethodBO
    {
        IMethod Method { get; }
    }
}
