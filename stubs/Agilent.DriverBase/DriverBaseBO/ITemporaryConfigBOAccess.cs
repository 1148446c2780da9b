// Stand-in for the LC driver framework's access from a configuration capability back to its configuration business object (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ITemporaryConfigBOAccess
    {
        /// <summary>Fills the default configuration from the driver's own data, where it ships any.</summary>
        void LoadConfigDefault(ConfigBaseType defaultConfig);
    }
}
