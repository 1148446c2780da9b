// Stand-in for the LC driver framework's method business object factory (outside code).
using System.Resources;

namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IMethodBOService
    {
        IGenericMethodBO Create(IConfiguration config);
        ISchemaResolutionEngine CreateSchemaResolutionEngine();
        ResourceManager ResourceManager { get; }
    }
}
