// Stand-in for the LC base business objects' configuration base (outside code): the external contacts board flag and the LC capability.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCConfigBaseType : ConfigBaseType, ILCConfiguration
    {
        protected LCConfigBaseType(IConfigurationCapability configCapability, bool isInfrastructure, DeviceCapabilityBaseType deviceCapability, LCConfigBaseType defaultData)
            : base(configCapability, isInfrastructure, deviceCapability, defaultData)
        {
        }

        private bool m_isExternalContactsBoardInstalled;

        public bool IsExternalContactsBoardInstalled
        {
            get { return m_isExternalContactsBoardInstalled; }
            set
            {
                if (m_isExternalContactsBoardInstalled != value)
                {
                    m_isExternalContactsBoardInstalled = value;
                    OnPropertyChanged("IsExternalContactsBoardInstalled");
                }
            }
        }

        public LCDeviceCapabilityBaseType LCDeviceCapability
        {
            get { return DeviceCapability as LCDeviceCapabilityBaseType; }
        }
    }
}
