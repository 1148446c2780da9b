// Stand-in for the LC driver framework's diagnosis business object factory (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IDiagBOService
    {
        IGenericDiagBO Create(IGenericConfigBO configBO);
    }
}
