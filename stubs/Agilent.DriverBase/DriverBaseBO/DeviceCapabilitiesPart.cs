// Stand-in for the LC driver framework's device capabilities part base (outside code): knows its root capabilities object.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class DeviceCapabilitiesPart : BusinessObject, IDeviceCapabilitiesPart
    {
        private readonly CapabilitiesBaseType m_root;

        protected DeviceCapabilitiesPart(CapabilitiesBaseType root)
        {
            m_root = root;
        }

        public CapabilitiesBaseType Root
        {
            get { return m_root; }
        }

        /// <summary>Device capabilities are read from the driver's XML only.</summary>
        protected override object CreateSerializerObject()
        {
            throw new System.NotSupportedException("Device capabilities are not written back to XML");
        }
    }
}
