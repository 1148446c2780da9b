// Stand-in for the LC driver framework's timetable entry base (outside code): time and object id of one entry.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class TimeTableEntryBaseType : MethodPart
    {
        private double m_time;
        private string m_objectId = Guid.NewGuid().ToString();

        protected TimeTableEntryBaseType(MethodBaseType root, DataType type)
            : base(root, type)
        {
        }

        protected TimeTableEntryBaseType(MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        public double Time
        {
            get { return m_time; }
            set
            {
                if (m_time != value)
                {
                    m_time = value;
                    OnPropertyChanged("Time");
                }
            }
        }

        [IncludeIntoReport(false)]
        public string ObjectID
        {
            get { return m_objectId; }
        }

        /// <summary>The entry's parameters as shown in a timetable row.</summary>
        public string Parameter
        {
            get { return GetParameter(); }
        }

        protected virtual string GetParameter()
        {
            return string.Empty;
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            Time = ((TimeTableEntryBaseType)src).Time;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.TimeTableEntryBaseType)serObj;
            Time = ser.Time;
            if (!string.IsNullOrEmpty(ser.ObjectID))
                m_objectId = ser.ObjectID;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.TimeTableEntryBaseType)serObj;
            ser.Time = Time;
            ser.ObjectID = m_objectId;
        }
    }
}
