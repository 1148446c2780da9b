// Stand-in for the LC driver framework's method configuration contract (outside code): the configuration a method is made for.
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IMethodConfiguration
    {
        ConfigBaseType Configuration { get; }

        MethodBaseType CreateNewMethod();
    }
}
