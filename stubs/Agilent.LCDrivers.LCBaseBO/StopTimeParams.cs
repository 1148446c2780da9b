// Stand-in for the LC base business objects' stop time of a method (outside code): its mode and the minutes it sets, checked against the
// method's limits; the value counts (is checked and reported) only while the mode sets it.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public class StopTimeParams : MethodPart
    {
        private StopTimeModeEnum m_mode;
        private double m_value;

        public StopTimeParams(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public StopTimeParams(MethodBaseType root, StopTimeParams lower, StopTimeParams upper, StopTimeParams fullDefault, StopTimeParams defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        public StopTimeModeEnum StopTimeMode
        {
            get { return m_mode; }
            set { if (m_mode != value) { m_mode = value; OnPropertyChanged("StopTimeMode"); OnPropertyChanged("StopTimeValueSpecified"); } }
        }

        public double StopTimeValue
        {
            get { return m_value; }
            set { if (m_value != value) { m_value = value; OnPropertyChanged("StopTimeValue"); } }
        }

        public bool StopTimeValueSpecified
        {
            get { return m_mode == StopTimeModeEnum.StopTime_Set; }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.StopTimeParams();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            StopTimeMode = ((StopTimeParams)src).StopTimeMode;
            StopTimeValue = ((StopTimeParams)src).StopTimeValue;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            var ser = (Serializer.StopTimeParams)serObj;
            StopTimeMode = (StopTimeModeEnum)ser.StopTimeMode;
            StopTimeValue = ser.StopTimeValueSpecified ? ser.StopTimeValue : 0.0;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            var ser = (Serializer.StopTimeParams)serObj;
            ser.StopTimeMode = (Serializer.StopTimeModeEnum)StopTimeMode;
            ser.StopTimeValue = StopTimeValue;
            ser.StopTimeValueSpecified = StopTimeValueSpecified;
        }
    }
}
