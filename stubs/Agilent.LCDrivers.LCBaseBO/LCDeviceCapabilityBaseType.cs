// Stand-in for the LC base business objects' device capability (outside code): firmware platform and revision and device series of an LC module type.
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

        /// <summary>The XML's 1100/1200 family is Series1200, its 1120 Series1120.</summary>
        public DeviceSeriesEnum DeviceSeries { get; set; }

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
            DeviceSeries = source.DeviceSeries;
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
            DeviceSeries = ser.DeviceSeries == Serializer.DeviceSeriesEnum.LC1120 ? DeviceSeriesEnum.Series1120 : DeviceSeriesEnum.Series1200;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.LCDeviceCapabilityBaseType)serObj;
            ser.FirmwarePlatform = FirmwarePlatform == FirmwarePlatformEnum.Modular ? Serializer.FirmwarePlatformEnum.Nucleus
                : FirmwarePlatform == FirmwarePlatformEnum.Leonardo ? Serializer.FirmwarePlatformEnum.Leonardo : Serializer.FirmwarePlatformEnum.Unknown;
            ser.MinimumRequiredFirmwareRevision = MinimumRequiredFirmwareRevision;
            ser.DeviceSeries = DeviceSeries == DeviceSeriesEnum.Series1120 ? Serializer.DeviceSeriesEnum.LC1120 : Serializer.DeviceSeriesEnum.LC11001200;
        }
    }
}
