// Stand-in for the LC driver framework's device capability of one module type (outside code): module names, traces and the driver's XML resource names.
using System.Collections.Generic;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class DeviceCapabilityBaseType : BusinessObject, IDeviceCapability, IDeviceCapabilitiesPart
    {
        private readonly CapabilitiesBaseType m_root;

        protected DeviceCapabilityBaseType(CapabilitiesBaseType root)
        {
            m_root = root;
            ExpectedTraces = new List<Serializer.ExpectedTracesProperties>();
            XMLResources = new Serializer.XMLResourcesType();
        }

        public CapabilitiesBaseType Root
        {
            get { return m_root; }
        }

        public string ModuleType { get; set; }
        public string ModuleShortName { get; set; }
        public int MaxTimeTableEntries { get; set; }
        public List<Serializer.ExpectedTracesProperties> ExpectedTraces { get; private set; }
        public Serializer.XMLResourcesType XMLResources { get; private set; }

        protected abstract DeviceCapabilityBaseType CreateDeviceCapability(CapabilitiesBaseType root);

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (DeviceCapabilityBaseType)src;
            ModuleType = source.ModuleType;
            ModuleShortName = source.ModuleShortName;
            MaxTimeTableEntries = source.MaxTimeTableEntries;
            ExpectedTraces = new List<Serializer.ExpectedTracesProperties>(source.ExpectedTraces);
            XMLResources = source.XMLResources;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.DeviceCapabilityBaseType)serObj;
            ModuleType = ser.ModuleType;
            ModuleShortName = ser.ModuleShortName;
            MaxTimeTableEntries = ser.MaxTimeTableEntries;
            ExpectedTraces = ser.ExpectedTraces ?? new List<Serializer.ExpectedTracesProperties>();
            XMLResources = ser.XMLResources ?? new Serializer.XMLResourcesType();
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.DeviceCapabilityBaseType)serObj;
            ser.ModuleType = ModuleType;
            ser.ModuleShortName = ModuleShortName;
            ser.MaxTimeTableEntries = MaxTimeTableEntries;
            ser.ExpectedTraces = ExpectedTraces;
            ser.XMLResources = XMLResources;
        }
    }
}
