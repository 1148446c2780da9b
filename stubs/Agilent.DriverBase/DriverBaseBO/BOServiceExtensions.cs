// Stand-in for the LC driver framework's shortcuts on a driver's business object service (outside code).
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public static class BOServiceExtensions
    {
        /// <summary>A configuration business object of the driver's default module type.</summary>
        public static IGenericConfigBO Create(this IBOService service, IServiceProvider serviceprovider)
        {
            return ((IConfigBOService)service).Create(serviceprovider);
        }

        /// <summary>The device settings business object of a configuration.</summary>
        public static IGenericDeviceSettingsBO Create(this IBOService service, IGenericConfigBO configBO)
        {
            return ((IDeviceSettingsBOService)service).Create(configBO);
        }
    }
}
