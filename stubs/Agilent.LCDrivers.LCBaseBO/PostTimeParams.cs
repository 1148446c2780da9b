// Stand-in for the LC base business objects' post time of a method (outside code): its mode and the minutes it sets (after the run), checked against the
// method's limits; the value counts (is checked and reported) only while the mode sets it.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public class PostTimeParams : MethodPart
    {
        private PostTimeModeEnum m_mode;
        private double m_value;

        public PostTimeParams(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        public PostTimeParams(MethodBaseType root, PostTimeParams lower, PostTimeParams upper, PostTimeParams fullDefault, PostTimeParams defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        public PostTimeModeEnum PostTimeMode
        {
            get { return m_mode; }
            set { if (m_mode != value) { m_mode = value; OnPropertyChanged("PostTimeMode"); OnPropertyChanged("PostTimeValueSpecified"); } }
        }

        public double PostTimeValue
        {
            get { return m_value; }
            set { if (m_value != value) { m_value = value; OnPropertyChanged("PostTimeValue"); } }
        }

        public bool PostTimeValueSpecified
        {
            get { return m_mode == PostTimeModeEnum.PostTime_Set; }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.PostTimeParams();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            PostTimeMode = ((PostTimeParams)src).PostTimeMode;
            PostTimeValue = ((PostTimeParams)src).PostTimeValue;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            var ser = (Serializer.PostTimeParams)serObj;
            PostTimeMode = (PostTimeModeEnum)ser.PostTimeMode;
            PostTimeValue = ser.PostTimeValueSpecified ? ser.PostTimeValue : 0.0;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            var ser = (Serializer.PostTimeParams)serObj;
            ser.PostTimeMode = (Serializer.PostTimeMode)PostTimeMode;
            ser.PostTimeValue = PostTimeValue;
            ser.PostTimeValueSpecified = PostTimeValueSpecified;
        }
    }
}
