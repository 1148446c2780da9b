// Stand-in for the RC driver framework's auto-configuration resolver (outside code): writes the detected module's serial number and, for an LC
// module, the connection it answered at into the configuration; drivers add their options and configuration queries.
using System;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class AutoConfigResolver<TConfig> : IAutoConfigResolver
        where TConfig : class, IConfiguration
    {
        protected AutoConfigResolver(IServiceProvider serviceProvider, IBOService service)
        {
            ServiceProvider = serviceProvider;
            Service = service;
        }

        protected IServiceProvider ServiceProvider { get; private set; }
        protected IBOService Service { get; private set; }

        public void Resolve(AutoConfigResultType autoConfigResult, IConfiguration config)
        {
            SetAutoConfigSettings(autoConfigResult, (TConfig)config);
        }

        protected virtual void SetAutoConfigSettings(AutoConfigResultType autoConfigResult, TConfig config)
        {
            var module = autoConfigResult.MainModuleConfigResult;
            if (module != null && !string.IsNullOrEmpty(module.SerialNumber))
                config.SerialNumber = module.SerialNumber;
            var lcConfig = config as Agilent.LCDrivers.LCBaseBO.LCConfigBaseType;
            if (lcConfig != null && autoConfigResult.ConnectionInfo != null)
                lcConfig.ConnectionInfo = autoConfigResult.ConnectionInfo;
        }
    }
}
