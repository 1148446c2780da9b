// Stand-in for the LC driver framework's configuration business object factory (outside code).
using System;
using System.Resources;

namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IConfigBOService
    {
        IGenericConfigBO Create(IServiceProvider serviceprovider, string moduleType);
        IGenericConfigBO Create(IServiceProvider serviceprovider);
        ResourceManager ResourceManager { get; }
    }
}
