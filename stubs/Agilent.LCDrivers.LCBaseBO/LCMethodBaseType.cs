// Stand-in for the LC base business objects' method base (outside code): its stop time and post time parts and their XML copy,
// and the method's external contact settings.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCMethodBaseType : MethodBaseType, ILCMethod
    {
        private readonly StopTimeParams m_stopTime;
        private readonly PostTimeParams m_postTime;

        protected LCMethodBaseType(IMethodConfiguration configuration, DataType type)
            : base(configuration, type)
        {
            m_stopTime = new StopTimeParams(this, type);
            m_postTime = new PostTimeParams(this, type);
            RegisterNestedObject(m_stopTime);
            RegisterNestedObject(m_postTime);
        }

        protected LCMethodBaseType(IMethodConfiguration configuration, LCMethodBaseType lower, LCMethodBaseType upper, LCMethodBaseType fullDefault, LCMethodBaseType defaultData)
            : base(configuration, lower, upper, fullDefault, defaultData)
        {
            m_stopTime = new StopTimeParams(this, lower.StopTime, upper.StopTime, fullDefault.StopTime, defaultData.StopTime);
            m_postTime = new PostTimeParams(this, lower.PostTime, upper.PostTime, fullDefault.PostTime, defaultData.PostTime);
            RegisterNestedObject(m_stopTime);
            RegisterNestedObject(m_postTime);
        }

        /// <summary>The external contact settings of the method (contacts board installed).</summary>
        public System.ComponentModel.BindingList<ChangeExternalContacts> ExtContacts { get; } = new System.ComponentModel.BindingList<ChangeExternalContacts>();

        /// <summary>The method's own stop time (an editor bound to it changes the method).</summary>
        public StopTimeParams StopTime
        {
            get { return m_stopTime; }
        }

        public PostTimeParams PostTime
        {
            get { return m_postTime; }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var source = (LCMethodBaseType)src;
            m_stopTime.CopyFrom(source.StopTime);
            m_postTime.CopyFrom(source.PostTime);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.LCMethodBaseType)serObj;
            m_stopTime.CopyFromSerializer(ser.StopTime ?? new Serializer.StopTimeParams());
            m_postTime.CopyFromSerializer(ser.PostTime ?? new Serializer.PostTimeParams());
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.LCMethodBaseType)serObj;
            ser.StopTime = (Serializer.StopTimeParams)m_stopTime.CopyToSerializer();
            ser.PostTime = (Serializer.PostTimeParams)m_postTime.CopyToSerializer();
        }
    }
}
