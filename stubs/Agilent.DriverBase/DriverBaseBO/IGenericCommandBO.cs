// Stand-in for the LC driver framework's business object contract IGenericCommandBO (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGenericCommandBO
    {
        IConfiguration Configuration { get; }
    }
}
