// Stand-in for the LC base business objects' configuration base (outside code): the external contacts board flag, the connection to the module
// and the LC capability.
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

        /// <summary>How the module is reached (connection type, host name or IP address), as its configuration XML keeps it.</summary>
        public Serializer.ConnectionInfoType ConnectionInfo { get; set; }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            ConnectionInfo = ((LCConfigBaseType)src).ConnectionInfo;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            ConnectionInfo = ((Serializer.LCConfigBaseType)serObj).ConnectionInfo;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((Serializer.LCConfigBaseType)serObj).ConnectionInfo = ConnectionInfo;
        }

        public LCDeviceCapabilityBaseType LCDeviceCapability
        {
            get { return DeviceCapability as LCDeviceCapabilityBaseType; }
        }
    }
}
