// Stand-in for the LC driver framework's configuration capability (outside code): creates configurations of one module type.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IConfigurationCapability
    {
        IServiceProvider ServiceProvider { get; }
        IBOService Service { get; }
        string ModuleType { get; }
        ConfigBaseType CreateConfiguration();
    }
}
