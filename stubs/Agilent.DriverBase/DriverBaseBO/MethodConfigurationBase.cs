// Stand-in for the LC driver framework's method configuration base (outside code): builds the limit and
// default templates once and creates user methods from them.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class MethodConfigurationBase : IMethodConfiguration
    {
        private readonly ITemporaryMethodBOAccess m_boAccess;
        private readonly ConfigBaseType m_config;
        private MethodBaseType m_lower, m_upper, m_fullDefault, m_default;

        protected MethodConfigurationBase(ITemporaryMethodBOAccess boAccess, ConfigBaseType config)
        {
            m_boAccess = boAccess;
            m_config = config;
        }

        public ConfigBaseType Configuration
        {
            get { return m_config; }
        }

        protected abstract MethodBaseType CreateMethod(MethodPart.DataType type);

        protected abstract MethodBaseType CreateMethod(MethodBaseType lower, MethodBaseType upper, MethodBaseType fullDefault, MethodBaseType defaultData);

        private MethodBaseType CreateTemplate(MethodPart.DataType type)
        {
            var template = CreateMethod(type);
            if (m_boAccess != null)
                m_boAccess.LoadMethodTemplate(template);
            return template;
        }

        public MethodBaseType CreateNewMethod()
        {
            if (m_default == null)
            {
                m_lower = CreateTemplate(MethodPart.DataType.Lower);
                m_upper = CreateTemplate(MethodPart.DataType.Upper);
                m_fullDefault = CreateTemplate(MethodPart.DataType.FullDefault);
                m_default = CreateTemplate(MethodPart.DataType.Default);
            }
            var method = CreateMethod(m_lower, m_upper, m_fullDefault, m_default);
            method.CopyFrom(m_default);
            method.AdaptToConfig();
            return method;
        }
    }
}
