// Stand-in for the LC driver framework's configuration contract (outside code).
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IConfiguration : IConfigPart
    {
        IServiceProvider ServiceProvider { get; }
        string ModuleType { get; }
        string SerialNumber { get; set; }
        string DisplayName { get; set; }
    }
}
