// Stand-in for the LC base business objects' device capabilities business object (outside code): reads the driver's capabilities XML once.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCDeviceCapabilitiesBO<TCapabilities> : DriverBaseBO<TCapabilities>
        where TCapabilities : LCCapabilitiesBaseType
    {
        private readonly IBOService m_service;
        private TCapabilities m_capabilities;

        protected LCDeviceCapabilitiesBO(IBOService service)
        {
            m_service = service;
        }

        protected abstract TCapabilities CreateCapabilities(IBOService service);

        protected abstract string GetDeviceCapabilitiesXmlString();

        /// <summary>The capabilities, read from the driver's XML on first use.</summary>
        public TCapabilities DeviceCapabilities
        {
            get
            {
                if (m_capabilities == null)
                {
                    var capabilities = CreateCapabilities(m_service);
                    Deserialize(capabilities, GetDeviceCapabilitiesXmlString());
                    m_capabilities = capabilities;
                }
                return m_capabilities;
            }
        }
    }
}
