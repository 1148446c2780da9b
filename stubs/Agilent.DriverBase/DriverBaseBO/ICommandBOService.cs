// Stand-in for the LC driver framework's command business object factory (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ICommandBOService
    {
        IGenericCommandBO Create(IConfiguration config);
    }
}
