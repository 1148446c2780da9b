// Stand-in for the LC base business objects' method base (outside code): stop time and post time and their XML copy,
// and the method's external contact settings.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCMethodBaseType : MethodBaseType, ILCMethod
    {
        private double m_stopTime;
        private bool m_stopTimeSpecified;
        private double m_postTime;
        private bool m_postTimeSpecified;

        protected LCMethodBaseType(IMethodConfiguration configuration, DataType type)
            : base(configuration, type)
        {
        }

        protected LCMethodBaseType(IMethodConfiguration configuration, LCMethodBaseType lower, LCMethodBaseType upper, LCMethodBaseType fullDefault, LCMethodBaseType defaultData)
            : base(configuration, lower, upper, fullDefault, defaultData)
        {
        }

        /// <summary>The external contact settings of the method (contacts board installed).</summary>
        public System.ComponentModel.BindingList<ChangeExternalContacts> ExtContacts { get; } = new System.ComponentModel.BindingList<ChangeExternalContacts>();

        public double StopTime
        {
            get { return m_stopTime; }
            set { if (m_stopTime != value) { m_stopTime = value; OnPropertyChanged("StopTime"); } }
        }

        /// <summary>False means no stop time limit.</summary>
        public bool StopTimeSpecified
        {
            get { return m_stopTimeSpecified; }
            set { if (m_stopTimeSpecified != value) { m_stopTimeSpecified = value; OnPropertyChanged("StopTimeSpecified"); } }
        }

        public double PostTime
        {
            get { return m_postTime; }
            set { if (m_postTime != value) { m_postTime = value; OnPropertyChanged("PostTime"); } }
        }

        /// <summary>False means post time off.</summary>
        public bool PostTimeSpecified
        {
            get { return m_postTimeSpecified; }
            set { if (m_postTimeSpecified != value) { m_postTimeSpecified = value; OnPropertyChanged("PostTimeSpecified"); } }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (LCMethodBaseType)src;
            StopTime = source.StopTime;
            StopTimeSpecified = source.StopTimeSpecified;
            PostTime = source.PostTime;
            PostTimeSpecified = source.PostTimeSpecified;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.LCMethodBaseType)serObj;
            StopTimeSpecified = ser.StopTime != null && ser.StopTime.StopTimeMode == Serializer.StopTimeModeEnum.StopTime_Set;
            StopTime = StopTimeSpecified && ser.StopTime.StopTimeValueSpecified ? ser.StopTime.StopTimeValue : 0.0;
            PostTimeSpecified = ser.PostTime != null && ser.PostTime.PostTimeMode == Serializer.PostTimeMode.PostTime_Set;
            PostTime = PostTimeSpecified && ser.PostTime.PostTimeValueSpecified ? ser.PostTime.PostTimeValue : 0.0;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.LCMethodBaseType)serObj;
            ser.StopTime = new Serializer.StopTimeParams
            {
                StopTimeMode = StopTimeSpecified ? Serializer.StopTimeModeEnum.StopTime_Set : Serializer.StopTimeModeEnum.StopTime_NoLimit,
                StopTimeValue = StopTime,
                StopTimeValueSpecified = StopTimeSpecified
            };
            ser.PostTime = new Serializer.PostTimeParams
            {
                PostTimeMode = PostTimeSpecified ? Serializer.PostTimeMode.PostTime_Set : Serializer.PostTimeMode.PostTime_Off,
                PostTimeValue = PostTime,
                PostTimeValueSpecified = PostTimeSpecified
            };
        }
    }
}
