// Stand-in for the LC base business objects' status business object (outside code): the live status of a configured module.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCStatusBaseBO<TStatus, TConfigBO, TConfig> : DriverBaseBO<TStatus>, IGenericLCStatusBO
        where TStatus : LCStatusBaseType
        where TConfigBO : LCConfigBaseBO<TConfig>
        where TConfig : LCConfigBaseType
    {
        private readonly TConfigBO m_configBO;
        private readonly TStatus m_status;

        protected LCStatusBaseBO(TConfigBO configBO)
        {
            m_configBO = configBO;
            var defaultStatus = CreateStatus(configBO.Config);
            m_status = CreateStatus(configBO.Config, defaultStatus);
            m_status.CopyFrom(defaultStatus);
        }

        protected abstract TStatus CreateStatus(TConfig configuration);

        protected abstract TStatus CreateStatus(TConfig configuration, TStatus defaultData);

        public TConfigBO ConfigBO
        {
            get { return m_configBO; }
        }

        public TStatus Status
        {
            get { return m_status; }
        }

        IStatus IGenericStatusBO.Status
        {
            get { return m_status; }
        }

        ILCStatus IGenericLCStatusBO.Status
        {
            get { return m_status; }
        }

        public string Serialize()
        {
            return Serialize(m_status);
        }

        public void Deserialize(string xml)
        {
            Deserialize(m_status, xml);
        }
    }
}
