// Stand-in for the LC driver framework's status business object factory (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IStatusBOService
    {
        IGenericStatusBO Create(IGenericConfigBO configBO);
    }
}
