// Stand-in for the LC driver framework's status base (outside code): the configuration the status belongs to.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class StatusBaseType : StatusPart, IStatus
    {
        private readonly ConfigBaseType m_configuration;

        protected StatusBaseType(ConfigBaseType configuration)
            : this(configuration, null)
        {
        }

        protected StatusBaseType(ConfigBaseType configuration, StatusBaseType defaultData)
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

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((Serializer.StatusBaseType)serObj).schemaVersion = "1.0";
        }
    }
}
