// Stand-in for the LC driver framework's XML data class LCStatusBaseType (outside code): the fields its generated serializers read and write.
namespace Agilent.LCDrivers.LCBaseBO.Serializer
{
    public class LCStatusBaseType : Agilent.DriverBase.DriverBaseBO.Serializer.StatusBaseType
    {
        public DeviceReadyStates NotReadyState;
        public int NotReadyType;
        public DeviceErrorStates ErrorState;
        public DeviceRunStates RunState;
        public double Runtime;
        public double Posttime;
        public DeviceConnectionStates ConnectionState;
        public double MethodRuntime;
        public double MethodPosttime;
        public AcquisitionJobStateEnum AcquisitionJobState;
        public int NotifyOnAccessRightsChanged;
        public EMFStatusType EMFStatus;
        public bool ErrorMethodDefined;
        public bool ErrorMethodSupported;
        public string NotReadyText;
        public string ErrorText;
        public string ConnectionStateText;
        public string FirmwareVersion;
    }
}
