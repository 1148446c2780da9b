// Stand-in for the LC driver framework's diagnosis base (outside code): the configuration it belongs to and the method-change flag.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class DiagBaseType : DiagPart, IDiag
    {
        private readonly ConfigBaseType m_configuration;

        protected DiagBaseType(ConfigBaseType configuration)
            : this(configuration, null)
        {
        }

        protected DiagBaseType(ConfigBaseType configuration, DiagBaseType defaultData)
            : base(null, defaultData)
        {
            m_configuration = configuration;
            m_isInfrastructure = defaultData == null;
        }

        private readonly bool m_isInfrastructure;

        internal bool IsInfrastructure
        {
            get { return m_isInfrastructure; }
        }

        public ConfigBaseType Configuration
        {
            get { return m_configuration; }
        }

        public bool MethodChangeExpected { get; set; }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            MethodChangeExpected = ((DiagBaseType)src).MethodChangeExpected;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            MethodChangeExpected = ((Serializer.DiagBaseType)serObj).MethodChangeExpected;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var ser = (Serializer.DiagBaseType)serObj;
            ser.schemaVersion = "1.0";
            ser.MethodChangeExpected = MethodChangeExpected;
        }
    }
}
