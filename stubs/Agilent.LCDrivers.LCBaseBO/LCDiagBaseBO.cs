// Stand-in for the LC base business objects' diagnosis business object (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCDiagBaseBO<TDiag, TConfigBO, TConfig> : DriverBaseBO<TDiag>, IGenericDiagBO
        where TDiag : LCDiagBaseType
        where TConfigBO : LCConfigBaseBO<TConfig>
        where TConfig : LCConfigBaseType
    {
        private readonly TConfigBO m_configBO;
        private readonly TDiag m_diag;

        protected LCDiagBaseBO(TConfigBO configBO)
        {
            m_configBO = configBO;
            var defaultDiag = CreateDiag(configBO.Config);
            m_diag = CreateDiag(configBO.Config, defaultDiag);
            m_diag.CopyFrom(defaultDiag);
        }

        protected abstract TDiag CreateDiag(TConfig configuration);

        protected abstract TDiag CreateDiag(TConfig configuration, TDiag defaultData);

        public TDiag Diag
        {
            get { return m_diag; }
        }

        IDiag IGenericDiagBO.Diag
        {
            get { return m_diag; }
        }

        public string Serialize()
        {
            return Serialize(m_diag);
        }

        public void Deserialize(string xml)
        {
            Deserialize(m_diag, xml);
        }
    }
}
