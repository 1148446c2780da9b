// Stand-in for the LC driver framework's business object contract IGenericConfigBO (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGenericConfigBO
    {
        IConfiguration Config { get; }
    }
}
