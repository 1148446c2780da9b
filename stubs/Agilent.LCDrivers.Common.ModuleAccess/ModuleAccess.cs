// Stand-in for the LC driver framework's typed module access (outside code): builds the device side
// objects of a module (configuration, status, method, diagnosis) through the driver's business object service.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using LabDeviceToolkit.IO;

namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public abstract class ModuleAccess<TConfigBO, TMethodBO, TStatusBO, TDeviceSettingsBO, TCommandBO, TDeviceCapability, TDiagBO, TMethod> : ModuleAccessBase
        where TConfigBO : IGenericConfigBO
        where TMethodBO : IGenericMethodBO
        where TStatusBO : IGenericStatusBO
        where TDeviceSettingsBO : IGenericDeviceSettingsBO
        where TCommandBO : IGenericCommandBO
        where TDeviceCapability : LCDeviceCapabilityBaseType
        where TDiagBO : IGenericDiagBO
        where TMethod : LCMethodBaseType
    {
        protected ModuleAccess(AgilentLCDevDrv lcDevDrv, LCConfigBaseType softwareConfig)
            : base(lcDevDrv)
        {
            var capability = softwareConfig.ConfigurationCapability;
            var service = capability.Service;
            var deviceConfigBO = (TConfigBO)((IConfigBOService)service).Create(capability.ServiceProvider, capability.ModuleType);
            deviceConfigBO.Config.CopyFrom(softwareConfig);

            SoftwareConfig = softwareConfig;
            DeviceConfig = (LCConfigBaseType)deviceConfigBO.Config;
            DeviceStatus = (LCStatusBaseType)((TStatusBO)((IStatusBOService)service).Create(deviceConfigBO)).Status;
            DeviceDiag = (LCDiagBaseType)((TDiagBO)((IDiagBOService)service).Create(deviceConfigBO)).Diag;
            DeviceMethod = (TMethod)((TMethodBO)((IMethodBOService)service).Create(DeviceConfig)).Method;
            MasterMethod = (TMethod)((TMethodBO)((IMethodBOService)service).Create(softwareConfig)).Method;
        }
    }
}
