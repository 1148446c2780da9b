// Stand-in for the LC driver framework's capabilities root (outside code): one device capability per module type, read from XML.
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class CapabilitiesBaseType : BusinessObject, ICapabilities
    {
        private readonly IBOService m_service;
        private readonly List<DeviceCapabilityBaseType> m_deviceCapabilities = new List<DeviceCapabilityBaseType>();

        protected CapabilitiesBaseType(IBOService service)
        {
            m_service = service;
        }

        public IBOService Service
        {
            get { return m_service; }
        }

        public CapabilitiesBaseType Root
        {
            get { return this; }
        }

        public IList<DeviceCapabilityBaseType> DeviceCapabilities
        {
            get { return m_deviceCapabilities; }
        }

        protected abstract DeviceCapabilityBaseType OnCreateDeviceCapability();

        /// <summary>The capability of the given module type; the first one when the type is not listed.</summary>
        public DeviceCapabilityBaseType GetDeviceCapability(string moduleType)
        {
            foreach (var capability in m_deviceCapabilities)
            {
                if (capability.ModuleType == moduleType)
                    return capability;
            }
            return m_deviceCapabilities.Count > 0 ? m_deviceCapabilities[0] : null;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.CapabilitiesBaseType)serObj;
            m_deviceCapabilities.Clear();
            if (ser.DeviceCapability == null)
                return;
            foreach (var serCapability in ser.DeviceCapability)
            {
                var capability = OnCreateDeviceCapability();
                capability.CopyFromSerializer(serCapability);
                m_deviceCapabilities.Add(capability);
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.CapabilitiesBaseType)serObj;
            ser.schemaVersion = "1.0";
            ser.DeviceCapability = new List<Serializer.DeviceCapabilityBaseType>();
            foreach (var capability in m_deviceCapabilities)
                ser.DeviceCapability.Add((Serializer.DeviceCapabilityBaseType)capability.CopyToSerializer());
        }
    }
}
