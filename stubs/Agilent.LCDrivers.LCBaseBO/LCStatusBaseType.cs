// Stand-in for the LC base business objects' status base (outside code): connection, run state and run/post times and their XML copy.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCStatusBaseType : StatusBaseType, ILCStatus
    {
        private double m_runtime;
        private double m_posttime;
        private DeviceConnectionStates m_connectionState = DeviceConnectionStates.Unknown;
        private DeviceRunStates m_runState = DeviceRunStates.Unknown;
        private bool m_isAcquisitionJobExecuting;

        protected LCStatusBaseType(LCConfigBaseType configuration)
            : base(configuration)
        {
        }

        protected LCStatusBaseType(LCConfigBaseType configuration, LCStatusBaseType defaultData)
            : base(configuration, defaultData)
        {
        }

        public double Runtime
        {
            get { return m_runtime; }
            set { if (m_runtime != value) { m_runtime = value; OnPropertyChanged("Runtime"); } }
        }

        public double Posttime
        {
            get { return m_posttime; }
            set { if (m_posttime != value) { m_posttime = value; OnPropertyChanged("Posttime"); } }
        }

        public DeviceConnectionStates ConnectionState
        {
            get { return m_connectionState; }
            set { if (m_connectionState != value) { m_connectionState = value; OnPropertyChanged("ConnectionState"); } }
        }

        public DeviceRunStates RunState
        {
            get { return m_runState; }
            set { if (m_runState != value) { m_runState = value; OnPropertyChanged("RunState"); } }
        }

        /// <summary>Set by the host while an acquisition job runs on the module.</summary>
        public bool IsAcquisitionJobExecuting
        {
            get { return m_isAcquisitionJobExecuting; }
            set { if (m_isAcquisitionJobExecuting != value) { m_isAcquisitionJobExecuting = value; OnPropertyChanged("IsAcquisitionJobExecuting"); } }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (LCStatusBaseType)src;
            Runtime = source.Runtime;
            Posttime = source.Posttime;
            ConnectionState = source.ConnectionState;
            RunState = source.RunState;
            IsAcquisitionJobExecuting = source.IsAcquisitionJobExecuting;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.LCStatusBaseType)serObj;
            Runtime = ser.Runtime;
            Posttime = ser.Posttime;
            ConnectionState = ser.ConnectionState == Serializer.DeviceConnectionStates.eOnline ? DeviceConnectionStates.Online
                : ser.ConnectionState == Serializer.DeviceConnectionStates.eOffline ? DeviceConnectionStates.Offline : DeviceConnectionStates.Unknown;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.LCStatusBaseType)serObj;
            ser.Runtime = Runtime;
            ser.Posttime = Posttime;
            ser.ConnectionState = ConnectionState == DeviceConnectionStates.Online ? Serializer.DeviceConnectionStates.eOnline
                : ConnectionState == DeviceConnectionStates.Offline ? Serializer.DeviceConnectionStates.eOffline : Serializer.DeviceConnectionStates.eUnknown;
        }
    }
}
