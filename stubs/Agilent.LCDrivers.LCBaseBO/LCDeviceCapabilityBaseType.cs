// Stand-in for the LC base business objects' device capability (outside code): firmware platform and revision of an LC module type.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCDeviceCapabilityBaseType : DeviceCapabilityBaseType, ILCDeviceCapability
    {
        protected LCDeviceCapabilityBaseType(CapabilitiesBaseType root)
            : base(root)
        {
        }

        public FirmwarePlatformEnum FirmwarePlatform { get; set; }

        public string MinimumRequiredFirmwareRevision { get; set; }

        public virtual bool IsExternalContactsBoardSupported
        {
            get { return false; }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.LCDeviceCapabilityBaseType();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (LCDeviceCapabilityBaseType)src;
            FirmwarePlatform = source.FirmwarePlatform;
            MinimumRequiredFirmwareRevision = source.MinimumRequiredFirmwareRevision;
        }

        /// <summary>The XML names the platform family; Nucleus is the modular platform.</summary>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.LCDeviceCapabilityBaseType)serObj;
            switch (ser.FirmwarePlatform)
            {
                case Serializer.FirmwarePlatformEnum.Nucleus: FirmwarePlatform = FirmwarePlatformEnum.Modular; break;
                case Serializer.FirmwarePlatformEnum.Leonardo: FirmwarePlatform = FirmwarePlatformEnum.Leonardo; break;
                default: FirmwarePlatform = FirmwarePlatformEnum.Unknown; break;
            }
            MinimumRequiredFirmwareRevision = ser.MinimumRequiredFirmwareRevision;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.LCDeviceCapabilityBaseType)serObj;
            ser.FirmwarePlatform = FirmwarePlatform == FirmwarePlatformEnum.Modular ? Serializer.FirmwarePlatformEnum.Nucleus
                : FirmwarePlatform == FirmwarePlatformEnum.Leonardo ? Serializer.FirmwarePlatformEnum.Leonardo : Serializer.FirmwarePlatformEnum.Unknown;
            ser.MinimumRequiredFirmwareRevision = MinimumRequiredFirmwareRevision;
        }
    }
}
